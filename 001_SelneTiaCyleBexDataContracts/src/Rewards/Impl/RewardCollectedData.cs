/*
 * Reads the id of one collected reward from the "id" key, which is indexed without a presence
 * check.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Rewards.Impl
{
    internal class RewardCollectedData : IRewardCollectedData, IJSonReadable
    {
        public int Id { get; private set; }

        public void Read(IJSonObject input)
        {
            Id = input["id"].Int32Value;
        }
    }
}
