/*
 * Queues rewards that are waiting to be collected, keyed by their uncollected-reward id, and
 * remembers the ids already consumed. A reward that is sent again is therefore neither queued nor
 * announced twice. Callers fetch a reward with TryFetchNext and then remove it with Consume.
 * Register adds rewards and raises NewReward for each new one.
 */
using SelneTia.CyleBex.Core.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.ProgressionMeter.Impl
{
    internal class RewardCollection : IRewardsProvider, IEnumerable<IProgressionMeterReward>
    {
        private IDictionary<int, IProgressionMeterReward> _uncollectedRewards = new Dictionary<int, IProgressionMeterReward>();
        private IList<int> _collectedRewardIds = new List<int>(); 

        public RewardCollection() { }

        public bool HasUncollectedRewards { get { return _uncollectedRewards.Count > 0; } }

        public event Action<IProgressionMeterReward> NewReward;

        public bool TryFetchNext(out IProgressionMeterReward reward)
        {
            if (_uncollectedRewards.Count == 0)
            {
                reward = null;
                return false;
            }

            // Peeks without removing, so the same reward comes back until Consume is called. Which
            // pending reward comes first follows the dictionary's enumeration order.
            reward = _uncollectedRewards.First().Value;
            return true;
        }

        public void Consume(IProgressionMeterReward reward)
        {
            // An id that is not pending is ignored and is not recorded as collected.
            if (_uncollectedRewards.Remove(reward.UncollectedRewardId))
            {
                _collectedRewardIds.Add(reward.UncollectedRewardId);
            }
        }

        public void Register(IProgressionMeterReward reward)
        {
            // Ids stay in the collected list for the collection's whole lifetime, so a consumed
            // reward can never be registered again.
            if (_uncollectedRewards.ContainsKey(reward.UncollectedRewardId) || _collectedRewardIds.Contains(reward.UncollectedRewardId))
            {
                Log.Info(this, "Already registered reward id {0}", reward.UncollectedRewardId);
                return;
            }

            _uncollectedRewards[reward.UncollectedRewardId] = reward;
            if (NewReward != null) NewReward(reward);
        }

        public void Register(IEnumerable<IProgressionMeterReward> rewards)
        {
            foreach (var reward in rewards)
            {
                Register(reward);
            }
        }

        public IEnumerator<IProgressionMeterReward> GetEnumerator()
        {
            foreach (var reward in _uncollectedRewards)
            {
                yield return reward.Value;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
