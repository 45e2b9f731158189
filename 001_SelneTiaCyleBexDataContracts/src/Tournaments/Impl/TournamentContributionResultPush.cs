/*
 * Reads a contribution result message: the account id, the template ids, the round start time, the
 * bet and contribution amounts, and the groups it affected. Unlike the other readers here, the
 * class is public, and every field is read without a Contains check. Lists are built with
 * Json.ToArrayPrimitive for the ids and Json.ToArray, with Group as the concrete class, for the
 * tournaments.
 */
using System;
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	public class TournamentContributionResultPush : ITournamentContributionResultPush, IJSonReadable
	{
		#region ITournamentContributionResultPush Members

		public string PlatformAccountId { get; private set; }

		public IEnumerable<int> TemplateIds { get; private set; }

		public DateTime RoundStartTime { get; private set; }

		public long BetAmount { get; private set; }

		public long Contribution { get; private set; }

		public IEnumerable<IGroup> Tournaments { get; private set; }

		#endregion

		#region IJsonReadable Members

		public void Read(IJSonObject input)
		{
			PlatformAccountId = input[PlatformAccountIdKey].StringValue;

			TemplateIds = Json.ToArrayPrimitive<int>(TemplateIdsKey, input);

			// The round start is read as Unix epoch seconds, so 0 gives the epoch itself and 3600
			// gives one hour after it.
			RoundStartTime = input[RoundStartTimeKey].ToDateTimeValue(JSonDateTimeKind.UnixEpochSeconds);

			BetAmount = input[BetAmountKey].Int64Value;

			Contribution = input[ContributionKey].Int64Value;

			// Each tournament entry is parsed as a Group, the same class TournamentData uses for
			// its instances.
			Tournaments = Json.ToArray<IGroup, Group>(TournamentsKey, input);
		}

		#endregion

		#region Input Keys Map

		private const string PlatformAccountIdKey = "platform_account_id";
		private const string TemplateIdsKey = "template_ids";
		private const string RoundStartTimeKey = "round_start_time";
		private const string BetAmountKey = "bet_amount";
		private const string ContributionKey = "contribution";
		private const string TournamentsKey = "tournaments";

		#endregion
	}
}
