/*
 * Reads one bets-per-line entry: a required id and an optional list of integer bets.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class BetsPerLine : IBetsPerLine, IJSonReadable
    {
        private const string BetsPerLineKey = "betsPerLine";
        private const string IdKey = "id";

        public IEnumerable<int> Bets { get; private set; }

        public int id { get; private set; }

        public void Read(IJSonObject input)
        {
            id = input[IdKey].Int32Value;

            var list = new List<int>();
            // A missing or non-array "betsPerLine" still gives an empty list, never null.
            if (input.Contains(BetsPerLineKey)
                && input[BetsPerLineKey].IsArray)
            {
                foreach (var bet in input[BetsPerLineKey].ArrayItems)
                {
                    list.Add(bet.Int32Value);
                }
            }
            Bets = list;
        }
    }

}
