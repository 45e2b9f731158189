/*
 * Reads lightning data: amount, spin-to-win percent and increase, and tier id, each from an
 * optional key that leaves the default value in place when missing.
 */
using System;
using CodeTitans.JSon;


namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class Lightning : ILightning, IJSonReadable
    {
        private const string AmountKey = "amount";
        private const string SpinToWinKey = "spin_to_win";
        private const string SpinToWinIncreaseKey = "spin_to_win_increase";
        private const string TierIdKey = "tier_id";

        public Lightning()
        {}

        public long Amount { get; private set; }
        public long SpinToWinIncrease { get; private set; }
        public float SpinToWinPercent { get; private set; }
        public int TierId { get; private set; }
        
        public void Read(IJSonObject input)
        {
            if (input.Contains(AmountKey))
            {
                Amount = input[AmountKey].Int64Value;
            }

            if (input.Contains(SpinToWinKey))
            {
                // The percent comes from the spin_to_win key, not from a key named after the
                // property, and is read as a float.
                SpinToWinPercent = input[SpinToWinKey].SingleValue;
            }

            if (input.Contains(SpinToWinIncreaseKey))
            {
                SpinToWinIncrease = input[SpinToWinIncreaseKey].Int64Value;
            }

            if (input.Contains(TierIdKey))
            {
                TierId = input[TierIdKey].Int32Value;
            }
        }
    }
}
