/*
 * CRM target for a user-provided detail: its type, parsed and as a string, plus a height ratio.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmUserProvidedDetailTarget : ICrmTarget
    {
        int TextFieldHeightRatio { get; }
        CrmUserDetailType DetailType { get; }
        string DetailTypeString { get; }
    }
}
