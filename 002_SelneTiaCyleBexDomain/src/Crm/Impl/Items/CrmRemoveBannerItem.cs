/*
 * Handles a remove-banner message entirely in its constructor and keeps no state afterwards. It
 * checks the delivery method, records a received event when an action logger exists, then
 * force-closes the first stored banner whose delivery type matches the requested banner type.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Items
{
    internal class CrmRemoveBannerItem
    {
        private const string CrmReceivedEvent = "crm_received";

        public CrmRemoveBannerItem(ICrm crm, CrmManager manager)
        {
            var removeBannerMethod = crm.DeliveryMethod as ICrmRemoveBannerDeliveryMethod;
            if (removeBannerMethod == null)
            {
                throw new ArgumentException("Delivery method is not a remove banner delivery method " +
                                            crm.DeliveryMethod);
            }

            if (manager.ActionLogger != null)
            {
                manager.ActionLogger.LogEvent(CrmReceivedEvent, crm.OfferId);
            }

            RemoveBannerOfType(removeBannerMethod.BannerType, manager);
        }

        /// <summary>
        /// Only the first match is closed, so a second banner of the same type stays open; when no
        /// banner matches, nothing happens.
        /// </summary>
        private void RemoveBannerOfType(CrmDeliveryType type, CrmManager manager)
        {
            // Cache banners locally in case one gets force closed before the foreach returns
            var banners = new List<CrmItem>(manager.Store.BannersCollection);

            foreach (var item in banners)
            {
                if (item.DeliveryMethod.Type == type)
                {
                    item.ForcedClosed();
                    return;
                }
            }
        }
    }
}
