/*
 * Scheduled recurring bonus tracking a bar count and a collected amount.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ITimeBonus : IScheduledBonus, IBonus
    {
        int BarsCount { get; }
        int RecurrenceInterval { get; }
        long CollectedAmount { get; }
    }
}
