/*
 * Base CRM target: the type, parsed and raw, a token, an end location and an optional integer id.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmTarget
    {
        CrmTargetType Type { get; }
        string RawType { get; }
        string Token { get; }
        ICrmEndLocation EndLocation { get; }
        int? TargetId { get; }
    }
}
