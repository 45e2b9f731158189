/*
 * CRM target for the shop that declares no members of its own.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmShopTarget : ICrmTarget
    {
    }
}
