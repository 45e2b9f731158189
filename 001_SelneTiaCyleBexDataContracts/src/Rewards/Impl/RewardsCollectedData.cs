/*
 * Reads the reply to a reward collection: the ErrorableData fields first, then the list of
 * collected rewards and the user. The list is built in a local variable and assigned to the
 * property only once it is complete.
 */
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Rewards.Impl
{
    internal class RewardsCollectedData : ErrorableData, IRewardsCollectedData
    {
        #region IRewardsCollectedData Members

        public IEnumerable<IRewardCollectedData> CollectedRewards { get; private set; }

        public IPlayer User { get; private set; }

        #endregion

        #region ErrorableData

        public override void Read(IJSonObject input)
        {
            // Calling the base first lets ErrorableData read its own fields from the same object
            // before this class reads the rest.
            base.Read(input);

            if (input.Contains("collected_rewards") && input["collected_rewards"].IsArray)
            {
                var collectedRewards = new List<IRewardCollectedData>();
                foreach (IJSonObject item in input["collected_rewards"].ArrayItems)
                {
                    var reward = Json.ToObject<RewardCollectedData>(item);
                    collectedRewards.Add(reward);
                }
                CollectedRewards = collectedRewards;
            }

            // The user key is indexed without a Contains check. By contrast, CollectedRewards
            // stays null when "collected_rewards" is absent or is not an array.
            User = Json.ToObject<Player>(input["user"]);
        }

        #endregion
    }
}
