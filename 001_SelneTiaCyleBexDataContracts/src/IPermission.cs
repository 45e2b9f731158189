/*
 * Permission entry from init data; it declares no members.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPermission
    {
    }
}
