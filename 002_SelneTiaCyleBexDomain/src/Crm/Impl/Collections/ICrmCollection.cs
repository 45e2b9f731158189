/*
 * Internal collection of CRM items that can add, remove and suspend items, report suspended ones,
 * check for items lacking listeners, and be switched on or off.
 */
using SelneTia.CyleBex.Domain.Crm.Impl.Items;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Collections
{
    interface ICrmCollection
    {
        void Add(CrmItem item);
        void Remove(CrmItem item);
        void Suspend(CrmItem item);
        void CheckItemsWithoutListeners();
        bool HasSuspendedItems { get; }
        bool IsEnabled { get; set; }
    }
}
