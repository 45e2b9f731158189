/*
 * Marker CRM target with no members of its own; only its interface type sets it apart.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmFacebookConnectTarget : ICrmTarget
    {
    }
}
