using System;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Contains information about an xp or a loyalty multiplier data.
    /// </summary>
    public class RewardMultiplierInfo : IRewardMultiplierInfo, IJSonReadable
    {
        /// <summary>
        /// Gets the multiplier value.
        /// </summary>
        public float Multiplier { get; private set; }

        /// <summary>
        /// Gets the xp amount for the specified multiplier.
        /// </summary>
        public long Xp { get; private set; }

        /// <summary>
        /// Reads the data from the specified JSON object for this class
        /// </summary>
        /// <param name="input"></param>
        public void Read(IJSonObject input)
        {
            Multiplier  = input["multiplier"].SingleValue;
            // xp arrives as a floating value and is rounded to the nearest whole number; for
            // example 12.5 gives 12, since Math.Round rounds halves to even.
            Xp          = (long) Math.Round(input["xp"].DoubleValue);
        }
    }
}
