/*
 * Reward wrapper for instant reward bonuses, inheriting the replaceable prize list from
 * RewardBonus.
 */
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Bonuses.v2.Impl
{
    internal class InstantRewardBonus : RewardBonus<IInstantRewardBonus>, IInstantRewardBonus
    {
        public InstantRewardBonus(IInstantRewardBonus bonus)
            : base(bonus)
        {
        }
    }
}
