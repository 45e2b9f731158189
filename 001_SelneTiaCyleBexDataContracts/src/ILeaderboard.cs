using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Leaderboard reply that lists its items, plus the inherited Error.
    /// </summary>
    public interface ILeaderboard : IErrorableData
    {
        IEnumerable<ILeaderboardItem> LeaderboardItems { get; }
    }
}
