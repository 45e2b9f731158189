/*
 * Holds the tile-size parsing shared by all lobby tiles, and TileFactory, which picks the concrete
 * tile class from the "config_type" key.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal abstract class TileConfiguration : ITileConfiguration, IJSonReadable
    {
        protected TileConfiguration()
        {

        }

        public TileSize TileSize { get; private set; }

        public virtual void Read(IJSonObject input)
        {
            // "tile_size" is read without a presence check. Strings other than the five listed map
            // to Unknown.
            switch (input["tile_size"].StringValue)
            {
                case "small":
                    TileSize = TileSize.Small;
                    break;

                case "tall":
                    TileSize = TileSize.Tall;
                    break;

                case "huge":
                    TileSize = TileSize.Huge;
                    break;

                case "wide":
                    TileSize = TileSize.Wide;
                    break;

                case "none":
                    TileSize = TileSize.None;
                    break;

                default:
                    TileSize = TileSize.Unknown;
                    break;
            }
        }
    }

	public class TileFactory
	{
		public static ITileConfiguration Create(IJSonObject input)
        {
            // A configuration without "config_type" is treated as a game tile.
            if (!input.Contains("config_type"))
            {
                return Json.ToObject<GameTileConfiguration>(input);
            }

            switch (input["config_type"].StringValue)
            {
                case "game":
                    return Json.ToObject<GameTileConfiguration>(input);

                case "crm_tile":
                    return Json.ToObject<CrmTileConfiguration>(input);

                // An unknown type is logged and returns null, and GamesConfiguration then skips
                // that entry.
                default:
                    Log.Warn(null, "Unknown tile type: {0}", input["config_type"].StringValue);
                    return null;
            }
        }
	}
}
