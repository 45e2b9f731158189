/*
 * Holds jackpots built from templates, keyed by template id, and the games that use them, keyed by
 * game id, and keeps the assignments on both sides in step. Init rebuilds the jackpot set and then
 * runs the game-configuration Update. Status updates only touch templates already in _jackpots,
 * which only Init fills, so they find nothing until Init has run. Status feeds can also drop
 * templates, and removal cascades between jackpots and games, raising JackpotRemoved or
 * JackpotGameRemoved only for entries that were really present. Most changes end in Notify, which
 * hands subscribers either every tier or one game's tiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Jackpots.v2.Impl;

namespace SelneTia.CyleBex.Domain.Jackpots.v2
{
    public class JackpotManager : IJackpotsWriter, IJackpotsReader
    {
        public AssetsProvider AssetsProvider { get; } = new AssetsProvider();
        private IDictionary<int, Jackpot> _jackpots = new Dictionary<int, Jackpot>();
        private IDictionary<int, JackpotGame> _jackpotGames = new Dictionary<int, JackpotGame>();
        /// <summary>
        /// User wins are kept apart from jackpot state: adding them raises the collection's
        /// WinsUpdated, not JackpotsUpdated.
        /// </summary>
        private readonly JackpotWinCollection _userWins = new JackpotWinCollection();

        public event Action<IJackpotGame> JackpotGameRemoved;
        public event Action<IJackpot> JackpotRemoved;

        /// <summary>
        /// One shared empty array, returned by GetRequirements for unknown templates instead of
        /// null.
        /// </summary>
        private static readonly IEnumerable<IRequirement> EmptyRequirements = new IRequirement[0];

        public bool TryGetJackpotGame(int gameId, out IJackpotGame jackpotGame)
        {
            jackpotGame = null;

            if (_jackpotGames.ContainsKey(gameId))
            {
                jackpotGame = _jackpotGames[gameId];
                return true;
            }

            return false;
        }

        public event Action<ICollection<ITier>> JackpotsUpdated;

        public IJackpot GetJackpot(int templateId)
        {
            if (_jackpots.ContainsKey(templateId))
            {
                return _jackpots[templateId];
            }

            return null;
        }

        public IJackpotTier GetJackpotTier(int templateId, int position)
        {
            var jackpot = GetJackpot(templateId);
            if (jackpot == null)
            {
                return null;
            }

            // The tier is cast with as, so the result depends on GetTier returning an
            // IMutableTier.
            return (jackpot.GetTier(position) as IMutableTier).TierTemplate;
        }

        /// <summary>
        /// Flattens the tiers each jackpot enumerates into a new list. The order follows the
        /// dictionary's enumeration.
        /// </summary>
        public ICollection<ITier> GetAllTiers()
        {
            var allTiers = new List<ITier>();
            foreach (var jackpot in _jackpots.Values)
            {
                allTiers.AddRange(jackpot);
            }

            return allTiers;
        }

        public bool IsJackpotLinked(int templateId)
        {
            return (_jackpots.ContainsKey(templateId) && _jackpots[templateId].IsLinked);
        }

        /// <summary>
        /// True only for a linked jackpot whose template type is MultiTier. An unknown template
        /// gives false, because IsJackpotLinked is checked first.
        /// </summary>
        public bool IsLightningLinkJackpot(int templateId)
        {
            return IsJackpotLinked(templateId) && (_jackpots[templateId].Template.Type == JackpotTemplateType.MultiTier);
        }

        public IJackpotWinCollection UserWins
        {
            get { return _userWins; }
        }

        /// <summary>
        /// Initialize done when the game configuration is loaded
        /// </summary>
        public void Init(IEnumerable<IJackpotTemplate> templates, IEnumerable<IGameConfiguration> games)
        {
            // Every template produces a fresh Jackpot. Its status is carried over from the jackpot
            // with the same id, if one existed.
            var newJackpots = new Dictionary<int, Jackpot>();
            foreach (var template in templates)
            {
                // Refresh current jackpots
                newJackpots[template.Id] = new Jackpot(template);
                if (_jackpots.ContainsKey(template.Id))
                {
                    newJackpots[template.Id].Update(_jackpots[template.Id].Status);
                }
            }

            // Jackpots whose templates are missing from this call are dropped by the swap, without
            // a JackpotRemoved event. AssetsProvider is pointed at the same dictionary instance.
            AssetsProvider.Jackpots = _jackpots = newJackpots;

            // Game assignments are rebuilt against the new jackpot objects, because the fresh
            // jackpots start without any games assigned.
            Update(games);
        }

        public void Update(IEnumerable<IGameConfiguration> gamesConfig)
        {
            // Starts with every known game id. Each id found in the configuration is struck off,
            // and the ones left over are removed after the loop.
            var allCurrentGames = new List<int>(_jackpotGames.Keys);
            foreach (var gameConfig in gamesConfig)
            {
                allCurrentGames.Remove(gameConfig.GameId);

                JackpotGame jackpotGame = null;

                // Recover the game
                JackpotGame existingJackpotGame;

                // A known game first has this game unassigned from all its templates, so
                // assignments dropped from the new configuration do not survive. Templates no
                // longer in _jackpots are removed from the game itself.
                if (_jackpotGames.TryGetValue(gameConfig.GameId, out existingJackpotGame))
                {
                    var templatesToDelete = new List<int>();
                    foreach (var templateId in existingJackpotGame.Templates)
                    {
                        if (_jackpots.ContainsKey(templateId))
                        {
                            _jackpots[templateId].UnassignGame(gameConfig.GameId);
                        }
                        else
                        {
                            templatesToDelete.Add(templateId);
                        }
                    }

                    // These templates no longer exist, remove them from the game
                    foreach (var templateToDelete in templatesToDelete)
                    {
                        existingJackpotGame.RemoveJackpot(templateToDelete);
                    }
                }

                // Example: game 7 lists templates 2 and 3, and only 2 exists. Template 2 is
                // assigned, containsJackpot is true, and game 7 is rebuilt. If neither existed,
                // the game would be removed.
                var containsJackpot = false;
                foreach (var gameTemplate in gameConfig.GameJackpotTemplates)
                {
                    if (_jackpots.ContainsKey(gameTemplate.Id))
                    {
                        _jackpots[gameTemplate.Id].AssignGame(gameConfig.GameId, gameTemplate);
                        containsJackpot = true;
                    }
                }

                if(containsJackpot)
                {
                    // Refresh the game
                    jackpotGame = new JackpotGame(gameConfig);
                    jackpotGame.AssignJackpots(_jackpots);
                    // The new JackpotGame replaces any earlier object under the same id, without
                    // raising JackpotGameRemoved for the old one.
                    _jackpotGames[gameConfig.GameId] = jackpotGame;
                }
                else
                {
                    RemoveJackpotGame(gameConfig.GameId);
                }
            }

            // Remove expired games not updated, and their assignments on the jackpots
            foreach (var removedGameId in allCurrentGames)
            {
                // Only templates still present are unassigned. The removed game's entry must still
                // be in _jackpotGames here, since it is removed only after this loop.
                foreach (var templateId in _jackpotGames[removedGameId].Templates.Where(_jackpots.ContainsKey))
                {
                    _jackpots[templateId].UnassignGame(removedGameId);
                }
                RemoveJackpotGame(removedGameId);
            }

            Notify();
        }

        // shouldTryRemove determines if the status update will perform a confirmation process and potentially biffing old data.
        public void Update(IEnumerable<IJackpotStatus> statuses, int? gameId = null, bool shouldTryRemove = true)
        {
            // The input is materialised once because it is enumerated several times below.
            var statusesList = statuses as IList<IJackpotStatus> ?? statuses.ToList();
            // Statuses for unknown templates are ignored and are never added as new jackpots.
            foreach (var status in statusesList.Where(item => _jackpots.ContainsKey(item.TemplateId)))
            {
                _jackpots[status.TemplateId].Update(status);
            }

            if (shouldTryRemove)
            {
                // Without a game id, any jackpot missing from the statuses is removed everywhere,
                // so an empty status list removes every jackpot. With a game id, only that game's
                // missing templates are detached, and a jackpot is deleted only when no game is
                // left.
                if(!gameId.HasValue)
                {
                    var statusTemplates = statusesList.Select(arg => arg.TemplateId);
                    var toBeDeletedTemplates = _jackpots.Keys.Where(arg => !statusTemplates.Contains(arg)).ToArray();
                    foreach (var templateId in toBeDeletedTemplates)
                    {
                        RemoveJackpots(templateId);
                    }
                }
                else
                {
                    JackpotGame game;
                    if (_jackpotGames.TryGetValue(gameId.Value, out game))
                    {
                        var statusTemplates = statusesList.Select(arg => arg.TemplateId);
                        var toBeDeletedTemplates = game.Templates.Where(arg => !statusTemplates.Contains(arg)).ToArray();
                        foreach (var templateId in toBeDeletedTemplates)
                        {
                            RemoveJackpotFromGame(gameId.Value, templateId);
                        }
                    }
                }
            }

            // If the game was removed during cleanup, Notify falls back to sending all tiers.
            Notify(gameId);
        }

        /// <summary>
        /// Notifies only when the template is known. An unknown status changes nothing and raises
        /// nothing.
        /// </summary>
        public void Update(IJackpotStatus status)
        {
            if (_jackpots.ContainsKey(status.TemplateId))
            {
                _jackpots[status.TemplateId].Update(status);
                Notify();
            }
        }

        public void Update(IEnumerable<IJackpotWin> wins)
        {
            _userWins.AddWins(wins);
        }

        public void UpdateWinningJackpot(IJackpotStatus status)
        {
            if (_jackpots.ContainsKey(status.TemplateId))
            {
                _jackpots[status.TemplateId].UpdateWinningJackpot(status);
                Notify();
            }
        }

        /// <summary>
        /// A jackpot qualifies when every given game id is among its assigned games. An empty games
        /// list therefore returns every jackpot. The result is lazy and is evaluated against
        /// current state when enumerated.
        /// </summary>
        public IEnumerable<IJackpot> GetCommonJackpots(IEnumerable<IGameConfiguration> games)
        {
            var gameIds = games.Select(arg => arg.GameId);
            foreach (var jackpot in _jackpots.Values)
            {
                if (!gameIds.Except(jackpot.Games.Keys).Any())
                {
                    yield return jackpot;
                }
            }
        }

        public IEnumerable<IRequirement> GetRequirements(int templateId, int tierPosition = 0)
        {
            Jackpot jackpot;
            if (_jackpots.TryGetValue(templateId, out jackpot))
            {
                // Single templates always use tier 0, whatever tierPosition is passed.
                return jackpot.GetTier(jackpot.Template.Type == JackpotTemplateType.Single ? 0 : tierPosition).Requirements;
            }

            return EmptyRequirements;
        }

        private void RemoveJackpotFromGame(int gameId, int templateId)
        {
            JackpotGame game;
            if (!_jackpotGames.TryGetValue(gameId, out game))
            {
                return;
            }

            TryRemoveJackpotFromGame(gameId, templateId);

            // The jackpot itself is removed only after its last game assignment is gone.
            if (_jackpots.ContainsKey(templateId) && !_jackpots[templateId].HasGames)
            {
                // Remove the jackpot when removed from every games
                Jackpot removedJackpot;
                // The handler is copied to a local first, so it cannot become null between the
                // null check and the call.
                var jackpotRemoved = JackpotRemoved;
                if (_jackpots.TryGetValue(templateId, out removedJackpot) && _jackpots.Remove(templateId) && jackpotRemoved != null)
                {
                    jackpotRemoved(removedJackpot);
                }
            }
        }

        /// <summary>
        /// With no subscribers, it returns before any tier list is built.
        /// </summary>
        private void Notify(int? gameId = null)
        {
            var jackpotsUpdated = JackpotsUpdated;
            if (jackpotsUpdated == null)
            {
                return;
            }

            if(!gameId.HasValue || !_jackpotGames.ContainsKey(gameId.Value))
            {
                jackpotsUpdated(GetAllTiers());
            }
            else
            {
                var gameTiers = _jackpotGames[gameId.Value].GetAllTiers();
                jackpotsUpdated(gameTiers);
            }
        }


        /// <summary>
        /// Callers must ensure gameId exists, because the indexer throws otherwise. It returns
        /// false when the game does not hold the template.
        /// </summary>
        private bool TryRemoveJackpotFromGame(int gameId, int templateId)
        {
            var game = _jackpotGames[gameId];
            if (!game.HasTemplate(templateId))
            {
                return false;
            }

            // Remove game jackpot
            if (_jackpots.ContainsKey(templateId))
            {
                // When the jackpot still exists, both sides are detached. Otherwise only the
                // game's reference by id is dropped.
                game.RemoveJackpot(_jackpots[templateId]);
                _jackpots[templateId].UnassignGame(gameId);
            }
            else
            {
                game.RemoveJackpot(templateId);
            }

            // Clean up the game if there is no jackpot
            if (!game.HasTemplates)
            {
                // A game left with no templates is removed, which raises JackpotGameRemoved.
                RemoveJackpotGame(game.GameId);
            }

            return true;
        }

        private void RemoveJackpots(int templateId)
        {
            // Keys are copied to an array because TryRemoveJackpotFromGame can remove games while
            // the loop runs, and enumerating the live key collection would then fail.
            var allCurrentGames = _jackpotGames.Keys.ToArray();
            for (var i = allCurrentGames.Length - 1; i >= 0; i--)
            {
                TryRemoveJackpotFromGame(allCurrentGames[i], templateId);
            }

            // Remove the jackpot
            Jackpot removedJackpot;
            var jackpotRemoved = JackpotRemoved;
            if (_jackpots.TryGetValue(templateId, out removedJackpot) && _jackpots.Remove(templateId) && jackpotRemoved != null)
            {
                jackpotRemoved(removedJackpot);
            }
        }

        /// <summary>
        /// The event fires only if the game was actually present and removed.
        /// </summary>
        private void RemoveJackpotGame(int gameId)
        {
            var jackpotGameRemoved = JackpotGameRemoved;
            JackpotGame removedGame;
            if (_jackpotGames.TryGetValue(gameId, out removedGame) && _jackpotGames.Remove(gameId) && jackpotGameRemoved != null)
            {
                jackpotGameRemoved(removedGame);
            }
        }
    }
}
