/*
 * Base for CRM delivery methods: the parsed type, the raw type string and the target.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmDeliveryMethod
    {
        CrmDeliveryType Type { get; }
        ICrmTarget Target { get; }
        string RawType { get; }
    }
}
