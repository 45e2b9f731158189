/*
 * Keeps tournaments keyed by template id, plus a per-game index from game id to that game's
 * tournaments, and raises added, removed and updated events as these change. Init must run first.
 * It validates and records the user, reconciles tournaments against the template list, and then
 * calls Update(gamesConfig) to rebuild game assignments. Init also creates _updated, so
 * Update(gamesConfig) needs Init to have run. Later data flows through Update(updates),
 * UpdateSingle, UpdateGroups and UpdateServerTime, and these touch only tournaments already
 * created from templates. Pot queries return -1 when there is nothing to compare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.Core.Async;
using SelneTia.CyleBex.Core.Time;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.Tournaments;
using SelneTia.CyleBex.Domain.Tournaments.Impl;

namespace SelneTia.CyleBex.Domain.Tournaments
{
    public class TournamentsManager : ITournamentsManager
    {
        /// <summary>
        /// The time source is used for server offsets, and both dependencies are passed into each
        /// new Tournament.
        /// </summary>
        public TournamentsManager(ITime time, IDeferredCallFactory deferredCallFactory)
        {
            _time = time;
            _deferredCallFactory = deferredCallFactory;
        }

        /// <summary>
        /// Iterates the live dictionary, so changing the tournaments during enumeration makes the
        /// Dictionary throw InvalidOperationException.
        /// </summary>
        public IEnumerator<ITournament> GetEnumerator()
        {
            foreach (var pair in _tournaments)
            {
                yield return pair.Value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns the live Values view of the game's inner dictionary, not a copy, so later
        /// changes show through. A null game or an unknown game id gives an empty sequence.
        /// </summary>
        public IEnumerable<ITournament> GetAllTournamentsForGame(IGameConfiguration game)
        {
            if (game != null && _gameIdToTournaments.ContainsKey(game.GameId))
            {
                return _gameIdToTournaments[game.GameId].Values;
            }

            return Enumerable.Empty<ITournament>();
        }

        /// <summary>
        /// Casts to ITournamentWritable, so an ITournament of another implementation throws
        /// InvalidCastException.
        /// </summary>
        public int GetId(ITournament tournament)
        {
            return ((ITournamentWritable) tournament).TemplateId;
        }

        public IWinCollection WinCollection
        {
            get { return _winCollection; }
        }

        /// <summary>
        /// Returns the same object as WinCollection, exposed as a sequence of wins.
        /// </summary>
        public IEnumerable<ITournamentWin> TournamentWins
        {
            get { return _winCollection; }
        }

        /// <summary>
        /// Forwards subscriptions straight to the win collection's WinsAdded, so the manager keeps
        /// no handler list of its own.
        /// </summary>
        public event Action<IEnumerable<ITournamentWin>> WinsAdded
        {
            add { WinCollection.WinsAdded += value; }
            remove { WinCollection.WinsAdded -= value; }
        }

        /// <summary>
        /// Filters lazily, so HasQualified is read when the result is enumerated, not at call time.
        /// </summary>
        public IEnumerable<ITournament> GetQualifiedTournamentsForGame(IGameConfiguration game)
        {
            return GetAllTournamentsForGame(game).Where(t => t.HasQualified);
        }

        /// <summary>
        /// Returns -1 for a null game, an unknown game id or a game with no tournaments. Otherwise
        /// it returns the largest HighestPotAmount, so pots of 50 and 200 give 200.
        /// </summary>
        public long GetHighestPotForGame(IGameConfiguration game)
        {
            if (game == null || !_gameIdToTournaments.ContainsKey(game.GameId)
                || (_gameIdToTournaments[game.GameId].Count == 0))
            {
                return -1;
            }

            return GetHighestPot(_gameIdToTournaments[game.GameId].Values);
        }

        public IEnumerable<ITournament> QualifiedTournaments
        {
            get { return _tournaments.Values.Where(t => t.HasQualified); }
        }

        public long GetHighestPot()
        {
            return GetHighestPot(_tournaments.Values);
        }

        /// <summary>
        /// Starts at -1, so an empty sequence returns -1. For example, pots of 30, 120 and 80
        /// return 120.
        /// </summary>
        private long GetHighestPot(IEnumerable<ITournamentWritable> tournaments)
        {
            var result = -1L;
            foreach (var tournament in tournaments)
            {
                if (result < tournament.HighestPotAmount)
                {
                    result = tournament.HighestPotAmount;
                }
            }

            return result;
        }

        public event Action<IEnumerable<ITournament>> TournamentsRemoved;

        public event Action<IEnumerable<ITournament>> TournamentsAdded;

        /// <summary>
        /// Raised by Update(gamesConfig), Update(updates) and UpdateSingle, each time with the
        /// tournaments touched in that call.
        /// </summary>
        public event Action<IEnumerable<ITournament>> Updated;

        /// <summary>
        /// The user is checked first, so an invalid user throws before any state changes.
        /// Tournaments are reconciled next, and games are assigned last, because
        /// Update(gamesConfig) only assigns ids that already exist in _tournaments.
        /// </summary>
        public void Init(IEnumerable<ITournamentTemplate> templates, IGamesConfiguration gamesConfig,
            IPlayer user)
        {
            Update(user);
            // A fresh list that gathers tournaments refreshed from templates; Update(gamesConfig)
            // drains it at the end.
            _updated = new List<ITournament>();

            var added = new List<ITournament>();
            // Every existing tournament starts out as obsolete and is struck off when its template
            // id appears. For example, existing {1,2} with templates {2,3} adds 3, updates 2 and
            // removes 1.
            var obsolete = _tournaments.Values.ToList();
            foreach (var tournamentTemplate in templates)
            {
                if (tournamentTemplate == null)
                {
                    continue;
                }

                // A new template id creates a Tournament. A known id keeps the same object and
                // only refreshes its template, so references held elsewhere keep pointing at the
                // live tournament.
                if (!_tournaments.ContainsKey(tournamentTemplate.TemplateId))
                {
                    _tournaments[tournamentTemplate.TemplateId] =
                        new Tournament(_time, tournamentTemplate, _deferredCallFactory);
                    added.Add(_tournaments[tournamentTemplate.TemplateId]);
                }
                else
                {
                    _tournaments[tournamentTemplate.TemplateId].UpdateTemplate(tournamentTemplate);
                    _updated.Add(_tournaments[tournamentTemplate.TemplateId]);
                }

                // If a template id appears twice, its second occurrence takes the update branch,
                // and removing an item already absent from the list does nothing.
                obsolete.Remove(_tournaments[tournamentTemplate.TemplateId]);
            }

            // Drops obsolete tournaments from both maps. The inner lookup relies on each game in
            // AssignedGames still having an entry in the per-game index; otherwise the indexer
            // throws.
            foreach (var tournament in obsolete)
            {
                _tournaments.Remove(tournament.TemplateId);
                foreach (var gameConfiguration in tournament.AssignedGames)
                {
                    _gameIdToTournaments[gameConfiguration.GameId].Remove(tournament.TemplateId);
                }
            }

            if (added.Any() && TournamentsAdded != null)
            {
                TournamentsAdded(added);
            }

            if (obsolete.Any())
            {
                // Tournaments are disposed before TournamentsRemoved fires, so listeners receive
                // objects that are already disposed.
                obsolete.ForEach(r => r.Dispose());

                if (TournamentsRemoved != null)
                {
                    TournamentsRemoved(obsolete);
                }
            }

            // If gamesConfig is null this returns at once, and the template-refreshed tournaments
            // stay in _updated until a later Update(gamesConfig) reports them or the next Init
            // resets the list.
            Update(gamesConfig);
        }

        /// <summary>
        /// Assigns and indexes each configured tournament id under its game, then drops index
        /// entries the config no longer lists, and finally prunes games left without tournaments.
        /// </summary>
        public void Update(IGamesConfiguration gamesConfig)
        {
            if (gamesConfig == null)
            {
                return;
            }

            foreach (var gameConfiguration in gamesConfig.Games.Values)
            {
                if (gameConfiguration == null)
                {
                    continue;
                }

                // Creates the game's inner map on first sight. If none of its ids are known, the
                // map stays empty and is pruned below.
                if (!_gameIdToTournaments.ContainsKey(gameConfiguration.GameId))
                {
                    _gameIdToTournaments[gameConfiguration.GameId] = new Dictionary<int, ITournamentWritable>();
                }

                foreach (var id in gameConfiguration.TournamentsTemplateId)
                {
                    // Ids with no tournament from Init are skipped, so configuration cannot create
                    // tournaments.
                    if (!_tournaments.ContainsKey(id))
                    {
                        continue;
                    }

                    _tournaments[id].AssignToGame(gameConfiguration);
                    // Assignment is reapplied and reported on every call, even when the tournament
                    // was already on this game.
                    _updated.Add(_tournaments[id]);
                    _gameIdToTournaments[gameConfiguration.GameId][id] = _tournaments[id];
                }
            }

            var emptyKeys = new List<int>();
            foreach (var record in _gameIdToTournaments)
            {
                // A game missing from the config loses all of its tournaments; otherwise only the
                // ids no longer listed go. For example, index 7:{1,2} with config 7:[2,3] removes
                // 1 from game 7.
                var obsolete = gamesConfig.Games.ContainsKey(record.Key)
                    ? record.Value.Keys.Except(gamesConfig.Games[record.Key].TournamentsTemplateId).ToList()
                    : record.Value.Keys.ToList();
                // The keys are copied with ToList, so record.Value can be modified inside this
                // loop.
                foreach (var id in obsolete)
                {
                    _tournaments[id].RemoveFromGame(record.Key);
                    record.Value.Remove(id);
                    _updated.Add(_tournaments[id]);
                }

                if (record.Value.Count == 0)
                {
                    emptyKeys.Add(record.Key);
                }
            }

            // Empty games are collected first and removed after the loop, because removing from
            // _gameIdToTournaments while enumerating it would throw.
            foreach (var key in emptyKeys)
            {
                _gameIdToTournaments.Remove(key);
            }

            // When nothing changed, this returns without raising Updated and without replacing the
            // list.
            if (!_updated.Any())
            {
                return;
            }

            if (Updated != null)
            {
                Updated(_updated);
            }

            // A new list is assigned rather than clearing the old one, so listeners that kept the
            // collection passed to Updated still see its contents.
            _updated = new List<ITournament>();
        }

        /// <summary>
        /// Unknown template ids are ignored, and no event is raised.
        /// </summary>
        public void UpdateGroups(int templateId, IEnumerable<IGroup> groups)
        {
            if (!_tournaments.ContainsKey(templateId))
            {
                return;
            }

            _tournaments[templateId].UpdateGroups(groups);
        }

        /// <summary>
        /// Computes one offset from the server time and gives the same value to every tournament.
        /// </summary>
        public void UpdateServerTime(DateTime serverTime)
        {
            var timeOffset = _time.GetTimeOffset(serverTime);
            foreach (var tournamentWritable in _tournaments.Values)
            {
                tournamentWritable.UpdateServerTimeOffset(timeOffset);
            }
        }

        /// <summary>
        /// Any tournament in scope that gets no entry in this batch is disqualified. The scope is
        /// all tournaments, or only those indexed under currentGameId when it is given.
        /// </summary>
        public void Update(IEnumerable<ITournamentData> updates, int? currentGameId = null)
        {
            if (updates == null)
            {
                return;
            }

            var updated = new List<ITournament>();
            // The copy lets entries be struck off while updates are applied. With currentGameId,
            // that game must be in the index, or the lookup throws KeyNotFoundException. For
            // example, scope {1,2,3} with updates for 1 and 3 disqualifies 2 and reports [1,3].
            var existed = currentGameId == null
                ? _tournaments.ToDictionary(x => x.Key, x => x.Value)
                : _tournaments.Where(x => _gameIdToTournaments[currentGameId.Value].ContainsKey(x.Key))
                    .ToDictionary(x => x.Key, x => x.Value);

            foreach (var update in updates)
            {
                var template = update == null ? null : update.Template;
                // Entries with no template or an unknown id are skipped. An update for a known
                // tournament outside the current game is still applied and reported.
                if (template == null || !_tournaments.ContainsKey(template.TemplateId))
                {
                    continue;
                }

                var tournament = _tournaments[template.TemplateId];
                tournament.Update(update);
                updated.Add(tournament);
                existed.Remove(tournament.TemplateId);
            }

            foreach (var tournamentWritable in existed.Values)
            {
                tournamentWritable.Disqualify();
            }

            // Disqualification alone raises no event; Updated fires only when at least one
            // tournament received data.
            if (!updated.Any())
            {
                return;
            }

            if (Updated != null)
            {
                Updated(updated);
            }
        }

        /// <summary>
        /// Uses the first entry for templateId; only when there is none is templateId disqualified.
        /// A null updates throws.
        /// </summary>
        public void UpdateSingle(IEnumerable<ITournamentData> updates, int templateId)
        {
            // An unknown templateId returns before updates is read, so in that case a null updates
            // does not throw.
            if (!_tournaments.ContainsKey(templateId))
            {
                return;
            }

            var data = updates.FirstOrDefault(
                t => t != null && t.Template != null && t.Template.TemplateId == templateId);
            if (data == null)
            {
                _tournaments[templateId].Disqualify();
                return;
            }

            // The filter above guarantees that data.Template.TemplateId equals templateId.
            var tournament = _tournaments[data.Template.TemplateId];

            tournament.Update(data);
            if (Updated != null)
            {
                Updated(new[] { tournament });
            }
        }

        /// <summary>
        /// Throws ArgumentException for a null user or an empty PlatformAccountId. Otherwise it
        /// stores the user, whose GameAccountId IsCurrentUser compares against leaderboard entries.
        /// </summary>
        private void Update(IPlayer user)
        {
            if ( user == null || string.IsNullOrEmpty(user.PlatformAccountId))
            {
                throw new ArgumentException("Invalid user: " + (user == null ? null : user.PlatformAccountId));
            }

            Extensions.UserExtensions.SetUser(user);
        }

        private readonly ITime _time;
        private readonly IDeferredCallFactory _deferredCallFactory;
        /// <summary>
        /// Readonly and created once, so WinsAdded subscriptions forwarded to it survive across
        /// Init calls.
        /// </summary>
        private readonly IWinCollection _winCollection = new WinCollection();
        /// <summary>
        /// Maps game id to a map of template id to tournament; games left empty are pruned by
        /// Update(gamesConfig).
        /// </summary>
        private readonly IDictionary<int, IDictionary<int, ITournamentWritable>> _gameIdToTournaments = new Dictionary<int, IDictionary<int, ITournamentWritable>>();
        private IDictionary<int, ITournamentWritable> _tournaments = new Dictionary<int, ITournamentWritable>();
        /// <summary>
        /// Null until Init runs. It then collects tournaments touched by template or game changes
        /// until Update(gamesConfig) reports them.
        /// </summary>
        private ICollection<ITournament> _updated;
    }
}
