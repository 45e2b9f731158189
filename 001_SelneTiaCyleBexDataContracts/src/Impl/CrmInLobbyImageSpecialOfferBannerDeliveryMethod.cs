/*
 * Parses a delivery method that shows a special-offer banner image in the lobby. The base reads
 * the raw type and target; then Type is fixed to InLobbyImageSpecialOfferBanner, and the image
 * URL, width and height are read when present.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmInLobbyImageSpecialOfferBannerDeliveryMethod : CrmDeliveryMethod, ICrmInLobbyImageSpecialOfferBannerDeliveryMethod
    {
        private const string UrlKey = "url";
        private const string WidthKey = "width";
        private const string HeightKey = "height";

        public CrmInLobbyImageSpecialOfferBannerDeliveryMethod()
        {
        }

        #region ICrmInLobbyImageSpecialOfferBannerDeliveryMethod Members

        public string Url { get; private set; }
        public int Width { get; private set; }
        /// <summary>
        /// This property is filled from the "height" key.
        /// </summary>
        public int Heigth { get; private set; }
        /// <summary>
        /// A one-element sequence built on each get. It holds null if no URL was read.
        /// </summary>
        public IEnumerable<string> Urls { get { return new[] { Url }; } }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmDeliveryType.InLobbyImageSpecialOfferBanner;

            if (input.Contains(UrlKey))
            {
                Url = input[UrlKey].StringValue;
            }

            // Width and Heigth stay 0 when their keys are absent.
            if (input.Contains(WidthKey))
            {
                Width = input[WidthKey].Int32Value;
            }

            if (input.Contains(HeightKey))
            {
                Heigth = input[HeightKey].Int32Value;
            }
        }

        #endregion
    }
}
