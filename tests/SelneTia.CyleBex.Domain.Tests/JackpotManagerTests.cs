/*
 * Checks JackpotManager against sample templates and game settings. It covers how status batches
 * set tier values and remove templates, how win pushes update single tiers, and how user wins are
 * held and consumed. Each test starts from Init and then applies status or win updates. Assertions
 * are made through the manager, its games, its tiers and its UserWins collection, and through the
 * JackpotsUpdated, JackpotRemoved and JackpotGameRemoved events.
 */
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Jackpots.v2;
using Xunit;
using static SelneTia.CyleBex.Domain.Tests.Samples;

namespace SelneTia.CyleBex.Domain.Tests
{
    /// <summary>
    /// These classes share the Samples.Sequential collection with the loyalty and store tests, so
    /// xUnit does not run them in parallel with each other.
    /// </summary>
    [Collection(Samples.Sequential)]
    public class JackpotManagerTests
    {
        // One template of each type; game 101 has single, multi-tier and sap, game 102 single, wap
        // and fixed.
        private static readonly IInitData Data = Init(
            "'jackpots_templates':[" +
            "{'jackpot_template_type':'single','id':1,'min_wager':10,'max_wager':1000,'max_jackpot_amount':10000," +
            "'notification_thresholds':[{'threshold_name':'low','threshold_percentage':10},{'threshold_name':'half','threshold_percentage':50}]}," +
            "{'jackpot_template_type':'multi_tier','id':2,'min_wager':10,'max_wager':1000,'multitiers':[{'tier_position':0,'tier_name':'mini'},{'tier_position':1,'tier_name':'major'}]}," +
            "{'jackpot_template_type':'sap','id':3,'min_wager':0,'max_wager':1000,'jackpot_tiers':[{'tier_position':0,'tier_type':'sap'}]}," +
            "{'jackpot_template_type':'wap','id':4,'min_wager':0,'max_wager':1000,'jackpot_tiers':[{'tier_position':0,'tier_type':'wap'}]}," +
            "{'jackpot_template_type':'fixed','id':5,'min_wager':0,'max_wager':1000,'jackpot_tiers':[{'tier_position':0,'tier_type':'fixed'},{'tier_position':1,'tier_type':'fixed'}]}]",
            Lobby(Game(101, "'game_jackpot_templates':[{'id':1,'scalable_multipliers':{'100':5},'jackpot_win_topups':[{'bet_level':100,'topups':{'0':7}}]},{'id':2},{'id':3}]"),
                  Game(102, "'game_jackpot_templates':[{'id':1},{'id':4},{'id':5}]")));

        /// <summary>
        /// A status batch at timestamp 1700000000. Tests derive older, newer or shorter batches
        /// from it with string Replace.
        /// </summary>
        private const string Statuses =
            "{'jackpot_data_timestamp':1700000000,'jackpots':[{'template_id':1,'starting_fund':100,'value':5000}," +
            "{'template_id':2,'instances':[{'tier_position':0,'value':50},{'tier_position':1,'value':900,'tier_name':'MAJOR'}]}," +
            "{'template_id':3,'instances':[{'tier_position':0,'value':30}]},{'template_id':4,'instances':[{'tier_position':0,'value':40}]}," +
            "{'template_id':5,'instances':[{'tier_position':0,'value':60},{'tier_position':1,'value':70}]}]}";

        /// <summary>
        /// A manager initialised with every sample template and both sample games.
        /// </summary>
        private static JackpotManager Start()
        {
            var manager = new JackpotManager();
            manager.Init(Data.JackpotsTemplates, Data.GamesConfiguration.Games.Values);
            return manager;
        }

        /// <summary>
        /// Reads the current value of one tier of one template. The tier defaults to position 0.
        /// </summary>
        private static long Value(IJackpotsReader manager, int templateId, int position = 0)
        {
            return manager.GetJackpot(templateId).GetTier(position).CurrentValue;
        }

