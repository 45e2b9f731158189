/*
 * Parses a delivery method with no fixed type. The base reads the raw type and target, and the
 * same optional URL, position, size and flag keys as the image popup are read. Type is left at the
 * Unknown value set by the base.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmUnknownDeliveryMethod : CrmDeliveryMethod, ICrmUnknownDeliveryMethod
    {
        #region Constants

        private const string UrlKey = "url";
        private const string PopupTopPositionKey = "popup_top_position";
        private const string PopupSizeKey = "popup_size";
        private const string ShowCloseButtonKey = "show_close_button";
        private const string ShowFrameKey = "show_frame";

        #endregion

        public CrmUnknownDeliveryMethod()
        {
        }

        #region ICrmUnknownDeliveryMethod Members

        public string Url { get; private set; }
        public int PopupTopPosition { get; private set; }
        public string PopupSize { get; private set; }
        /// <summary>
        /// These flags are nullable so that an absent flag stays distinct from an explicit false.
        /// </summary>
        public bool? ShowCloseButton { get; private set; }
        public bool? ShowFrame { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            // No Type assignment follows, so Type keeps the Unknown value that base.Read sets, and
            // RawType shows what was sent.
            base.Read(input);

            if (input.Contains(UrlKey))
            {
                Url = input[UrlKey].StringValue;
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
        }

        #endregion
    }
}
