/*
 * Represents one tier, picked by position, of a jackpot template, and computes what that tier is
 * worth for a given bet. The constructor resolves the tier's template data from the template type
 * and builds a text hash of template id, type and position. Update copies a status's value,
 * starting fund and optional name, then recomputes the value as a percentage of the template's
 * maximum and selects the matching notification threshold. AssignGame records, per game id, topups
 * and scaling multipliers keyed by bet level. The value methods then use either one game's tables
 * or the largest figure across all assigned games.
 */
namespace SelneTia.CyleBex.Domain.Jackpots.v2.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using DataContracts;

    internal class JackpotTier : IMutableTier
    {
        private readonly IJackpotTemplate _template;
        /// <summary>
        /// Maps game id to that game's bet-level tables; more than one entry makes the tier linked.
        /// </summary>
        private readonly IDictionary<int, GameVariables> _games = new Dictionary<int, GameVariables>();

        /// <summary>
        /// CreateHash picks an entry by the type's integer value, so this order must follow the
        /// enum's order; a value past the last index throws IndexOutOfRangeException.
        /// </summary>
        private static string[] EnumStrings = new[] { "Unknown", "Single", "MultiTier", "Sap", "Wap", "Fixed" };

        public JackpotTier(IJackpotTemplate template, int position = 0)
        {
            _template = template;

            // Handle tier retrieval for the 3 different types of templates
            switch (template.Type)
            {
                case JackpotTemplateType.Single:
                    TierTemplate = new TierTemplate { Position = position, Type = template.Type, QualifyingBet = template.MinWager };
                    break;
                case JackpotTemplateType.MultiTier:
                    TierTemplate = (template as IJackpotMultiTierTemplate).Tiers.FirstOrDefault(arg => arg.Position == position);
                    break;
                case JackpotTemplateType.Sap:
                case JackpotTemplateType.Wap:
                case JackpotTemplateType.Fixed:
                    TierTemplate = (template as IInGameProgressiveJackpotTemplate).Tiers.FirstOrDefault(arg => arg.Position == position);
                    break;
            }

            if (TierTemplate == null)
            {
                // Reached when the template has no tier at the requested position.
                throw new NullReferenceException(string.Format("There is no tier at position {0} for template {1}", position, template.Id));
            }

            Name = TierTemplate.Name;
            // For example, template 42 at position 1 gives "42-", then the type's text, then "-1".
            Hash = CreateHash(template.Id, TierTemplate.Type, position);
        }

        private static string CreateHash(int id, JackpotTemplateType type, int position)
        {
            var idStr = new StringBuilder();
            idStr.Append(id);
            idStr.Append("-");
            idStr.Append(EnumStrings[(int)type]);
            idStr.Append("-");
            idStr.Append(position);

            return idStr.ToString();
        }

        public long CurrentValue { get; private set; }

        public INotificationThreshold CurrentNotificationThreshold { get; private set; }

        public JackpotDisplayType DisplayType
        {
            get { return _template.DisplayType; }
        }

        public string Hash { get; private set; }

        public bool HasValidStatus { get; private set; }

        public IJackpotTier TierTemplate { get; private set; }

        public bool IsLightningLink
        {
            // True only for Fixed-type tiers assigned to more than one game.
            get { return TierTemplate.Type == JackpotTemplateType.Fixed && IsLinked; }
        }

        public bool IsLinked
        {
            get { return _games.Count > 1; }
        }

        public bool IsScalable
        {
            get { return _template.IsScalable; }
        }

        public string Name { get; private set; }

        public int Position
        {
            get { return TierTemplate.Position; }
        }

        public long StartingFund { get; private set; }

        public JackpotTemplateType Type
        {
            get { return TierTemplate.Type; }
        }

        public int TemplateId
        {
            get { return _template.Id; }
        }

        public LinkType LinkType
        {
            get { return _template.LinkType; }
        }

        public ICollection<IRequirement> Requirements
        {
            get { return _template.Requirements; }
        }

        //Just check within the template range.
        public bool DoesQualify(long totalBet)
        {
            // Both the template's MinWager and the tier's QualifyingBet must be met. With MinWager
            // 100, QualifyingBet 300 and MaxWager 1000, bet 200 fails, 300 passes and 1001 fails.
            return (_template.MinWager <= totalBet) && (TierTemplate.QualifyingBet <= totalBet) && totalBet <= _template.MaxWager;
        }

        public long GetScaledValueForBet(long betPerLine = long.MaxValue, int? gameId = null)
        {
            return CurrentValue * GetScalingFactorForBet(betPerLine, gameId);
        }

        public long GetTotalCurrentValueForBet(long betPerLine = long.MaxValue, int? gameId = null)
        {
            // Example: CurrentValue 5000, multiplier 3 and topup 200 at that bet level give 15200.
            return GetScaledValueForBet(betPerLine, gameId) + GetTopupForBet(betPerLine, gameId);
        }

        public long GetScalingFactorForBet(long betPerLine = long.MaxValue, int? gameId = null)
        {
            // We need the scalable multiplier for a specific game
            if (gameId != null)
            {
                if (_games.ContainsKey((int)gameId) && _games[(int)gameId].ScalableMultipliers != null)
                {
                    if (_games[(int)gameId].ScalableMultipliers.ContainsKey(betPerLine))
                    {
                        return _games[(int)gameId].ScalableMultipliers[betPerLine];
                    }
                    if (betPerLine == long.MaxValue && _games[(int)gameId].ScalableMultipliers.Count > 0)
                    {
                        return _games[(int)gameId].ScalableMultipliers.Max(arg => arg.Value);
                    }
                }
            }
            // We have to make some assumptions about what the game's scalable multiplier will be
            else if (_games.Count > 0)
            {
                // Looks at all the games for this jackpot tier to make sure we find the highest scaling value
                // The only time a game doesn't have a scalable multiplier is if it is not scalable
                var gameMultipliers = _games.SelectMany(arg => (arg.Value.ScalableMultipliers ?? new Dictionary<long, long>()));

                if (!gameMultipliers.Any())
                {
                    return 1;
                }

                if (betPerLine != long.MaxValue)
                {
                    var lineGameScale = gameMultipliers.Where(arg => arg.Key == betPerLine);

                    return lineGameScale.Any()
                               ? lineGameScale.Max(arg => arg.Value)
                               : 1;
                }

                return gameMultipliers.Max(arg => arg.Value);
            }

            return 1;
        }

        public long GetTopupForBet(long betPerLine = long.MaxValue, int? gameId = null)
        {
            // We need the topup for a specific game
            if (gameId != null)
            {
                if (_games.ContainsKey((int)gameId) && _games[(int)gameId].TierWinTopups != null)
                {
                    if (_games[(int)gameId].TierWinTopups.ContainsKey(betPerLine))
                    {
                        return _games[(int)gameId].TierWinTopups[betPerLine];
                    }
                    if (betPerLine == long.MaxValue && _games[(int)gameId].TierWinTopups.Count > 0)
                    {
                        return _games[(int)gameId].TierWinTopups.Max(arg => arg.Value);
                    }
                }
            }
                // We have to make some assumptions about what the game's topup will be
            else if (_games.Count > 0)
            {
                // Looks at all the games for this jackpot tier to make sure we find the highest topup
                // A game without topups contributes nothing
                var gameTopups = _games.SelectMany(arg => (arg.Value.TierWinTopups ?? new Dictionary<long, long>()));

                if (!gameTopups.Any())
                {
                    return 0;
                }

                if (betPerLine != long.MaxValue)
                {
                    var lineGameTopups = gameTopups.Where(arg => arg.Key == betPerLine);

                    return lineGameTopups.Any()
                               ? lineGameTopups.Max(arg => arg.Value)
                               : 0;
                }

                return gameTopups.Max(arg => arg.Value);
            }

            return 0;
        }

        public void AssignGame(int id, IGameJackpotTemplate gameTemplate)
        {
            // Replaces any earlier entry for this id. Topups become a bet level to this tier's
            // topup map, with 0 where a level has no entry for this position; ToDictionary throws
            // if two topups share a BetLevel.
            _games[id] = new GameVariables
                             {
                                 TierWinTopups = gameTemplate.WinTopups == null ? null : gameTemplate.WinTopups.ToDictionary(key => key.BetLevel, val => val.TopupsPerTier.ContainsKey(Position) ? val.TopupsPerTier[Position] : 0),
                                 ScalableMultipliers = gameTemplate.ScalableMultipliers
                             };
        }

        public void UnassignGame(int id)
        {
            _games.Remove(id);
        }

        public bool IsAssignedToGame(int id)
        {
            return _games.ContainsKey(id);
        }

        public void Update(IJackpotTierStatus status)
        {
            // A null status only clears HasValidStatus; the earlier value, fund, name and
            // threshold stay.
            HasValidStatus = status != null;
            if (HasValidStatus)
            {
                StartingFund = status.StartingFund;
                CurrentValue = status.Value;
                // Example: value 2500 with a maximum of 10000 gives 25.
                _currentPercentage = (float)(CurrentValue * 100) / _template.MaxJackpotAmount;
                UpdateNotificationThreshold();

                // A null tier name keeps the name from the constructor or an earlier update.
                if (status.TierName != null)
                {
                    Name = status.TierName;
                }
            }
        }

        #region Calculation Methods

        /// <summary>
        /// Last percentage computed by Update; UpdateNotificationThreshold is its only reader.
        /// </summary>
        private float _currentPercentage = 0f;

        private void UpdateNotificationThreshold()
        {
            if (_template.NotificationThresholds == null)
            {
                // Without thresholds the previous CurrentNotificationThreshold is kept unchanged.
                return;
            }

            INotificationThreshold threshold = null;

            foreach (var item in _template.NotificationThresholds)
            {
                // Picks the highest threshold not above the current percentage. Thresholds 25, 50
                // and 75 at 60 percent give 50; below 25 the result is null.
                if (item.ThresholdPercentage <= _currentPercentage && (threshold == null || threshold.ThresholdPercentage < item.ThresholdPercentage))
                {
                    threshold = item;
                }
            }

            CurrentNotificationThreshold = threshold;
        }

        /// <summary>
        /// Per-game tables filled by AssignGame; either may be null, and the value methods then
        /// treat that game as contributing nothing.
        /// </summary>
        private class GameVariables
        {
            // Betlevel/TopupValue
            public IDictionary<long, long> TierWinTopups;
            // BetLevel/ScalingMultiplier
            public IDictionary<long, long> ScalableMultipliers;
        }

        #endregion
    }
}
