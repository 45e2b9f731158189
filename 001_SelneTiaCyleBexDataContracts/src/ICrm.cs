/*
 * Describes one CRM offer: identifier, priority, timing integers, default flag and its delivery
 * method.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrm
    {
        string OfferId { get; }
        int Priority { get; }
        int Expiration { get; }
        int Delay { get; }
        ICrmDeliveryMethod DeliveryMethod { get; }
        bool IsDefault { get; }
    }
}
