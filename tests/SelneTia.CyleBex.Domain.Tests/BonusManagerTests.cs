/*
 * Drives BonusManager with bonus lists parsed by the shared Parse helper from single-quoted JSON.
 * The checks cover the typed lookups, readiness and claim state, and how PopulateStore (replace
 * all) differs from UpdateStore (merge by type). They also cover vault instance updates, capping
 * and per-minute growth of vault values, and the index mapping of the spin-wheel Sort. Each test
 * builds its own manager, so no state is shared between tests.
 */
using System;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Bonuses.v2;
using Xunit;
using static SelneTia.CyleBex.Domain.Tests.Samples;

namespace SelneTia.CyleBex.Domain.Tests
{
    /// <summary>
    /// xUnit does not run tests in the same collection in parallel, so these tests run one after
    /// another with the others in Samples.Sequential.
    /// </summary>
    [Collection(Samples.Sequential)]
    public class BonusManagerTests
    {
        /// <summary>
        /// Five bonuses of different types plus a vault_instances list. Its vault 9 holds 60, while
        /// the copy inside the daily reward prize holds 50, so updating the vaults shows up as a
        /// change.
        /// </summary>
        private const string Push =
            "{'bonuses':[{'id':1,'type':'cashback_bonus','amount':1500.9,'min_value':100,'max_value':5000," +
            "'loyalty_multipliers':[{'loyalty_level_id':2,'value':1.5}]}," +
            "{'id':2,'type':'time_bonus','time_left':900,'bars_count':4,'recurrence_interval':3600}," +
            "{'id':5,'type':'daily_reward_bonus','recurrence_interval':86400,'prizes':[{'type':'coins','value':100," +
            "'multiplied_value':200},{'type':'vault','value':{'id':9,'value':50,'multiplied_value':50,'max_balance':500,'increment_per_minute_min':10}}]}," +
            "{'id':6,'type':'spin_wheel_bonus','prizes':[10,20,30],'selected_prize_index':1,'collected':true}," +
            "{'id':7,'type':'daily_bonus','time_left':60,'visits':2,'tiers':[{'start':1,'end':1,'total':100," +
            "'current':false,'number':1},{'start':2,'end':null,'total':200,'current':true,'number':2}]}]," +
            "'vault_instances':[{'id':9,'value':60}]}";

        [Fact]
        public void Populated_store_answers_the_typed_queries_and_takes_vault_updates()
        {
            var push = Parse<IBonusUpdateNotification>(Push);
            var manager = new BonusManager();
            var updates = 0;
            // Counts BonusDataUpdated raises so the test can check which store calls announce a
            // change.
            manager.BonusDataUpdated += () => updates++;

            manager.PopulateStore(push.BonusesStatus.Bonuses);

            // Populating with five bonuses raises the event once, not once per bonus.
            Assert.Equal(1, updates);
            var cashback = manager.GetBonusWithType<ICashbackBonus>();
            // The amount 1500.9 reads as 1500, so the balance drops the fraction instead of
            // rounding to 1501.
            Assert.Equal(1500, cashback.GetBalance());
            Assert.True(cashback.GetCanCollect());
            // 100 equals the bonus's min_value; after this, GetCanCollect turns false.
            cashback.SetBalance(100);
            // The manager returns the same object it holds, so a change made through one reference
            // is seen by a new lookup.
            Assert.Equal(100, manager.GetBonusWithType<ICashbackBonus>().GetBalance());
            Assert.False(cashback.GetCanCollect());

            var time = manager.GetBonusWithType<ITimeBonus>();
            // With time_left 900, recurrence_interval 3600 and 4 bars, the claim level is 3. This
            // matches (3600 − 900) / (3600 / 4) = 3, and the later test with time_left 0 gets 4.
            Assert.Equal(3, time.GetCurrentClaimLevel());
            Assert.True(time.GetCanClaim(3));
            // The time bonus still has time left, so it is not ready. The spin wheel with
            // collected true counts as both ready and claimed.
            Assert.False(manager.IsBonusReady<ITimeBonus>());
            Assert.True(manager.IsBonusReady<ISpinWheelBonus>());
            Assert.True(manager.IsBonusClaimed<ISpinWheelBonus>());
            // The time bonus is not claimed, so the claimed-only lookup returns null.
            Assert.Null(manager.GetClaimedBonusWithType<ITimeBonus>());

            Assert.Equal(50, manager.GetBonusWithType<IDailyRewardBonus>().GetMaxVaultCoinValue());
            // Vault instance 9 replaces the vault inside the daily reward prize, raising the max
            // coin value from 50 to 60.
            manager.UpdateStore(push.VaultInstances);
            Assert.Equal(60, manager.GetBonusWithType<IDailyRewardBonus>().GetMaxVaultCoinValue());
            // The vault update does not raise BonusDataUpdated; the count is still the one from
            // PopulateStore.
            Assert.Equal(1, updates);

            // The daily_bonus payload is exposed as IDailyReturnBonus, and its current tier is the
            // one flagged current, number 2.
            Assert.Equal(2, manager.GetBonusWithType<IDailyReturnBonus>().GetCurrentTier().Number);
            // Sort puts prize i at position order[i]: 10 goes to 2, 20 to 0 and 30 to 1, giving
            // [20, 30, 10].
            Assert.Equal(new long[] { 20, 30, 10 }, manager.GetBonusWithType<ISpinWheelBonus>().Sort(new[] { 2, 0, 1 }));
            // Lookup by BonusType and by interface return the same instance.
            Assert.Same(manager.GetBonusWithType<ITimeBonus>(), manager.GetBonus(BonusType.TimeBonus));
            // Four of the five pushed bonuses implement IScheduledBonus.
            Assert.Equal(4, manager.EnumerateBonusWithType<IScheduledBonus>().Count());
        }

