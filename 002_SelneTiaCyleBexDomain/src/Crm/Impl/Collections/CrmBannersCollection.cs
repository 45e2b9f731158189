/*
 * Banner variant of CrmImmediateCollection. Shown items are kept by delivery method instance, and
 * suspended items by the delivery method's runtime type, so at most one banner per type is
 * suspended. SuspendFromAdd keeps the newer banner and disposes the older one, while Suspend keeps
 * the older one and disposes the newcomer. Turning the collection on clears the suspended map, and
 * enumeration yields shown items first and suspended ones after.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Crm.Impl.Items;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Collections
{
    internal class CrmBannersCollection : CrmImmediateCollection, IEnumerable<CrmItem>
    {
        readonly IDictionary<ICrmDeliveryMethod, CrmItem> _readyItems;
        readonly IDictionary<Type, CrmItem> _suspendedItems;
        readonly ICollection<CrmItem> _suspendedValues;

        public CrmBannersCollection(bool isEnabled, ICrmDeferredCall deferredCall): base(isEnabled, deferredCall)
        {
            _readyItems = new Dictionary<ICrmDeliveryMethod, CrmItem>();
            _suspendedItems = new Dictionary<Type, CrmItem>();
            // A live view of the dictionary's values, so SuspendedItems always reflects current
            // contents without copying.
            _suspendedValues = _suspendedItems.Values;
        }

        protected override ICollection<CrmItem> SuspendedItems
        {
            get
            {
                return _suspendedValues;
            }
        }

        protected override void Show(CrmItem item)
        {
            // The first item for a delivery method keeps the slot; a later item with the same
            // method is still shown but not stored.
            if (!_readyItems.ContainsKey(item.DeliveryMethod))
            {
                _readyItems[item.DeliveryMethod] = item;
            }

            if (!item.IsShown)
            {
                item.Show();
            }
        }

        /// <summary>
        /// Newest wins. Example: banner A suspended for type T, then B arrives, so A is disposed
        /// and B takes T.
        /// </summary>
        protected override void SuspendFromAdd(CrmItem item)
        {
            var type = item.DeliveryMethod.GetType();
            if(_suspendedItems.ContainsKey(type))
            {
                _suspendedItems[type].Dispose();
            }

            _suspendedItems[type] = item;
        }

        /// <summary>
        /// Oldest wins. If T already holds A, a new B is disposed and A stays.
        /// </summary>
        public override void Suspend(CrmItem item)
        {
            var type = item.DeliveryMethod.GetType();
            if (_suspendedItems.ContainsKey(type))
            {
                item.Dispose();
            }

            else
            {
                _suspendedItems.Add(type, item);
            }
        }

        public override void Remove(CrmItem item)
        {
            var deliveryMethod = item.DeliveryMethod;
            // An item without a delivery method cannot be located in either map, so nothing is
            // removed.
            if (deliveryMethod == null)
            {
                return;
            }

            _readyItems.Remove(deliveryMethod);
            var type = deliveryMethod.GetType();
            // Only this item leaves the suspended map and the lookup: another banner of its type,
            // or a later one with its offer ID, may stand there.
            _suspendedItems.Remove(new KeyValuePair<Type, CrmItem>(type, item));
            DictionaryOfItems.Remove(new KeyValuePair<string, CrmItem>(item.OfferId, item));
        }

        public override bool IsEnabled
        {
            set
            {
                base.IsEnabled = value;
                // Enabling drops all suspended banners without calling Dispose on them; disabling
                // leaves them in place.
                if(IsEnabled)
                {
                    _suspendedItems.Clear();
                }
            }

            get
            {
                return base.IsEnabled;
            }
        }

        /// <summary>
        /// Ready items come first, then suspended ones; an item present in both maps is yielded
        /// twice.
        /// </summary>
        public IEnumerator<CrmItem> GetEnumerator()
        {
            foreach (var entry in _readyItems)
            {
                yield return entry.Value;
            }

            foreach (var entry in _suspendedItems)
            {
                yield return entry.Value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
