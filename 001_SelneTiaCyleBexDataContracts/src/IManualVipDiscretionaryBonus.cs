namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// VIP discretionary manual bonus; it declares nothing beyond IManualBonus.
    /// </summary>
    public interface IManualVipDiscretionaryBonus : IManualBonus
    {
    }
}
