/*
 * Drives the progression meter Manager with game updates parsed from JSON and with recorded timers
 * that the test fires by hand. Each test checks the order of the Manager's events, its progress
 * values, its expiration timer and its reward queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.ProgressionMeter;
using Xunit;
using static SelneTia.CyleBex.Domain.Tests.Samples;

namespace SelneTia.CyleBex.Domain.Tests
{
    [Collection(Samples.Sequential)]
    public class ProgressionMeterTests
    {
        /// <summary>
        /// Builds a game update whose meter has the given id, status, accumulated value and seconds
        /// remaining, a target of 1000 on coins_won, and one reward with uncollected_reward_id 11
        /// that always names meter 1.
        /// </summary>
        private static IGameUpdate Update(int id, string status, long accumulated, int timeRemaining = 60)
        {
            return Parse<IGameUpdate>("{'progression_meter':{'reward_type':'coins','id':" + id + ",'status':'" + status +
                "','target_trigger':'coins_won','target_value':1000,'accumulated_target_value':" + accumulated +
                ",'time_remaining':" + timeRemaining + ",'reward_amount':5000},'progression_meter_rewards':[{'progression_meter_id':1," +
                "'uncollected_reward_id':11,'amount':5000,'target_trigger':'coins_won','meter_icon':'m','reward_type':'coins'}]}");
        }

        [Fact]
        public void Meter_goes_new_full_completed_expired_disabled_and_rewards_are_taken_once()
        {
            var timers = new TestTimers();
            var manager = new Manager(timers);
            var log = new List<string>();
            manager.New += m => log.Add("new " + (m == null ? "-" : m.Id.ToString()));
            manager.Full += () => log.Add("full");
            manager.Completed += () => log.Add("completed");
            manager.Expired += () => log.Add("expired");
            manager.Disabled += m => log.Add("disabled " + m.Id);
            manager.Rewards.NewReward += r => log.Add("reward " + r.UncollectedRewardId);

            var first = Update(1, "in_progress", 900);
            manager.Update(first.ProgressMeter);
            // The meter arms exactly one timer, and its delay is the time_remaining of 60 seconds.
            Assert.Equal(TimeSpan.FromSeconds(60), timers.Pending.Single().Delay);
            // 900 accumulated of a 1000 target gives 0.9.
            Assert.Equal(0.9, manager.Progress);
            // CurrentValue then reads 1000, the target, even though 900 plus either increment
            // passes it. The log below expects these calls to raise full and then completed for
            // meter 1.
            manager.Increment(TargetTrigger.CoinsSpent, 500);
            manager.Increment(TargetTrigger.CoinsWon, 300);
            Assert.Equal(1000, manager.CurrentValue);

            // A new id with status in_progress raises new 2 and arms a 120 s timer, which is the
            // last recorded call.
            manager.Update(Update(2, "in_progress", 0, 120).ProgressMeter);
            // Firing meter 2's timer raises expired before the server reports the meter completed.
            timers.Calls.Last().Fire();
            manager.Update(Update(2, "completed", 1000).ProgressMeter);
            // A null meter raises Disabled with the meter it drops, so the handler logs id 2.
            manager.Update((IProgressionMeter)null);

            Assert.Equal(new[] { "new 1", "full", "completed", "new 2", "expired", "completed", "disabled 2" }, log);

            var reward = first.ProgressMeterRewards.Single();
            manager.Update(reward);
            // The same reward given twice is queued and announced once.
            manager.Update(reward);
            IProgressionMeterReward next;
            Assert.True(manager.Rewards.TryFetchNext(out next));
            Assert.Equal(5000, next.Amount);
            manager.Rewards.Consume(next);
            // A reward that was already consumed is not queued again when the server sends it once
            // more.
            manager.Update(reward);
            Assert.False(manager.Rewards.HasUncollectedRewards);
            Assert.False(manager.Rewards.TryFetchNext(out next));
            Assert.Equal(1, log.Count(l => l == "reward 11"));
        }

        [Fact]
        public void A_refresh_rearms_the_timer_and_a_meter_that_arrives_complete_completes_at_once()
        {
            var timers = new TestTimers();
            var manager = new Manager(timers);
            var completed = 0;
            manager.Completed += () => completed++;

            manager.Increment(TargetTrigger.CoinsWon, 1);
            manager.Update(Update(1, "in_progress", 100).ProgressMeter);
            manager.Update(Update(1, "in_progress", 200, 120).ProgressMeter);

            // The refresh aborts the first 60 s timer and arms a new one for the new
            // time_remaining.
            Assert.True(timers.Calls[0].IsAborted);
            Assert.Equal(TimeSpan.FromSeconds(120), timers.Pending.Single().Delay);
            Assert.Equal(200, manager.CurrentValue);
            // TimeLeft is measured on the running clock, so it is allowed to fall up to a second
            // below 120.
            Assert.InRange(manager.TimeLeft, TimeSpan.FromSeconds(119), TimeSpan.FromSeconds(120));

            // A meter that arrives completed raises Completed once and arms no timer, so the call
            // count stays at 2.
            manager.Update(Update(3, "completed", 1000).ProgressMeter);
            Assert.Equal(1, completed);
            Assert.Equal(2, timers.Calls.Count);
        }

        [Fact]
        public void A_meter_let_go_by_a_clear_or_another_id_never_expires_later()
        {
            var timers = new TestTimers();
            var manager = new Manager(timers);
            var expired = new List<long>();
            // Records which meter the Manager holds when an expiration fires.
            manager.Expired += () => expired.Add(manager.Metadata.Id);

            manager.Update(Update(72, "in_progress", 0, 1800).ProgressMeter);
            manager.Update((IProgressionMeter)null);
            manager.Update(Update(73, "in_progress", 0, 90).ProgressMeter);
            timers.FireUpTo(TimeSpan.FromSeconds(90));
            // FireUpTo(2000) also reaches the 1800 s timer armed for meter 72. The expected list
            // holds only 73, so that timer must be aborted or raise nothing once the meter is let
            // go by the null update.
            manager.Update(Update(74, "completed", 1000).ProgressMeter);
            timers.FireUpTo(TimeSpan.FromSeconds(2000));

            Assert.Equal(new long[] { 73 }, expired);
        }
    }
}
