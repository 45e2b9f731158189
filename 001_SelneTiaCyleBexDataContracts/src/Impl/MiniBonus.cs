namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// A bonus with no fields beyond the base ones; Type is BonusType.MiniBonus.
    /// </summary>
    internal class MiniBonus : Bonus
    {
        public MiniBonus()
        {
        }
    }
}
