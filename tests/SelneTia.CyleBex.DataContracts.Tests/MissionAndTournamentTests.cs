/*
 * Reads mission, tournament and reward contracts through Contracts.Read, from JSON built out of
 * three reusable fragments: an objective, a tournament group and a tournament win. The Epoch
 * helper turns seconds into a UTC DateTime, so expected times can be compared with what the reader
 * produces from Unix-second values. The tests check key-to-property mapping, enum strings and
 * mixed number and string values. They also check which null or absent parts are skipped or left
 * null.
 */
using System;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.Missions;
using SelneTia.CyleBex.DataContracts.Tournaments;
using Xunit;

namespace SelneTia.CyleBex.DataContracts.Tests
{
    /// <summary>Job 13: missions, tournaments and rewards.</summary>
    public class MissionAndTournamentTests
    {
        /// <summary>
        /// One objective with an incremental target, a spin-count limit and a coins reward; both
        /// the missions data and the progress push reuse it.
        /// </summary>
        private const string Objective = """
            {"instance_id":"o1","status":"in_progress","type":"win_amount","targets":[{"type":"incremental","value":5,"target_value":10}],
             "limits":[{"type":"spin_count","limit_value":100,"reached":false}],"rewards":[{"id":1,"type":"coins","value":500}]}
            """;

        /// <summary>
        /// A group whose top leaderboard starts with a JSON null, used to show that null entries
        /// are skipped.
        /// </summary>
        private const string Group = """
            {"group_number":1,"pot_amount":1000,"players_count":5,"players_above_threshold":3,"user_rank":2,"user_points":40,
             "top_leaderboard":[null,{"id":"u1","rank":1,"points":50,"name":"A","image":"i"}],
             "user_leaderboard":[{"user_id":"me","user_rank":2,"user_points":40,"name":"Me","image":"j"}],
             "payout_tiers":[{"tier_number":1,"tier_name":"gold","users_count":1,"fixed_prize":100,"variable_prize":50}]}
            """;

        private const string Win = """
            {"id":3,"template_id":4,"template_name":"T","instance_id":9,"prize_tier_name":"gold","rank":1,"points":50,"value":150.5}
            """;

        /// <summary>
        /// Seconds after the Unix epoch as a UTC DateTime; for example, 60 gives one minute past
        /// the epoch.
        /// </summary>
        private static DateTime Epoch(long seconds)
        {
            return DateTime.UnixEpoch.AddSeconds(seconds);
        }

        [Fact]
        public void MissionsDataReadsMissionsObjectivesAndRewards()
        {
            // time_left 90.5 becomes a TimeSpan of 90.5 seconds; start_time is the number 60 and
            // end_time the string 120, both read as Unix seconds; game_ids mixes a string and a
            // number and reads as two strings.
            var data = Contracts.Read<IMissionsData>("{\"missions\":[{\"id\":1,\"name\":\"m\",\"time_left\":90.5,\"start_time\":60," +
                "\"end_time\":\"120\",\"game_assignment\":\"list\",\"game_ids\":[\"101\",102],\"objectives\":[" + Objective + "]," +
                "\"rewards\":[{\"id\":2,\"type\":\"vault\",\"value\":3,\"autocollect\":true,\"badge\":{\"id\":6}}]}]}");

            var mission = Assert.Single(data.Missions);
            Assert.Equal(TimeSpan.FromSeconds(90.5), mission.TimeLeft);
            Assert.Equal(Epoch(60), mission.StartTime);
            // Times read from Unix seconds come back with Kind Utc.
            Assert.Equal(DateTimeKind.Utc, mission.StartTime.Kind);
            Assert.Equal(Epoch(120), mission.EndTime);
            Assert.Equal(GameAssignmentType.List, mission.GameAssignment);
            Assert.Equal(new[] { "101", "102" }, mission.GameIds);

            var objective = Assert.Single(mission.Objectives);
            Assert.Equal(MissionObjectiveStatusType.InProgress, objective.Status);
            Assert.Equal(MissionObjectiveType.WinAmount, objective.Type);
            Assert.Equal(10, Assert.Single(objective.Targets).TargetValue);
            Assert.Equal(MissionObjectiveLimitType.SpinCount, Assert.Single(objective.Limits).Type);
            Assert.Equal(500, Assert.Single(objective.Rewards).Value);

            var reward = Assert.Single(mission.Rewards);
            Assert.Equal(RewardType.Vault, reward.Type);
            Assert.True(reward.Autocollect);
            Assert.Equal(6, reward.Badge.Id);
        }

        [Fact]
        public void MissionProgressPushReadsObjectivesAndUser()
        {
            var push = Contracts.Read<IMissionProgressPush>("{\"objectives\":[" + Objective + "],\"user\":{\"balance\":12}}");

            Assert.Equal("o1", Assert.Single(push.Objectives).InstanceId);
            Assert.Equal(12, push.User.Balance);
        }

