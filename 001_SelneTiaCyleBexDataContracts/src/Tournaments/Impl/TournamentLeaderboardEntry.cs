/*
 * Reads one leaderboard row, accepting either plain keys (id, rank, points) or the same keys
 * prefixed with "user_", so both leaderboard shapes share this class. Name and image are always
 * read from their plain keys.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	internal class TournamentLeaderboardEntry : ITournamentLeaderboardEntry, IJSonReadable
	{
		#region ITournamentLeaderboardEntry Members

		public string UserId { get; private set; }

		public int Rank { get; private set; }

		public int Points { get; private set; }

		public string Name { get; private set; }

		public string Image { get; private set; }

		#endregion

		#region IJSonReadable Members

		public void Read(IJSonObject input)
		{
			UserId = ParseUserStats(input, "id").StringValue;
			Rank = ParseUserStats(input, "rank").Int32Value;
			Points = ParseUserStats(input, "points").Int32Value;
			Name = input["name"].StringValue;
			Image = input["image"].StringValue;
		}

		/// <summary>
		/// Falls back to the prefixed key only when the plain key is missing. For example
		/// {"user_rank": 3} gives Rank 3, and when both keys exist the plain key wins.
		/// </summary>
		private IJSonObject ParseUserStats(IJSonObject input, string key)
		{
			if (!input.Contains(key))
			{
				key = "user_" + key;
			}

			return input[key];
		}

		#endregion
	}
}
