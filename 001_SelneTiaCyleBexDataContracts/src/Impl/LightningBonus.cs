namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// A bonus with no fields beyond the base ones; Type is BonusType.LightningBonus.
    /// </summary>
    internal class LightningBonus : Bonus
    {
        public LightningBonus()
        {
        }
    }
}
