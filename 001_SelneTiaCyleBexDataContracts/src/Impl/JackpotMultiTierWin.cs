/*
 * Reads a multi-tier jackpot win: the base win fields, a cap on the number of wins, and four lists
 * describing possible and actual tier and fixed wins. Tier names in tier_wins are mapped to
 * MultiTierType values, fixed wins are kept as plain integers, and each possible-win entry is read
 * into its own object. Every list is rebuilt on each Read and wrapped read-only, so none of them
 * is null after Read; a missing key just gives an empty list.
 */
using System;
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotMultiTierWin : JackpotWin, IJackpotMultiTierWin
    {
        private const string MaxNumberOfWinsKey = "max_number_of_wins";
        private const string PossibleTierWinsKey = "possible_tier_wins";
        private const string TierWinsKey = "tier_wins";
        private const string PossibleFixedWinsKey = "possible_fixed_wins";
        private const string FixedWinsKey = "fixed_wins";

        public JackpotMultiTierWin()
        {}

        public int MaxNumberOfWins { get; private set; }
        public ICollection<IPossibleTierWin> PossibleTierWins { get; private set; }
        public ICollection<MultiTierType> TierWins { get; private set; }
        public ICollection<IPossibleFixedWin> PossibleFixedWins { get; private set; }
        public ICollection<int> FixedWins { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // Type is fixed to Multi right after the base fields are read, before any of this
            // class's own keys.
            Type = JackpotWinType.Multi;

            if (input.Contains(MaxNumberOfWinsKey))
            {
                // Stays 0 when the key is absent.
                MaxNumberOfWins = input[MaxNumberOfWinsKey].Int32Value;
            }

            var possibleTierWins = new List<IPossibleTierWin>();
            if (input.Contains(PossibleTierWinsKey))
            {
                foreach (var item in input[PossibleTierWinsKey].ArrayItems)
                {
                    var possibleTierWin = new PossibleTierWin();
                    possibleTierWin.Read(item);

                    possibleTierWins.Add(possibleTierWin);
                }
            }
            PossibleTierWins = possibleTierWins.AsReadOnly();

            var tierWins = new List<MultiTierType>();
            if (input.Contains(TierWinsKey))
            {
                foreach (var item in input[TierWinsKey].ArrayItems)
                {
                    // Each array entry is read as a string and converted with
                    // MultiTierTypeFactory.Create, keeping array order.
                    tierWins.Add(MultiTierTypeFactory.Create(item.StringValue));
                }
            }
            TierWins = tierWins.AsReadOnly();

            var possibleFixedWins = new List<IPossibleFixedWin>();
            if (input.Contains(PossibleFixedWinsKey))
            {
                foreach (var item in input[PossibleFixedWinsKey].ArrayItems)
                {
                    var possibleFixedWin = new PossibleFixedWin();
                    possibleFixedWin.Read(item);

                    possibleFixedWins.Add(possibleFixedWin);
                }
            }
            PossibleFixedWins = possibleFixedWins.AsReadOnly();

            var fixedWins = new List<int>();
            if (input.Contains(FixedWinsKey))
            {
                foreach (var item in input[FixedWinsKey].ArrayItems)
                {
                    // Fixed wins are kept as raw integers in array order, so [2, 5] gives
                    // FixedWins {2, 5}.
                    fixedWins.Add(item.Int32Value);
                }
            }
            FixedWins = fixedWins.AsReadOnly();
        }
    }
}
