namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// A bonus with no fields beyond the base ones; Type is BonusType.LightningHeadStartBonus.
    /// </summary>
    internal class LightningHeadStartBonus : Bonus
    {
        public LightningHeadStartBonus()
        {
        }
    }
}
