/*
 * CRM target that adds no members beyond the base target.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmBlankTarget : ICrmTarget
    {
    }
}
