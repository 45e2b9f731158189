/*
 * Turns a time bonus's remaining time into progress: elapsed time, fraction complete and bar-based
 * claim levels. The recurrence interval is split evenly into BarsCount levels.
 */
using SelneTia.CyleBex.DataContracts;
using System;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    public static class TimeBonusExtensions
    {
        public static TimeSpan GetElapsedTime(this ITimeBonus bonus)
        {
            // Example: an interval of 3600 s with 900 s remaining gives 2700 s elapsed.
            return TimeSpan.FromSeconds(bonus.RecurrenceInterval - bonus.GetTimeRemaining().TotalSeconds);
        }

        public static TimeSpan GetTimePerClaimLevel(this ITimeBonus bonus)
        {
            return TimeSpan.FromSeconds((Convert.ToDouble(bonus.RecurrenceInterval) / Convert.ToDouble(bonus.BarsCount)));
        }

        public static bool GetHasReward(this ITimeBonus bonus)
        {
            return bonus.CollectedAmount > 0;     
        }

        public static double GetPercentComplete(this ITimeBonus bonus)
        {
            return Math.Min(bonus.GetElapsedTime().TotalSeconds / Convert.ToDouble(bonus.RecurrenceInterval), 1);
        }

        public static bool GetCanClaim(this ITimeBonus bonus, int minClaimLevel=1)
        {
            return bonus.GetPercentComplete() >= (Convert.ToDouble(minClaimLevel) / Convert.ToDouble(bonus.BarsCount));
        }

        public static int GetCurrentClaimLevel(this ITimeBonus bonus)
        {
            // The level is the fraction times BarsCount, rounded down: 0.75 with 4 bars gives
            // level 3.
            return (int)Math.Floor(bonus.GetPercentComplete() / (1.0 / bonus.BarsCount));
        }

        public static TimeSpan GetCurrentClaimLevelRemainingTime(this ITimeBonus bonus)
        {
            // Both values are truncated to whole seconds, and the loop leaves the part of the
            // remaining time inside the current level. Example: 2000 s remaining with 900 s levels
            // gives 200 s.
            double secondsRemaining = (int)bonus.GetTimeRemaining().TotalSeconds;
            double claimLevelTime = (int)bonus.GetTimePerClaimLevel().TotalSeconds;
            while (secondsRemaining > claimLevelTime)
            {
                secondsRemaining -= claimLevelTime;
            }
            return TimeSpan.FromSeconds(secondsRemaining);
        }
    }
}
