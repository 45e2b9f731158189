/*
 * Reads one tournament group from JSON: the pot, thresholds, player counts, the user's rank and
 * points, two leaderboards and the payout tiers. Required scalars are indexed directly, while
 * optional ones are guarded by Contains and stay 0 when missing. Both leaderboards go through
 * ParseLeaderboard, which skips null items. Payout tiers are delegated to Json.ToArray with
 * PayoutTier as the concrete class.
 */
using System;
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	internal class Group : IGroup, IJSonReadable
	{
		#region IGroup Members

		public int GroupNumber { get; private set; }

		public long PotAmount { get; private set; }

		public long ParticipationPointsThreshold { get; private set; }

		public int PayoutStructureId { get; private set; }

		public int PlayersCount { get; private set; }

		public int PlayersAboveThreshold { get; private set; }

		public int UserRank { get; private set; }

		public int UserPoints { get; private set; }

		public IEnumerable<ITournamentLeaderboardEntry> TopLeaderboard { get; private set; }

		public IEnumerable<ITournamentLeaderboardEntry> UserLeaderboard { get; private set; }

		public IEnumerable<IPayoutTier> PayoutTiers { get; private set; }

		#endregion

		#region IJSonReadable Members

		/// <summary>
		/// Keys read without a guard are pot_amount, players_count, players_above_threshold,
		/// user_rank and user_points. The optional keys are group_number,
		/// participation_points_threshold and payout_structure_id.
		/// </summary>
		public void Read(IJSonObject input)
		{
			if (input.Contains(GroupNumberKey))
			{
				GroupNumber = input[GroupNumberKey].Int32Value;
			}

			PotAmount = input[PotAmountKey].Int64Value;

			if (input.Contains(ParticipationPointsThresholdKey))
			{
				ParticipationPointsThreshold = input[ParticipationPointsThresholdKey].Int64Value;
			}

			if (input.Contains(PayoutStructureIdKey))
			{
				PayoutStructureId = input[PayoutStructureIdKey].Int32Value;
			}

			PlayersCount = input[PlayersCountKey].Int32Value;

			PlayersAboveThreshold = input[PlayersAboveThresholdKey].Int32Value;

			UserRank = input[UserRankKey].Int32Value;

			UserPoints = input[UserPointsKey].Int32Value;

			// A missing or non-array leaderboard leaves the property null rather than an empty
			// sequence.
			if (input.Contains(UserLeaderboardKey) && (input[UserLeaderboardKey].IsArray))
			{
				UserLeaderboard = ParseLeaderboard(input, UserLeaderboardKey);
			}

			if (input.Contains(TopLeaderboardKey) && (input[TopLeaderboardKey].IsArray))
			{
				TopLeaderboard = ParseLeaderboard(input, TopLeaderboardKey);
			}

			// The same Json.ToArray helper is used for tournament groups and win leaderboards
			// elsewhere, so payout tier handling follows those readers.
			PayoutTiers = Json.ToArray<IPayoutTier, PayoutTier>(PayoutTiersKey, input);
		}

		/// <summary>
		/// Builds a list from the array at key and skips items that come back as null references.
		/// For example, three items with one null give two entries. The caller checks that the key
		/// holds an array before calling.
		/// </summary>
		private IEnumerable<ITournamentLeaderboardEntry> ParseLeaderboard(IJSonObject input, string key)
		{
			var list = new List<ITournamentLeaderboardEntry>();
			foreach (IJSonObject leaderboardEntry in input[key].ArrayItems)
			{
				if (leaderboardEntry == null)
				{
					continue;
				}

				var entry = Json.ToObject<TournamentLeaderboardEntry>(leaderboardEntry);
				list.Add(entry);
			}
			return list;
		}

		#endregion

		#region Input Keys Map

		private const string GroupNumberKey = "group_number";
		private const string PotAmountKey = "pot_amount";
		private const string ParticipationPointsThresholdKey = "participation_points_threshold";
		private const string PayoutStructureIdKey = "payout_structure_id";
		private const string PlayersCountKey = "players_count";
		private const string PlayersAboveThresholdKey = "players_above_threshold";
		private const string UserRankKey = "user_rank";
		private const string UserPointsKey = "user_points";
		private const string UserLeaderboardKey = "user_leaderboard";
		private const string TopLeaderboardKey = "top_leaderboard";
		private const string PayoutTiersKey = "payout_tiers";

		#endregion
	}
}
