/*
 * One tournament win: id, template and instance, prize tier name, rank, points and a float Value,
 * with the winner's platform account and a leaderboard of entries.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface ITournamentWin
    {
        int TournamentWinId { get; }
        int TemplateId { get; }
        string TemplateName { get; }
        int InstanceId { get; }
        string PrizeTierName { get; }
        int Rank { get; }
        int Points { get; }
        float Value { get; }
        string PlatformAccountId { get; }
        IEnumerable<ITournamentLeaderboardEntry> UserWinLeaderboard { get; }
    }
}
