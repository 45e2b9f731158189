/*
 * Tournament settings: enabled and test flags, updates and win-collect URLs, and separate update
 * intervals for lobby and game as TimeSpan values.
 */
using System;

namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface ITournamentSettings
    {
        bool Enabled { get; }
        bool TestMode { get; }
        string TournamentUpdatesUrl { get; }
        string TournamentWinCollectUrl { get; }
        TimeSpan UpdateIntervalLobby { get; }
        TimeSpan UpdateIntervalGame { get; }
    }
}
