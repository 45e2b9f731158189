/*
 * Push messaging settings that hold only FcmProjectNumber, as a string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGoogleServicesConfiguration
    {
        string FcmProjectNumber { get; }
    }
}
