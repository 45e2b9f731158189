/*
 * Reads one wheel multiplier entry from JSON; id, multiplier and color are indexed directly, while
 * segment type is optional.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class UpsaleWheelMultiplier : IUpsaleWheelMultiplier
    {
        #region IUpsaleWheelMultiplier Region

        public int Id { get; private set; }

        public int Multiplier { get; private set; }

        public string Color { get; private set; }

        public string SegmentType { get; private set; }

        #endregion

        #region IJsonReadable Members

        public void Read(IJSonObject input)
        {
            Id = input["id"].Int32Value;
            Multiplier = input["multiplier"].Int32Value;
            Color = input["color"].StringValue;
            // A missing segment_type becomes an empty string rather than null, so callers can
            // compare it without a null check.
            SegmentType = input.Contains("segment_type") ? input["segment_type"].StringValue : string.Empty;
        }

        #endregion
    }
}
