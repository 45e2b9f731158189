/*
 * Reads one game's jackpot templates and tournament template ids from its JSON object into lists,
 * which the properties hand out directly. GameId is set first, then each list is filled only if
 * its key is present. Read appends without clearing, so a second Read on the same instance adds to
 * what the first one left.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// The jackpot and tournament side of a game tile, read from the same object as
    /// GameTileConfiguration. "game_id" is required; the two lists stay empty when absent.
    /// </summary>
    internal class GameConfiguration : IGameConfiguration, IJSonReadable
    {
        private const string GameIdKey = "game_id";
        private const string GameJackpotTemplatesKey = "game_jackpot_templates";
        private const string TournamentsTemplateIdKey = "tournaments_template_id";

        /// <summary>
        /// GameJackpotTemplates returns this list itself, not a copy.
        /// </summary>
        private readonly List<IGameJackpotTemplate> _gameJackpotTemplates = new List<IGameJackpotTemplate>();
        private readonly List<int> _tournamentsTemplateId = new List<int>();

        public GameConfiguration()
        {
        }

        public int GameId { get; private set; }

        public ICollection<IGameJackpotTemplate> GameJackpotTemplates { get { return _gameJackpotTemplates; } }

        public IEnumerable<int> TournamentsTemplateId { get { return _tournamentsTemplateId; } }

        public void Read(IJSonObject input)
        {
            GameId = input[GameIdKey].Int32Value;

            if (input.Contains(GameJackpotTemplatesKey))
            {
                foreach (var template in input[GameJackpotTemplatesKey].ArrayItems)
                {
                    // Each array item becomes a GameJackpotTemplate through Json.ToObject, and the
                    // array's order is kept.
                    _gameJackpotTemplates.Add(Json.ToObject<GameJackpotTemplate>(template));
                }
            }

            if (input.Contains(TournamentsTemplateIdKey))
            {
                foreach (var id in input[TournamentsTemplateIdKey].ArrayItems)
                {
                    // Each item is read as Int32Value, so [3, 7] yields TournamentsTemplateId 3
                    // then 7.
                    _tournamentsTemplateId.Add(id.Int32Value);
                }
            }
        }
    }
}
