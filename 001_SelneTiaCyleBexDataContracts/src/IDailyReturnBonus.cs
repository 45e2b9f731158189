/*
 * Scheduled, tiered bonus that also exposes an integer VisitCount.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IDailyReturnBonus : IScheduledBonus, ITieredBonus
    {
        int VisitCount { get; }
    }
}
