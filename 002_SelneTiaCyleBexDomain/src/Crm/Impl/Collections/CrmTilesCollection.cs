/*
 * Tile collection that keeps suspended tiles in a list. On removal it drops a tile from both that
 * list and the offer ID index, and it empties the list once enabling has replayed it.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.Domain.Crm.Impl.Items;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Collections
{
    internal class CrmTilesCollection : CrmImmediateCollection
    {
        private readonly List<CrmItem> _suspendedItems;

        public CrmTilesCollection(bool isEnabled, ICrmDeferredCall deferredCall) : base(isEnabled, deferredCall)
        {
            _suspendedItems = new List<CrmItem>();
        }

        protected override ICollection<CrmItem> SuspendedItems
        {
            get
            {
                return _suspendedItems;
            }
        }

        public override void Suspend(CrmItem item)
        {
            _suspendedItems.Add(item);
        }

        public override void Remove(CrmItem item)
        {
            if (_suspendedItems.Count > 0)
            {
                // RemoveAll drops every copy, because a tile suspended twice is listed twice.
                _suspendedItems.RemoveAll(suspended => suspended == item);
            }
            DictionaryOfItems.Remove(item.OfferId);
        }

        public override bool IsEnabled
        {
            get
            {
                return base.IsEnabled;
            }
            set
            {
                // The base setter runs first because it shows or expires the suspended tiles;
                // clearing the list before it would leave nothing to replay.
                base.IsEnabled = value;

                if (IsEnabled)
                {
                    _suspendedItems.Clear();
                }
            }
        }
    }
}
