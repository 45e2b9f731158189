/*
 * Reads a milestone amount and its rewards; both keys are read without a presence check, unlike
 * the optional keys elsewhere.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LightningMilestone : ILightningMilestone, IJSonReadable
    {
        public LightningMilestone()
        {}

        public int Amount { get; private set;}

        public IEnumerable<IReward> Rewards { get; private set; }

        public void Read(IJSonObject input)
        {
            Amount = input["amount"].Int32Value;

            var rewards = new List<IReward>();
            foreach (var item in input["rewards"].ArrayItems)
            {
                rewards.Add(Json.ToObject<Reward>(item));
            }
            // Rewards keeps array order and is empty for an empty array.
            Rewards = rewards;
        }
    }
}
