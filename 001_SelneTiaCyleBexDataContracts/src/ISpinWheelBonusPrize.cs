namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// One prize segment of the spin wheel bonus.
    /// </summary>
    public interface ISpinWheelBonusPrize
    {
        long Amount { get; }
        string SegmentType { get; }
    }
}
