/*
 * Reads one tournament win: its id, template and instance, prize tier name, rank, points, prize
 * value, an optional account id and a leaderboard for the win. The win id may arrive under either
 * of two keys. Leaderboard entries are parsed as TournamentLeaderboardEntry, which accepts plain
 * or "user_" prefixed keys.
 */
using System;
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	internal class TournamentWin : ITournamentWin, IJSonReadable
	{
		#region ITournamentWin Members

		public int TournamentWinId { get; private set; }
		
		public int TemplateId { get; private set; }
		
		public string TemplateName { get; private set; }
		
		public int InstanceId { get; private set; }
		
		public string PrizeTierName { get; private set; }
		
		public int Rank { get; private set; }
		
		public int Points { get; private set; }
		
		public float Value { get; private set; }

		public string PlatformAccountId { get; private set; }

		public IEnumerable<ITournamentLeaderboardEntry> UserWinLeaderboard { get; private set; }

		#endregion

		#region IJSonReadable Members

		public void Read(IJSonObject input)
		{
			// tournament_win_id takes priority over id; if neither key is present, TournamentWinId
			// stays 0.
			if (input.Contains(TournamentWinIdKey))
			{
				TournamentWinId = input[TournamentWinIdKey].Int32Value;
			}
			else if (input.Contains(IdKey))
			{
				TournamentWinId = input[IdKey].Int32Value;
			}

			// These keys are indexed without Contains checks, so only the win id and the account
			// id are treated as optional.
			TemplateId = input[TemplateIdKey].Int32Value;
			TemplateName = input[TemplateNameKey].StringValue;
			InstanceId = input[InstanceIdKey].Int32Value;
			PrizeTierName = input[PrizeTierNameKey].StringValue;
			Rank = input[RankKey].Int32Value;
			Points = input[PointsKey].Int32Value;
			// Value is read as a single-precision float, unlike the long prize amounts in
			// PayoutTier.
			Value = input[ValueKey].SingleValue;

			// PlatformAccountId stays null when the key is missing.
			if (input.Contains(PlatformAccountIdKey))
			{
				PlatformAccountId = input[PlatformAccountIdKey].StringValue;
			}

			// The same Json.ToArray helper reads payout tiers in Group.
			UserWinLeaderboard = Json.ToArray<ITournamentLeaderboardEntry, TournamentLeaderboardEntry>(UserWinLeaderboardKey, input);
		}

		#endregion

		#region Input Keys Map

		private const string TournamentWinIdKey = "tournament_win_id";
		private const string IdKey = "id";
		private const string TemplateIdKey = "template_id";
		private const string TemplateNameKey = "template_name";
		private const string InstanceIdKey = "instance_id";
		private const string PrizeTierNameKey = "prize_tier_name";
		private const string RankKey = "rank";
		private const string PointsKey = "points";
		private const string ValueKey = "value";
		private const string PlatformAccountIdKey = "platform_account_id";
		private const string UserWinLeaderboardKey = "user_win_leaderboard";

		#endregion
	}
}
