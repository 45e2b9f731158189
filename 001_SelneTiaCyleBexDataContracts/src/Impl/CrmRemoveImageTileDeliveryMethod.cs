/*
 * Parses a delivery method that removes an image tile. After the base fields, the "type" string is
 * decoded with ToDeliveryType into TileType, and an optional "tile_action_id" is stored.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmRemoveImageTileDeliveryMethod : CrmDeliveryMethod, ICrmRemoveImageTileDeliveryMethod
    {
        /// <summary>
        /// This is the same "type" key the base reads into RawType, so RawTileType holds this
        /// method's own type string. For example, "remove_tile_image" decodes to RemoveTile.
        /// </summary>
        private const string TileTypeKey = "type";
        private const string TileActionIdKey = "tile_action_id";

        public CrmRemoveImageTileDeliveryMethod()
        {
        }

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmDeliveryType.RemoveTile;

            if (input.Contains(TileTypeKey))
            {
                RawTileType = input[TileTypeKey].StringValue;
                TileType = ToDeliveryType(RawTileType);
            }
            else
            {
                // These are cleared explicitly so that a reused instance drops a tile type from an
                // earlier Read.
                RawTileType = null;
                TileType = CrmDeliveryType.Unknown;
            }
            
            if (input.Contains(TileActionIdKey))
            {
                TileActionId = input[TileActionIdKey].StringValue;
            }
        }

        #endregion

        #region ICrmRemoveImageTileDeliveryMethod Members

        public CrmDeliveryType TileType { get; private set; }

        public string RawTileType { get; private set; }

        public string TileActionId { get; private set; }

        #endregion
    }
}
