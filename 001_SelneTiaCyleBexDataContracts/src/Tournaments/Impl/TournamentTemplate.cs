/*
 * Reads a tournament template: its id and name, run time and delay, and the grouping and
 * contribution modes. TournamentData calls Read on this class with its own JSON object, so these
 * keys live at the tournament level.
 */
using System;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	internal class TournamentTemplate : ITournamentTemplate, IJSonReadable
	{
		#region ITournamentTemplate Members

		public int TemplateId { get; private set; }

		public string TournamentName { get; private set; }

		public TimeSpan RunTime { get; private set; }

		public TimeSpan RunDelay { get; private set; }
		
		public GroupingModeType GroupingMode { get; private set; }

		public ContributionType Contribution { get; private set; }

		#endregion

		#region IJSonReadable Members

		public void Read(IJSonObject input)
		{
			TemplateId = input["template_id"].Int32Value;
			TournamentName = input["tournament_name"].StringValue;

			// Run time and delay are seconds read as 64-bit values, so 3600 becomes one hour; a
			// missing key leaves TimeSpan.Zero.
			if (input.Contains(RunTimeKey))
			{
				RunTime = TimeSpan.FromSeconds(input[RunTimeKey].Int64Value);
			}

			if (input.Contains(RunDelayKey))
			{
				RunDelay = TimeSpan.FromSeconds(input[RunDelayKey].Int64Value);
			}

			// Grouping and contribution strings outside the listed cases leave the enum at its
			// default. Both keys are indexed without a Contains check, and "by_bet" is a valid
			// value for each.
			switch (input["grouping"].StringValue)
			{
				case "by_tier": GroupingMode = GroupingModeType.ByTier; break;
				case "by_bet": GroupingMode = GroupingModeType.ByBet; break;
			}

			switch (input["contribution"].StringValue)
			{
				case "by_bet": Contribution = ContributionType.ByBet; break;
				case "by_win": Contribution = ContributionType.ByWin; break;
			}
		}

		#endregion

		#region Input keys Map

		private const string RunTimeKey = "run_time";
		private const string RunDelayKey = "run_delay";

		#endregion
	}
}
