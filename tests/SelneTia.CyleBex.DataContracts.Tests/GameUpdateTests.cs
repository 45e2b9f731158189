/*
 * Reads the game update and selected-game contracts through Contracts.Read. One test fills every
 * section of an update and checks how keys map to properties and strings to enum values. Another
 * shows that an unreadable progression meter becomes null and that absent sections stay null. The
 * last checks that numbers and strings are read interchangeably for the selected game.
 */
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using Xunit;

namespace SelneTia.CyleBex.DataContracts.Tests
{
    /// <summary>Job 10: the game update and the selected game.</summary>
    public class GameUpdateTests
    {
        [Fact]
        public void GameUpdateReadsEverySection()
        {
            var update = Contracts.Read<IGameUpdate>("""
                {"user":{"balance":9},"bonuses":[{"id":1,"type":"cashback_bonus","min_value":1,"max_value":2}],
                 "jackpots":[{"template_id":3,"value":70}],"global_vault":{"value":3},
                 "game_categories":[{"name":"high_roller","game_configurations":[
                  {"id":12,"game_id":102,"xp_multiplier":1,"big_win_multiplier":10,"sider":"s","status":"comingSoon","tile_size":"tall","topper":"vipExclusive"}]}],
                 "game_history":[102,101],
                 "allocated_items":[{"allocated_item_id":"a1","item_type":"xp_multiplier","game_id":"x",
                  "game_ids":["101","y",101,102],"expiration_type":"within_period","value":2}],
                 "progression_meter":{"reward_type":"allocated_item","status":"in_progress","target_trigger":"spins_count",
                  "target_value":100,"allocated_item_info":{"allocated_item_id":"a2","item_type":"game_unlock"}},
                 "progression_meter_rewards":[{"progression_meter_id":1,"uncollected_reward_id":2,"amount":50,"meter_icon":"i",
                  "target_trigger":"coins_won","reward_type":"coins"}],
                 "levels":[{"number":2,"xp":100}],
                 "uncollected_rewards":[{"uncollected_reward_id":5,"source":{"type":"mission","data":{"template_id":1,"instance_id":2}},
                  "type":"badge","value":1}]}
                """);

            Assert.Equal(9, update.User.Balance);
            Assert.IsAssignableFrom<ICashbackBonus>(Assert.Single(update.BonusesStatus.Bonuses));
            Assert.Equal(70, Assert.Single(update.JackpotsUpdate.Jackpots).Value);
            Assert.Equal(3, update.GlobalVault.Value);

            var games = update.GamesConfiguration;
            // high_roller maps to GameCategory.HighRollerRoom, and camelCase values such as
            // comingSoon and vipExclusive map to their enum members.
            var tile = (IGameTileConfiguration)Assert.Single(games.GameCategories[GameCategory.HighRollerRoom]);
            Assert.Equal(GameStatus.ComingSoon, tile.Status);
            Assert.Equal(GameTopper.VipExclusive, tile.Topper);
            // Games is keyed by game_id, so the config whose id is 12 is found under 102.
            Assert.Equal(102, games.Games[102].GameId);
            // History keeps the JSON order rather than sorting it.
            Assert.Equal(new[] { 102, 101 }, games.GamesHistory);

            // Game ids that are no number are skipped, repeats kept once.
            var item = Assert.Single(update.AllocatedItems);
            Assert.Equal(AllocatedItemType.XpMultiplier, item.ItemType);
            // The string 101 and the number 101 count as the same id, and y is not a number, so
            // the entries reduce to 101 and 102.
            Assert.Equal(new[] { 101, 102 }, item.GameIds);
            Assert.Equal(ExpirationType.WithinPeriod, item.ExpirationType);
            Assert.Equal(2, item.Value);

            // reward_type allocated_item decides the meter's generic type, and allocated_item_info
            // fills its Reward.
            var meter = Assert.IsAssignableFrom<IProgressionMeter<IAllocatedItem>>(update.ProgressMeter);
            Assert.Equal(RewardType.AllocatedItem, meter.RewardType);
            Assert.Equal(ProgressionMeterStatus.InProgress, meter.Status);
            Assert.Equal(TargetTrigger.SpinsCount, meter.TargetTrigger);
            Assert.Equal(AllocatedItemType.GameUnlock, meter.Reward.ItemType);

            var reward = Assert.Single(update.ProgressMeterRewards);
            // target_trigger and reward_type feed Trigger and RewardType.
            Assert.Equal(TargetTrigger.CoinsWon, reward.Trigger);
            Assert.Equal(RewardType.Coins, reward.RewardType);

            Assert.Equal(100, Assert.Single(update.Levels).Xp);

            var uncollected = Assert.Single(update.UncollectedRewards);
            Assert.Equal(RewardType.Badge, uncollected.Type);
            Assert.Equal(RewardSourceType.Mission, uncollected.Source.Type);
            // The source's data object carries a template id and an instance id; instance_id is 2.
            Assert.Equal(2, uncollected.Source.Data.InstanceId);
        }

        [Fact]
        public void ProgressionMeterOfAnUnknownRewardTypeIsDropped()
        {
            // Read would fail on a ParseException, so the unknown gems reward type must be dropped
            // quietly rather than reported.
            var update = Contracts.Read<IGameUpdate>("""{"progression_meter":{"reward_type":"gems","status":"completed"}}""");

            Assert.Null(update.ProgressMeter);
            // This JSON has no game_categories key, and the section comes back null without an
            // error.
            Assert.Null(update.GamesConfiguration);
        }

        [Fact]
        public void SelectedGameReadsTheGameConfiguration()
        {
            // Values arrive as mixed JSON kinds: id is a string, game_id a number, height a string
            // and token a number, and each is checked in the property's own type.
            var game = Contracts.Read<ISelectedGameConfiguration>("""
                {"game_configuration":{"id":"5","game_id":101,"swf_root":null,"width":800,"height":"600","token":42,
                 "provider":{"name":"gdk","partner_id":"p"},"apply_recover":null,
                 "required_assets":[{"url":"http://127.0.0.1:8000/a.zip","file_signature":"sig"}]}}
                """);

            Assert.Equal("5", game.Id);
            Assert.Equal("101", game.GameId);
            Assert.Null(game.SwfRoot);
            Assert.Equal(600, game.Height);
            Assert.Equal(42, game.Token);
            Assert.Equal("gdk", game.Provider.Name);
            // apply_recover null reads as false.
            Assert.False(game.ApplyRecover);
            Assert.Equal("sig", Assert.Single(game.RequiredAssets).FileSignature);
        }
    }
}
