/*
 * Holds the rewards collect call URL, read from "rewards_collect_call_url", which is indexed
 * without a Contains check.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class RewardsConfiguration : IRewardsConfiguration, IJSonReadable
    {
        #region IRewardsConfiguration Region

        public string RewardsCollectCallUrl { get; private set; }

        #endregion

        #region IJsonReadable Members

        public void Read(IJSonObject input)
        {
            RewardsCollectCallUrl = input["rewards_collect_call_url"].StringValue;
        }
        #endregion
    }
}
