/*
 * Maps the GDK settings object onto read-only properties in a single Read call. The logging flag
 * and the place-bet and settle-bet URLs are read unconditionally. ProcessSpinUrl becomes an empty
 * string when its key is absent. The jackpot modifier pair, the feature win URL and the recovery
 * log settings are assigned only when present; otherwise they keep their defaults, which on a new
 * instance are false, 0 or null.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Object which represents GDK configuration.
    /// </summary>
    internal class GdkConfiguration : IGdkConfiguration
    {
        #region Keys

        private const string JackpotValueModifierEnabledKey = "jackpot_value_modifier_enabled";
        private const string JackpotValueModiferKey = "jackpot_value_modifer";
        private const string FullLoggingEnabledKey = "full_logging_enabled";
        private const string PlaceBetUrlKey = "place_bet_url";
        private const string SettleBetUrlKey = "settle_bet_url";
        private const string ProcessSpinUrlKey = "process_spin_url";
        private const string FeatureWinUrlKey = "feature_win_url";
        private const string GdkRecoveryLogEnabledKey = "gdk_recovery_log_enabled";
        private const string GdkRecoveryLogUrlKey = "gdk_recovery_log_url";

        #endregion

        #region Properties

        /// <see cref="IGdkConfiguration.FullLoggingEnabled"/>
        public bool FullLoggingEnabled { get; private set; }

        /// <see cref="IGdkConfiguration.PlaceBetUrl"/>
        public string PlaceBetUrl { get; private set; }

        /// <see cref="IGdkConfiguration.SettleBetUrl"/>
        public string SettleBetUrl { get; private set; }

        /// <see cref="IGdkConfiguration.ProcessSpinUrl"/>
        public string ProcessSpinUrl { get; private set; }

        /// <see cref="IGdkConfiguration.JackpotValueModifierEnabled"/>
        public bool JackpotValueModifierEnabled { get; private set; }

        /// <see cref="IGdkConfiguration.JackpotValueModifer"/>
        public double JackpotValueModifer { get; private set; }

        /// <see cref="IGdkConfiguration.FeatureWinUrl"/>
        public string FeatureWinUrl { get; private set; }

        /// <see cref="IGdkConfiguration.GdkRecoveryLogEnabled"/>
        public bool GdkRecoveryLogEnabled { get; private set; }

        /// <see cref="IGdkConfiguration.GdkRecoveryLogUrl"/>
        public string GdkRecoveryLogUrl { get; private set; }

        #endregion

        #region Members

        public void Read(IJSonObject input)
        {
            FullLoggingEnabled = input[FullLoggingEnabledKey].BooleanValue;
            PlaceBetUrl = input[PlaceBetUrlKey].StringValue;
            SettleBetUrl = input[SettleBetUrlKey].StringValue;
            // An absent key gives string.Empty, not null, unlike FeatureWinUrl and
            // GdkRecoveryLogUrl, which stay null on a new instance.
            ProcessSpinUrl = input.Contains(ProcessSpinUrlKey) ?
                input[ProcessSpinUrlKey].StringValue : string.Empty;

            // Both the enable flag and the modifier accept an explicit JSON null, which leaves the
            // property unchanged; for example, "jackpot_value_modifer": null keeps
            // JackpotValueModifer at 0.0 on a new instance.
            if (input.Contains(JackpotValueModifierEnabledKey) &&
                !input[JackpotValueModifierEnabledKey].IsNull)
            {
                JackpotValueModifierEnabled = input[JackpotValueModifierEnabledKey].BooleanValue;
            }

            if (input.Contains(JackpotValueModiferKey) && !input[JackpotValueModiferKey].IsNull)
            {
                JackpotValueModifer = input[JackpotValueModiferKey].DoubleValue;
            }

            if (input.Contains(FeatureWinUrlKey))
            {
                FeatureWinUrl = input[FeatureWinUrlKey].StringValue;
            }

            // The recovery log keys are tested for presence only.
            if (input.Contains(GdkRecoveryLogEnabledKey))
            {
                GdkRecoveryLogEnabled = input[GdkRecoveryLogEnabledKey].BooleanValue;
            }

            if (input.Contains(GdkRecoveryLogUrlKey))
            {
                GdkRecoveryLogUrl = input[GdkRecoveryLogUrlKey].StringValue;
            }
        }

        #endregion
    }
}
