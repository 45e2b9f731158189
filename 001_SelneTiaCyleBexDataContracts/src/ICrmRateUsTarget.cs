/*
 * Another CRM target that declares nothing beyond the base interface.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmRateUsTarget : ICrmTarget
    {
    }
}
