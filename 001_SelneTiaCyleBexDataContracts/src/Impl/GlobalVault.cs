/*
 * Reads the global vault value, last spin and compensation flag from a JSON object, assigning each
 * one only when its key is present.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class GlobalVault : IGlobalVault
    {
        private const string ValueKey = "value";
        private const string LastSpinKey = "last_spin";
        private const string AwardCompensationKey = "award_compensation";
        public int Value { get; private set; }

        public int LastSpin { get; private set; }

        public bool AwardCompensation { get; private set; }

        /// <summary>
        /// A missing key leaves its property as it was, which on a new instance is 0, 0 and false.
        /// </summary>
        public void Read(IJSonObject input)
        {
            if (input.Contains(ValueKey))
            {
                Value = input[ValueKey].Int32Value;
            }

            if (input.Contains(LastSpinKey))
            {
                LastSpin = input[LastSpinKey].Int32Value;
            }

            if (input.Contains(AwardCompensationKey))
            {
                AwardCompensation = input[AwardCompensationKey].BooleanValue;
            }
        }
    }
}
