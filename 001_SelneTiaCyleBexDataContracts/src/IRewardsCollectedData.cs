using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Contains data about a satellite call to collect one or more rewards.
    /// </summary>
    public interface IRewardsCollectedData : IErrorableData
    {
        /// <summary>
        /// This is a collection of rewards that have been collected successfully
        /// </summary>
        IEnumerable<IRewardCollectedData> CollectedRewards { get; }

        /// <summary>
        /// This is the user that collected the rewards
        /// </summary>
        IPlayer User { get; }
    }
}
