/*
 * Jackpot settings: enable and auto-collect flags, load, collect and win URLs, an update interval,
 * an initial amount percentage and an optional win notification interval.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotConfiguration
    {
        bool Enabled { get; }
        string LoadJackpotsUrl { get; }
        int UpdateInterval { get; }
        int InitialAmountPercents { get; }
        bool CollectJackpotsAutomatically { get; }
        string JackpotsCollectCallUrl { get; }
        string JackpotWinUrl { get; }
        int? WinNotificationsDisplayInterval { get; }
    }
}
