/*
 * Maps the exact, case-sensitive strings "mini", "mega" and "grand" to MultiTierType; anything
 * else gives Unknown.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal static class MultiTierTypeFactory
    {
        public static MultiTierType Create(string typeString)
        {
            switch (typeString)
            {
                case "mini":
                    return MultiTierType.Mini;

                case "mega":
                    return MultiTierType.Mega;

                case "grand":
                    return MultiTierType.Grand;

                default:
                    return MultiTierType.Unknown;
            }
        }
    }
}
