namespace SelneTia.CyleBex.DataContracts
{
    public interface ISpinWheelBonusPrize
    {
        long Amount { get; }
        /// <summary>
        /// SegmentType is free text, as is IUpsaleWheelMultiplier.SegmentType.
        /// </summary>
        string SegmentType { get; }
    }
}
