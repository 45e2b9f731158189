/*
 * Per-game settings, which IGamesConfiguration.Games stores under the game id: the game's jackpot
 * templates and its tournament template ids.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IGameConfiguration
    {
        int GameId { get; }
        ICollection<IGameJackpotTemplate> GameJackpotTemplates { get; }
        IEnumerable<int> TournamentsTemplateId { get; }
    }
}