        [Fact]
        public void Init_and_status_updates_give_tier_values_removals_wins_and_user_wins()
        {
            var manager = Start();
            ICollection<ITier> notified = null;
            var removed = new List<int>();
            manager.JackpotsUpdated += tiers => notified = tiers;
            manager.JackpotRemoved += jackpot => removed.Add(jackpot.Template.Id);

            // There are seven tiers: one single, two multi-tier, one sap, one wap and two fixed.
            Assert.Equal(7, manager.GetAllTiers().Count);
            IJackpotGame game101, game102;
            Assert.True(manager.TryGetJackpotGame(101, out game101));
            Assert.True(manager.TryGetJackpotGame(102, out game102));
            Assert.Equal(new[] { "mini", "major" }, game101.GetMultiLevelProgressiveTiers().Select(t => t.Name));
            // Template 1 is used by both games. Template 3 is used by game 101 only.
            Assert.True(manager.IsJackpotLinked(1));
            Assert.False(manager.IsJackpotLinked(3));

            manager.Update(Parse<IJackpotsUpdate>(Statuses).Jackpots);

            // The update notifies all seven tiers at once.
            Assert.Equal(7, notified.Count);
            Assert.Equal(5000, Value(manager, 1));
            // The tier name in the status, "MAJOR", replaces the template's name, "major".
            Assert.Equal("MAJOR", manager.GetJackpot(2).GetTier(1).Name);
            var single = game101.GetSingleTierJackpot(100);
            // A value of 5000 against the 10000 maximum sits at the 50 percent threshold.
            Assert.Equal("half", single.CurrentNotificationThreshold.ThresholdName);
            // Game 101 gives bet 100 a multiplier of 5 and a top-up of 7 for tier 0, so the total
            // is 5000 * 5 + 7.
            Assert.Equal(5000 * 5 + 7, single.GetTotalCurrentValueForBet(100, 101));
            Assert.Equal(new long[] { 30 }, game101.GetInGameProgressiveTiers().Select(t => t.CurrentValue));

            // An older batch is ignored, a newer one without template 5 removes it.
            manager.Update(Parse<IJackpotsUpdate>(Statuses.Replace("5000", "1").Replace("1700000000", "1699999999")).Jackpots);
            // The older batch would have set 1, but the value stays 5000.
            Assert.Equal(5000, Value(manager, 1));
            manager.Update(Parse<IJackpotsUpdate>(Statuses.Replace("1700000000", "1700000001")
                .Replace(",{'template_id':5,'instances':[{'tier_position':0,'value':60},{'tier_position':1,'value':70}]}", "")).Jackpots);
            // The newer batch omits template 5. This raises JackpotRemoved for template 5 and
            // drops it from game 102.
            Assert.Equal(new[] { 5 }, removed);
            Assert.Null(manager.GetJackpot(5));
            Assert.False(game102.HasTemplate(5));

            // A win on tier 1 of the multi-tier jackpot takes that tier's value from the push.
            var push = Parse<IJackpotWinInfoPush>("{'jackpot_data_timestamp':1700000002,'jackpot':{'template_id':2,'value':0," +
                "'instances':[{'tier_position':1,'value':10}]},'win_info':{'template_id':2,'tier_position':1,'value':900}}");
            manager.UpdateWinningJackpot(push.Jackpot);
            // Only tier 1 appears in the push, so tier 0 keeps the 50 it had from the status
            // batch.
            Assert.Equal(10, Value(manager, 2, 1));
            Assert.Equal(50, Value(manager, 2, 0));

            var wins = Parse<IJackpotsWinData>("{'jackpots_wins':[{'type':'multi','win_id':7,'template_id':2,'value':1234.6,'tier_wins':['mini']}," +
                "{'type':'sap','win_id':8,'template_id':3,'game_id':101,'tier_position':0},{'type':'fixed','win_id':9,'template_id':5}]}");
            manager.Update(wins.JackpotWins);
            IJackpotMultiTierWin multi;
            IInGameProgressiveJackpotWin inGame;
            Assert.True(manager.UserWins.TryGetCurrentWin(out multi));
            // The win value 1234.6 rounds to 1235.
            Assert.Equal(1235, multi.Value);
            Assert.True(manager.UserWins.TryGetCurrentWin(out inGame));
            Assert.Equal(8, inGame.Id);
            // The sap win and the fixed win (ids 8 and 9) are both counted as in-game progressive
            // wins.
            Assert.Equal(2, manager.UserWins.GetJackpotWins<IInGameProgressiveJackpotWin>().Count);
            manager.UserWins.ConsumeWin(multi);
            Assert.False(manager.UserWins.HasWins<IJackpotMultiTierWin>());
            // The sample data has no single-jackpot wins at all.
            Assert.False(manager.UserWins.HasWins<IJackpotSingleWin>());
        }

