/*
 * Tile sizes; Unknown is the zero default and None is last, at 5.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum TileSize
    {
        Unknown,
        Small,
        Tall,
        Huge,
        Wide,
        None
    }
}
