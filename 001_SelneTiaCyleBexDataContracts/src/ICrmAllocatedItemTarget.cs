/*
 * CRM target whose payload is a single allocated item.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmAllocatedItemTarget : ICrmTarget
    {
        IAllocatedItem AllocatedItem { get; }
    }
}
