/*
 * Reads the jackpot feature settings from a JSON object: an enabled flag, URLs for loading
 * jackpots, collecting them and reporting wins, an update interval, an initial amount percentage,
 * an automatic-collect flag and a win-notification interval. Each key is optional and is checked
 * with Contains before it is read, so a missing key leaves its property at the default (false, 0
 * or null) on a fresh instance.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotConfiguration : IJackpotConfiguration, IJSonReadable
    {
        private const string EnabledKey = "enabled";
        private const string LoadJackpotsUrlKey = "load_jackpots_url";
        private const string UpdateIntervalKey = "update_interval";
        private const string InitialAmountPercentsKey = "initial_amount_percents";
        private const string CollectJackpotsAutomaticallyKey = "collect_jackpots_automatically";
        private const string JackpotsCollectCallUrlKey = "jackpots_collect_call_url";
        private const string JackpotWinUrlKey = "jackpot_win_url";
        private const string WinNotificationsDisplayIntervalKey = "win_notifications_display_interval";

        public JackpotConfiguration()
        {}

        public bool Enabled { get; private set; }

        public string LoadJackpotsUrl { get; private set; }

        public int UpdateInterval { get; private set; }

        public int InitialAmountPercents { get; private set; }

        public bool CollectJackpotsAutomatically { get; private set; }

        public string JackpotsCollectCallUrl { get; private set; }

        public string JackpotWinUrl { get; private set; }

        /// <summary>
        /// Nullable so callers can tell an absent interval (null) apart from an explicit 0; the
        /// plain int settings above cannot make that distinction.
        /// </summary>
        public int? WinNotificationsDisplayInterval { get; private set; }

        /// <summary>
        /// Read only assigns and never clears, so calling it again with a partial object keeps the
        /// earlier values for every key that is missing.
        /// </summary>
        public void Read(IJSonObject input)
        {
            if (input.Contains(EnabledKey))
            {
                Enabled = input[EnabledKey].BooleanValue;
            }

            if (input.Contains(LoadJackpotsUrlKey))
            {
                LoadJackpotsUrl = input[LoadJackpotsUrlKey].StringValue;
            }

            if (input.Contains(UpdateIntervalKey))
            {
                UpdateInterval = input[UpdateIntervalKey].Int32Value;
            }

            if (input.Contains(InitialAmountPercentsKey))
            {
                InitialAmountPercents = input[InitialAmountPercentsKey].Int32Value;
            }

            if (input.Contains(CollectJackpotsAutomaticallyKey))
            {
                CollectJackpotsAutomatically = input[CollectJackpotsAutomaticallyKey].BooleanValue;
            }

            if (input.Contains(JackpotsCollectCallUrlKey))
            {
                JackpotsCollectCallUrl = input[JackpotsCollectCallUrlKey].StringValue;
            }

            if (input.Contains(JackpotWinUrlKey))
            {
                JackpotWinUrl = input[JackpotWinUrlKey].StringValue;
            }

            if (input.Contains(WinNotificationsDisplayIntervalKey))
            {
                WinNotificationsDisplayInterval = input[WinNotificationsDisplayIntervalKey].Int32Value;
            }
        }
    }
}
