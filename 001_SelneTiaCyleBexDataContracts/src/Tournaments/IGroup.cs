/*
 * One tournament group: number, pot, participation threshold, payout structure id and player
 * counts, with the user's rank and points. Top and user leaderboards and payout tiers are
 * read-only enumerables.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface IGroup
    {
        int GroupNumber { get; }
        long PotAmount { get; }
        long ParticipationPointsThreshold { get; }
        int PayoutStructureId { get; }
        int PlayersCount { get; }
        int PlayersAboveThreshold { get; }
        int UserRank { get; }
        int UserPoints { get; }
        IEnumerable<ITournamentLeaderboardEntry> TopLeaderboard { get; }
        IEnumerable<ITournamentLeaderboardEntry> UserLeaderboard { get; }
        IEnumerable<IPayoutTier> PayoutTiers { get; }
    }
}
