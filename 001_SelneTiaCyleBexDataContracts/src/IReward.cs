/*
 * One reward with id, RewardType, value, badge and auto-collect flag.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IReward
    {
        int Id { get; }
        RewardType Type { get; }
        long Value { get; }
        IBadge Badge { get; }
        bool Autocollect { get; }
    }
}
