namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// VIP weekly manual bonus; it declares nothing beyond IManualBonus.
    /// </summary>
    public interface IManualVipWeeklyBonus : IManualBonus
    {
    }
}
