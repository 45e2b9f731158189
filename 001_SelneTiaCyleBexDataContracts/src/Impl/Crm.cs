/*
 * Reads one CRM offer from JSON: an optional offer id, priority, expiry and delivery delay, a
 * delivery method chosen by type, and a default flag. The delivery_method object's own "type"
 * member decides which delivery-method class is created. That class then reads the whole
 * delivery_method object. Missing numeric members leave their properties at 0, and on a fresh
 * instance DeliveryMethod stays null only when delivery_method is absent.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class Crm : ICrm, IJSonReadable
    {
        /// <summary>
        /// TypeKey is looked up inside the delivery_method object, not on the offer itself.
        /// </summary>
        private const string TypeKey = "type";
        private const string OfferIdKey = "offer_id";
        private const string PriorityKey = "priority";
        /// <summary>
        /// Expiration is filled from expiry_in and Delay from delivery_delay, not from keys
        /// matching the property names.
        /// </summary>
        private const string ExpirationKey = "expiry_in";
        private const string DelayKey = "delivery_delay";
        private const string DeliveryMethodKey = "delivery_method";

        public Crm()
        {
        }

        public string OfferId { get; private set; }
        public int Priority { get; private set; }
        public int Expiration { get; private set; }
        public int Delay { get; private set; }
        public ICrmDeliveryMethod DeliveryMethod { get; private set; }
        public bool IsDefault { get; private set; }

        public void Read(IJSonObject input)
        {
            if (input.Contains(OfferIdKey))
                OfferId = input[OfferIdKey].StringValue;
            if (input.Contains(PriorityKey))
                Priority = input[PriorityKey].Int32Value;
            if (input.Contains(ExpirationKey))
                Expiration = input[ExpirationKey].Int32Value;
            if (input.Contains(DelayKey))
                Delay = input[DelayKey].Int32Value;
            if (input.Contains(DeliveryMethodKey))
            {
                // ToDeliveryType maps the nested type string to a CrmDeliveryType. The type member
                // is indexed without a Contains check once delivery_method exists.
                switch (CrmDeliveryMethod.ToDeliveryType(input[DeliveryMethodKey][TypeKey].StringValue))
                {
                    // Image popups and promotion-code images share CrmImagePopupDeliveryMethod, so
                    // both are read the same way.
                    case CrmDeliveryType.ImagePopup:
                    case CrmDeliveryType.ImagePromotionCode:
                        var image = new CrmImagePopupDeliveryMethod();
                        DeliveryMethod = image;
                        image.Read(input[DeliveryMethodKey]);
                        break;
                    case CrmDeliveryType.InLobbyImageSpecialOfferBanner:
                        var banner = new CrmInLobbyImageSpecialOfferBannerDeliveryMethod();
                        DeliveryMethod = banner;
                        banner.Read(input[DeliveryMethodKey]);
                        break;
                    case CrmDeliveryType.RemoveBanner:
                        var removedBanner = new CrmRemoveBannerDeliveryMethod();
                        DeliveryMethod = removedBanner;
                        removedBanner.Read(input[DeliveryMethodKey]);
                        break;
                    case CrmDeliveryType.DisplayInterstitialAd:
                        var adInterstitial = new CrmDisplayInterstitialAdDeliveryMethod();
                        DeliveryMethod = adInterstitial;
                        adInterstitial.Read(input[DeliveryMethodKey]);
                        break;
                    case CrmDeliveryType.ImageTile:
                        var imageTile = new CrmImageTileDeliveryMethod();
                        DeliveryMethod = imageTile;
                        imageTile.Read(input[DeliveryMethodKey]);
                        break;
                    case CrmDeliveryType.RemoveTile:
                        var removedTile = new CrmRemoveImageTileDeliveryMethod();
                        DeliveryMethod = removedTile;
                        removedTile.Read(input[DeliveryMethodKey]);
                        break;
                    // Any other type still yields a CrmUnknownDeliveryMethod, so a present
                    // delivery_method never leaves DeliveryMethod null.
                    default:
                        var unknown = new CrmUnknownDeliveryMethod();
                        DeliveryMethod = unknown;
                        unknown.Read(input[DeliveryMethodKey]);
                        break;
                }
            }

            // IsDefault is true unless "default" is present and false. No default member gives
            // true; "default": false gives false.
            IsDefault = !input.Contains("default") || input["default"].BooleanValue;
        }
    }
}
