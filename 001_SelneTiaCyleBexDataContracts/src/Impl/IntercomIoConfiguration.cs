/*
 * Reads the Intercom messenger settings: the app id, the API key, two padding offsets and the
 * corner where notifications appear. All five keys are read without presence tests, so the input
 * is expected to carry each one.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class IntercomIoConfiguration : IIntercomIoConfiguration
    {
        #region Keys

        private const string AppIdKey = "app_id";
        private const string ApiKeyKey = "api_key";
        private const string PositionKey = "position";
        private const string PaddingXKey = "padding_x";
        private const string PaddingYKey = "padding_y";

        #endregion

        #region Properties

        public string AppId { get; private set; }

        public string ApiKey { get; private set; }

        public IntercomNotificationPosition Position { get; private set; }

        public int PaddingX { get; private set; }

        public int PaddingY { get; private set; }

        #endregion

        #region Methods

        public void Read(IJSonObject input)
        {
            AppId = input[AppIdKey].StringValue;
            ApiKey = input[ApiKeyKey].StringValue;
            PaddingX = input[PaddingXKey].Int32Value;
            PaddingY = input[PaddingYKey].Int32Value;
            // The position string is matched exactly against four snake_case corner names; for
            // example, "bottom_left" gives BottomLeft, while "bottomLeft", "BOTTOM_LEFT" or any
            // other text gives Unknown.
            switch (input[PositionKey].StringValue)
            {
                case "top_right":
                    Position = IntercomNotificationPosition.TopRight;
                    break;
                case "top_left":
                    Position = IntercomNotificationPosition.TopLeft;
                    break;
                case "bottom_right":
                    Position = IntercomNotificationPosition.BottomRight;
                    break;
                case "bottom_left":
                    Position = IntercomNotificationPosition.BottomLeft;
                    break;
                default:
                    Position = IntercomNotificationPosition.Unknown;
                    break;
            }
        }

        #endregion
    }
}
