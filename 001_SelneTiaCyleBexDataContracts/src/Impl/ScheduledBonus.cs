/*
 * Adds timing to a bonus: an optional seconds-left count from the server, and an expiry time
 * computed from the moment of parsing.
 */
using System;
using System.Linq;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class ScheduledBonus: Bonus, IScheduledBonus
    {

        private const string TimeLeftKey = "time_left";

        public ScheduledBonus()
        { }

        public DateTime ReceivedAt { get; private set; }

        #region Implementation of IScheduledBonus

        public DateTime ExpirationDate { get; private set; }

        public int? TimeLeft { get; private set; }

        #endregion

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            if (input.Contains(TimeLeftKey) && !input[TimeLeftKey].IsNull)
            {
                TimeLeft = input[TimeLeftKey].Int32Value;
            }

            // The expiry is relative to when this object was read, not to a server time. For
            // example, time_left 3600 gives an expiry one hour after parsing. A missing or
            // JSON-null time_left makes the expiry equal the receipt time.
            ReceivedAt = DateTime.UtcNow;
            var timeLeft = TimeLeft.HasValue ? TimeLeft.Value : 0;
            ExpirationDate = ReceivedAt.AddSeconds(timeLeft);
        }
    }
}
