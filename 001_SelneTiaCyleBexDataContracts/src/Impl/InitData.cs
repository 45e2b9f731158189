/*
 * Parses the initial session payload into the typed settings the client needs at start. Read walks
 * the root object once in a fixed order. Required nodes are read without presence tests: user,
 * account_status, settings, tutorial, feedback_form and the bonus, A/B test, loyalty, jackpot
 * template, level and jackpot win arrays. The other nodes are guarded by Contains and stay null
 * when absent. Collections backed by readonly lists are empty rather than null when their node is
 * missing. Tournament templates are read last, by a helper that accepts either of two key names.
 */
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;
using SelneTia.CyleBex.DataContracts.Assets;
using SelneTia.CyleBex.DataContracts.Tournaments;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class InitData : IInitData, IJSonReadable
    {
        #region Keys

        private const string ZendeskMobileApiKey = "zendesk_mobile_api";
        private const string LobbyComponentsKey = "lobby_components";
        private const string StgTournamentTemplatesKey = "tournament_templates";
        private const string TournamentTemplatesKey = "tournaments_templates";
        private const string TournamentWinsKey = "tournaments_wins";

        #endregion

        /// <summary>
        /// These lists are created with the instance and only appended to by Read, so each call
        /// adds to whatever earlier calls left; the matching properties expose the lists directly
        /// as IEnumerable.
        /// </summary>
        private readonly List<IBonus> _bonuses = new List<IBonus>();
        private readonly List<IUpsaleWheelMultiplier> _upsaleWheelMultipliers = new List<IUpsaleWheelMultiplier>();
        private readonly List<IAbTest> _abTesting = new List<IAbTest>();
        private readonly List<ILoyaltyLevel> _loyaltyLevels = new List<ILoyaltyLevel>();
        private readonly List<ILoyaltyBonus> _loyaltyBonusTable = new List<ILoyaltyBonus>();
        private readonly List<IJackpotTemplate> _jackpotsTemplates = new List<IJackpotTemplate>();
        private readonly List<ILevel> _levels = new List<ILevel>();
        private readonly List<INotification> _notifications = new List<INotification>();
        private readonly List<IPermission> _permissions = new List<IPermission>();
        private readonly List<IJackpotWin> _jackpotsWins = new List<IJackpotWin>();
        private readonly List<ICommonAsset> _commonAssets = new List<ICommonAsset>();
        
        public IEnumerable<IBonus> Bonuses { get { return _bonuses; } }

        public IEnumerable<IUpsaleWheelMultiplier> UpsaleWheelMultipliers { get { return _upsaleWheelMultipliers; } }

        public IEnumerable<IAbTest> AbTesting { get { return _abTesting; } }

        public string VipGroup { get; private set; }

        public IEnumerable<IPermission> Permissions { get { return _permissions; } }

        public IFacebookApiConfiguration FacebookApiSettings { get; private set; }

        public IEnumerable<ILoyaltyLevel> LoyaltyLevels { get { return _loyaltyLevels; } }

        public IEnumerable<ILoyaltyBonus> LoyaltyBonusTable { get { return _loyaltyBonusTable; } }

        public IPlayer User { get; private set; }

        public IEnumerable<IJackpotTemplate> JackpotsTemplates { get { return _jackpotsTemplates; } }

        public IEnumerable<IJackpotWin> JackpotsWins { get { return _jackpotsWins; } }

        public IAccountStatus AccountStatus { get; private set; }

        public ILightningRewardSet LightningRewardSet { get; private set; }

        public IEnumerable<ILevel> Levels { get { return _levels; } }

        public IConfiguration Settings { get; private set; }

        public IEnumerable<INotification> Notifications { get { return _notifications; } }

        public ITutorialConfiguration Tutorial { get; private set; }

        public IEnumerable<ICommonAsset> CommonAssets { get { return _commonAssets; } }

        public ISeason Season { get; private set; }

        public IFeedbackFormConfig FeedbackForm { get; private set; }

        public IGamesConfiguration GamesConfiguration { get; private set; }

        public IZendeskMobileApi ZendeskMobileApi { get; private set; }

        public IAssetsConfiguration AssetsConfiguration { get; private set; }

        public IRewardMultiplierSettings RewardMultiplierSettings { get; private set; }

        public IGoogleServicesConfiguration GoogleServicesConfiguration { get; private set; }

        public IProgressionMeter ProgressMeter { get; private set; }

        /// <summary>
        /// Unlike the list-backed properties above, this property and the two tournament
        /// collections are assigned whole in Read, so they stay null when their node is absent.
        /// </summary>
        public IEnumerable<IProgressionMeterReward> ProgressMeterRewards { get; private set; }

        public ILobbyComponents LobbyComponents { get; private set; }

        public IEnumerable<ITournamentTemplate> TournamentTemplates { get; private set; }

        public IEnumerable<ITournamentWin> TournamentWins { get; private set; }

        public IDisplayAdSettings DisplayAdSettings { get; private set; }

        public void Read(IJSonObject input)
        {
            // vip_group, user and account_status are read first and without presence tests.
            VipGroup = input["vip_group"].StringValue;
            var player = new Player();
            player.Read(input["user"]);
            User = player;

            var accountStatus = new AccountStatus();
            accountStatus.Read(input["account_status"]);
            AccountStatus = accountStatus;

            if (input.Contains("lightning_reward_set"))
            {
                LightningRewardSet = Json.ToObject<LightningRewardSet>(input["lightning_reward_set"]);
            }

            if (input.Contains("season"))
            {
                Season = Json.ToObject<Season>(input["season"]);
            }

            // settings, tutorial and feedback_form are required nodes; each is built and read
            // before it is exposed.
            var configuration = new Configuration();
            configuration.Read(input["settings"]);
            Settings = configuration;

            var tutorial = new TutorialConfiguration();
            tutorial.Read(input["tutorial"]);
            Tutorial = tutorial;
            
            var feedbackForm = new FeedbackFormConfig();
            feedbackForm.Read(input["feedback_form"]);
            FeedbackForm = feedbackForm;

            if (input.Contains("facebook_api_settings"))
            {
                var facebookApiSettings = new FacebookApiConfiguration();
                facebookApiSettings.Read(input["facebook_api_settings"]);
                FacebookApiSettings = facebookApiSettings;
            }

            // Bonus objects come from BonusFactory. When it returns null, the entry's JSON text is
            // logged as a warning and the entry is skipped, so Bonuses can hold fewer items than
            // the array.
            foreach (var item in input["bonuses"].ArrayItems)
            {
                var bonus = BonusFactory.CreateFrom(item);
                if (bonus != null)
                {
                    _bonuses.Add(bonus);
                }
                else
                {
                    Log.Warn(this, "Not supported bonus [{0}]", item.ToString());
                }
            }

            // Optional: when the key is absent, UpsaleWheelMultipliers stays an empty list rather
            // than null.
            if (input.Contains("upsale_wheel_multipliers"))
            {
                foreach (var item in input["upsale_wheel_multipliers"].ArrayItems)
                {
                    var multiplier = new UpsaleWheelMultiplier();
                    multiplier.Read(item);
                    _upsaleWheelMultipliers.Add(multiplier);
                }
            }

            foreach (var item in input["ab_testing"].ArrayItems)
            {
                var abTest = new AbTest();
                abTest.Read(item);
                _abTesting.Add(abTest);
            }

            foreach (var item in input["loyalty_levels"].ArrayItems)
            {
                var level = new LoyaltyLevel();
                level.Read(item);
                _loyaltyLevels.Add(level);
            }

            foreach (var item in input["loyalty_bonus_table"].ArrayItems)
            {
                var bonus = new LoyaltyBonus();
                bonus.Read(item);
                _loyaltyBonusTable.Add(bonus);
            }

            // A template is kept only if it names a jackpot_template_type and the factory returns
            // an object for that type; otherwise it is dropped without logging, unlike unsupported
            // bonuses. The type is read before Read runs so that the object chosen by the factory
            // parses the rest of the item.
            foreach (var item in input["jackpots_templates"].ArrayItems)
            {
                if (item.Contains("jackpot_template_type"))
                {
                    var templateType = item["jackpot_template_type"].StringValue;
                    var jackpotTemplate = JackpotTemplatesFactory.Create(templateType);
                    if (jackpotTemplate != null)
                    {
                        jackpotTemplate.Read(item);
                        _jackpotsTemplates.Add(jackpotTemplate);
                    }
                }
            }

            foreach (var item in input["levels"].ArrayItems)
            {
                var level = new Level();
                level.Read(item);
                _levels.Add(level);
            }

            // Notifications need both presence and an array value; common_assets below checks
            // presence only.
            if (input.Contains("notifications") && input["notifications"].IsArray)
            {
                foreach (var item in input["notifications"].ArrayItems)
                {
                    var notification = new Notification();
                    notification.Read(item);
                    _notifications.Add(notification);
                }
            }

            if (input.Contains("common_assets"))
            {
                foreach (var item in input["common_assets"].ArrayItems)
                {
                    var asset = new CommonAsset();
                    asset.Read(item);
                    _commonAssets.Add(asset);
                }
            }

            foreach (var item in input["jackpots_wins"].ArrayItems)
            {
                // When JackpotWin.Create returns null, the win is skipped without logging.
                var jackpot = JackpotWin.Create(item);
                if (jackpot != null)
                {
                    _jackpotsWins.Add(jackpot);
                }
            }

            // Built on every call from the root object itself rather than from a child node, so
            // GamesConfiguration is never null after Read.
            GamesConfiguration = Json.ToObject<GamesConfiguration>(input);

            if (input.Contains(ZendeskMobileApiKey))
            {
                var api = new ZendeskMobileApi();
                api.Read(input[ZendeskMobileApiKey]);
                ZendeskMobileApi = api;
            }

            if (input.Contains("assets"))
            {
                AssetsConfiguration = Json.ToObject<AssetsConfiguration>(input["assets"]);
            }

            if (input.Contains("reward_multiplier_settings"))
            {
                RewardMultiplierSettings = Json.ToObject<RewardMultiplierSettings>(input["reward_multiplier_settings"]);
            }

            if (input.Contains("google_services"))
            {
                GoogleServicesConfiguration = Json.ToObject<GoogleServicesConfiguration>(input["google_services"]);
            }

            if (input.Contains("progression_meter"))
            {
                // Parsed the same way as in GameUpdate, through ProgressionMeterFactory.
                ProgressMeter = Impl.ProgressionMeterFactory.Create(input["progression_meter"]);
            }

            // A value that is not an array is ignored and ProgressMeterRewards stays null; an
            // empty array gives an empty list.
            if (input.Contains("progression_meter_rewards") && input["progression_meter_rewards"].IsArray)
            {
                var progressionMeterRewards = new List<IProgressionMeterReward>();
                foreach (var item in input["progression_meter_rewards"].ArrayItems)
                {
                    progressionMeterRewards.Add(Json.ToObject<ProgressionMeterReward>(item));
                }

                ProgressMeterRewards = progressionMeterRewards;
            }

            if (input.Contains(LobbyComponentsKey))
            {
                LobbyComponents = Json.ToObject<LobbyComponents>(input[LobbyComponentsKey]);
            }

            // Only presence is tested here, unlike progression_meter_rewards, which also needs an
            // array.
            if (input.Contains(TournamentWinsKey))
            {
                var tournamentWins = new List<ITournamentWin>();
                foreach (var item in input[TournamentWinsKey].ArrayItems)
                {
                    tournamentWins.Add(Json.ToObject<Tournaments.Impl.TournamentWin>(item));
                }

                TournamentWins = tournamentWins;
            }

            // An explicit JSON null for displayad_settings is treated like a missing key, so
            // DisplayAdSettings stays null.
            if (input.Contains("displayad_settings") && !input["displayad_settings"].IsNull)
            {
                DisplayAdSettings = Json.ToObject<DisplayAdSettings>(input["displayad_settings"]);
            }

            // Runs after every other node, so the tournament templates are the last property set.
            ReadTournamentTemplates(input);
        }

        /// <summary>
        /// Uses the first of tournament_templates and tournaments_templates that exists, in that
        /// order. For example, when both are present only tournament_templates is read, and when
        /// neither is present TournamentTemplates stays null.
        /// </summary>
        private void ReadTournamentTemplates(IJSonObject root)
        {
            // STG tournaments templates have different names to LIVE tournament templates.
            // This is a workaround for that case (for STG and for LIVE).
            string tournamentTemplatesNodeName = null;
            if (root.Contains(StgTournamentTemplatesKey))
            {
                tournamentTemplatesNodeName = StgTournamentTemplatesKey;
            }
            else if (root.Contains(TournamentTemplatesKey))
            {
                tournamentTemplatesNodeName = TournamentTemplatesKey;
            }

            if (tournamentTemplatesNodeName != null)
            {
                var tournamentTemplates = new List<ITournamentTemplate>();
                // The chosen node is expected to be an array of TournamentTemplate items.
                foreach (var item in root[tournamentTemplatesNodeName].ArrayItems)
                {
                    tournamentTemplates.Add(Json.ToObject<Tournaments.Impl.TournamentTemplate>(item));
                }

                TournamentTemplates = tournamentTemplates;
            }
        }
    }
}
