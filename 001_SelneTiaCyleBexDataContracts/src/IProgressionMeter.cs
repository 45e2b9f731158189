/*
 * Progression meter state: reward type, status, trigger, target and accumulated values, time
 * remaining and amount.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IProgressionMeter
    {
        RewardType RewardType { get; }
        ProgressionMeterStatus Status { get; }
        TargetTrigger TargetTrigger { get; }
        string MeterIcon { get; }
        long TargetValue { get; }
        long AccumulatedTargetValue { get; }
        long TimeRemaining { get; }
        long Amount { get; }
        int Id { get; }
    }

    /// <summary>
    /// Adds a typed Reward; code that mixes reward types can still hold every meter through the
    /// non-generic base.
    /// </summary>
    public interface IProgressionMeter<T> : IProgressionMeter
    {
        T Reward { get; }
    }
}
