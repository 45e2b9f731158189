/*
 * Describes one jackpot win for display: who won, how much, and which template, game and tier it
 * came from. Read fills the properties from optional keys, and some of them get defaults or resets
 * when a key is absent. It is built by JackpotWinInfoPush from the "win_info" part of a push
 * message.
 */
using System;
using System.Linq;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotWinInfo : IJackpotWinInfo
    {
        private const string NameKey = "name";
        private const string ImageKey = "image";
        private const string ValueKey = "value";
        private const string PlatformAccountIdKey = "platform_account_id";
        private const string TemplateIdKey = "template_id";
        private const string GameIdKey = "game_id";
        private const string TierPositionKey = "tier_position";
        private const string ShouldNotifyKey = "notify";
        private const string IsCurrentUserKey = "current";
        private const string MultiplierKey = "multiplier";
        private const string DisplayTypeKey = "display_type";
        private const string ProfileNameKey = "profile_name";
        private const string BadgeKey = "profile_badge";
        private const string ScalableMultiplierKey = "scalable_multiplier";
        
        public JackpotWinInfo()
        {
        }

        public string Name { get; private set; }

        public string Image { get; private set; }

        public long Value { get; private set; }

        public string PlatformAccountId { get; private set; }

        public int TemplateId { get; private set; }

        public int GameId { get; private set; }

        public int Position { get; private set; }

        public bool ShouldNotify { get; private set; }

        public bool IsCurrentUser { get; private set; }

        public long? Multiplier { get; private set; }

        public JackpotDisplayType DisplayType { get; private set; }

        public string ProfileName { get; private set; } 

        public IBadge Badge { get; private set; }

        public float? ScalableMultiplier { get; private set; }

        public void Read(IJSonObject input)
        {
            if (input.Contains(NameKey))
            {
                Name = input[NameKey].StringValue;
            }

            if (input.Contains(ImageKey))
            {
                Image = input[ImageKey].StringValue;
            }

            // The value is rounded to the nearest whole number, with halves going to the even
            // neighbour. So 99.5 becomes 100 and 100.5 becomes 100.
            if (input.Contains(ValueKey))
            {
                Value = (long)Math.Round(input[ValueKey].DoubleValue);
            }

            if (input.Contains(PlatformAccountIdKey))
            {
                PlatformAccountId = input[PlatformAccountIdKey].StringValue;
            }

            if (input.Contains(TemplateIdKey))
            {
                TemplateId = input[TemplateIdKey].Int32Value;
            }

            if (input.Contains(GameIdKey))
            {
                GameId = input[GameIdKey].Int32Value;
            }

            if (input.Contains(TierPositionKey))
            {
                // The JSON key "tier_position" sets Position.
                Position = input[TierPositionKey].Int32Value;
            }

            // ShouldNotify is the one flag that defaults to true. A push without "notify" still
            // triggers a notification, and only an explicit false suppresses it.
            if (input.Contains(ShouldNotifyKey))
            {
                ShouldNotify = input[ShouldNotifyKey].BooleanValue;
            }
            else
            {
                ShouldNotify = true;
            }

            if (input.Contains(IsCurrentUserKey))
            {
                IsCurrentUser = input[IsCurrentUserKey].BooleanValue;
            }

            // Multiplier is cleared on every Read, so a reused instance never keeps a multiplier
            // from earlier data. This differs from ScalableMultiplier below, which is not cleared.
            Multiplier = null;
            if (input.Contains(MultiplierKey))
            {
                Multiplier = input[MultiplierKey].Int64Value;
            }

            // DisplayType is set only when the key is present. Turning the string into a
            // JackpotDisplayType is left to JackpotDisplayTypeFactory.
            if (input.Contains(DisplayTypeKey))
            {
                DisplayType = JackpotDisplayTypeFactory.Create(input[DisplayTypeKey].StringValue);
            }

            if (input.Contains(ProfileNameKey))
            {
                ProfileName = input[ProfileNameKey].StringValue;
            }

            if (input.Contains(BadgeKey))
            {
                Badge = Json.ToObject<Badge>(input[BadgeKey]);
            }

            // A JSON null is skipped as well as a missing key. In both cases ScalableMultiplier
            // keeps its current value, which is null on a fresh instance.
            if (input.Contains(ScalableMultiplierKey) && !input[ScalableMultiplierKey].IsNull)
            {
                ScalableMultiplier = input[ScalableMultiplierKey].SingleValue;
            }
        }
    }

}
