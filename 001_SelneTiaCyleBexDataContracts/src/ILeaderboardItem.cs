/*
 * Read-only contract for a leaderboard entry: a string Id and an unsigned Level.
 */
using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts
{
    public interface ILeaderboardItem
    {
        string Id { get; }
        uint Level { get; }
    }
}
