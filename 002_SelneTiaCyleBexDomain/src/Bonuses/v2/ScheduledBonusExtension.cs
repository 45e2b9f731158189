/*
 * Time helpers for scheduled bonuses, all measured against the current UTC clock.
 */
using SelneTia.CyleBex.DataContracts;
using System;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    public static class ScheduledBonusExtension
    {
        public static TimeSpan GetTimeSinceUpdate(this IScheduledBonus bonus)
        {
            return DateTime.UtcNow.Subtract(bonus.ReceivedAt);
        }

        public static TimeSpan GetTimeRemaining(this IScheduledBonus bonus)
        {
            DateTime now = DateTime.UtcNow;
            // Clamped at zero once expired, so GetIsReady turns true exactly when ExpirationDate
            // is reached or passed.
            return now >= bonus.ExpirationDate ? TimeSpan.Zero : bonus.ExpirationDate - now;
        }

        public static bool GetIsReady(this IScheduledBonus bonus)
        {
            var timeRemaining = bonus.GetTimeRemaining();
            return timeRemaining == TimeSpan.Zero;
        }
    }
}