        [Fact]
        public void Consuming_a_held_win_raises_WinsUpdated_and_a_win_no_longer_held_does_not()
        {
            var manager = Start();
            var updates = 0;
            manager.UserWins.WinsUpdated += () => updates++;
            manager.Update(Parse<IJackpotsWinData>("{'jackpots_wins':[{'type':'sap','win_id':8,'template_id':3,'game_id':101,'tier_position':0}," +
                "{'type':'fixed','win_id':9,'template_id':5}]}").JackpotWins);
            var inGame = manager.UserWins.GetJackpotWins<IInGameProgressiveJackpotWin>();

            manager.UserWins.ConsumeWins(inGame);
            // The second call passes wins that are no longer held.
            manager.UserWins.ConsumeWins(inGame);

            // The second ConsumeWins adds nothing to the count of three.
            Assert.Equal(3, updates);
            Assert.False(manager.UserWins.HasWins<IInGameProgressiveJackpotWin>());
        }

        [Fact]
        public void A_won_fixed_tier_keeps_its_value_and_a_status_without_timestamp_is_always_taken()
        {
            var manager = Start();
            manager.Update(Parse<IJackpotsUpdate>(Statuses).Jackpots);

            manager.UpdateWinningJackpot(Parse<IJackpotWinInfoPush>(
                "{'jackpot_data_timestamp':1700000005,'jackpot':{'template_id':5,'value':1,'instances':[{'tier_position':0,'value':0}]}}").Jackpot);
            // After a win push, the fixed tier keeps its 60, while the jackpot status takes the
            // pushed value 1.
            Assert.Equal(60, Value(manager, 5));
            Assert.Equal(1, manager.GetJackpot(5).Status.Value);

            // This push has no timestamp, yet it is still applied: the wap tier goes to 0.
            manager.UpdateWinningJackpot(Parse<IJackpotWinInfoPush>(
                "{'jackpot':{'template_id':4,'value':1,'instances':[{'tier_position':0,'value':0}]}}").Jackpot);
            Assert.Equal(0, Value(manager, 4));
        }

        [Fact]
        public void A_game_scoped_batch_removes_the_missing_template_from_that_game_only()
        {
            var manager = Start();
            var gamesRemoved = new List<int>();
            var jackpotsRemoved = new List<int>();
            manager.JackpotGameRemoved += g => gamesRemoved.Add(g.GameId);
            manager.JackpotRemoved += j => jackpotsRemoved.Add(j.Template.Id);

            // The batch is scoped to game 101 and lacks template 1. Template 1 leaves game 101 but
            // stays in the manager, because game 102 still uses it.
            manager.Update(Parse<IJackpotsUpdate>("{'jackpots':[{'template_id':2,'instances':[]},{'template_id':3,'instances':[]}]}").Jackpots, 101);
            IJackpotGame game;
            manager.TryGetJackpotGame(101, out game);
            Assert.False(game.HasTemplate(1));
            Assert.NotNull(manager.GetJackpot(1));
            Assert.Empty(jackpotsRemoved);

            // Once game 102's batch also lacks template 1, no game uses it and JackpotRemoved
            // fires.
            manager.Update(Parse<IJackpotsUpdate>("{'jackpots':[{'template_id':4,'instances':[]},{'template_id':5,'instances':[]}]}").Jackpots, 102);
            Assert.Equal(new[] { 1 }, jackpotsRemoved);

            manager.Update(Parse<IJackpotsUpdate>("{'jackpots':[{'template_id':2,'instances':[]}]}").Jackpots, 101);
            // The empty batch leaves game 101 with no templates, so the game itself is removed.
            manager.Update(Parse<IJackpotsUpdate>("{'jackpots':[]}").Jackpots, 101);
            Assert.Equal(new[] { 101 }, gamesRemoved);
            Assert.False(manager.TryGetJackpotGame(101, out game));
        }

