/*
 * Internal lifecycle states of a CRM item, declared from Pending through Closed.
 */
namespace SelneTia.CyleBex.Domain.Crm.Impl
{
    enum CrmState
    {
        Pending,
        Ready,
        Open,
        Clicked,
        Closed
    }
}
