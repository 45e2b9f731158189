/*
 * Reads a level-up notification. The timestamp, account id, level and reward are required keys;
 * the bets-per-line list, collected flag and display mode are optional.
 */
using System;
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LevelUpBonusNotification : ILevelUpBonusNotification, IJSonReadable
    {

        private const string TimestampKey = "timestamp";
        private const string PlatformAccountIdKey = "platform_account_id";
        private const string LevelKey = "level";
        private const string RewardKey = "reward";
        private const string BetsPerLineKey = "bets_per_line";
        private const string IsCollectedKey = "collected";
        private const string ModeKey = "mode";

        public string Timestamp { get; private set; }

        public string PlatformAccountId { get; private set; }

        public int Level { get; private set; }

        public int Reward { get; private set; }

        public IEnumerable<IBetsPerLine> BetsPerLine { get; private set; }

        public bool IsCollected { get; private set; }

        public NotificationMode Mode { get; private set; }

        public void Read(IJSonObject input)
        {
            Timestamp = input[TimestampKey].StringValue;
            PlatformAccountId = input[PlatformAccountIdKey].StringValue;
            Level = input[LevelKey].Int32Value;
            Reward = input[RewardKey].Int32Value;

            var list = new List<IBetsPerLine>();
            // A missing or non-array "bets_per_line" gives an empty list. Each entry is built
            // through Json.ToObject, so it must carry an "id".
            if (input.Contains(BetsPerLineKey)
                && input[BetsPerLineKey].IsArray)
            {
                foreach (var bet in input[BetsPerLineKey].ArrayItems)
                {
                    list.Add(Json.ToObject<BetsPerLine>(bet));
                }
            }
            BetsPerLine = list;

            // False when the key is absent.
            IsCollected = input.Contains(IsCollectedKey) && input[IsCollectedKey].BooleanValue;
            if (input.Contains(ModeKey))
            {
                // "toast" and "popup" map to their modes, and any other string maps to Banner.
                // When the key is absent, Mode keeps its current value.
                Mode = input[ModeKey].StringValue == "toast" ? NotificationMode.Toast :
                    input[ModeKey].StringValue == "popup" ? NotificationMode.Popup : NotificationMode.Banner;
            }
        }
    }
}
