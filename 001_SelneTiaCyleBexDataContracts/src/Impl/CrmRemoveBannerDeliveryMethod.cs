/*
 * Parses a delivery method that removes a banner. After the base fields, the optional
 * "banner_type" string is kept raw and also decoded with ToDeliveryType into BannerType.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmRemoveBannerDeliveryMethod : CrmDeliveryMethod, ICrmRemoveBannerDeliveryMethod
    {
        private const string BannerTypeKey = "banner_type";

        public CrmRemoveBannerDeliveryMethod()
        {
        }

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmDeliveryType.RemoveBanner;

            if (input.Contains(BannerTypeKey))
            {
                RawBannerType = input[BannerTypeKey].StringValue;
                // For example, "in_lobby_image_special_offer_banner" becomes
                // InLobbyImageSpecialOfferBanner. A string that ToDeliveryType does not list
                // becomes Unknown.
                BannerType = ToDeliveryType(RawBannerType);
            }
            else
            {
                // Both fields are reset explicitly so that a reused instance does not keep values
                // from an earlier Read.
                RawBannerType = null;
                BannerType = CrmDeliveryType.Unknown;
            }
        }

        #endregion

        #region ICrmRemoveBannerDeliveryMethod Members

        public CrmDeliveryType BannerType { get; private set; }

        public string RawBannerType { get; private set; }

        #endregion
    }
}
