/*
 * Derives display values from reward prizes: the multiplier of a prize, the total of collected
 * prizes, whether a vault was won, and the highest current vault value, which grows with time
 * since the bonus was received up to each prize's cap.
 */
using SelneTia.CyleBex.DataContracts;
using System;
using System.Linq;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    public static class RewardBonusExtensions
    {
        public static long GetMultiplier<TPrize>(this TPrize prize)
            where TPrize : ICoinRewardPrizeValue
        {
            // The ratio is rounded to a whole number: MultipliedValue 3000 over Value 1000 gives
            // 3. A Value of zero yields infinity or NaN, which Convert.ToInt64 rejects with an
            // OverflowException.
            return Convert.ToInt64(Convert.ToDouble(prize.MultipliedValue) / Convert.ToDouble(prize.Value));
        }

        public static long GetMaxVaultCoinValue<TBonus>(this TBonus bonus, bool isMultiplied = false)
            where TBonus : IRewardBonus
        {
            // Max throws on an empty sequence, so at least one vault prize is required.
            return bonus.Prizes
                .Where(arg => arg.Type == RewardPrizeType.Vault)
                .Max(arg => bonus.GetCurrentVaultValue(arg as IVaultRewardPrizeValue, isMultiplied));
        }

        public static long GetAccumulatePrizes<TBonus>(this TBonus bonus)
            where TBonus : IRewardBonus
        {
            return bonus.CollectedPrizes.Sum(arg => arg.MultipliedValue);
        }

        public static bool GetWasLastWinVault<TBonus>(this TBonus bonus)
            where TBonus : IRewardBonus
        {
            return bonus.CollectedPrizes.FirstOrDefault(arg => arg.Type == RewardPrizeType.Vault) != null;
        }

        private static long GetCurrentVaultValue<TBonus>(this TBonus bonus, IVaultRewardPrizeValue prize, bool isMultiplied = false)
            where TBonus : IRewardBonus
        {
            long multiplier = isMultiplied ? prize.GetMultiplier() : 1;
            long baseValue = isMultiplied ? prize.MultipliedValue : prize.Value;

            // Example: 10 minutes since ReceivedAt at 30 per minute gives growth 300. The cast
            // requires the bonus to also implement IScheduledBonus.
            long growth = Convert.ToInt64(((IScheduledBonus)bonus).GetTimeSinceUpdate().TotalMinutes * Convert.ToDouble(prize.IncrementPerMinuteMin));
            // Growth and the cap at MaxBalance are scaled by the multiplier when the value is
            // multiplied. Example: base 1000 plus growth 300 with a cap of 1200 gives 1200.
            return Math.Min(growth * multiplier + baseValue, prize.MaxBalance * multiplier);
        }
    }
}
