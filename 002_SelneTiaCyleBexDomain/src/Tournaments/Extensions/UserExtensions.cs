/*
 * Holds one static player, set internally, so a tournament leaderboard entry can test whether its
 * UserId matches that player's GameAccountId.
 */
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.Tournaments;

namespace SelneTia.CyleBex.Domain.Tournaments.Extensions
{
    public static class UserExtensions
    {
        public static bool IsCurrentUser(this ITournamentLeaderboardEntry entry)
        {
            // Returns false until a user has been set.
            return _user != null && _user.GameAccountId == entry.UserId;
        }

        internal static void SetUser(IPlayer user)
        {
            _user = user;
        }

        private static IPlayer _user;
    }
}
