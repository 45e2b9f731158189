/*
 * Checks TournamentsManager against tournament data parsed from JSON, using a test clock and
 * recorded timers. Init builds one tournament per template for the games that list it. Update sets
 * each tournament's state, qualification, payouts and pots. MoveTo moves the clock and fires the
 * due timers to drive later states. Times are written in seconds from T0, and timers are armed
 * while the clock stands at T0, so a timer's delay equals the offset at which it should fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.Tournaments;
using SelneTia.CyleBex.Domain.Tournaments;
using SelneTia.CyleBex.Domain.Tournaments.Extensions;
using Xunit;
using static SelneTia.CyleBex.Domain.Tests.Samples;

namespace SelneTia.CyleBex.Domain.Tests
{
    [Collection(Samples.Sequential)]
    public class TournamentsManagerTests
    {
        /// <summary>
        /// Base of the test clock, in Unix seconds; every tournament time is an offset from it.
        /// </summary>
        private const long T0 = 1700000000;
        private readonly TestTime _time = new TestTime { Now = DateTime.UnixEpoch.AddSeconds(T0) };
        private readonly TestTimers _timers = new TestTimers();

        /// <summary>
        /// Template 1 is on game 101 only, and template 2 is on games 101 and 102.
        /// </summary>
        private static readonly IInitData Data = Init(
            "'tournaments_templates':[{'template_id':1,'tournament_name':'A','grouping':'by_tier','contribution':'by_bet'}," +
            "{'template_id':2,'tournament_name':'B','grouping':'by_bet','contribution':'by_win'}]",
            Lobby(Game(101, "'tournaments_template_id':[1,2]"), Game(102, "'tournaments_template_id':[2]")));

        /// <summary>Tournament data for template 1 with times in seconds from T0.</summary>
        private static string Tournament(int start, int end, int grace, long next = 0, string groups = "")
        {
            // A next of 0 writes next_start_time 0, meaning no next run. Any other value is an
            // offset from T0, as are start, end and grace.
            return "{'template_id':1,'tournament_name':'A','grouping':'by_tier','contribution':'by_bet','start_time':" + (T0 + start) +
                   ",'end_time':" + (T0 + end) + ",'grace_period_end':" + (T0 + grace) + ",'next_start_time':" +
                   (next == 0 ? 0 : T0 + next) + ",'instances':[" + groups + "]}";
        }

        private static IEnumerable<ITournamentData> Tournaments(params string[] tournaments)
        {
            return Parse<ITournamentUpdate>("{'user':{'balance':1},'tournaments':[" + string.Join(",", tournaments) + "]}").Tournaments;
        }

        private TournamentsManager Start()
        {
            var manager = new TournamentsManager(_time, _timers);
            manager.Init(Data.TournamentTemplates, Data.GamesConfiguration, Data.User);
            return manager;
        }

        /// <summary>
        /// Moves the clock and the timers together. FireUpTo compares each delay with the offset,
        /// which works because delays were taken from T0.
        /// </summary>
        private void MoveTo(int seconds)
        {
            _time.Now = DateTime.UnixEpoch.AddSeconds(T0 + seconds);
            _timers.FireUpTo(TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void Tournaments_run_through_their_states_with_payouts_pots_and_wins()
        {
            var manager = new TournamentsManager(_time, _timers);
            var added = new List<ITournament>();
            manager.TournamentsAdded += t => added.AddRange(t);
            manager.Init(Data.TournamentTemplates, Data.GamesConfiguration, Data.User);
            // Both templates become tournaments at Init, before any tournament data arrives.
            Assert.Equal(2, added.Count);
            var game101 = Data.GamesConfiguration.Games[101];
            Assert.Equal(2, manager.GetAllTournamentsForGame(game101).Count());

            // Only template 1 has data, with two instances. In the first, the user has rank 4 with
            // two tiers listed out of order: gold covers 3 users and silver 5. The second has a
            // pot of 2500 and no user rank.
            var update = Parse<ITournamentUpdate>("{'user':{'balance':1},'tournaments':[" + Tournament(-60, 3600, 3700, 0,
                "{'pot_amount':1000,'players_count':10,'players_above_threshold':5,'user_rank':4,'user_points':50,'payout_tiers':[" +
                "{'tier_number':2,'tier_name':'silver','users_count':5,'fixed_prize':100,'variable_prize':50}," +
                "{'tier_number':1,'tier_name':'gold','users_count':3,'fixed_prize':500,'variable_prize':250}]}," +
                "{'pot_amount':2500,'players_count':1,'players_above_threshold':0,'user_rank':0,'user_points':0}") + "]," +
                "'tournament_wins':[{'tournament_win_id':9,'template_id':1,'template_name':'A','instance_id':1,'prize_tier_name':'gold'," +
                "'rank':1,'points':5,'value':750}]}");
            var states = new List<TournamentState>();
            // Ids 1 and 2 are the template ids the tournaments were built from.
            var first = manager.Single(t => manager.GetId(t) == 1);
            var second = manager.Single(t => manager.GetId(t) == 2);
            first.StateChanged += states.Add;

            manager.Update(update.Tournaments);

            Assert.Equal(TournamentState.Running, first.State);
            // Template 2 is absent from the update, so its tournament is disqualified.
            Assert.Equal(TournamentState.Disqualified, second.State);
            Assert.Equal(new[] { first }, manager.QualifiedTournaments);
            // Rank 4 falls past gold's 3 users into silver, which pays 100 fixed plus 50 variable,
            // for 150 in total.
            var payout = first.UserPayoutTiers.Single();
            Assert.Equal("silver", payout.TierName);
            Assert.Equal(150, payout.GetTotalPrize());
            Assert.True(first.UserEligibleForPayout);
            // Game 101 gets the larger pot, 2500, from the second instance. Game 102 has only the
            // disqualified template 2, which yields -1.
            Assert.Equal(2500, manager.GetHighestPotForGame(game101));
            Assert.Equal(-1, manager.GetHighestPotForGame(Data.GamesConfiguration.Games[102]));
            // The start at -60 is already past, so only the end at 3600 and the grace end at 3700
            // get timers.
            Assert.Equal(new[] { 3600.0, 3700.0 }, _timers.Pending.Select(c => c.Delay.TotalSeconds));

            // 3650 is past the end but before the grace end.
            MoveTo(3650);
            Assert.Equal(TournamentState.Grace, first.State);
            MoveTo(3800);
            Assert.Equal(TournamentState.Completed, first.State);
            // Running was raised by Update, and Grace and Completed were raised by the fired
            // timers.
            Assert.Equal(new[] { TournamentState.Running, TournamentState.Grace, TournamentState.Completed }, states);

            var wins = new List<ITournamentWin>();
            manager.WinsAdded += w => wins.AddRange(w);
            manager.WinCollection.AddWins(update.TournamentWins);
            // Adding the same wins twice announces win 9 only once.
            manager.WinCollection.AddWins(update.TournamentWins);
            Assert.Equal(9, wins.Single().TournamentWinId);
            Assert.True(manager.WinCollection.TryConsumeWin(wins[0]));
            Assert.Empty(manager.TournamentWins);
        }

        /// <summary>
        /// Row one has every boundary ahead. Row two is over but has a next start 600 s ahead, so
        /// it is Pending again. Row three's next start is also past, so it is Limbo.
        /// </summary>
        [Theory]
        [InlineData(60, 120, 180, 0, TournamentState.Pending)]
        [InlineData(-120, -60, -30, 600, TournamentState.Pending)]
        [InlineData(-120, -60, -30, -10, TournamentState.Limbo)]
        public void State_follows_the_first_boundary_still_ahead(int start, int end, int grace, int next, TournamentState expected)
        {
            var manager = Start();

            manager.Update(Tournaments(Tournament(start, end, grace, next)));

            Assert.Equal(expected, manager.Single(t => manager.GetId(t) == 1).State);
        }

        [Fact]
        public void Server_time_offset_moves_the_countdowns()
        {
            var manager = Start();
            manager.Update(Tournaments(Tournament(60, 120, 180)));
            var tournament = manager.Single(t => manager.GetId(t) == 1);

            // The server clock runs 30 s ahead, so a start 60 s ahead on the local clock is 30 s
            // away.
            manager.UpdateServerTime(_time.Now.AddSeconds(30));

            Assert.Equal(TimeSpan.FromSeconds(30), tournament.UntilStart);
            // The run time is end minus start, 120 minus 60, and the offset does not change it.
            Assert.Equal(TimeSpan.FromSeconds(60), tournament.TotalRunTime);
        }

        [Fact]
        public void A_game_scoped_batch_disqualifies_only_that_games_tournaments_and_new_data_requalifies()
        {
            var manager = Start();
            var tournament = manager.Single(t => manager.GetId(t) == 1);
            var second = manager.Single(t => manager.GetId(t) == 2);
            manager.Update(Tournaments(Tournament(-60, 60, 120)));
            Assert.Equal(TournamentState.Disqualified, second.State);

            // An update scoped to game 102 touches only tournaments on that game, and template 1
            // is not one of them.
            manager.Update(Tournaments(), 102);
            Assert.Equal(TournamentState.Running, tournament.State);

            // The same empty update scoped to game 101 disqualifies template 1 and aborts every
            // timer it had armed.
            manager.Update(Tournaments(), 101);
            Assert.Equal(TournamentState.Disqualified, tournament.State);
            Assert.False(tournament.HasQualified);
            Assert.All(_timers.Calls, c => Assert.True(c.IsAborted));

            // Fresh data for template 1 alone brings it back to Running and qualified.
            manager.UpdateSingle(Tournaments(Tournament(-60, 60, 120)), 1);
            Assert.Equal(TournamentState.Running, tournament.State);
            Assert.True(tournament.HasQualified);
        }

        [Fact]
        public void Reinit_without_a_template_removes_it_from_its_games_and_a_user_is_required()
        {
            var manager = Start();
            var removed = new List<ITournament>();
            manager.TournamentsRemoved += t => removed.AddRange(t);
            var gameRemoved = new List<int>();
            manager.Single(t => manager.GetId(t) == 2).GameRemoved += g => gameRemoved.Add(g.GameId);

            // A reinit with only template 2 removes tournament 1 and leaves game 101 with template
            // 2.
            manager.Init(Data.TournamentTemplates.Where(t => t.TemplateId == 2), Data.GamesConfiguration, Data.User);
            Assert.Equal(1, manager.GetId(removed.Single()));
            Assert.Equal(new[] { 2 }, manager.GetAllTournamentsForGame(Data.GamesConfiguration.Games[101]).Select(manager.GetId));

            // The new game list lacks game 101, so tournament 2 raises GameRemoved for 101 and the
            // game has no tournaments left.
            manager.Update(Parse<IGameUpdate>("{" + Lobby(Game(102, "'tournaments_template_id':[2]")) + "}").GamesConfiguration);
            Assert.Equal(new[] { 101 }, gameRemoved);
            Assert.Empty(manager.GetAllTournamentsForGame(Data.GamesConfiguration.Games[101]));
            // Init rejects a user that was parsed with only a balance.
            Assert.Throws<ArgumentException>(() => manager.Init(Data.TournamentTemplates, Data.GamesConfiguration,
                Parse<IGameUpdate>("{'user':{'balance':1}}").User));
        }
    }
}
