/*
 * Maps a display-type string from the server to a JackpotDisplayType value.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotDisplayTypeFactory
    {
        public static JackpotDisplayType Create(string typeString)
        {
            // Matching is exact and case-sensitive: "sap" gives Sap, while "SAP", null or any
            // unlisted string falls through to Unknown.
            switch (typeString)
            {
                case "wap":
                    return JackpotDisplayType.Wap;
                case "sap":
                    return JackpotDisplayType.Sap;
                case "multi_tier":
                    return JackpotDisplayType.MultiTier;
                case "normal":
                    return JackpotDisplayType.Normal;
                case "super_jackpot":
                    return JackpotDisplayType.Super;
                case "mystery_gift":
                    return JackpotDisplayType.MysteryGift;
                default:
                    return JackpotDisplayType.Unknown;
            }
        }
    }
}
