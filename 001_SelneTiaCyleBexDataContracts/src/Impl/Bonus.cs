/*
 * Base reader shared by every bonus kind. Read fills the common fields, and subclasses call it
 * first before they add their own keys. GetType turns the server's type string into the BonusType
 * enum.
 */
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// A basic bonus.
    /// </summary>
    internal abstract class Bonus : IBonus, IJSonReadable
    {
        /// <summary>
        /// JSON keys for the common fields. Only the id and the type are read without a presence
        /// check.
        /// </summary>
        private const string IdKey = "id";
        private const string TypeKey = "type";
        private const string AmountKey = "amount";
        private const string NameKey = "display_name";
        private const string MultipliersKey = "loyalty_multipliers";
        private const string CollectedKey = "collected";

        private const string NotificationTextKey = "notification_text";
        private const string NotificationProfileKey = "notification_profile";
        private const string NotificationTitleKey = "notification_title";
        private const string NotificationRefKey = "notification_ref";

        private const string BannerTextKey = "banner_text";

        protected Bonus()
        {
        }

        #region Implementation of IJSonReadable

        public virtual void Read(IJSonObject input)
        {
            Id = input[IdKey].Int32Value;
            TypeString = input[TypeKey].StringValue;
            // The raw string is kept in TypeString as well, so an unrecognised type can still be
            // inspected after it maps to UnknownBonus.
            Type = GetType(TypeString);
            // The amount is read as a double and cast to long, which drops the fraction: 12.9
            // becomes 12. A missing amount gives 0.
            Amount = input.Contains(AmountKey) ? (long)input[AmountKey].DoubleValue : 0;

            // When the key is absent, LoyaltyMultipliers stays null rather than empty.
            if (input.Contains(MultipliersKey))
            {
                var loyaltyMultipliers = new List<ILoyaltyMultiplier>();

                foreach (var item in input[MultipliersKey].ArrayItems)
                {
                    var loyaltyMultiplier = new LoyaltyMultiplier();
                    loyaltyMultiplier.Read(item);
                    loyaltyMultipliers.Add(loyaltyMultiplier);
                }

                LoyaltyMultipliers = loyaltyMultipliers;
            }

            // IsCollected stays false unless the key is present.
            if (input.Contains(CollectedKey))
            {
                IsCollected = input[CollectedKey].BooleanValue;
            }

            // Each notification and banner string is optional and stays null when absent.
            if (input.Contains(NotificationTextKey))
            {
                NotificationText = input[NotificationTextKey].StringValue;
            }

            if (input.Contains(NameKey))
            {
                DisplayName = input[NameKey].StringValue;
            }

            if (input.Contains(NotificationProfileKey))
            {
                NotificationProfile = input[NotificationProfileKey].StringValue;
            }

            if (input.Contains(NotificationTitleKey))
            {
                NotificationTitle = input[NotificationTitleKey].StringValue;
            }

            if (input.Contains(NotificationRefKey))
            {
                NotificationRef = input[NotificationRefKey].StringValue;
            }

            if (input.Contains(BannerTextKey))
            {
                BannerText = input[BannerTextKey].StringValue;
            }
        }

        #endregion

        #region Implementation of IBonus

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Id { get; private set; }

        /// <summary>
        /// Gets the type string.
        /// </summary>
        /// <value>The type string.</value>
        public string TypeString { get; private set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public BonusType Type { get; private set; }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public long Amount { get; private set; }

        /// <summary>
        /// Gets display name.
        /// </summary>
        /// <value>The name.</value>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Gets the loyalty multipliers
        /// </summary>
        /// <value>The loyalty multipliers</value>
        public IEnumerable<ILoyaltyMultiplier> LoyaltyMultipliers { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is collected.
        /// </summary>
        /// <value><c>true</c> if this instance is collected; otherwise, <c>false</c>.</value>
        public bool IsCollected { get; private set; }

        /// <summary>
        /// Gets notification text.
        /// </summary>
        /// <value>Notification text that will be used to display on toaster messages.</value>
        public string NotificationText { get; private set; }

        /// <summary>
        /// Gets notification profile.
        /// </summary>
        /// <value>Notification profile.</value>
        public string NotificationProfile { get; private set; }

        /// <summary>
        /// Gets notification title
        /// </summary>
        /// <value>Notification title</value>
        public string NotificationTitle { get; private set; }

        /// <summary>
        /// Gets notification ref.
        /// </summary>
        /// <value>Notification ref.</value>
        public string NotificationRef { get; private set; }

        /// <summary>
        /// Gets banner text that is to be displayed on the coin shake.
        /// </summary>
        /// <value>The banner text.</value>
        public string BannerText { get; private set; }

        #endregion

        /// <summary>
        /// Maps the server's type string to BonusType with an exact, case-sensitive match. For
        /// example, "daily_bonus" gives DailyReturnBonus, while "Daily_Bonus" does not match.
        /// </summary>
        public static BonusType GetType(string typeString)
        {
            switch (typeString)
            {
                case "spin_wheel_bonus":
                    return BonusType.SpinWheelBonus;

                case "friends_bonus":
                    return BonusType.FriendsBonus;

                case "friends_referral_bonus":
                    return BonusType.FriendsReferralBonus;

                case "cashback_bonus":
                    return BonusType.CashbackBonus;

                case "daily_bonus":
                    return BonusType.DailyReturnBonus;

                case "time_bonus":
                    return BonusType.TimeBonus;

                case "facebook_connect_bonus":
                    return BonusType.FacebookConnectBonus;

                case "level_up_bonus":
                    return BonusType.LevelUpBonus;

                case "manual_other_bonus":
                    return BonusType.ManualOtherBonus;

                case "manual_vip_weekly_bonus":
                    return BonusType.ManualVipWeeklyBonus;

                case "manual_vip_discretionary_bonus":
                    return BonusType.ManualVipDiscretionaryBonus;

                case "daily_reward_bonus":
                    return BonusType.DailyRewardBonus;

                case "instant_reward_bonus":
                    return BonusType.InstantRewardBonus;

                case "turbo_reward_bonus":
                    return BonusType.TurboRewardBonus;

                case "lightning_bonus":
                    return BonusType.LightningBonus;

                case "mini_bonus":
                    return BonusType.MiniBonus;

                case "lightning_headstart_bonus":
                    return BonusType.LightningHeadStartBonus;
            }

            // Any other string, null included, is logged as a warning and maps to UnknownBonus
            // instead of failing.
            Log.Warn(string.Empty, "Unsupported bonus type {0}", typeString);
            return BonusType.UnknownBonus;
        }
    }
}
