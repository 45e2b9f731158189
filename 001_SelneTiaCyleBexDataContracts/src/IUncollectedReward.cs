/*
 * Reward entry with a nullable id, so some entries may lack one, plus source, type, value and
 * collected flag.
 */
using System;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IUncollectedReward
    {
        int? UncollectedRewardId { get; }
        IRewardSource Source { get; }
        RewardType Type { get; }
        long Value { get; }
        bool Collected { get; }
    }
}
