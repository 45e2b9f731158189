/*
 * Collects the progression meter rewards promised to the user from a push payload.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Defines a set of promised Progression meter rewards for the user
    /// </summary>
    internal class ProgressionMeterRewardPush : IProgressionMeterRewardPush, IJSonReadable
    {
        private const string ProgressionMeterRewardKey = "progression_meter_rewards";

        public ProgressionMeterRewardPush()
        {
        }

        public IEnumerable<IProgressionMeterReward> Rewards { get; private set; }

        public void Read(IJSonObject input)
        {
            // A new list is made on every Read, so Rewards is never null afterwards.
            var rewards = new List<IProgressionMeterReward>();

            // A missing or non-array key gives an empty list rather than an error.
            if (input.Contains(ProgressionMeterRewardKey) && input[ProgressionMeterRewardKey].IsArray)
            {
                foreach (IJSonObject progressionMeterReward in input[ProgressionMeterRewardKey].ArrayItems)
                {
                    // ProgressionMeterReward.Read indexes its six keys without Contains checks, so
                    // each entry is expected to carry all of them.
                    rewards.Add(Json.ToObject<ProgressionMeterReward>(progressionMeterReward));
                }
            }

            Rewards = rewards;
        }
    }
}
