/*
 * Maps a category name to GameCategory without regard to case, since the name is lowercased first.
 * "lobby" and "default" both give Default, and any other name gives Unknown.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal static class GameCategoryFactory
    {
        public static GameCategory FromString(string categoryType)
        {
            switch (categoryType.ToLower())
            {
                case "high_roller":
                    return GameCategory.HighRollerRoom;

                case "jackpots":
                    return GameCategory.Jackpots;

                case "featured":
                    return GameCategory.Featured;

                case "lobby":
                case "default":
                    return GameCategory.Default;

                default:
                    return GameCategory.Unknown;
            }
        }
    }
}
