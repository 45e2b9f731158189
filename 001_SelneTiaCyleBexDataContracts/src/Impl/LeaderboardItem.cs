/*
 * Reads a leaderboard entry's string id and unsigned level from optional keys; absent keys leave
 * null and 0 on a new instance.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal class LeaderboardItem : ILeaderboardItem, IJSonReadable
	{
		private const string IdKey = "id";
		private const string LevelKey = "level";

        public LeaderboardItem()
        {}

		public string Id { get; private set; }
		public uint Level { get; private set; }

		public void Read(IJSonObject input)
		{
			if (input.Contains(IdKey))
			{
				Id = input[IdKey].StringValue;
			}

			if (input.Contains(LevelKey))
			{
				Level = input[LevelKey].UInt32Value;
			}
		}
	}
}
