/*
 * Read-only contract for a spin-wheel bonus prize: an amount and a segment type string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ISpinWheelBonusPrize
    {
        long Amount { get; }
        string SegmentType { get; }
    }
}
