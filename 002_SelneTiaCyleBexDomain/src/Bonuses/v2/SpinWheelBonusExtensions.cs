/*
 * Reorders a spin wheel's prizes into wheel positions.
 */
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.Core.Utils;
using SelneTia.CyleBex.DataContracts;
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    public static class SpinWheelBonusExtensions
    {
        public static IList<long> Sort(this ISpinWheelBonus bonus, IList<int> sortOrder)
        {
            //Need to sort the prizes as specified by the wheel index.
            var prizes = CollectionUtils.DefaultList<List<long>, long>(sortOrder.Count);
            var index = 0;
            foreach (var prize in bonus.Prizes)
            {
                // The n-th prize goes to slot sortOrder[n]. Example: prizes [a, b, c] with order
                // [2, 0, 1] give [b, c, a].
                prizes[sortOrder[index++]] = prize;
            }
            // Checks that the prize count matched the length of the order list.
            Assert.IsEqual(sortOrder.Count, index);
            return prizes.AsReadOnly();
        }
    }
}
