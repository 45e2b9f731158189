/*
 * One progression meter reward, tying a meter id and an uncollected-reward id to an amount,
 * trigger and reward type.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IProgressionMeterReward
    {
        int ProgressionMeterId { get; }
        int UncollectedRewardId { get; }
        long Amount { get; }
        TargetTrigger Trigger { get; }
        string MeterIcon { get; }
        RewardType RewardType { get; }
    }
}
