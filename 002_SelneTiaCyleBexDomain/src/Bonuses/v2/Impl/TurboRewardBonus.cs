/*
 * Reward wrapper for turbo reward bonuses; RewardBonus supplies all members.
 */
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Bonuses.v2.Impl
{
    internal class TurboRewardBonus : RewardBonus<ITurboRewardBonus>, ITurboRewardBonus
    {
        public TurboRewardBonus(ITurboRewardBonus bonus) : base(bonus)
        { }
    }
}
