/*
 * Reads the client configuration JSON into flat properties and nested configuration objects. Read
 * first copies scalar values and endpoint URLs that are indexed directly. It then builds each
 * nested section, either through that section's own Read or through Json.ToObject. Sections differ
 * in how a missing member is handled: some are indexed unconditionally, some get a
 * default-constructed object anyway, and the rest stay null or keep their default value.
 */
using System.Linq;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Tournaments.Impl;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class Configuration : IConfiguration
    {

        /// <summary>
        /// These keys serve the later optional blocks. GDPRConsentUrl is filled from
        /// get_consent_status_url, not from a key matching its name.
        /// </summary>
        private const string PlayerProfileKey = "player_profile";
        private const string TournamentSettingsKey = "tournaments";
        private const string RewardsConfigurationKey = "rewards";
        private const string GDPRConsentStatusUrlKey = "get_consent_status_url";

        public Configuration()
        {
        }

        /// <summary>
        /// Every property has a private setter and is filled only by Read. Anything Read skips
        /// keeps its type's default: null, false or 0.
        /// </summary>
        public System.DateTime ServerTime { get; private set; }
        public string SessionToken { get; private set; }
        public bool ValidateSessionToken { get; private set; }
        public bool SoundEnabled { get; private set; }
        public string BaseUrl { get; private set; }
        public string SelectGameUrl { get; private set; }
        public string AfterSpinUpdateUrl { get; private set; }
        public string TutorialSeenUrl { get; private set; }
        public string CreatePaymentUrl { get; private set; }
        public string PaymentsCatalogsUrl { get; private set; }
        public string ProcessUnconsumedPayments { get; private set; }
        public string LogEventsUrl { get; private set; }
        public string CollectBonusesUrl { get; private set; }
        public string BonusesStatusUrl { get; private set; }
        public string ToggleSoundUrl { get; private set; }
        public string LeaderboardUrl { get; private set; }
        public string FacebookApiConnectUrl { get; private set; }
        public string ApiDeviceUrl { get; private set; }
        public string ContactUsUrl { get; private set; }
        public string SetFavouriteGameUrl { get; private set; }
        public string RemoveFavouriteGameUrl { get; private set; }
        public string SeasonInfoSeenUrl { get; private set; }
        public int MaxIdleTimeInSlotGame { get; private set; }
        public bool DisplayFeedbackButton { get; private set; }
        public int OtherLevelsUpdateInterval { get; private set; }
        public string PermissionsUpdateUrl { get; private set; }
        public int ReinitInterval { get; private set; }
        public IGift Gifts { get; private set; }
        public IJackpotConfiguration Jackpots { get; private set; }
        public IFayeConfiguration Faye { get; private set; }
        public ICrmConfiguration Crm { get; private set; }
        public IGdkConfiguration Gdk { get; private set; }
        public IGeotrackingConfiguration Geotracking { get; private set; }
        public ITeakConfiguration Teak { get; private set; }
        public IBonusConfiguration Bonuses { get; private set; }
        public ITimeoutConfiguration Timeout { get; private set; }
        public string LogErrorsUrl { get; private set; }
        public string MobilePayloadUrl { get; private set; }
        public IPaymentsConfiguration Payments { get; private set; }
        public ILoyaltyConfiguration Loyalty { get; private set; }
        public string TermsAndConditionsUrl { get; private set; }
        public IAppsflyerConfiguration AppsFlyer { get; private set; }
        public string DeactivatePlatformAccountUrl { get; private set; }
        public string PrivacyPolicyUrl { get; private set; }
        public IGameUpdateConfiguration GameUpdates { get; private set; }
        public string PingUrl { get; private set; }
        public IIntercomIoConfiguration IntercomIo { get; private set; }
        public int ProcessSpinWaitingTime { get; private set; }
        public bool AutoRemoveSpecialOffer { get; private set; }
        public string UpdateProfileBadgeUrl { get; private set; }
        public IPlayerProfileConfiguration PlayerProfileConfiguration { get; private set; }
        public IMissionsConfiguration MissionsConfiguration { get; private set; }
        public string FacebookLogoutUrl { get; private set; }
        public string ProgressionMeterCollectUrl { get; private set; }
        public Tournaments.ITournamentSettings TournamentSettings { get; private set; }
        public IRewardsConfiguration RewardsConfiguration { get; private set; }
        public bool PerformAgeValidation { get; private set; }
        public string GDPRConsentUrl { get; private set; }

        /// <summary>
        /// Members from server_time through privacy_policy_url, plus the jackpots through loyalty
        /// sections, are indexed without a Contains check, unlike the optional members read later.
        /// </summary>
        public void Read(IJSonObject input)
        {
            ServerTime = input["server_time"].ToDateTimeValue();
            SessionToken = input["session_token"].StringValue;
            ValidateSessionToken = input["validate_session_token"].BooleanValue;
            SoundEnabled = input["sound_enabled"].BooleanValue;
            BaseUrl = input["base_url"].StringValue;
            SelectGameUrl = input["select_game_url"].StringValue;
            AfterSpinUpdateUrl = input["after_spin_update_url"].StringValue;
            TutorialSeenUrl = input["tutorial_seen_url"].StringValue;
            CreatePaymentUrl = input["create_payment_url"].StringValue;
            PaymentsCatalogsUrl = input["payments_catalogs_url"].StringValue;
            LogEventsUrl = input["log_events_url"].StringValue;
            CollectBonusesUrl = input["collect_bonuses_url"].StringValue;
            BonusesStatusUrl = input["bonuses_status_url"].StringValue;
            ToggleSoundUrl = input["toggle_sound_url"].StringValue;
            LeaderboardUrl = input["leaderboard_url"].StringValue;
            FacebookApiConnectUrl = input["facebook_api_connect_url"].StringValue;
            ApiDeviceUrl = input["api_device_url"].StringValue;
            ContactUsUrl = input["contact_us_url"].StringValue;
            SetFavouriteGameUrl = input["set_favourite_game_url"].StringValue;
            RemoveFavouriteGameUrl = input["remove_favourite_game_url"].StringValue;
            // max_idle_time_in_slot_game, otherlevels_update_interval and reinit_interval are
            // copied as Int32 values with no range check or unit conversion.
            MaxIdleTimeInSlotGame = input["max_idle_time_in_slot_game"].Int32Value;
            DisplayFeedbackButton = input["display_feedback_button"].BooleanValue;
            OtherLevelsUpdateInterval = input["otherlevels_update_interval"].Int32Value;
            PermissionsUpdateUrl = input["permissions_update_url"].StringValue;
            ReinitInterval = input["reinit_interval"].Int32Value;
            LogErrorsUrl = input["log_errors_url"].StringValue;
            MobilePayloadUrl = input["mobile_payload_url"].StringValue;
            TermsAndConditionsUrl = input["terms_and_conditions_url"].StringValue;
            PrivacyPolicyUrl = input["privacy_policy_url"].StringValue;
            // A missing perform_age_validation yields false because the && stops before the member
            // is indexed.
            PerformAgeValidation = input.Contains("perform_age_validation") && input["perform_age_validation"].BooleanValue;
            // process_unconsumed_payments and deactivate_platform_account_url are optional, and
            // their properties stay null when absent.
            if (input.Contains("process_unconsumed_payments"))
            {
                ProcessUnconsumedPayments = input["process_unconsumed_payments"].StringValue;
            }
            if (input.Contains("deactivate_platform_account_url"))
                DeactivatePlatformAccountUrl = input["deactivate_platform_account_url"].StringValue;
            // Gifts comes from the member named "Gift" with a capital G and stays null when that
            // member is missing.
            if (input.Contains("Gift"))
            {
                var gift = new Gift();
                gift.Read(input["Gift"]);
                Gifts = gift;
            }

            // Each section from jackpots through loyalty gets a new object that reads its member
            // directly. These ten properties are therefore always assigned once Read completes.
            var jackpotConfiguration = new JackpotConfiguration();
            jackpotConfiguration.Read(input["jackpots"]);
            Jackpots = jackpotConfiguration;

            var fayeConfiguration = new FayeConfiguration();
            fayeConfiguration.Read(input["faye"]);
            Faye = fayeConfiguration;

            var crmConfiguration = new CrmConfiguration();
            crmConfiguration.Read(input["crm"]);
            Crm = crmConfiguration;

            var gdkConfiguration = new GdkConfiguration();
            gdkConfiguration.Read(input["gdk"]);
            Gdk = gdkConfiguration;

            var geotrackingConfiguration = new GeotrackingConfiguration();
            geotrackingConfiguration.Read(input["geotracking"]);
            Geotracking = geotrackingConfiguration;

            var teakConfiguration = new TeakConfiguration();
            teakConfiguration.Read(input["teak"]);
            Teak = teakConfiguration;

            var bonusConfiguration = new BonusConfiguration();
            bonusConfiguration.Read(input["bonuses"]);
            Bonuses = bonusConfiguration;

            var timeoutConfiguration = new TimeoutConfiguration();
            timeoutConfiguration.Read(input["timeout"]);
            Timeout = timeoutConfiguration;

            var paymentsConfiguration = new PaymentsConfiguration();
            paymentsConfiguration.Read(input["payments"]);
            Payments = paymentsConfiguration;

            var loyaltyConfiguration = new LoyaltyConfiguration();
            loyaltyConfiguration.Read(input["loyalty"]);
            Loyalty = loyaltyConfiguration;

            // appsflyer and game_updates are optional, but an object is assigned either way. When
            // the member is missing, the object keeps its unread state; for AppsFlyer that means
            // null keys and reporting disabled.
            var appsflyerConfiguration = new AppsflyerConfiguration();
            if (input.Contains("appsflyer"))
                appsflyerConfiguration.Read(input["appsflyer"]);
            AppsFlyer = appsflyerConfiguration;

            var gameUpdateConfiguration = new GameUpdateConfiguration();
            if (input.Contains("game_updates"))
                gameUpdateConfiguration.Read(input["game_updates"]);
            GameUpdates = gameUpdateConfiguration;

            // PingUrl stays null when ping_url is missing.
            if (input.Contains("ping_url"))
                PingUrl = input["ping_url"].StringValue;

            // IntercomIo is assigned only when intercomio is present and not JSON null, so it can
            // be null after Read.
            if (input.Contains("intercomio") && !input["intercomio"].IsNull)
            {
                var intercomConfig = new IntercomIoConfiguration();
                intercomConfig.Read(input["intercomio"]);
                IntercomIo = intercomConfig;
            }

            // ProcessSpinWaitingTime stays 0 when the member is missing or JSON null.
            if (input.Contains("process_spin_waiting_time") && !input["process_spin_waiting_time"].IsNull)
            {
                ProcessSpinWaitingTime = input["process_spin_waiting_time"].Int32Value;
            }

            // AutoRemoveSpecialOffer stays false when its member is absent.
            if (input.Contains("auto_remove_special_offer"))
            {
                AutoRemoveSpecialOffer =
                    input["auto_remove_special_offer"].BooleanValue;
            }

            // The player_profile, missions, tournaments and rewards sections are converted with
            // Json.ToObject into their concrete types. The first two are skipped on JSON null,
            // while tournaments and rewards are converted whenever their key exists.
            if (input.Contains(PlayerProfileKey) && !input[PlayerProfileKey].IsNull)
            {
                PlayerProfileConfiguration =
                    Json.ToObject<PlayerProfileConfiguration>(input[PlayerProfileKey]);
            }

            if (input.Contains("update_profile_badge_url"))
            {
                UpdateProfileBadgeUrl = input["update_profile_badge_url"].StringValue;
            }

            if (input.Contains("missions") && !input["missions"].IsNull)
            {
                MissionsConfiguration =
                    Json.ToObject<MissionsConfiguration>(input["missions"]);
            }

            if (input.Contains("facebook_logout_url"))
            {
                FacebookLogoutUrl = input["facebook_logout_url"].StringValue;
            }

            // ProgressionMeterCollectUrl is filled from the collect_meter_reward_url member.
            if (input.Contains("collect_meter_reward_url"))
            {
                ProgressionMeterCollectUrl = input["collect_meter_reward_url"].StringValue;
            }

            if (input.Contains("season_info_seen_url"))
            {
                SeasonInfoSeenUrl = input["season_info_seen_url"].StringValue;
            }

            if (input.Contains(TournamentSettingsKey))
                TournamentSettings = Json.ToObject<TournamentSettings>(input[TournamentSettingsKey]);

            if (input.Contains(RewardsConfigurationKey))
            {
                RewardsConfiguration =
                    Json.ToObject<RewardsConfiguration>(input[RewardsConfigurationKey]);
            }

            // GDPRConsentUrl stays null when get_consent_status_url is absent.
            if (input.Contains(GDPRConsentStatusUrlKey))
            {
                GDPRConsentUrl = input[GDPRConsentStatusUrlKey].StringValue;
            }
        }
    }
}
