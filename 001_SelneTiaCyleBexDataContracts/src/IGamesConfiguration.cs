/*
 * Game catalogue: tiles grouped by GameCategory, per-game settings keyed by integer id, and the
 * history and favourite game ids.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IGamesConfiguration
    {
        IDictionary<GameCategory, IEnumerable<ITileConfiguration>> GameCategories { get; }
        IDictionary<int, IGameConfiguration> Games { get; }
        IEnumerable<int> GamesHistory { get; }
        IEnumerable<int> FavouriteGames { get; }
    }
}
