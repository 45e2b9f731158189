/*
 * Reads tournament settings: the enabled and test mode flags, the updates and win-collect URLs,
 * and the lobby and game update intervals. The flags and URLs are indexed directly, while the
 * intervals are optional and stay TimeSpan.Zero when missing.
 */
using System;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	internal class TournamentSettings : ITournamentSettings, IJSonReadable
	{
		#region ITournamentSettings Members

		public bool Enabled { get; private set; }

		public bool TestMode { get; private set; }

		public string TournamentUpdatesUrl { get; private set; }

		public string TournamentWinCollectUrl { get; private set; }

		public TimeSpan UpdateIntervalLobby { get; private set; }

		public TimeSpan UpdateIntervalGame { get; private set; }

		#endregion

		#region IJSonReadable Members

		public void Read(IJSonObject input)
		{
			Enabled = input[EnabledKey].BooleanValue;
			TestMode = input[TestModeKey].BooleanValue;
			TournamentUpdatesUrl = input[TournamentUpdatesUrlKey].StringValue;
			TournamentWinCollectUrl = input[TournamentWinCollectUrlKey].StringValue;
			
			// Intervals arrive as whole seconds read as Int32, so a value of 30 becomes a
			// 30-second TimeSpan. Both a missing key and a value of 0 give TimeSpan.Zero.
			if (input.Contains(UpdateIntervalLobbyKey))
			{
				UpdateIntervalLobby = TimeSpan.FromSeconds(input[UpdateIntervalLobbyKey].Int32Value);
			}

			if (input.Contains(UpdateIntervalGameKey))
			{
				UpdateIntervalGame = TimeSpan.FromSeconds(input[UpdateIntervalGameKey].Int32Value);
			}
		}

		#endregion

		#region Input Keys Map
		
		private const string EnabledKey = "enabled";
		private const string TestModeKey = "test_mode";
		private const string TournamentUpdatesUrlKey = "tournament_updates_url";
		private const string TournamentWinCollectUrlKey = "tournament_win_collect_url";
		private const string UpdateIntervalLobbyKey = "update_interval_lobby";
		private const string UpdateIntervalGameKey = "update_interval_game";

		#endregion
	}
}
