/*
 * Base for CRM collections that show each item as soon as its delay allows, not one at a time. Add
 * sends an item to an immediate show, a deferred show through the deferred-call service, or
 * expiry. Whether it is shown then depends on the enabled flag and on whether it has listeners.
 * Items arriving while disabled go to a suspended store owned by the subclass, and enabling the
 * collection replays that store. Items without listeners wait in a local set until
 * CheckItemsWithoutListeners runs.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Domain.Crm.Impl.Items;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Collections
{
    internal abstract class CrmImmediateCollection : ICrmCollection
    {
        private readonly ICrmDeferredCall _deferredCall;
        private bool _isEnabled;

        protected abstract ICollection<CrmItem> SuspendedItems { get; }

        /// <summary>
        /// Offer ID index used by the lookups below; only items added with no delay are entered,
        /// and deferred ones are not.
        /// </summary>
        protected readonly IDictionary<string, CrmItem> DictionaryOfItems = new Dictionary<string, CrmItem>();
        /// <summary>
        /// Holds items that were due while enabled but had no listeners; it is a set, so an item
        /// parked twice is held once.
        /// </summary>
        private readonly ICollection<CrmItem> _itemsWithoutListeners = new HashSet<CrmItem>();

        protected CrmImmediateCollection(bool isEnabled, ICrmDeferredCall deferredCall)
        {
            _isEnabled = isEnabled;
            _deferredCall = deferredCall;
        }

        public void Add(CrmItem item)
        {
            var deliveryMethod = item.DeliveryMethod;
            // Items without a delivery method are dropped without being shown, stored or expired.
            if (deliveryMethod == null)
                return;

            var crm = item.Crm;
            var delay = crm.Delay;
            if (delay <= 0)
            {
                ShowIfEnabled(item);
                TryAddToLocalDictionary(item);
            }
            else if (crm.Expiration == 0 || delay < crm.Expiration)
            {
                _deferredCall.Execute(
                    TimeSpan.FromSeconds(delay),
                    () =>
                        {
                            ShowIfEnabled(item);
                        });
            }
            else
            {
                item.Expire();
            }
        }

        private void TryAddToLocalDictionary(CrmItem item)
        {
            // A later item with an already indexed offer ID is not stored, so lookups keep
            // returning the first.
            if (!DictionaryOfItems.ContainsKey(item.OfferId))
            {
                DictionaryOfItems.Add(item.OfferId, item);
            }
        }

        public bool TryGetItemByOfferId(string offerId, out CrmItem item)
        {
            return DictionaryOfItems.TryGetValue(offerId, out item); 
        }

        public bool TryGetFirstItemLikeOfferId(string offerId, out CrmItem item)
        {
            item = null;

            // Uses a case-sensitive substring match; which match counts as first follows
            // Dictionary enumeration order, which is not guaranteed.
            foreach (var pair in DictionaryOfItems)
            {
                if (pair.Key.Contains(offerId))
                {
                    item = pair.Value;
                    return true;
                }
            }

            return false;
        }

        private void ShowIfEnabled(CrmItem item)
        {
            if (_isEnabled)
            {
                if (item.HasListeners)
                {
                    Show(item);
                }
                else
                {
                    _itemsWithoutListeners.Add(item);
                }
            }
            else
            {
                SuspendFromAdd(item);
            }
        }

        protected virtual void Show(CrmItem item)
        {
            item.Show();
        }

        protected virtual void SuspendFromAdd(CrmItem item)
        {
            Suspend(item);
        }

        public abstract void Suspend(CrmItem item);

        public void CheckItemsWithoutListeners()
        {
            if (_itemsWithoutListeners.Count > 0)
            {
                // Iterates a copy so the set can be changed inside the loop; each parked item is
                // removed and shown, whatever its listeners or the enabled flag are now.
                foreach (var item in new HashSet<CrmItem>(_itemsWithoutListeners))
                {
                    _itemsWithoutListeners.Remove(item);
                    Show(item);
                }
            }
        }

        public virtual bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;

                if (_isEnabled && SuspendedItems.Count > 0)
                {
                    var currentTime = DateTime.UtcNow;

                    // Loops over a copy so SuspendedItems can change during Show or Expire without
                    // breaking the enumeration; clearing it is left to the subclass. An item
                    // exactly at its deadline is still shown.
                    foreach (var suspendedItem in new List<CrmItem>(SuspendedItems))
                    {
                        if (currentTime > suspendedItem.DeliveryDeadline)
                        {
                            suspendedItem.Expire();
                        }
                        else
                        {
                            Show(suspendedItem);
                        }
                    }
                }
            }
        }

        public bool HasSuspendedItems
        {
            get
            {
                return SuspendedItems.Count > 0 || _itemsWithoutListeners.Count > 0;
            }
        }

        public abstract void Remove(CrmItem item);
    }
}
