/*
 * Meter status values; the zero default is Unknown, not InProgress.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum ProgressionMeterStatus
    {
        Unknown,
        InProgress,
        Complete
    }
}
