/*
 * Parses a leaderboard response whose JSON root is itself an array of entries, after
 * ErrorableData.Read has handled the shared fields.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class Leaderboard : ErrorableData, ILeaderboard
    {
        #region Properties

        public IEnumerable<ILeaderboardItem> LeaderboardItems { get; private set; }

        #endregion

        #region Methods

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            // With null input LeaderboardItems stays null; an empty array gives an empty list,
            // with entries kept in array order.
            if (input != null)
            {
                var leaderboardItems = new List<ILeaderboardItem>();
                foreach (var item in input.ArrayItems)
                {
                    var leaderboardItem = new LeaderboardItem();
                    leaderboardItem.Read(item);
                    leaderboardItems.Add(leaderboardItem);
                }

                LeaderboardItems = leaderboardItems;
            }
        }

        #endregion
    }
}
