/*
 * Leaderboard row: user id, rank, points, display name and image.
 */
namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface ITournamentLeaderboardEntry
    {
        string UserId { get; }
        int Rank { get; }
        int Points { get; }
        string Name { get; }
        string Image { get; }
    }
}
