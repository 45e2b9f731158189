/*
 * Holds the state of one jackpot tier, filled from a JSON object. Every key is optional. A missing
 * key leaves that property unchanged: zero, false or null on a fresh instance, or the earlier
 * value if Read runs again on the same object.
 */
using CodeTitans.JSon;
using System;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotTierStatus : IJackpotTierStatus
    {
        private const string TierPositionKey = "tier_position";
        private const string StartingFundKey = "starting_fund";
        private const string ValueKey = "value";
        private const string IsQualifiedKey = "qualified";
        private const string TierNameKey = "tier_name";

        public JackpotTierStatus()
        {
        }

        public int Position { get; private set; }

        public long StartingFund { get; private set; }

        public long Value { get; private set; }

        public bool IsQualified { get; private set; }

        public string TierName { get; private set; }

        /// <summary>
        /// Reads each key on its own, so partial tier data is accepted. The JSON key
        /// "tier_position" feeds Position and "qualified" feeds IsQualified; the other keys match
        /// their property names.
        /// </summary>
        public void Read(IJSonObject input)
        {
            if (input.Contains(TierPositionKey))
            {
                Position = input[TierPositionKey].Int32Value;
            }

            if (input.Contains(StartingFundKey))
            {
                StartingFund = input[StartingFundKey].Int64Value;
            }

            if (input.Contains(ValueKey))
            {
                Value = input[ValueKey].Int64Value;
            }

            if (input.Contains(IsQualifiedKey))
            {
                IsQualified = input[IsQualifiedKey].BooleanValue;
            }

            if (input.Contains(TierNameKey))
            {
                TierName = input[TierNameKey].StringValue;
            }
        }
    }
}
