/*
 * Tracks CRM items that wait for an offer to be consumed, keyed by offer ID in one dictionary that
 * every method locks. WaitForConsumption registers an item, and a later item with the same ID
 * replaces the earlier one. ConsumeOffer, by ID or by delivery type, removes the matching entries
 * and force-closes those that are CrmItem. CancelWaiting removes entries without closing anything.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Domain.Crm.Impl.Items;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Crm
{
    public class CrmOfferConsumerExtension
    {
        readonly Dictionary<string, ICrmItem> _waitActions = new Dictionary<string, ICrmItem>();

        public void ConsumeOffer(string offerId)
        {
            if(string.IsNullOrEmpty(offerId))
            {
                return;
            }
            
            // The entry is removed under the lock, and ForcedClosed runs after the lock is
            // released.
            ICrmItem item = null;
            lock(_waitActions)
            {
                if(_waitActions.TryGetValue(offerId, out item))
                {
                    _waitActions.Remove(offerId);
                }
            }

            if(item != null)
            {
                var crmItem = item as CrmItem;
                
                if (crmItem != null)
                {
                    crmItem.ForcedClosed();
                }
            }
        }

        /// <summary>
        /// Closes every waiting item of this delivery type while holding the lock. It returns the
        /// promise of the last CrmItem closed in dictionary order, or null if none matched.
        /// </summary>
        public IPromise ConsumeOffer(CrmDeliveryType type)
        {
            IPromise promise = null;

            lock(_waitActions)
            {
                // Keys are collected first because the dictionary cannot be changed while it is
                // being enumerated.
                var keysForRemove = new List<string>();

                foreach (var waitAction in _waitActions)
                {
                    if(waitAction.Value.DeliveryMethod.Type == type)
                    {
                        keysForRemove.Add(waitAction.Key);
                    }
                }

                foreach (var key in keysForRemove)
                {
                    var item = _waitActions[key] as CrmItem;
                    if (item != null)
                    {
                        promise = item.ForcedClosed();
                    }
                    
                    _waitActions.Remove(key);
                }
            }

            return promise;
        }

        [System.Obsolete("This method will be removed shortly as the offer id is within the item")]
        public void WaitForConsumption(string offerId, ICrmItem item)
        {
            // The offerId argument is ignored; the item's own OfferId is used.
            WaitForConsumption(item);
        }

        public void WaitForConsumption(ICrmItem item)
        {
            // Items with a null or empty OfferId are never tracked, so they can never be consumed
            // through here.
            if (string.IsNullOrEmpty(item.OfferId))
            {
                return;
            }
            
            lock (_waitActions)
            {
                _waitActions[item.OfferId] = item;
            }
        }

        public void CancelWaiting(string offerId)
        {
            if (string.IsNullOrEmpty(offerId))
            {
                return;
            }
            
            lock (_waitActions)
            {
                _waitActions.Remove(offerId);
            }
        }

        /// <summary>
        /// Same key collection as ConsumeOffer by type, but the items are only forgotten and not
        /// closed.
        /// </summary>
        public void CancelWaiting(CrmDeliveryType type)
        {
            lock (_waitActions)
            {
                var keysForRemove = new List<string>();

                foreach (var waitAction in _waitActions)
                {
                    if (waitAction.Value.DeliveryMethod.Type == type)
                    {
                        keysForRemove.Add(waitAction.Key);
                    }
                }

                foreach (var key in keysForRemove)
                {
                    _waitActions.Remove(key);
                }
            }
        }
    }
}
