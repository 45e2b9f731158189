/*
 * Reward wrapper for daily reward bonuses; all behavior comes from RewardBonus.
 */
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Bonuses.v2.Impl
{
    internal class DailyRewardBonus : RewardBonus<IDailyRewardBonus>, IDailyRewardBonus
    {
        public DailyRewardBonus(IDailyRewardBonus bonus)
            : base(bonus)
        {
        }
    }
}
