/*
 * Base for CRM delivery methods. Read records the raw "type" string and builds the nested target
 * through CrmTargetFactory. Subclasses override Read, call it first, and then set their own Type
 * and extra fields. ToDeliveryType maps a raw type string to CrmDeliveryType; the remove-banner
 * and remove-tile methods use it to decode which kind of item they remove.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmDeliveryMethod : ICrmDeliveryMethod
    {
        private const string TypeKey = "type";
        private const string TargetKey = "target";

        public CrmDeliveryMethod()
        {
        }

        #region ICrmDeliveryMethod Members

        public CrmDeliveryType Type { get; protected set; }
        public ICrmTarget Target { get; private set; }
        public string RawType { get; private set; }

        #endregion

        #region IJSonReadable Members

        public virtual void Read(IJSonObject input)
        {
            // Type is reset to Unknown on each Read. A subclass that does not assign Type
            // afterwards keeps Unknown, and RawType is then the only record of the string that was
            // sent.
            Type = CrmDeliveryType.Unknown;
            
            if (input.Contains(TypeKey))
            {
                RawType = input[TypeKey].StringValue;
            }

            if (input.Contains(TargetKey))
            {
                IJSonObject target = input[TargetKey];
                // A target without its own "type" key falls back to "blank". For example,
                // {"target":{"token":"x"}} yields a CrmBlankTarget.
                var targetType = target.Contains(TypeKey) ? target[TypeKey].StringValue : "blank";
                var crmTarget = CrmTargetFactory.Create(targetType);
                crmTarget.Read(input[TargetKey]);

                Target = crmTarget;
            }
        }

        #endregion

        #region Static Members

        public static CrmDeliveryType ToDeliveryType(string type)
        {
            switch (type)
            {
                case "image_popup":
                    return CrmDeliveryType.ImagePopup;
                case "image_promotion_code":
                    return CrmDeliveryType.ImagePromotionCode;
                case "in_lobby_image_special_offer_banner":
                    return CrmDeliveryType.InLobbyImageSpecialOfferBanner;
                case "remove_banner":
                    return CrmDeliveryType.RemoveBanner;
                case "display_interstitial_ad":
                    return CrmDeliveryType.DisplayInterstitialAd;
                case "image_tile":
                    return CrmDeliveryType.ImageTile;
                case "remove_tile_image":
                    return CrmDeliveryType.RemoveTile;
                // Any unlisted string, including null, maps to Unknown.
                default:
                    return CrmDeliveryType.Unknown;
            }
        }

        #endregion
    }
}