        [Fact]
        public void TournamentUpdateReadsTournamentsGroupsAndWins()
        {
            // The first tournament has next_start_time 0 and instances holding a group and a null;
            // the second has the string 1700007200 as next_start_time and no instances.
            var update = Contracts.Read<ITournamentUpdate>("{\"tournaments\":[{\"template_id\":4,\"tournament_name\":\"T\"," +
                "\"grouping\":\"by_tier\",\"contribution\":\"by_bet\",\"start_time\":1700000000,\"end_time\":1700003600," +
                "\"grace_period_end\":1700003700,\"next_start_time\":0,\"instances\":[" + Group + ",null]}," +
                "{\"template_id\":5,\"tournament_name\":\"U\",\"grouping\":\"by_bet\",\"contribution\":\"by_win\",\"start_time\":1," +
                "\"end_time\":2,\"grace_period_end\":3,\"next_start_time\":\"1700007200\"}]," +
                "\"tournament_wins\":[" + Win + "],\"user\":{\"balance\":2}}");

            var tournaments = update.Tournaments.ToList();
            Assert.Equal(GroupingModeType.ByTier, tournaments[0].Template.GroupingMode);
            Assert.Equal(ContributionType.ByBet, tournaments[0].Template.Contribution);
            Assert.Equal(Epoch(1700003600), tournaments[0].EndTime);
            // A next_start_time of 0 reads as no next start.
            Assert.Null(tournaments[0].NextStartTime);
            Assert.Equal(Epoch(1700007200), tournaments[1].NextStartTime);
            // Without an instances key, Groups is null, not empty.
            Assert.Null(tournaments[1].Groups);

            // JSON null groups are skipped.
            var group = Assert.Single(tournaments[0].Groups);
            Assert.Equal(1000, group.PotAmount);
            // The leading null in top_leaderboard is skipped, and id feeds UserId.
            Assert.Equal("u1", Assert.Single(group.TopLeaderboard).UserId);
            var me = Assert.Single(group.UserLeaderboard);
            Assert.Equal("me", me.UserId);
            // user_rank feeds Rank.
            Assert.Equal(2, me.Rank);
            Assert.Equal(50, Assert.Single(group.PayoutTiers).VariablePrize);

            // The win's id feeds TournamentWinId.
            Assert.Equal(3, Assert.Single(update.TournamentWins).TournamentWinId);
            Assert.Equal(2, update.User.Balance);
        }

        [Fact]
        public void TournamentWinAndContributionPushReadTheirFields()
        {
            var win = Contracts.Read<ITournamentWin>(Win);
            // Value is a float, so 150.5 is compared as 150.5f.
            Assert.Equal(150.5f, win.Value);
            Assert.Equal("gold", win.PrizeTierName);
            // No user_win_leaderboard key leaves it null.
            Assert.Null(win.UserWinLeaderboard);

            var push = Contracts.Read<ITournamentContributionResultPush>("{\"platform_account_id\":\"p\",\"template_ids\":[4,null,5]," +
                "\"round_start_time\":60,\"bet_amount\":10,\"contribution\":2,\"tournaments\":[" + Group + "]}");
            // The null among the template ids is skipped, leaving 4 and 5.
            Assert.Equal(new[] { 4, 5 }, push.TemplateIds);
            Assert.Equal(Epoch(60), push.RoundStartTime);
            Assert.Equal(2, push.Contribution);
            Assert.Equal(40, Assert.Single(push.Tournaments).UserPoints);
        }

        /// <summary>
        /// The user object may sit under a user key or be the root itself; both rows must give the
        /// balance.
        /// </summary>
        [Theory]
        [InlineData("{\"user\":{\"balance\":3}}", 3)]
        [InlineData("{\"balance\":4}", 4)]
        public void TournamentWinCollectedReadsUserFromKeyOrRoot(string json, long balance)
        {
            Assert.Equal(balance, Contracts.Read<ITournamentWinCollectedData>(json).User.Balance);
        }

        [Fact]
        public void RewardAndProgressionMeterRepliesReadTheirFields()
        {
            var collected = Contracts.Read<IRewardsCollectedData>("""{"collected_rewards":[{"id":1},{"id":2}],"user":{"balance":8}}""");
            // Collected rewards keep their JSON order, ids 1 then 2.
            Assert.Equal(new[] { 1, 2 }, collected.CollectedRewards.Select(r => r.Id));
            Assert.Equal(8, collected.User.Balance);

            var push = Contracts.Read<IProgressionMeterRewardPush>("""
                {"progression_meter_rewards":[{"progression_meter_id":1,"uncollected_reward_id":2,"amount":50,"meter_icon":"i",
                 "target_trigger":"coins_spent","reward_type":"lightning"}]}
                """);
            var reward = Assert.Single(push.Rewards);
            Assert.Equal(TargetTrigger.CoinsSpent, reward.Trigger);
            // coins_spent and lightning map to CoinsSpent and Lightning.
            Assert.Equal(RewardType.Lightning, reward.RewardType);

            // Here the balance is read from the root, with no user key.
            Assert.Equal(11, Contracts.Read<IProgressionMeterCollectedData>("""{"balance":11}""").User.Balance);
        }
    }
}
