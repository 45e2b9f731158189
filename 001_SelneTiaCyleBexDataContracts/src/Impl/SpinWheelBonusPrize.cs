/*
 * Reads a spin-wheel bonus prize amount and segment type; a null input returns early, leaving
 * Amount 0 and SegmentType null on a new instance.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class SpinWheelBonusPrize : ISpinWheelBonusPrize, IJSonReadable
    {

        private const string AmountKey = "amount";
        private const string SegmentTypeKey = "segment_type";

        public SpinWheelBonusPrize()
        {}

        public long Amount { get; private set; }

        public string SegmentType { get; private set; }

        public void Read(IJSonObject input)
        {
            if (input == null)
            {
                return;
            }

            if (input.Contains(AmountKey))
            {
                Amount = input[AmountKey].Int64Value;
            }

            if (input.Contains(SegmentTypeKey))
            {
                SegmentType = input[SegmentTypeKey].StringValue;
            }
        }
    }
}
