/*
 * Maps a JSON string onto LinkType.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal static class LinkTypeFactory
    {
        public static LinkType Create(IJSonObject input)
        {
            // A JSON null gives None without reading StringValue.
            if (input.IsNull)
            {
                return LinkType.None;
            }

            // Matching is exact and case-sensitive. "LightningLink" gives LinkType.LightningLink,
            // but "lightningLink" and any other unknown name give None, the same as a missing
            // link, so callers cannot tell these cases apart.
            switch (input.StringValue)
            {
                case "LightningLink":
                    return LinkType.LightningLink;

                case "CashExpressGoldClass":
                    return LinkType.CashExpressGoldClass;

                case "LightningCash":
                    return LinkType.LightningCash;

                case "GoodFortune":
                    return LinkType.GoodFortune;

                case "MapProgression":
                    return LinkType.MapProgression;

                case "MightyCash":
                    return LinkType.MightyCash;

                case "FastCash":
                    return LinkType.FastCash;

                default:
                    return LinkType.None;
            }
        }
    }
}
