/*
 * Reads JSON text through Contracts.Read into bonus contract interfaces and checks what each one
 * exposes, so the expected values here pin down how the readers convert, skip and default data.
 * The shared Bonuses text feeds the first two facts, read once as a status and once as an update
 * notification. The rest pass inline JSON. No state is shared between tests beyond that constant.
 */
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using Xunit;

namespace SelneTia.CyleBex.DataContracts.Tests
{
    /// <summary>Job 7: bonus messages, each bonus type through BonusFactory.</summary>
    public class BonusTests
    {
        /// <summary>
        /// Four bonuses, of which the tests expect mystery_bonus (id 3) to be dropped. Of the three
        /// daily prizes, gems is expected to be dropped. vault_instances starts with a null item.
        /// </summary>
        private const string Bonuses = """
        {"bonuses":[{"id":1,"type":"cashback_bonus","amount":1500.9,"min_value":100,"max_value":5000},
          {"id":2,"type":"time_bonus","time_left":90,"bars_count":4,"recurrence_interval":3600},
          {"id":3,"type":"mystery_bonus","amount":1},
          {"id":5,"type":"daily_reward_bonus","recurrence_interval":86400,"prizes":[{"type":"coins","value":100,
           "multiplied_value":200},{"type":"vault","value":{"id":9,"value":50,"multiplied_value":50,"max_balance":500}},
           {"type":"gems","value":1}]}],
         "vault_instances":[null,{"id":9,"value":60}]}
        """;

        [Fact]
        public void BonusesStatusReadsEachBonusTypeAndDropsUnknownOnes()
        {
            // ToList enumerates once and lets the checks below index by position.
            var bonuses = Contracts.Read<IBonusesStatus>(Bonuses).Bonuses.ToList();

            // The expected order is document order with id 3 missing.
            Assert.Equal(new[] { BonusType.CashbackBonus, BonusType.TimeBonus, BonusType.DailyRewardBonus },
                bonuses.Select(b => b.Type));

            var cashback = Assert.IsAssignableFrom<ICashbackBonus>(bonuses[0]);
            // 1500.9 is expected as 1500, so the fraction is cut off rather than rounded, which
            // would give 1501.
            Assert.Equal(1500, cashback.Amount);
            Assert.Equal(100, cashback.MinCollectValue);
            Assert.Equal(5000, cashback.MaxCollectValue);

            var time = Assert.IsAssignableFrom<ITimeBonus>(bonuses[1]);
            Assert.Equal(90, time.TimeLeft);
            Assert.Equal(4, time.BarsCount);
            // The gap is expected to equal time_left (90 seconds); recurrence_interval 3600 plays
            // no part in it.
            Assert.Equal(90, (time.ExpirationDate - time.ReceivedAt).TotalSeconds);

            // A prize of an unknown type is dropped.
            var daily = Assert.IsAssignableFrom<IDailyRewardBonus>(bonuses[2]);
            var prizes = daily.Prizes.ToList();
            Assert.Equal(2, prizes.Count);
            Assert.Equal(RewardPrizeType.Coins, prizes[0].Type);
            // The multiplied_value (200) is expected here, not the plain value (100).
            Assert.Equal(200, prizes[0].MultipliedValue);
            // Id, value and max balance come from the prize's nested value object, not from the
            // vault_instances entry with id 9 and value 60.
            var vault = Assert.IsAssignableFrom<IVaultRewardPrizeValue>(prizes[1]);
            Assert.Equal(9, vault.Id);
            Assert.Equal(50, vault.Value);
            Assert.Equal(500, vault.MaxBalance);
        }

        [Fact]
        public void BonusUpdateNotificationCarriesBonusesAndVaultInstances()
        {
            var update = Contracts.Read<IBonusUpdateNotification>(Bonuses);

            // Read as an update, the same text still yields 3 bonuses, matching the status
            // reading.
            Assert.Equal(3, update.BonusesStatus.Bonuses.Count());
            // Of [null, {id 9, value 60}], only the non-null item is expected to survive.
            Assert.Equal(60, Assert.Single(update.VaultInstances).Value);
            // The text has no win_info member, so null is expected rather than an empty object.
            Assert.Null(update.WinInfo);
        }

        [Fact]
        public void BonusesCollectedDataCarriesUserAndBonuses()
        {
            var collected = Contracts.Read<IBonusesCollectedData>(
                """{"user":{"balance":5},"bonuses":[{"id":4,"type":"level_up_bonus","amount":20},{"id":6,"type":"manual_vip_weekly_bonus"}]}""");

            Assert.Equal(5, collected.User.Balance);
            // manual_vip_weekly_bonus has no amount yet is still expected to be kept, with its own
            // interface.
            Assert.Equal(new[] { BonusType.LevelUpBonus, BonusType.ManualVipWeeklyBonus }, collected.Bonuses.Select(b => b.Type));
            Assert.IsAssignableFrom<IManualVipWeeklyBonus>(collected.Bonuses.Last());
        }

        [Fact]
        public void RewardBonusInfoNotificationReadsWinInfo()
        {
            var info = Contracts.Read<IRewardBonusInfoNotification>(
                """{"win_info":{"bonus_type":"turbo_reward_bonus","prizes":[{"type":"coins","value":5,"multiplied_value":12.5}],"user":{"name":"Ann"}}}""");

            Assert.Equal(BonusType.TurboRewardBonus, info.WinInfo.Type);
            // 12.5 is expected as 12, the same truncation as the cashback amount.
            Assert.Equal(12, Assert.Single(info.WinInfo.Prizes).MultipliedValue);
            Assert.Equal("Ann", info.WinInfo.User.Name);
            // With no vault_instances member the list is expected to be null, not empty.
            Assert.Null(info.VaultInstances);
        }

        [Fact]
        public void RewardBonusWinInfoMapsAnUnknownBonusTypeToUnknownBonus()
        {
            // bonus_type sits at the top level with no win_info wrapper, yet WinInfo is expected
            // to be filled from it. The unrecognised text "mystery" is expected to map to
            // UnknownBonus.
            var info = Contracts.Read<IRewardBonusInfoNotification>("""{"bonus_type":"mystery","prizes":[]}""");

            Assert.Equal(BonusType.UnknownBonus, info.WinInfo.Type);
        }

        /// <summary>
        /// The JSON text "sticky" is expected to map to Banner, so the mode names and enum names do
        /// not match one to one.
        /// </summary>
        [Theory]
        [InlineData("\"toast\"", NotificationMode.Toast)]
        [InlineData("\"popup\"", NotificationMode.Popup)]
        [InlineData("\"sticky\"", NotificationMode.Banner)]
        public void LevelUpBonusNotificationReadsLevelRewardBetsAndMode(string mode, NotificationMode expected)
        {
            // The mode argument is spliced in as raw JSON, which is why each InlineData string
            // carries its own escaped quotes.
            var notification = Contracts.Read<ILevelUpBonusNotification>(
                "{\"timestamp\":\"t1\",\"platform_account_id\":\"p1\",\"level\":5,\"reward\":100," +
                "\"bets_per_line\":[{\"id\":1,\"betsPerLine\":[1,2]}],\"mode\":" + mode + "}");

            Assert.Equal(5, notification.Level);
            Assert.Equal(100, notification.Reward);
            // The inner key is camelCase betsPerLine, unlike the snake_case keys around it, and is
            // exposed as Bets.
            Assert.Equal(new[] { 1, 2 }, Assert.Single(notification.BetsPerLine).Bets);
            // The text has no member for collection, so false is expected as the default.
            Assert.False(notification.IsCollected);
            Assert.Equal(expected, notification.Mode);
        }
    }
}
