/*
 * Reads one shared spin reply into several reply contracts through Contracts.Read and checks that
 * each contract fills the fields it declares from that same JSON. AssertJackpotsAndWins holds the
 * checks shared by the after-spin and bet-settled contracts: user balance, jackpot statuses with
 * their tiers, and the filtered, typed list of jackpot wins. The later tests read the global
 * vault, a failed bet, the jackpot update and win data, a winner push, and a collected-coins
 * reply. Together they pin down rounding, defaults and the dropping of wins that have no usable
 * type.
 */
using System;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using Xunit;

namespace SelneTia.CyleBex.DataContracts.Tests
{
    /// <summary>Job 8: spin, bet and jackpot updates.</summary>
    public class SpinAndJackpotTests
    {
        /// <summary>
        /// The payload holds four wins: a multi win, a sap win, one typed "mystery" and one with no
        /// type at all. Only the first two survive reading. The multi win's fractional value and
        /// its unrecognised "huge" tier exercise rounding and the unknown-tier mapping.
        /// </summary>
        private const string Spin = """
        {"user":{"balance":1},"jackpot_data_timestamp":1700000000,"global_vault":{"value":3,"last_spin":2,"award_compensation":true},
         "jackpots":[{"template_id":3,"starting_fund":100,"value":5000,"instances":[{"tier_position":0,"value":50,"qualified":true}]}],
         "jackpots_wins":[{"type":"multi","win_id":7,"template_id":3,"value":1234.6,"tier_wins":["mini","huge"]},
          {"type":"sap","win_id":8,"template_id":4,"game_id":101,"tier_position":0},{"type":"mystery","win_id":9},{"win_id":10}]}
        """;

        /// <summary>
        /// Equals jackpot_data_timestamp 1700000000 read as seconds since the Unix epoch in UTC.
        /// The jackpot entry has no timestamp of its own, so its Timestamp must come from this
        /// top-level field.
        /// </summary>
        private static readonly DateTime Stamp = new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc);

        /// <summary>
        /// Shared by the after-spin and bet-settled tests, so both contracts must map user,
        /// jackpots and wins identically.
        /// </summary>
        private static void AssertJackpotsAndWins(IAfterSpinUpdateData data)
        {
            Assert.Equal(1, data.User.Balance);

            var jackpot = Assert.Single(data.JackpotStatuses);
            Assert.Equal(5000, jackpot.Value);
            Assert.Equal(Stamp, jackpot.Timestamp);
            Assert.True(Assert.Single(jackpot.JackpotTierStatuses).IsQualified);

            // Wins of an unknown type or without a type are dropped.
            var wins = data.JackpotWins.ToList();
            Assert.Equal(2, wins.Count);
            var multi = Assert.IsAssignableFrom<IJackpotMultiTierWin>(wins[0]);
            // 1234.6 reads as 1235, so the win value is rounded to a whole number, not truncated.
            Assert.Equal(1235, multi.Value);
            // "huge" has no matching tier name and becomes MultiTierType.Unknown. It is kept
            // rather than dropped, so the list still has two entries.
            Assert.Equal(new[] { MultiTierType.Mini, MultiTierType.Unknown }, multi.TierWins);
            var sap = Assert.IsAssignableFrom<IInGameProgressiveJackpotWin>(wins[1]);
            Assert.Equal(JackpotWinType.Sap, sap.Type);
            Assert.Equal(101, sap.GameId);
            // The sap entry carries no multiplier key, so the contract supplies 1.
            Assert.Equal(1, sap.Multiplier);
        }

        [Fact]
        public void AfterSpinUpdateReadsUserJackpotStatusesAndWins()
        {
            AssertJackpotsAndWins(Contracts.Read<IAfterSpinUpdateData>(Spin));
        }

        [Fact]
        public void BetSettledAndProcessedSpinAddTheGlobalVault()
        {
            // Bet-settled data passes the same shared checks and also reads global_vault's value
            // and award_compensation.
            var settled = Contracts.Read<IBetSettledData>(Spin);
            AssertJackpotsAndWins(settled);
            Assert.Equal(3, settled.GlobalVault.Value);
            Assert.True(settled.GlobalVault.AwardCompensation);

            // Processed-spin data reads last_spin from the same global_vault object.
            var processed = Contracts.Read<IProcessedSpinData>(Spin);
            Assert.Equal(2, processed.GlobalVault.LastSpin);
        }

        [Fact]
        public void BetPlacedReadsUserAndServerError()
        {
            Assert.Equal(1, Contracts.Read<IBetPlacedData>(Spin).User.Balance);

            // A reply holding only "error" leaves User null and fills Error from its code and
            // message.
            var failed = Contracts.Read<IBetPlacedData>("""{"error":{"code":402,"message":"low balance"}}""");
            Assert.Null(failed.User);
            Assert.Equal(402, failed.Error.Code);
            Assert.Equal("low balance", failed.Error.Message);
        }

        [Fact]
        public void JackpotsUpdateAndWinDataReadStatusesWinsAndUser()
        {
            var update = Contracts.Read<IJackpotsUpdate>(Spin);
            Assert.Equal(100, Assert.Single(update.Jackpots).StartingFund);
            // Error is null when the reply has no error key.
            Assert.Null(update.Error);

            var winData = Contracts.Read<IJackpotsWinData>(Spin);
            Assert.Equal(3, Assert.Single(winData.Jackpots).TemplateId);
            // Wins data applies the same filtering, so only ids 7 and 8 remain, in payload order.
            Assert.Equal(new[] { 7, 8 }, winData.JackpotWins.Select(w => w.Id));
            Assert.Equal(1, winData.User.Balance);
        }

        [Fact]
        public void JackpotWinInfoPushReadsJackpotAndWinner()
        {
            var push = Contracts.Read<IJackpotWinInfoPush>("""
                {"jackpot_data_timestamp":1700000000,"jackpot":{"template_id":3,"value":10},
                 "win_info":{"name":"Ann","value":99.5,"multiplier":3,"current":true,"profile_badge":{"id":4,"name":"b"},"scalable_multiplier":null}}
                """);

            // Here too the jackpot's Timestamp comes from the top-level jackpot_data_timestamp,
            // not from the jackpot object.
            Assert.Equal(Stamp, push.Jackpot.Timestamp);
            Assert.Equal(10, push.Jackpot.Value);
            Assert.Equal("Ann", push.WinInfo.Name);
            // 99.5 reads as 100, so the winner's value is also rounded to a whole number.
            Assert.Equal(100, push.WinInfo.Value);
            Assert.Equal(3, push.WinInfo.Multiplier);
            // ShouldNotify is true although the payload has no key of that name.
            Assert.True(push.WinInfo.ShouldNotify);
            Assert.True(push.WinInfo.IsCurrentUser);
            Assert.Equal(4, push.WinInfo.Badge.Id);
            // An explicit null scalable_multiplier stays null instead of getting a default.
            Assert.Null(push.WinInfo.ScalableMultiplier);
        }

        [Fact]
        public void JackpotWinCollectedReadsUserAndCoins()
        {
            var collected = Contracts.Read<IJackpotWinCollectedData>("""{"user":{"balance":7},"collected_coins":500}""");

            Assert.Equal(7, collected.User.Balance);
            Assert.Equal(500, collected.CollectedCoins);
        }
    }
}
