/*
 * Gdk settings: bet, spin, feature-win and recovery-log URLs, logging flags, and a double jackpot
 * value modifier with its own enable flag.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGdkConfiguration
    {
        bool FullLoggingEnabled { get; }
        string PlaceBetUrl { get; }
        string SettleBetUrl { get; }
        string ProcessSpinUrl { get; }
        bool JackpotValueModifierEnabled { get; }
        double JackpotValueModifer { get; }
        string FeatureWinUrl { get; }
        bool GdkRecoveryLogEnabled { get; }
        string GdkRecoveryLogUrl { get; }
    }
}
