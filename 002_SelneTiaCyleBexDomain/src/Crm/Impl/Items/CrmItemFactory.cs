/*
 * Turns an incoming CRM message into the item that handles its delivery method, testing the
 * delivery interfaces in a fixed order and acting on the first match. Queued, banner and tile
 * items are built with their delivery interface and a resolved target interface, and only queued
 * items receive the priority flag. The two remove kinds act on existing banners or tiles inside
 * their own constructors. Each created item is passed to the debug log as its context.
 */
using System;
using SelneTia.CyleBex.Core.Logging;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Crm.Impl.Collections;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Items
{
    internal static class CrmItemFactory
    {
        private const string DebugMessage = "Received new Crm";

        /// <summary>
        /// A null crm creates nothing and logs nothing. So does a delivery method that matches none
        /// of the six checks, including a null DeliveryMethod, because `is` is false for null.
        /// </summary>
        public static void Create(ICrm crm, CrmManager manager, bool topPriority)
        {
            if (crm == null) return;

            // Order matters only when a delivery method implements more than one of these
            // interfaces; the earlier branch wins.
            if (crm.DeliveryMethod is ICrmImagePopupDeliveryMethod)
            {
                Log.Debug(new CrmQueuedItem(crm, manager, typeof(ICrmImagePopupDeliveryMethod), GetTargetType(crm), topPriority), DebugMessage);
            }
            else if (crm.DeliveryMethod is ICrmDisplayInterstitialAdDeliveryMethod)
            {
                Log.Debug(new CrmQueuedItem(crm, manager, typeof(ICrmDisplayInterstitialAdDeliveryMethod), GetTargetType(crm), topPriority), DebugMessage);
            }
            else if (crm.DeliveryMethod is ICrmInLobbyImageSpecialOfferBannerDeliveryMethod)
            {
                Log.Debug(new CrmBannerItem(crm, manager, typeof(ICrmInLobbyImageSpecialOfferBannerDeliveryMethod), GetTargetType(crm)), DebugMessage);
            }
            else if (crm.DeliveryMethod is ICrmImageTileDeliveryMethod)
            {
                Log.Debug(new CrmTileItem(crm, manager, typeof(ICrmImageTileDeliveryMethod), GetTargetType(crm)), DebugMessage);
            }
            else if (crm.DeliveryMethod is ICrmRemoveBannerDeliveryMethod)
            {
                Log.Debug(new CrmRemoveBannerItem(crm, manager), DebugMessage);
            }
            else if (crm.DeliveryMethod is ICrmRemoveImageTileDeliveryMethod)
            {
                Log.Debug(new CrmRemoveImageTileItem(crm, manager), DebugMessage);
            }
        }

        /// <summary>
        /// Returns the first listed interface the target implements. A target implementing both
        /// ICrmGameTarget and ICrmUrlTarget resolves to ICrmGameTarget, and a null or unrecognised
        /// target falls back to ICrmTarget.
        /// </summary>
        private static Type GetTargetType(ICrm crm)
        {
            var target = crm.DeliveryMethod.Target;
            if (target is ICrmBlankTarget) return typeof(ICrmBlankTarget);
            if (target is ICrmProductTarget) return typeof(ICrmProductTarget);
            if (target is ICrmCatalogTarget) return typeof(ICrmCatalogTarget);
            if (target is ICrmCoinsTarget) return typeof(ICrmCoinsTarget);
            if (target is ICrmGameTarget) return typeof(ICrmGameTarget);
            if (target is ICrmUrlTarget) return typeof(ICrmUrlTarget);
            if (target is ICrmAllocatedItemTarget) return typeof(ICrmAllocatedItemTarget);
            if (target is ICrmRateUsTarget) return typeof(ICrmRateUsTarget);
            if (target is ICrmPushNotificationsTarget) return typeof(ICrmPushNotificationsTarget);
            if (target is ICrmFacebookConnectTarget) return typeof(ICrmFacebookConnectTarget);
            if (target is ICrmProvidedEmailTarget) return typeof(ICrmProvidedEmailTarget);
            if (target is ICrmGameCategoryTarget) return typeof(ICrmGameCategoryTarget);
            if (target is ICrmUserProvidedDetailTarget) return typeof(ICrmUserProvidedDetailTarget);
            if (target is ICrmShopTarget) return typeof(ICrmShopTarget);
            if (target is ICrmLoyaltyPointsTarget) return typeof(ICrmLoyaltyPointsTarget);
            if (target is ICrmLightningPointsTarget) return typeof(ICrmLightningPointsTarget);
            if (target is ICrmBadgeTarget) return typeof(ICrmBadgeTarget);
            if (target is ICrmMultipleTarget) return typeof(ICrmMultipleTarget);
            return typeof(ICrmTarget);
        }
    }
}
