/*
 * Where a reward came from: a RewardSourceType plus template and instance ids.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardSource
    {
        RewardSourceType Type { get; }
        IRewardSourceData Data { get; }
    }
}
