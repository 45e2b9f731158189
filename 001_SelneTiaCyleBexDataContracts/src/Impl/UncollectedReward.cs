/*
 * Reads one pending reward from JSON, nesting a RewardSource for its origin and reusing
 * Reward.ConvertType for the type string so both reward classes share one mapping.
 */
using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Rewards.Impl;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class UncollectedReward : IUncollectedReward, IJSonReadable
    {
        #region IUncollectedReward Region

        /// <summary>
        /// Nullable so that an entry without "uncollected_reward_id" stays null rather than 0.
        /// </summary>
        public int? UncollectedRewardId { get; private set; }

        public IRewardSource Source { get; private set; }

        public RewardType Type { get; private set; }

        public long Value { get; private set; }

        public bool Collected { get; private set; }

        #endregion

        #region IJsonReadable Members

        public void Read(IJSonObject input)
        {
            if (input.Contains("uncollected_reward_id"))
            {
                UncollectedRewardId = input["uncollected_reward_id"].Int32Value;    
            }
            
            // The "source", "type" and "value" keys are indexed without Contains checks; only the
            // id and "collected" are optional.
            Source = Json.ToObject<RewardSource>(input["source"]);
            Type = Reward.ConvertType(input["type"].StringValue);
            Value = input["value"].Int64Value;
            // Collected defaults to false when the key is missing.
            Collected = input.Contains("collected") && input["collected"].BooleanValue;
        }
        #endregion
    }
}
