/*
 * Rewards settings holding the URL for the reward-collect call.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardsConfiguration
    {
        string RewardsCollectCallUrl { get; }
    }
}
