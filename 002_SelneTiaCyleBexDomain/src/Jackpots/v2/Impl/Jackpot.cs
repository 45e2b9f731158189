/*
 * Keeps one jackpot's template, its per-position tiers and the games linked to it, and pushes each
 * accepted status into the tiers. Tiers are built once from the template in the constructor, and
 * every later status assignment updates them through the Status setter. Incoming statuses pass a
 * timestamp check that also advances the last-seen time, so Update and UpdateWinningJackpot drop
 * stale or repeated messages. Assigned games are copied into every tier, and enumeration yields
 * tiers in template order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.Core.Logging;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots.v2.Impl
{
    internal class Jackpot : IJackpot
    {
        /// <summary>
        /// Keyed by tier position and filled only by CreateTiers, so its keys match the template's
        /// positions.
        /// </summary>
        private IDictionary<int, IMutableTier> Tiers = new Dictionary<int, IMutableTier>();
        /// <summary>
        /// Keyed by game id; its size decides IsLinked and HasGames.
        /// </summary>
        public readonly IDictionary<int, IGameJackpotTemplate> Games = new Dictionary<int, IGameJackpotTemplate>();
        /// <summary>
        /// Starts at MinValue, so the first status with any later timestamp is accepted.
        /// </summary>
        private DateTime _lastUpdated = DateTime.MinValue;
        private IJackpotStatus _status;

        public Jackpot(IJackpotTemplate template)
        {
            Template = template;
            CreateTiers();
        }

        public IJackpotTemplate Template { get; private set; }
        
        public IJackpotStatus Status
        {
            get { return _status; }
            // Assigning a status rewrites the tier values immediately, without the timestamp check
            // that Update applies.
            set
            {
                _status = value;
                UpdateTiers(_status);
            }
        }

        public bool IsLinked { get { return Games.Count > 1; } }

        public bool HasGames { get { return Games.Count > 0; } }

        public void Update(IJackpotStatus status)
        {
            if (ShouldUpdate(status))
            {
                Status = status;
            }
        }

        /// <summary>
        /// Example with _lastUpdated at 10:00: a 10:05 status returns true and moves it to 10:05,
        /// while a second 10:05 status or a 09:00 status returns false. A status without a
        /// timestamp returns true without moving it, and a null status returns false because the
        /// lifted comparison is false.
        /// </summary>
        private bool ShouldUpdate(IJackpotStatus status)
        {
            var doUpdate = status?.Timestamp > _lastUpdated;
            if (doUpdate)
            {
                _lastUpdated = status.Timestamp.Value;
            }
            else if (status != null && status.Timestamp == null)
            {
                return true;
            }
            return doUpdate;
        }

        /// <summary>
        /// Applies a win: the jackpot values come from the incoming status, and tiers keep their
        /// current status unless a non Fixed tier won.
        /// </summary>
        public void UpdateWinningJackpot(IJackpotStatus status)
        {
            // ShouldUpdate has already advanced _lastUpdated, so the result below is assigned to
            // Status directly; passing it through Update would compare equal timestamps and be
            // discarded.
            if (!ShouldUpdate(status))
            {
                return;
            }

            // IsScalable is carried over from the current status, and the current tier list stays
            // the default until the merge below replaces it.
            var newStatus = new JackpotStatus
            {
                Value = status.Value,
                StartingFund = status.StartingFund,
                TemplateId = status.TemplateId,
                JackpotTierStatuses = Status.JackpotTierStatuses,
                IsScalable = Status.IsScalable,
                Timestamp = status.Timestamp
            };

            IDictionary<int, JackpotTemplateType> typeMap;
            // The type map is only built when the message carries tier statuses. If the message
            // has no tier statuses, or the template has no tier types, only the jackpot-wide
            // values change and the tiers are re-applied from the current list.
            if(status.JackpotTierStatuses == null || (typeMap = ToTypeMap(Template)).Count == 0)
            {
                Status = newStatus;
                return;
            }

            // Duplicate positions in the win message make ToDictionary throw ArgumentException. A
            // current position that is missing from the template's type map throws
            // KeyNotFoundException in the loop.
            var winning = status.JackpotTierStatuses.ToDictionary(arg => arg.Position, arg => arg);
            // A new list keeps the current status's collection unchanged and follows the current
            // tiers' order; winning positions that are not current tiers are dropped.
            newStatus.JackpotTierStatuses = new List<IJackpotTierStatus>();
            // Example: current tiers 0,1,2 with a win on 1 gives tier 1 from the winning status, 0
            // and 2 unchanged; a Fixed tier keeps its current status even when it won.
            foreach (var jackpotTierStatus in Status.JackpotTierStatuses)
            {
                if (typeMap[jackpotTierStatus.Position] != JackpotTemplateType.Fixed && winning.ContainsKey(jackpotTierStatus.Position))
                {
                    newStatus.JackpotTierStatuses.Add(winning[jackpotTierStatus.Position]);
                }
                else
                {
                    newStatus.JackpotTierStatuses.Add(jackpotTierStatus);
                }
            }
                
            Status = newStatus;
        }

        public ITier GetTier(int position)
        {
            if (!Tiers.ContainsKey(position))
            {
                throw new KeyNotFoundException("No Jackpot Tier for position " + position + " for template " +
                                               Template.Id + "\n");
            }

            return Tiers[position];
        }

        /// <summary>
        /// A template id mismatch only logs and changes nothing. A repeated game id overwrites its
        /// earlier entry and is sent to every tier again.
        /// </summary>
        public void AssignGame(int id, IGameJackpotTemplate template)
        {
            if (template.Id != Template.Id)
            {
                Log.Info(this, "Cannot assign game to jackpot due to template id mismatch. Given {0}, expected {1}",
				               template.Id, Template.Id);
                return;
            }

            Games[id] = template;
            foreach (var tier in Tiers.Values)
            {
                tier.AssignGame(id, template);
            }
        }

        public void UnassignGame(int id)
        {
            // Tiers are told only when the id was actually assigned.
            if (Games.Remove(id))
            {
                foreach (var tier in Tiers.Values)
                {
                    tier.UnassignGame(id);
                }
            }
        }

        /// <summary>
        /// Lazily yields tiers in the template's order through GetTier; an unrecognised template
        /// type yields nothing.
        /// </summary>
        public IEnumerator<ITier> GetEnumerator()
        {
            switch (Template.Type)
            {
                case JackpotTemplateType.Single:
                    yield return GetTier(0);
                    break;
                case JackpotTemplateType.MultiTier:
                    var mtj = Template as IJackpotMultiTierTemplate;
                    foreach (var tier in mtj.Tiers)
                    {
                        yield return GetTier(tier.Position);
                    }
                    break;
                case JackpotTemplateType.Sap:
                case JackpotTemplateType.Wap:
                case JackpotTemplateType.Fixed:
                    var ingame = Template as IInGameProgressiveJackpotTemplate;
                    foreach (var tier in ingame.Tiers)
                    {
                        yield return GetTier(tier.Position);
                    }
                    break;
                default:
                    yield break;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Builds one tier per template position; Single always has a single tier at position 0.
        /// </summary>
        private void CreateTiers()
        {
            // When a template repeats a position, the later tier replaces the earlier one. An
            // unrecognised type creates no tiers, so GetTier throws for every position.
            switch (Template.Type)
            {
                case JackpotTemplateType.Single:
                    Tiers[0] = new JackpotTier(Template, 0);
                    break;
                case JackpotTemplateType.MultiTier:
                    var mtj = Template as IJackpotMultiTierTemplate;
                    foreach (var tierTemplate in mtj.Tiers)
                    {
                        Tiers[tierTemplate.Position] = new JackpotTier(Template, tierTemplate.Position);
                    }
                    break;
                case JackpotTemplateType.Sap:
                case JackpotTemplateType.Wap:
                case JackpotTemplateType.Fixed:
                    var ingame = Template as IInGameProgressiveJackpotTemplate;
                    foreach (var tierTemplate in ingame.Tiers)
                    {
                        Tiers[tierTemplate.Position] = new JackpotTier(Template, tierTemplate.Position);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Single tiers take the jackpot-wide value; other types need JackpotTierStatuses, and an
        /// unknown position throws.
        /// </summary>
        private void UpdateTiers(IJackpotStatus status)
        {
            switch (Template.Type)
            {
                case JackpotTemplateType.Single:
                        Tiers[0].Update(new TierStatus {Value = status.Value, Position = 0, StartingFund = status.StartingFund});
                    break;
                case JackpotTemplateType.MultiTier:
                case JackpotTemplateType.Sap:
                case JackpotTemplateType.Wap:
                case JackpotTemplateType.Fixed:
                    // Tiers missing from the status keep their previous values, and a null
                    // JackpotTierStatuses list throws here.
                    foreach (var tierStatus in status.JackpotTierStatuses)
                    {
                        Tiers[tierStatus.Position].Update(tierStatus);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Built only for Single templates from the jackpot-wide values; IsQualified and TierName
        /// stay at their defaults.
        /// </summary>
        class TierStatus : IJackpotTierStatus
        {
            public bool IsQualified { get; set; }
            public int Position { get; set; }
            public long StartingFund { get; set; }
            public string TierName { get; set; }
            public long Value { get; set; }
        }

        /// <summary>
        /// Holds the merged status that UpdateWinningJackpot builds.
        /// </summary>
        class JackpotStatus : IJackpotStatus
        {
            public ICollection<IJackpotTierStatus> JackpotTierStatuses { get; set; }
            public long StartingFund { get; set; }
            public int TemplateId { get; set; }
            public long Value { get; set; }
            public bool IsScalable { get; set; }
            public DateTime? Timestamp { get; set; }
        }

        /// <summary>
        /// An in-game progressive template is tried before a multi-tier one. Any other template
        /// gives an empty map, which UpdateWinningJackpot treats as having no tier types.
        /// </summary>
        private static IDictionary<int, JackpotTemplateType> ToTypeMap(IJackpotTemplate template)
        {
            var ingame = template as IInGameProgressiveJackpotTemplate;
            if (ingame != null)
                return ingame.Tiers.ToDictionary(arg => arg.Position, arg => arg.Type);

            var mtj = template as IJackpotMultiTierTemplate;
            if (mtj != null)
                return mtj.Tiers.ToDictionary(arg => arg.Position, arg => arg.Type);

            return new Dictionary<int, JackpotTemplateType>();
        }
    }
}
