/*
 * Holds one game's jackpots in two dictionaries keyed by template id: in-game progressives (Sap,
 * Fixed and Wap types) and bolt-on jackpots (every other type). AssignJackpots fills both from a
 * supplied dictionary and must run before the queries; until then the queries see no jackpots and
 * return empty, false or null results. Tier queries choose jackpots by bet: progressive tiers are
 * merged by position across templates, and bolt-on jackpots are picked by type and wager range.
 * Removal checks both dictionaries and raises JackpotRemoved for each entry it actually removes.
 */
namespace SelneTia.CyleBex.Domain.Jackpots.v2.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DataContracts;

    internal class JackpotGame : IJackpotGame
    {
        /// <summary>
        /// Receives every assigned jackpot whose template type is not Sap, Fixed or Wap.
        /// </summary>
        private readonly IDictionary<int, Jackpot> _boltOnJackpots = new Dictionary<int, Jackpot>();
        /// <summary>
        /// Several entries here can each supply tiers, and GetInGameProgressiveTiers combines them
        /// into one set by position.
        /// </summary>
        private readonly IDictionary<int, Jackpot> _inGameProgressiveJackpots = new Dictionary<int, Jackpot>();
        /// <summary>
        /// Supplies the game id and the list of templates that AssignJackpots filters against.
        /// </summary>
        private IGameConfiguration _gameConfiguration;

        public JackpotGame(IGameConfiguration game)
        {
            _gameConfiguration = game;
        }

        /// <summary>
        /// Raised once per removed dictionary entry with the removed jackpot; ids that are not held
        /// raise nothing.
        /// </summary>
        public event Action<IJackpot> JackpotRemoved;

        #region IJackpotGame Members

        /// <summary>
        /// Keeps only the templates listed in the game configuration that are also present in
        /// jackpots; other entries are ignored. A repeat call adds or overwrites entries without
        /// clearing old ones, but recomputes IsSinglePlayerGame from the new input.
        /// </summary>
        public void AssignJackpots(IDictionary<int, Jackpot> jackpots)
        {
            // Starts true only if the game lists at least one template; if none of the listed
            // templates is found in jackpots, it stays true.
            IsSinglePlayerGame = _gameConfiguration.GameJackpotTemplates.Count > 0;

            foreach (var gameTemplate in _gameConfiguration.GameJackpotTemplates)
            {
                Jackpot jackpot;
                if (jackpots.TryGetValue(gameTemplate.Id, out jackpot))
                {
                    // we are a single player if all jackpots are SP
                    // doing it this way means we only need to exit this loop when
                    // we know we are NOT single player
                    IsSinglePlayerGame &= IsSinglePlayerJackpot(jackpot.Template.Type);

                    if (IsInGameProgressive(jackpot.Template.Type))
                    {
                        _inGameProgressiveJackpots[gameTemplate.Id] = jackpot;
                    }
                    else
                    {
                        _boltOnJackpots[gameTemplate.Id] = jackpot;
                    }
                }
            }
        }

        // There are multitier jackpots for GCG that exist in multiple templates.
        // Each template represents a single tier. We need to create one tier from many templates.
        // JKPTS-876
        public ICollection<ITier> GetInGameProgressiveTiers(long betLevel = long.MaxValue)
        {
            // Maps tier position to the template id chosen to supply it. Example: A (MinWager 100,
            // positions 0 and 1) and B (MinWager 500, positions 0 and 2). At bet 600 both qualify:
            // 0 comes from B, 1 from A and 2 from B. At bet 200 only A qualifies and supplies 0
            // and 1, then the second pass takes 2 from B. With the default bet every template
            // qualifies.
            IDictionary<int, int> tierMap = new Dictionary<int, int>();

            // Make sure we have all the tiers from templates that qualify.
            foreach (var hit in from jackpot in _inGameProgressiveJackpots.Values
                                where jackpot.Template.MinWager <= betLevel
                                from tier in ((IInGameProgressiveJackpotTemplate)jackpot.Template).Tiers
                                select new { tier.Position, TemplateId = jackpot.Template.Id })
            {
                // Among qualifying templates, the highest MinWager wins a position; on a tie the
                // first one seen in dictionary order is kept.
                if (!tierMap.ContainsKey(hit.Position) || _inGameProgressiveJackpots[hit.TemplateId].Template.MinWager > _inGameProgressiveJackpots[tierMap[hit.Position]].Template.MinWager)
                {
                    tierMap[hit.Position] = hit.TemplateId;
                }
            }

            // Fill in the positions that no qualifying template provides.
            foreach (var hit in from jackpot in _inGameProgressiveJackpots.Values
                                where jackpot.Template.MinWager > betLevel
                                from tier in ((IInGameProgressiveJackpotTemplate)jackpot.Template).Tiers
                                select new { tier.Position, TemplateId = jackpot.Template.Id }
                                    into h
                                    where !tierMap.ContainsKey(h.Position)
                                    select h)
            {
                // Among non-qualifying templates, the lowest MinWager wins, which is the nearest
                // one the player could reach by raising the bet.
                if (!tierMap.ContainsKey(hit.Position) || _inGameProgressiveJackpots[hit.TemplateId].Template.MinWager < _inGameProgressiveJackpots[tierMap[hit.Position]].Template.MinWager)
                {
                    tierMap[hit.Position] = hit.TemplateId;
                }
            }

            // Keyed by position, so the result comes back in ascending position order whatever the
            // template order.
            var tiers = new SortedList<int, ITier>();
            foreach (var pos in tierMap)
            {
                tiers.Add(pos.Key, _inGameProgressiveJackpots[pos.Value].GetTier(pos.Key));
            }

            return tiers.Values;
        }

        // Gets the single tier jackpot
        public ITier GetSingleTierJackpot(long totalBet = long.MaxValue)
        {
            // Yields tier 0 of the matching Single bolt-on jackpot, or null when no jackpot
            // matches.
            var jackpot = GetBoltOnJackpot(JackpotTemplateType.Single, totalBet);
            return jackpot != null ? jackpot.GetTier(0) : null;
        }

        public ICollection<ITier> GetMultiLevelProgressiveTiers(long totalBet = long.MaxValue)
        {
            var mtjTiers = new List<ITier>();
            // The result is an empty list, not null, when no MultiTier jackpot matches; tiers keep
            // the jackpot's own enumeration order.
            var jackpot = GetBoltOnJackpot(JackpotTemplateType.MultiTier, totalBet);
            if (jackpot != null)
            {
                foreach (var tier in jackpot)
                {
                    mtjTiers.Add(tier);
                }
            }
            return mtjTiers;
        }

        public bool HasTemplate(int templateId)
        {
            return _inGameProgressiveJackpots.ContainsKey(templateId) || _boltOnJackpots.ContainsKey(templateId);
        }

        public bool IsLightningLinkGame
        {
            get
            {
                // Only in-game progressives are checked; the first linked Fixed-type jackpot makes
                // this true.
                foreach (var jackpot in _inGameProgressiveJackpots.Values)
                {
                    if (jackpot.IsLinked && jackpot.Template.Type == JackpotTemplateType.Fixed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Set only by AssignJackpots; true when every configured template found there is of Sap
        /// type.
        /// </summary>
        public bool IsSinglePlayerGame { get; private set; }

        public bool HasInGameProgressives
        {
            get { return _inGameProgressiveJackpots.Count > 0; }
        }

        public bool HasBoltOnJackpots
        {
            get { return _boltOnJackpots.Count > 0; }
        }

        public int GameId
        {
            get { return _gameConfiguration.GameId; }
        }

        public bool HasQualifyingJackpots(long betLevel)
        {
            // A jackpot qualifies when betLevel lies within its inclusive MinWager to MaxWager
            // range.
            return HasQualifyingJackpot(_inGameProgressiveJackpots.Values, betLevel) || HasQualifyingJackpot(_boltOnJackpots.Values, betLevel);
        }

        public bool HasJackpotsOfType(JackpotTemplateType type)
        {
            // A type can only land in one dictionary, so only that dictionary is searched.
            return IsInGameProgressive(type)
                ? HasJackpotsOfType(type, _inGameProgressiveJackpots.Values)
                : HasJackpotsOfType(type, _boltOnJackpots.Values);
        }

        public ICollection<ITier> GetAllTiers()
        {
            var tiers = new List<ITier>();
            foreach (var jackpot in _inGameProgressiveJackpots.Values)
            {
                // Each jackpot enumerates as its tiers; progressive tiers come first, then bolt-on
                // tiers.
                tiers.AddRange(jackpot);
            }

            foreach (var jackpot in _boltOnJackpots.Values)
            {
                tiers.AddRange(jackpot);
            }

            return tiers;
        }

        /// <summary>
        ///   Removes the jackpot from the collection of jackpots for this game.
        /// </summary>
        /// <param name="jackpot"> jackpot to remove </param>
        public void RemoveJackpot(IJackpot jackpot)
        {
            RemoveJackpot(jackpot.Template.Id);
        }

        /// <summary>
        ///   Removes Jackpot from the collection of jackpots
        /// </summary>
        /// <param name="templateId"> id to remove. </param>
        public void RemoveJackpot(int templateId)
        {
            RemoveJackpot(_inGameProgressiveJackpots, templateId);
            // An id is looked up in both dictionaries, so at most one event per dictionary is
            // raised.
            RemoveJackpot(_boltOnJackpots, templateId);
        }

        private void RemoveJackpot(IDictionary<int, Jackpot> collection, int id)
        {
            Jackpot jackpot;
            if (collection.TryGetValue(id, out jackpot))
            {
                // Copying the handler to a local before the null check keeps an unsubscribe
                // between the check and the call from causing a null invocation.
                Action<IJackpot> jackpotRemoved = JackpotRemoved;
                if (collection.Remove(id) && jackpotRemoved != null)
                {
                    jackpotRemoved(jackpot);
                }
            }
        }

        public bool HasTemplates
        {
            get { return _inGameProgressiveJackpots.Count + _boltOnJackpots.Count > 0; }
        }

        public IEnumerable<int> Templates
        {
            // Lazy concatenation: progressive ids first, then bolt-on ids, read when enumerated,
            // not when the property is accessed.
            get { return _inGameProgressiveJackpots.Keys.Concat(_boltOnJackpots.Keys); }
        }

        public bool IsLinked
        {
            // True as soon as any jackpot's template has a LinkType other than None; the iterator
            // stops at the first match.
            get { return JackpotIterator.FirstOrDefault(arg => arg.Template.LinkType != LinkType.None) != null; }
        }

        public bool HasLink(LinkType linkType)
        {
            return JackpotIterator.FirstOrDefault(arg => arg.Template.LinkType == linkType) != null;
        }

        #endregion

        private static bool IsInGameProgressive(JackpotTemplateType type)
        {
            return type == JackpotTemplateType.Sap ||
                   type == JackpotTemplateType.Fixed ||
                   type == JackpotTemplateType.Wap;
        }

        private static bool HasJackpotsOfType(JackpotTemplateType type, IEnumerable<Jackpot> jackpots)
        {
            return jackpots.FirstOrDefault(arg => arg.Template.Type == type) != null;
        }

        private IJackpot GetBoltOnJackpot(JackpotTemplateType type, long totalBet = long.MaxValue)
        {
            // Special case for GetJackpotType because we are not given a total bet
            if (totalBet == long.MaxValue)
            {
                // With no bet supplied, the jackpot with the highest MinWager wins. For example,
                // MinWagers 50 and 200 yield the 200 one.
                return _boltOnJackpots.Values.Where(arg => arg.Template.Type == type).OrderByDescending(arg => arg.Template.MinWager).FirstOrDefault();
            }
            // Otherwise the first jackpot whose inclusive wager range holds the bet is chosen;
            // with overlapping ranges, dictionary order decides.
            return _boltOnJackpots.Values
                .FirstOrDefault(arg => arg.Template.Type == type && arg.Template.MinWager <= totalBet &&
                                       totalBet <= arg.Template.MaxWager);
        }

        private static bool HasQualifyingJackpot(IEnumerable<Jackpot> jackpots, long betLevel)
        {
            return jackpots.FirstOrDefault(arg => arg.Template.MinWager <= betLevel && betLevel <= arg.Template.MaxWager) != null;
        }

        private static bool IsSinglePlayerJackpot(JackpotTemplateType type)
        {
            return type == JackpotTemplateType.Sap;
        }

        /// <summary>
        /// Yields lazily, progressive jackpots before bolt-on ones, so the FirstOrDefault callers
        /// stop early.
        /// </summary>
        private IEnumerable<Jackpot> JackpotIterator
        {
            get
            {
                foreach (var kvp in _inGameProgressiveJackpots)
                {
                    yield return kvp.Value;
                }
                foreach (var kvp in _boltOnJackpots)
                {
                    yield return kvp.Value;
                }
            }
        }
    }
}
