/*
 * Parses a delivery method that shows an image popup. The base reads the raw type and target; then
 * Type is fixed to ImagePopup. The image URL, top position, size, and frame and close-button flags
 * are each read only when their key is present. Urls wraps the single URL in a one-element
 * sequence, as the tile method does with up to two.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmImagePopupDeliveryMethod : CrmDeliveryMethod, ICrmImagePopupDeliveryMethod
    {
        #region Constants

        private const string UrlKey = "url";
        private const string PopupTopPositionKey = "popup_top_position";
        private const string PopupSizeKey = "popup_size";
        private const string ShowCloseButtonKey = "show_close_button";
        private const string ShowFrameKey = "show_frame";

        #endregion

        #region Constructors

        public CrmImagePopupDeliveryMethod()
        {
        }

        #endregion

        #region ICrmImagePopupDeliveryMethod Members

        public string Url { get; private set; }
        public int PopupTopPosition { get; private set; }
        public string PopupSize { get; private set; }
        /// <summary>
        /// These flags are nullable so that a missing key stays distinct from an explicit false.
        /// </summary>
        public bool? ShowCloseButton { get; private set; }
        public bool? ShowFrame { get; private set; }
        /// <summary>
        /// A new array is built on each get, and it holds null when no "url" key was read.
        /// </summary>
        public IEnumerable<string> Urls { get { return new[] { Url }; } }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmDeliveryType.ImagePopup;

            if (input.Contains(UrlKey))
            {
                Url = input[UrlKey].StringValue;
            }

            // PopupTopPosition stays 0 when this key is absent.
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
        }

        #endregion
    }
}
