/*
 * Ties a CRM item to the manager store's queue: the constructor registers the item, and enabled
 * state, suspension and removal are all delegated to that queue.
 */
using System;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Crm.Impl.Collections;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Items
{
    /// <summary>
    /// Represents a new crm from the backend which can be shown in the queue
    /// </summary>
    internal class CrmQueuedItem : CrmItem
    {
        private readonly ICrmCollection _queue;

        public CrmQueuedItem(ICrm crm, CrmManager manager, Type deliveryMethodType, Type targetType, bool topPriority)
            : base(crm, manager, deliveryMethodType, targetType, topPriority)
        {
            _queue = manager.Store.Queue;
            // Registration happens during construction, so the item is already in the queue when
            // the factory logs it.
            _queue.Add(this);
        }

        protected override bool IsEnabled
        {
            get { return _queue.IsEnabled; }
        }

        protected override void Suspend()
        {
            _queue.Suspend(this);
        }

        protected override void Remove()
        {
            _queue.Remove(this);
            Dispose();
        }
    }
}
