/*
 * CRM target with no members beyond those of ICrmTarget.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmProvidedEmailTarget : ICrmTarget
    {
    }
}
