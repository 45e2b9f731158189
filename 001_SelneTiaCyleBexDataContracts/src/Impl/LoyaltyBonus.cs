/*
 * Reads a loyalty bonus: its name, an optional id and a list of cells, each read by
 * LoyaltyBonusCell.
 */
using CodeTitans.JSon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LoyaltyBonus : ILoyaltyBonus
    {
        /// <summary>
        /// The cell list is created once and only appended to. A second Read on the same instance
        /// adds its cells after those already read.
        /// </summary>
        private readonly List<ILoyaltyBonusCell> _cells = new List<ILoyaltyBonusCell>();

        public LoyaltyBonus()
        {
        }

        public string BonusName { get; private set; }

        public string BonusId { get; private set; }

        public IEnumerable<ILoyaltyBonusCell> Cells
        {
            get { return _cells; }
        }

        public void Read(IJSonObject input)
        {
            // "bonus_name" and "cells" are read without a Contains check; only "bonus_id" is
            // treated as optional.
            BonusName = input["bonus_name"].StringValue;
			
            if (input.Contains("bonus_id"))
            {
                BonusId = input["bonus_id"].StringValue;
            }

            foreach (var cellInput in input["cells"].ArrayItems)
            {
                var cell = new LoyaltyBonusCell();
                cell.Read(cellInput);
                _cells.Add(cell);
            }
        }
    }
}
