/*
 * Maps a JSON description of an allocated item onto typed properties. Read checks each key before
 * using it. It turns the item_type and expiration_type strings into enum values through the two
 * nested factories. It also merges the single game_id with the game_ids array into one
 * de-duplicated list of ints. GameId then exposes the first entry of that list, or -1 when there
 * is none. Properties whose key is absent stay at their default on a fresh instance; GameIds and
 * ExpirationType are the exception, since Read always assigns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl {
    class AllocatedItem : IAllocatedItem, IJSonReadable {
        public AllocatedItem() {
        }

        public string Id { get; private set; }
        public AllocatedItemType ItemType { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// Returns the first id in GameIds, or -1 when GameIds is null (Read not yet called) or
        /// empty. For example, with game_id "7" and game_ids ["7","9"] the list is [7, 9], so this
        /// returns 7.
        /// </summary>
        public int GameId {
            get {
                if (GameIds == null) {
                    return -1;
                }
                using (var enumerator = GameIds.GetEnumerator()) {
                    if (enumerator.MoveNext())
                        return enumerator.Current;
                    return -1;
                }
            }
        }

        public ICollection<int> GameIds { get; private set; }

        public string AssetId { get; private set; }
        public bool? Active { get; private set; }
        public long? SecondsToExpire { get; private set; }
        public ExpirationType ExpirationType { get; private set; }
        public int? Value { get; private set; }


        private const string AllocatedItemIdKey = "allocated_item_id";
        private const string ItemTypeKey = "item_type";
        private const string DescriptionKey = "description";
        private const string GameIdKey = "game_id";
        private const string GameIdsKey = "game_ids";
        private const string AssetIdKey = "asset_id";
        private const string ActiveKey = "active";
        private const string SecondsToExpireKey = "seconds_to_expire";
        private const string ExpirationTypeKey = "expiration_type";
        private const string ValueKey = "value";

        /// <summary>
        /// Any string other than the two known names, null included, falls to the default case and
        /// maps to None instead of throwing.
        /// </summary>
        private static class ExpirationTypeFactory {
            public static ExpirationType Create(string typename) {
                switch (typename) {
                    case "within_period":
                        return ExpirationType.WithinPeriod;
                    case "never":
                        return ExpirationType.Never;
                    default:
                        return ExpirationType.None;
                }
            }
        }
        /// <summary>
        /// Any other type string maps to Unknown, so an unrecognised type still yields an item
        /// rather than failing the read.
        /// </summary>
        private static class AllocatedItemTypeFactory {
            public static AllocatedItemType Create(string typename) {
                switch (typename) {
                    case "game_unlock":
                        return AllocatedItemType.GameUnlock;
                    case "xp_multiplier":
                        return AllocatedItemType.XpMultiplier;
                    case "label":
                        return AllocatedItemType.Label;
                    default:
                        return AllocatedItemType.Unknown;
                }
            }
        }

        /// <summary>
        /// Each member is copied only when its key is present. Enum-valued members go through the
        /// nested factories above.
        /// </summary>
        public void Read(IJSonObject input) {
            if (input.Contains(AllocatedItemIdKey))
                this.Id = input[AllocatedItemIdKey].StringValue;
            if (input.Contains(ItemTypeKey))
                this.ItemType = AllocatedItemTypeFactory.Create(input[ItemTypeKey].StringValue);
            if (input.Contains(DescriptionKey))
                this.Description = input[DescriptionKey].StringValue;
            // The single game_id is added first without a duplicate check, so it sits at index 0
            // and becomes GameId. A game_ids entry is added only if not already present. Values
            // whose string form does not parse as an int are logged as warnings and skipped.
            var gameIdList = new List<int>();
            int gId;
            if (input.Contains(GameIdKey)) {
                if (int.TryParse(input[GameIdKey].StringValue, out gId))
                    gameIdList.Add(gId);
                else
                    Log.Warn(this, "Game Id exists but was not an int {0}", input[GameIdKey]);
            }
            if (input.Contains(GameIdsKey)) {
                foreach (var gameId in input[GameIdsKey].ArrayItems) {
                    if (int.TryParse(gameId.StringValue, out gId)) {
                        if (!gameIdList.Contains(gId))
                            gameIdList.Add(gId);
                    }
                    else
                        Log.Warn(this, "Game Id exists but was not an int {0}", gameId);
                }
            }
            GameIds = gameIdList;
            if (input.Contains(AssetIdKey))
                this.AssetId = input[AssetIdKey].StringValue;
            if (input.Contains(ActiveKey))
                this.Active = input[ActiveKey].BooleanValue;
            // A JSON null is skipped, so the nullable SecondsToExpire stays null, just as when the
            // key is missing.
            if (input.Contains(SecondsToExpireKey) && !input[SecondsToExpireKey].IsNull)
                SecondsToExpire = input[SecondsToExpireKey].Int64Value;
            // Reset before the optional read, so a missing expiration_type yields None.
            ExpirationType = ExpirationType.None;
            if (input.Contains(ExpirationTypeKey))
                ExpirationType = ExpirationTypeFactory.Create(input[ExpirationTypeKey].StringValue);
            if (input.Contains(ValueKey))
                this.Value = input[ValueKey].Int32Value;
        }

    }
}
