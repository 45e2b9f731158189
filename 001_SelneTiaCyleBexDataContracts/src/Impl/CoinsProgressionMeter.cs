/*
 * Progression meter whose reward is a coin amount, reused from the base meter's Amount.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CoinsProgressionMeter : ProgressionMeter, IProgressionMeter<long>
    {
        public CoinsProgressionMeter() : base(RewardType.Coins)
        {
        }

        public long Reward
        {
            // Amount comes from "reward_amount" in the base Read, so it is 0 when that key is
            // absent.
            get { return Amount; }
        }
    }
}
