/*
 * Where a CRM action ends, given as a parsed type plus the raw string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmEndLocation
    {
        CrmEndLocationType Type { get; }
        string RawType { get; }
    }
}
