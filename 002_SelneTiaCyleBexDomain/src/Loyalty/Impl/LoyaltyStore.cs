/*
 * Keeps the loyalty configuration, the sorted level list and the user's progress, and rebuilds the
 * bonus table whenever metadata arrives. The two update methods may come in either order. Progress
 * created before metadata is refreshed when the levels arrive, and progress created after uses the
 * stored levels. Each update raises its own event after its state is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Loyalty.Impl
{
    internal class LoyaltyStore : ILoyaltyStoreReader
    {
        private ILoyaltyConfiguration _loyaltyConfiguration;
        private IList<ILoyaltyLevel> _levels;
        private LoyaltyProgress _userLevel;

        private class LoyaltyBonus : ILoyaltyBonus
        {
            public string BonusId { get; set; }
            public string BonusName { get; set; }
            public IEnumerable<ILoyaltyBonusCell> Cells { get; set; }
        }

        #region ILoyaltyStoreReader interface

        /// <summary>
        /// False until metadata has been received, then follows the configuration's Show flag.
        /// </summary>
        public bool IsEnabled
        {
            get { return _loyaltyConfiguration != null && _loyaltyConfiguration.Show; }
        }

        public ILoyaltyProgress UserLevel
        {
            get { return _userLevel; }
        }

        /// <summary>
        /// Null until UpdateLoyaltyMetaData has run.
        /// </summary>
        public IEnumerable<ILoyaltyLevel> Levels
        {
            get { return _levels; }
        }

        public IEnumerable<ILoyaltyBonus> BonusTable { get; private set; }
        
        public event Action<ILoyaltyProgress> LoyaltyLevelUpdated;
        public event Action LoyaltyMetaDataUpdated;

        #endregion

        public void UpdateLoyaltyLevel(int loyaltyLevelPosition, long loyaltyPoints)
        {
            // Level-up is judged against the previous position only. The first update, a repeat of
            // the same level or a drop all give false.
            var hasLevelledUp = _userLevel != null && _userLevel.LoyaltyLevelPosition < loyaltyLevelPosition;
            // A new object is created on each update, so holders of the previous UserLevel keep
            // its old values.
            _userLevel = new LoyaltyProgress(loyaltyLevelPosition, loyaltyPoints, hasLevelledUp);

            if (_levels != null)
            {
                _userLevel.RefreshLevelData(_levels);
            }

            if (LoyaltyLevelUpdated != null)
            {
                LoyaltyLevelUpdated(_userLevel);
            }
        }

        public void UpdateLoyaltyMetaData(ILoyaltyConfiguration loyaltyConfiguration, IEnumerable<ILoyaltyLevel> loyaltyLevel, IEnumerable<ILoyaltyBonus> loyaltyBonus)
        {
            _loyaltyConfiguration = loyaltyConfiguration;

            var levelsList = new List<ILoyaltyLevel>(loyaltyLevel);
            // Sorts ascending by unlock points. Math.Sign turns the long difference into the int
            // the comparer needs.
            levelsList.Sort((x, y) => Math.Sign(x.PointsToUnlock - y.PointsToUnlock));
            _levels = levelsList;

            // Refresh any existing data with the new level info.
            if (_userLevel != null)
            {
                _userLevel.RefreshLevelData(_levels);
            }

            // Bonus cells are aligned to the sorted level order, not to the input order.
            BonusTable = SortTable(loyaltyBonus, levelsList);

            if (LoyaltyMetaDataUpdated != null)
            {
                LoyaltyMetaDataUpdated();
            }
        }

        // Make sure the tables are in fact sorted, regardless of their input order, and that
        // none of the levels is missing, in which case we fill those in with a null
        private static IEnumerable<ILoyaltyBonus> SortTable(IEnumerable<ILoyaltyBonus> bonusTable, IEnumerable<ILoyaltyLevel> levels)
        {
            var order = levels.Select(arg => arg.Id).ToArray();
            var sortedTable = new List<ILoyaltyBonus>();
            foreach (var bonus in bonusTable)
            {
                // Let's make sure that all levels are enlisted, even if some
                // information was missing.
                var cells = SortCells(bonus.Cells, order);
                sortedTable.Add(new LoyaltyBonus
                    {
                        BonusId = bonus.BonusId,
                        BonusName = bonus.BonusName,
                        Cells = cells
                    });
            }
            return sortedTable;
        }

        private static IEnumerable<ILoyaltyBonusCell> SortCells(IEnumerable<ILoyaltyBonusCell> cells, IEnumerable<int> order)
        {
            // Let's make sure that all levels are enlisted, even if some
            // information was missing.
            var cellsByLevelId = order.ToDictionary(arg => arg, arg => (ILoyaltyBonusCell) null);
            foreach (var cell in cells)
            {
                // A later cell for the same level overwrites an earlier one. A cell whose level id
                // is not among the levels adds an extra slot.
                cellsByLevelId[cell.LoyaltyLevelId] = cell;
            }
            // Example: with level ids 3, 1, 2 and cells only for 1 and 3, level 2's slot holds
            // null.
            return cellsByLevelId.Values.ToList();
        }
    }
}
