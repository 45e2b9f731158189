/*
 * Tile layout setting holding a single TileSize value.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ITileConfiguration
    {
        TileSize TileSize { get; }
    }
}
