/*
 * Reads one tournament run: its template, start, end and grace period end times, an optional next
 * start time and its groups. The template is read from this same JSON object rather than from a
 * nested key, so template fields sit alongside the timing fields.
 */
using System;
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	internal class TournamentData : ITournamentData
	{
		#region ITournamentData Members

		public ITournamentTemplate Template { get; private set; }

		public DateTime StartTime { get; private set; }

		public DateTime EndTime { get; private set; }

		public DateTime GracePeriodEnd { get; private set; }

		public DateTime? NextStartTime { get; private set; }

		public IEnumerable<IGroup> Groups { get; private set; }

		#endregion

		#region IJSonReadable Members

		public void Read(IJSonObject input)
		{
			// TournamentTemplate.Read is called directly on the whole input, so keys such as
			// template_id and grouping must appear at this level.
			var template = new TournamentTemplate();
			template.Read(input);
			Template = template;

			// All three times are Unix epoch seconds and are indexed without a presence check.
			StartTime = input[StartTimeKey].ToDateTimeValue(JSonDateTimeKind.UnixEpochSeconds);

			EndTime = input[EndTimeKey].ToDateTimeValue(JSonDateTimeKind.UnixEpochSeconds);

			GracePeriodEnd = input[GracePeriodEndKey].ToDateTimeValue(JSonDateTimeKind.UnixEpochSeconds);

			// A missing key, a value of "0" or an empty string means there is no next run, so
			// NextStartTime is null. Any other value is converted from epoch seconds.
			if (input.Contains(NextStartTimeKey) && (input[NextStartTimeKey].StringValue != "0") && (input[NextStartTimeKey].StringValue != string.Empty))
			{
				NextStartTime = input[NextStartTimeKey].ToDateTimeValue(JSonDateTimeKind.UnixEpochSeconds);
			}
			else
			{
				NextStartTime = null;
			}

			// Groups come from the "instances" key, not from a key named after the property.
			Groups = Json.ToArray<IGroup, Group>(GroupsKey, input);
		}

		#endregion
		
		#region Input keys Map

		private const string StartTimeKey = "start_time";
		private const string EndTimeKey = "end_time";
		private const string GracePeriodEndKey = "grace_period_end";
		private const string NextStartTimeKey = "next_start_time";
		private const string GroupsKey = "instances";

		#endregion
	}
}
