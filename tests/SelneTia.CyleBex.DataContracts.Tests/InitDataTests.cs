/*
 * Reads the full init payload through Contracts.Read and checks the failure paths that every
 * Factory<T>.Deserialize call shares. The Init constant holds every required key, so the main test
 * can trace each section. The failure tests derive broken inputs from it or from small literals. A
 * renamed required key gives a null result with a ParseException that names the type and keeps the
 * JSON. An unregistered contract reports that no parser exists, the obsolete overload reports
 * through the static DataContractsErrors event, and truncated text throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using Xunit;

namespace SelneTia.CyleBex.DataContracts.Tests
{
    /// <summary>Job 6: the init payload, and the failures every Factory&lt;T&gt; call shares.</summary>
    public class InitDataTests
    {
        // One compact payload holding every required key; the tests take keys out of it.
        internal const string Init = """
        {"vip_group":"gold","user":{"balance":"2500","platform_account_id":"p1","xp":40,"level":3},
         "account_status":{"blocked":false,"display_text":"ok"},
         "settings":{"server_time":"2026-12-13T10:00:00Z","session_token":"tok","validate_session_token":true,
          "sound_enabled":false,"base_url":"http://127.0.0.1:8000/","select_game_url":"s","after_spin_update_url":"a",
          "tutorial_seen_url":"t","create_payment_url":"c","payments_catalogs_url":"p","log_events_url":"l",
          "collect_bonuses_url":"cb","bonuses_status_url":"bs","toggle_sound_url":"ts","leaderboard_url":"lb",
          "facebook_api_connect_url":"f","api_device_url":"d","contact_us_url":"cu","set_favourite_game_url":"sf",
          "remove_favourite_game_url":"rf","max_idle_time_in_slot_game":"300","display_feedback_button":true,
          "otherlevels_update_interval":60,"permissions_update_url":"pu","reinit_interval":3600,"log_errors_url":"le",
          "mobile_payload_url":"mp","terms_and_conditions_url":"tc","privacy_policy_url":"pp",
          "jackpots":{"enabled":true,"update_interval":30},"faye":{},
          "crm":{"crm_action_url":"ca","promotion_url":"pr","interval_time":20,"max_crm_queue":3},
          "gdk":{"full_logging_enabled":false,"place_bet_url":"pb","settle_bet_url":"sb"},
          "geotracking":{"enabled":false,"track_url":"gt"},"teak":{"teak_enabled":false,"teak_secret":"x"},
          "bonuses":{"level_up_collect_enabled":true},
          "timeout":{"max_game_load_time":30,"max_response_time":10,"high_responses_limit":3},
          "payments":{"resumption_enabled":true},"loyalty":{"show":true},
          "Gift":{"title":"g","text":"t","amount":5000000000,"status_url":"gs","send_url":"gd","collect_url":"gc","action":"a",
           "object_id":"o","gifts_for_not_playing_friends":true,"gift_capping_per_friend":2,"select_all":false}},
         "tutorial":{"show":true},"feedback_form":{},
         "bonuses":[{"id":1,"type":"cashback_bonus","amount":10,"min_value":1,"max_value":50},{"id":2,"type":"unknown_bonus"}],
         "ab_testing":[{"experiment_name":"e1","value":"b","parameters":[{"type":"int","name":"n","value":"7"},{"type":"bool","name":"x","value":true}]}],
         "loyalty_levels":[{"id":1,"name":"Bronze","points_to_unlock":0},{"id":2,"name":"Silver","points_to_unlock":5000000000}],
         "loyalty_bonus_table":[{"bonus_name":"b","cells":[{"loyalty_level_id":2,"value":"10","type":"percent"},{"loyalty_level_id":1,"value":"","type":"odd"}]}],
         "jackpots_templates":[
          {"jackpot_template_type":"single","id":1,"min_wager":10,"max_wager":100},
          {"jackpot_template_type":"multi_tier","id":2,"min_wager":1,"max_wager":2,"multitiers":[{"tier_position":0,"multitiered_type":"grand"}]},
          {"jackpot_template_type":"sap","id":3,"min_wager":1,"max_wager":2,"jackpot_tiers":[{"tier_position":1,"tier_type":"wap"}]},
          {"jackpot_template_type":"wap","id":4,"min_wager":1,"max_wager":2},
          {"jackpot_template_type":"fixed","id":5,"min_wager":1,"max_wager":2},
          {"jackpot_template_type":"other","id":6,"min_wager":1,"max_wager":2},
          {"id":7,"min_wager":1,"max_wager":2}],
         "levels":[{"number":1,"xp":0,"reward":100}],
         "jackpots_wins":[{"type":"fixed","win_id":9,"template_id":5,"value":1234.6},{"type":"bogus","win_id":10}],
         "game_categories":[{"name":"lobby","game_configurations":[
           {"id":11,"game_id":101,"xp_multiplier":2,"big_win_multiplier":20,"sider":"s","status":"level_locked","tile_size":"wide",
            "game_jackpot_templates":[{"id":3,"scalable_multipliers":{"100":2}}],"tournaments_template_id":[4]},
           {"config_type":"crm_tile","tile_size":"small"},{"config_type":"other","tile_size":"small"}]},
          {"name":"nowhere","game_configurations":[]}],
         "favourite_games":[101],
         "tournaments_templates":[{"template_id":4,"tournament_name":"Daily","grouping":"by_bet","contribution":"by_win","run_time":3600}]}
        """;

        [Fact]
        public void InitPayloadGivesSettingsBonusesLoyaltyJackpotsGamesAndTournaments()
        {
            var init = Contracts.Read<IInitData>(Init);

            Assert.Equal("gold", init.VipGroup);
            // balance is a string in the JSON and reads as the number 2500; level sits inside
            // Experience.
            Assert.Equal(2500, init.User.Balance);
            Assert.Equal(3, init.User.Experience.Level);
            Assert.Equal("ok", init.AccountStatus.DisplayText);

            var settings = init.Settings;
            Assert.Equal("tok", settings.SessionToken);
            // 5000000000 is beyond the int range, so Amount must be a long.
            Assert.Equal(5000000000L, settings.Gifts.Amount);
            // The server time carries a Z suffix; comparing after ToUniversalTime keeps the check
            // independent of the Kind the reader returns.
            Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0, DateTimeKind.Utc), settings.ServerTime.ToUniversalTime());
            // max_idle_time_in_slot_game is the string 300 and reads as a number.
            Assert.Equal(300, settings.MaxIdleTimeInSlotGame);
            Assert.Equal("http://127.0.0.1:8000/", settings.BaseUrl);
            Assert.Equal(30, settings.Jackpots.UpdateInterval);
            Assert.Equal(3, settings.Crm.MaxCrmQueue);
            Assert.True(settings.Loyalty.Show);
            // An empty faye object still gives a settings object, not null.
            Assert.NotNull(settings.Faye);

            // The unknown bonus type is dropped, the known one kept.
            var cashback = Assert.IsAssignableFrom<ICashbackBonus>(Assert.Single(init.Bonuses));
            // max_value feeds MaxCollectValue.
            Assert.Equal(50, cashback.MaxCollectValue);

            // An AB test parameter of an unknown type is dropped.
            var parameter = Assert.Single(Assert.Single(init.AbTesting).Parameters);
            // Of the int and bool parameters, only the int one, n, is kept.
            Assert.Equal("n", parameter.Name);

            Assert.Equal(5000000000L, init.LoyaltyLevels.Last().PointsToUnlock);
            // percent maps to Percent and odd to Unknown; the odd cell with an empty value is
            // kept, not dropped.
            Assert.Equal(new[] { LoyaltyBonusCellType.Percent, LoyaltyBonusCellType.Unknown },
                Assert.Single(init.LoyaltyBonusTable).Cells.Select(c => c.Type));

            // Templates of an unknown type or with no type are dropped.
            var templates = init.JackpotsTemplates.ToList();
            // Seven templates go in; the other type and the one without jackpot_template_type are
            // dropped, leaving five in JSON order.
            Assert.Equal(new[] { JackpotTemplateType.Single, JackpotTemplateType.MultiTier, JackpotTemplateType.Sap,
                JackpotTemplateType.Wap, JackpotTemplateType.Fixed }, templates.Select(t => t.Type));
            Assert.Equal(10, templates[0].MinWager);
            // multitiers on the multi-tier template and jackpot_tiers on the sap template feed
            // each one's Tiers.
            Assert.Equal(MultiTierType.Grand, Assert.Single(((IJackpotMultiTierTemplate)templates[1]).Tiers).MultiTierType);
            Assert.Equal(JackpotTemplateType.Wap, Assert.Single(((IInGameProgressiveJackpotTemplate)templates[2]).Tiers).Type);

            var win = Assert.Single(init.JackpotsWins);
            Assert.Equal(JackpotWinType.Fixed, win.Type);
            // The bogus win is dropped, and the value 1234.6 becomes 1235, so the value is rounded
            // to the nearest whole number.
            Assert.Equal(1235, win.Value);

            Assert.Equal(100, Assert.Single(init.Levels).Reward);

            // The unknown category and the unknown tile type are skipped; the crm tile stays.
            var games = init.GamesConfiguration;
            // lobby maps to GameCategory.Default and nowhere is dropped, so exactly one category
            // remains.
            var tiles = Assert.Single(games.GameCategories, c => c.Key == GameCategory.Default).Value.ToList();
            Assert.Single(games.GameCategories);
            // Three configs go in and the other config type is dropped, leaving the game tile and
            // the crm tile.
            Assert.Equal(2, tiles.Count);
            var tile = Assert.IsAssignableFrom<IGameTileConfiguration>(tiles[0]);
            Assert.Equal(GameStatus.LevelLocked, tile.Status);
            Assert.Equal(TileSize.Wide, tile.TileSize);
            Assert.Equal(TileSize.Small, tiles[1].TileSize);
            var game = games.Games[101];
            // The scalable_multipliers key is the string 100 and is looked up as the integer 100.
            Assert.Equal(2, Assert.Single(game.GameJackpotTemplates).ScalableMultipliers[100]);
            Assert.Equal(new[] { 4 }, game.TournamentsTemplateId);
            Assert.Equal(new[] { 101 }, games.FavouriteGames);

            var tournament = Assert.Single(init.TournamentTemplates);
            // run_time 3600 is in seconds, giving one hour.
            Assert.Equal(TimeSpan.FromHours(1), tournament.RunTime);
            Assert.Equal(Tournaments.GroupingModeType.ByBet, tournament.GroupingMode);
        }

        [Fact]
        public void MissingRequiredKeyGivesNullAndParseExceptionNamingType()
        {
            // Only the top-level levels key is renamed; loyalty_levels has no quote right before
            // levels, so the search text misses it.
            var json = Init.Replace("\"levels\":", "\"no_levels\":");

            ParseException ex;
            var init = Factory<IInitData>.Deserialize(json, out ex);

            Assert.Null(init);
            // Type holds the full name of the contract asked for, and the inner exception is the
            // KeyNotFoundException raised by the missing key.
            Assert.Equal(typeof(IInitData).FullName, ex.Type);
            Assert.Contains(typeof(IInitData).FullName, ex.Message);
            Assert.IsType<KeyNotFoundException>(ex.InnerException);
            // Json keeps the input text, including the renamed key.
            Assert.Contains("\"no_levels\":[", ex.Json);
        }

        [Fact]
        public void UnregisteredTypeGivesNoParserRegistered()
        {
            ParseException ex;
            // IPlayer has no parser, so Deserialize returns null with a ParseException saying so.
            var result = Factory<IPlayer>.Deserialize("{\"balance\":1}", out ex);

            Assert.Null(result);
            Assert.Equal(typeof(IPlayer).FullName, ex.Type);
            Assert.Contains("No parser registered", ex.Message);
        }

        [Fact]
        public void ObsoleteDeserializeReportsTheFailureThroughDataContractsErrors()
        {
            var reports = new List<string>();
            Action<Exception, string, string> handler = (e, type, json) => reports.Add(type + " " + json);
            // DataContractsErrors is static, so the handler is removed in finally to keep it from
            // collecting reports in later tests.
            Factory<IFacebookLogout>.DataContractsErrors += handler;
            try
            {
#pragma warning disable CS0618
                // The obsolete overload returns null instead of handing out a ParseException.
                Assert.Null(Factory<IFacebookLogout>.Deserialize("{ \"no_user\" : 1 }"));
#pragma warning restore CS0618
            }
            finally
            {
                Factory<IFacebookLogout>.DataContractsErrors -= handler;
            }
            // The handler gets the contract's full name and the JSON, and the spaced input comes
            // back compacted as {"no_user":1}.
            Assert.Equal(typeof(IFacebookLogout).FullName + " {\"no_user\":1}", Assert.Single(reports));
        }

        [Fact]
        public void MalformedTextThrowsFromDeserialize()
        {
            ParseException ex;
            // Text cut off after a key is not turned into a ParseException: Deserialize throws,
            // and ThrowsAny accepts any exception type.
            Assert.ThrowsAny<Exception>(() => Factory<IInitData>.Deserialize("{\"vip_group\":", out ex));
        }
    }
}
