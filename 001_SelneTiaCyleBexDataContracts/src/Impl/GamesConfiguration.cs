/*
 * Builds the lobby's game data from one JSON object. It reads the favourite and history id lists,
 * then walks each category's configurations. TileFactory turns each configuration into a tile, and
 * game tiles are also parsed into GameConfiguration objects indexed by game id.
 */
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class GamesConfiguration : IGamesConfiguration, IJSonReadable
    {
        #region Implementation of IGamesConfiguration

        public IDictionary<GameCategory, IEnumerable<ITileConfiguration>> GameCategories { get; private set; }

        public IDictionary<int, IGameConfiguration> Games { get; private set; }

        public IEnumerable<int> GamesHistory { get; private set; }

        public IEnumerable<int> FavouriteGames { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        public void Read(IJSonObject input)
        {
            // Missing id lists become empty lists, not null.
            var favs = new List<int>();
            if (input.Contains("favourite_games"))
            {
                foreach (var gameId in input["favourite_games"].ArrayItems)
                {
                    favs.Add(gameId.Int32Value);
                }
            }
            FavouriteGames = favs;

            var hist = new List<int>();
            if (input.Contains("game_history"))
            {
                foreach (var gameId in input["game_history"].ArrayItems)
                {
                    hist.Add(gameId.Int32Value);
                }
            }
            GamesHistory = hist;

            Games = new Dictionary<int, IGameConfiguration>();

            GameCategories = new Dictionary<GameCategory, IEnumerable<ITileConfiguration>>();
            if (input.Contains("game_categories"))
            {
                foreach (var category in input["game_categories"].ArrayItems)
                {
                    var gameCategory = GameCategoryFactory.FromString(category["name"].StringValue);
                    // Categories whose name maps to Unknown are logged and left out of
                    // GameCategories.
                    if (gameCategory == GameCategory.Unknown)
                    {
                        Log.Warn(this, "Unknown game category {0}", category["name"].StringValue);

                        continue;
                    }

                    var tiles = new List<ITileConfiguration>();

                    foreach (var configuration in category["game_configurations"].ArrayItems)
                    {
                        var tile = TileFactory.Create(configuration);
                        // TileFactory returns null for unknown config types, and those entries are
                        // dropped.
                        if (tile != null)
                        {
                            tiles.Add(tile);
                        
                            var gameTile = tile as IGameTileConfiguration;
                            if (gameTile != null)
                            {
                                // The same configuration JSON is read a second time as a full game
                                // configuration. If several tiles share a game id, the last one
                                // read wins.
                                Games[gameTile.GameId] = Json.ToObject<GameConfiguration>(configuration);
                            }
                        }
                    }
                    
                    // If two categories map to the same enum value, for example "lobby" and
                    // "default", the later one replaces the earlier tile list.
                    GameCategories[gameCategory] = tiles;
                }    
            }
        }

        #endregion
    }
}
