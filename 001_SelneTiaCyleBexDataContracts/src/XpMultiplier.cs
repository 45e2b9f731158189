/*
 * Reads an XP multiplier: "value" as a single-precision float and "xp_required" as a long. Neither
 * key is checked for presence.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// DTO for the Xp multiplier in API response
    /// </summary>
    public class XpMultiplier : IXpMultiplier, IJSonReadable
    {
        #region Implementation of IXpMultiplier

        public float Value { get; private set; }

        public long XpRequired { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        public void Read(IJSonObject input)
        {
            Value = input["value"].SingleValue;
            XpRequired = input["xp_required"].Int64Value;
        }

        #endregion
    }
}
