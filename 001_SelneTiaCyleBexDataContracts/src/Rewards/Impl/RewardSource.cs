/*
 * Reads where a reward came from: a type string mapped to RewardSourceType and a nested
 * RewardSourceData that holds its ids.
 */
using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Rewards.Impl
{
    internal class RewardSource : IRewardSource, IJSonReadable
    {
        #region IRewardSource Members

        public RewardSourceType Type { get; private set; }

        public IRewardSourceData Data { get; private set; }

        #endregion

        #region IJSonReadable Members

        public void Read(IJSonObject input)
        {
            // A type other than "mission" or "objective" leaves Type at its default. Both "type"
            // and "data" are indexed without a Contains check.
            switch (input["type"].StringValue)
            {
                case "mission": Type = RewardSourceType.Mission; break;
                case "objective": Type = RewardSourceType.Objective; break;
            }

            Data = Json.ToObject<RewardSourceData>(input["data"]);
        }

        #endregion
    }
}