        [Fact]
        public void Update_merges_by_type_keeping_multipliers_and_populate_replaces()
        {
            var manager = new BonusManager();
            // The same Push JSON is read as a plain status, which ignores vault_instances.
            manager.PopulateStore(Parse<IBonusesStatus>(Push).Bonuses);

            manager.UpdateStore(Parse<IBonusesStatus>(
                "{'bonuses':[{'id':3,'type':'cashback_bonus','amount':40,'min_value':100,'max_value':5000}]}").Bonuses);

            var cashback = manager.GetBonusWithType<ICashbackBonus>();
            // The update merges by type: the cashback bonus takes the new id 3.
            Assert.Equal(3, cashback.Id);
            // The update carries no loyalty_multipliers, so the earlier multiplier of 1.5 is kept.
            Assert.Equal(1.5f, cashback.LoyaltyMultipliers.Single().Value);
            // The new amount 40 is below the minimum of 100, so it cannot be collected.
            Assert.False(cashback.GetCanCollect());
            // Updating one type leaves the other bonus types in place.
            Assert.True(manager.HasBonusOfType<ITimeBonus>());

            // PopulateStore replaces the whole store, so the cashback bonus disappears and only
            // this time bonus remains.
            manager.PopulateStore(Parse<IBonusesStatus>(
                "{'bonuses':[{'id':2,'type':'time_bonus','time_left':0,'bars_count':4,'recurrence_interval':3600}]}").Bonuses);

            Assert.False(manager.HasBonusOfType<ICashbackBonus>());
            // time_left 0 makes the time bonus ready at the full claim level of 4.
            Assert.True(manager.IsBonusReady<ITimeBonus>());
            Assert.Equal(4, manager.GetBonusWithType<ITimeBonus>().GetCurrentClaimLevel());
        }

        [Fact]
        public void Vault_value_is_capped_and_only_the_matching_vault_is_replaced()
        {
            var manager = new BonusManager();
            // The prize vault holds 700 against a max_balance of 500. The vault instance has id 8,
            // which matches no prize vault, so nothing is replaced.
            var push = Parse<IBonusUpdateNotification>(
                "{'bonuses':[{'id':5,'type':'instant_reward_bonus','recurrence_interval':60,'prizes':[{'type':'vault'," +
                "'value':{'id':9,'value':700,'multiplied_value':1400,'max_balance':500}}]}],'vault_instances':[{'id':8,'value':1}]}");
            manager.PopulateStore(push.BonusesStatus.Bonuses);
            manager.UpdateStore(push.VaultInstances);

            var bonus = manager.GetBonusWithType<IInstantRewardBonus>();
            // The plain value 700 is capped at 500, and the multiplied value 1400 is capped at
            // 1000.
            Assert.Equal(500, bonus.GetMaxVaultCoinValue());
            Assert.Equal(1000, bonus.GetMaxVaultCoinValue(true));

            // Thirty minutes at 10 a minute add 300 to the vault, and twice that to the doubled vault.
            var growing = Parse<IBonusesStatus>("{'bonuses':[{'id':5,'type':'instant_reward_bonus','recurrence_interval':60," +
                "'prizes':[{'type':'vault','value':{'id':9,'value':50,'multiplied_value':100,'max_balance':5000,'increment_per_minute_min':10}}]}]}").Bonuses.Single();
            // Sets ReceivedAt on the parsed bonus to 30 minutes ago through reflection, so the
            // growth calculation sees 30 minutes elapsed.
            typeof(IScheduledBonus).Assembly.GetType("SelneTia.CyleBex.DataContracts.Impl.ScheduledBonus").GetProperty("ReceivedAt")
                .SetValue(growing, DateTime.UtcNow.AddMinutes(-30));
            manager.PopulateStore(new[] { growing });
            // 50 + 30 × 10 = 350 for the plain vault, and 100 + 600 = 700 for the multiplied one,
            // both under the 5000 cap.
            Assert.Equal(350, manager.GetBonusWithType<IInstantRewardBonus>().GetMaxVaultCoinValue());
            Assert.Equal(700, manager.GetBonusWithType<IInstantRewardBonus>().GetMaxVaultCoinValue(true));
        }

        [Fact]
        public void Spin_wheel_sort_rejects_an_order_longer_than_the_prizes()
        {
            var wheel = Parse<IBonusesStatus>(
                "{'bonuses':[{'id':6,'type':'spin_wheel_bonus','prizes':[10,20],'selected_prize_index':0}]}").Bonuses
                .OfType<ISpinWheelBonus>().Single();

            // Sort throws when the order's length differs from the prize count, whether it is
            // longer (3 for 2 prizes) or shorter (1 for 2).
            Assert.ThrowsAny<Exception>(() => wheel.Sort(new[] { 0, 1, 2 }));
            Assert.ThrowsAny<Exception>(() => wheel.Sort(new[] { 0 }));
        }
    }
}
