/*
 * Parses a delivery method that places an image tile. The base reads the raw type and target; then
 * Type is fixed to ImageTile. The popup-style fields are read along with a secondary URL and a
 * tile id taken from "tile_id_target". Each field is optional and keeps its default when its key
 * is absent. Urls offers the one or two image addresses together.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmImageTileDeliveryMethod : CrmDeliveryMethod, ICrmImageTileDeliveryMethod
    {
        private const string UrlKey = "url";
        private const string SecondaryUrlKey = "secondary_url";
        private const string PopupTopPositionKey = "popup_top_position";
        private const string PopupSizeKey = "popup_size";
        private const string ShowCloseButtonKey = "show_close_button";
        private const string ShowFrameKey = "show_frame";
        /// <summary>
        /// The JSON key differs from the property name TileId, so renaming the property does not
        /// change the wire key "tile_id_target".
        /// </summary>
        private const string TileIdKey = "tile_id_target";

        public CrmImageTileDeliveryMethod()
        {
        }

        #region ICrmImageTileDeliveryMethod Members

        public string Url { get; private set; }
        public int PopupTopPosition { get; private set; }
        public string PopupSize { get; private set; }
        /// <summary>
        /// These flags are nullable so that an absent key stays distinct from an explicit false.
        /// </summary>
        public bool? ShowCloseButton { get; private set; }
        public bool? ShowFrame { get; private set; }
        public string TileId { get; private set; }
        public string SecondaryUrl { get; private set; }
        /// <summary>
        /// The image, then the secondary image when one was sent.
        /// </summary>
        public IEnumerable<string> Urls
        {
            // Only null counts as no secondary image. A missing secondary_url key gives one entry,
            // and any string that was sent gives two.
            get { return SecondaryUrl == null ? new[] { Url } : new[] { Url, SecondaryUrl }; }
        }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmDeliveryType.ImageTile;

            if (input.Contains(UrlKey))
            {
                Url = input[UrlKey].StringValue;
            }

            if (input.Contains(SecondaryUrlKey))
            {
                SecondaryUrl = input[SecondaryUrlKey].StringValue;
            }

            // PopupTopPosition stays 0 without this key.
            if (input.Contains(PopupTopPositionKey))
            {
                PopupTopPosition = input[PopupTopPositionKey].Int32Value;
            }

            if (input.Contains(PopupSizeKey))
            {
                PopupSize = input[PopupSizeKey].StringValue;
            }

            if (input.Contains(ShowCloseButtonKey))
            {
                ShowCloseButton = input[ShowCloseButtonKey].BooleanValue;
            }

            if (input.Contains(ShowFrameKey))
            {
                ShowFrame = input[ShowFrameKey].BooleanValue;
            }

            if (input.Contains(TileIdKey))
            {
                TileId = input[TileIdKey].StringValue;
            }
        }

        #endregion
    }
}