        [Fact]
        public void Reinit_keeps_known_statuses_and_drops_games_without_known_templates()
        {
            var manager = Start();
            manager.Update(Parse<IJackpotsUpdate>(Statuses).Jackpots);
            var removed = new List<int>();
            manager.JackpotGameRemoved += g => removed.Add(g.GameId);

            // Re-initialising with only templates 4 and 5 leaves game 101 with none of its
            // templates, so that game is dropped.
            manager.Init(Data.JackpotsTemplates.Where(t => t.Id >= 4), Data.GamesConfiguration.Games.Values);

            Assert.Equal(new[] { 101 }, removed);
            // The status value 40 from before the re-init is kept.
            Assert.Equal(40, Value(manager, 4));
            Assert.Null(manager.GetJackpot(1));
            // With game 101 gone, the two games have no jackpot in common. Game 102 on its own
            // yields templates 4 and 5.
            Assert.Empty(manager.GetCommonJackpots(Data.GamesConfiguration.Games.Values));
            Assert.Equal(new[] { 4, 5 }, manager.GetCommonJackpots(Data.GamesConfiguration.Games.Values.Where(g => g.GameId == 102))
                .Select(j => j.Template.Id).OrderBy(id => id));
        }

        [Fact]
        public void Tiers_qualify_by_wager_range_and_in_game_tiers_follow_the_bet()
        {
            // Template 3 covers bets 0 to 99 at positions 0 and 1. Template 6 covers bets 100 to
            // 1000 at position 1 only.
            var data = Init("'jackpots_templates':[" +
                "{'jackpot_template_type':'sap','id':3,'min_wager':0,'max_wager':99,'jackpot_tiers':[{'tier_position':0,'tier_type':'sap'},{'tier_position':1,'tier_type':'sap'}]}," +
                "{'jackpot_template_type':'sap','id':6,'min_wager':100,'max_wager':1000,'jackpot_tiers':[{'tier_position':1,'tier_type':'sap'}]}," +
                "{'jackpot_template_type':'wap','id':7,'min_wager':0,'max_wager':1000,'jackpot_tiers':[{'tier_position':0,'tier_type':'wap'}]}]",
                Lobby(Game(101, "'game_jackpot_templates':[{'id':3},{'id':6}]"), Game(102, "'game_jackpot_templates':[{'id':7}]")));
            var manager = new JackpotManager();
            manager.Init(data.JackpotsTemplates, data.GamesConfiguration.Games.Values);
            IJackpotGame game;
            manager.TryGetJackpotGame(101, out game);

            // Hashes read as template-type-position. At bet 100, template 6 supplies position 1,
            // while position 0, which only template 3 has, still comes from template 3. At bet 50,
            // template 3 supplies both positions.
            Assert.Equal(new[] { "3-Sap-0", "6-Sap-1" }, game.GetInGameProgressiveTiers(100).Select(t => t.Hash));
            Assert.Equal(new[] { "3-Sap-0", "3-Sap-1" }, game.GetInGameProgressiveTiers(50).Select(t => t.Hash));
            var tier = manager.GetJackpot(6).GetTier(1);
            // Both wager bounds are inclusive: 100 and 1000 qualify, while 99 and 1001 do not.
            Assert.False(tier.DoesQualify(99));
            Assert.True(tier.DoesQualify(1000));
            Assert.False(tier.DoesQualify(1001));
            // A bet of 2000 is above every max_wager in this data.
            Assert.False(game.HasQualifyingJackpots(2000));
            Assert.True(game.HasJackpotsOfType(JackpotTemplateType.Sap));
            // Game 101 holds only sap templates.
            Assert.True(game.IsSinglePlayerGame);
            // A wide-area progressive is shared by many players.
            manager.TryGetJackpotGame(102, out game);
            Assert.False(game.IsSinglePlayerGame);
        }
    }
}
