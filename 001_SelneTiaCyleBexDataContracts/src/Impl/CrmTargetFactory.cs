/*
 * Maps a target's "type" string to the CrmTarget subclass that parses it. CrmDeliveryMethod.Read
 * calls this, passing "blank" when the target has no type, and then runs Read on the result.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal static class CrmTargetFactory
    {
        #region Static Members

        /// <summary>
        /// Each call returns a new, unread instance, so the caller must call Read to fill it. The
        /// Type property is assigned only by that Read, not by this choice.
        /// </summary>
        public static CrmTarget Create(string type)
        {
            switch (type)
            {
                case "blank":
                    return new CrmBlankTarget();
                // The "product_catalog" wire name selects CrmCatalogTarget, while "product"
                // selects its subclass CrmProductTarget. Both read the same catalogs array.
                case "product_catalog":
                    return new CrmCatalogTarget();
                case "coins":
                    return new CrmCoinsTarget();
                case "game":
                    return new CrmGameTarget();
                case "product":
                    return new CrmProductTarget();
                case "url":
                    return new CrmUrlTarget();
                case "allocated_item":
                    return new CrmAllocatedItemTarget();
                case "rate_us":
                    return new CrmRateUsTarget();
                case "push_notifications":
                    return new CrmPushNotificationsTarget();
                case "facebook_connect":
                    return new CrmFacebookConnectTarget();
                case "provided_email":
                    return new CrmProvidedEmailTarget();
                case "game_category":
                    return new CrmGameCategoryTarget();
                case "user_provided_detail":
                    return new CrmUserProvidedDetailTarget();
                case "coin_shop":
                    return new CrmShopTarget();
                case "loyalty_points":
                    return new CrmLoyaltyPointsTarget();
                case "lightning_points":
                    return new CrmLightningPointsTarget();
                case "badge":
                    return new CrmBadgeTarget();
                case "multiple":
                    return new CrmMultipleTarget();
                // Unlisted types, including null, get the plain base class, so Type stays Unknown
                // and RawType keeps the string that was sent.
                default:
                    return new CrmTarget();
            }
        }

        #endregion
    }
}
