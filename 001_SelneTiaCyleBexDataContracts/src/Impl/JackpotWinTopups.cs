/*
 * Reads the top-up amounts for a bet level, keyed by tier number.
 */
using System;
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotWinTopups : IJackpotWinTopups, IJSonReadable
    {
        public JackpotWinTopups()
        {
        }

        public long BetLevel { get; private set; }

        public IDictionary<int, long> TopupsPerTier { get; private set; }

        public void Read(IJSonObject input)
        {
            // Both "bet_level" and "topups" are read without a Contains check, unlike most readers
            // here.
            BetLevel = input["bet_level"].Int64Value;
            TopupsPerTier = new Dictionary<int, long>();

            foreach (var keyAndValue in input["topups"].ObjectItems)
            {
                // Object keys arrive as strings and are parsed as integers, and a key that is not
                // an integer makes Int32.Parse throw. Because the indexer overwrites, keys such as
                // "1" and "01" land on the same tier, and the later one wins.
                TopupsPerTier[Int32.Parse(keyAndValue.Key)] = keyAndValue.Value.Int64Value;
            }
        }
    }
}
