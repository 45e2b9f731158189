/*
 * Reads a tournament update reply: the tournament list, any pending wins and the user, then the
 * ErrorableData fields. Unlike RewardsCollectedData, this class runs the base Read last, after its
 * own properties are set.
 */
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;
using SelneTia.CyleBex.DataContracts.Missions.Impl;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	internal class TournamentUpdate : ErrorableData, ITournamentUpdate
	{
		#region ITournamentUpdate Members

		public IEnumerable<ITournamentData> Tournaments { get; private set; }

		public IEnumerable<ITournamentWin> TournamentWins { get; private set; }

		public IPlayer User { get; private set; }

		#endregion

		#region IJSonReadable Members

		public override void Read(IJSonObject input)
		{
			Tournaments = Json.ToArray<ITournamentData, TournamentData>(TournamentsKey, input);

			TournamentWins = Json.ToArray<ITournamentWin, TournamentWin>(TournamentWinsKey, input);

			// The user key is indexed with no Contains check. The two lists go through
			// Json.ToArray with TournamentData and TournamentWin as the concrete classes.
			User = Json.ToObject<Player>(input[UserKey]);

            base.Read(input);
		}

		#endregion

		#region Input Keys Map

		private const string TournamentsKey = "tournaments";
		private const string TournamentWinsKey = "tournament_wins";
		private const string UserKey = "user";

		#endregion
	}
}
