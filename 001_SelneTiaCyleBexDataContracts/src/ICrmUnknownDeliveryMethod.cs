/*
 * Delivery method typed as unknown that still carries the popup fields: Url, top position, size
 * and two nullable flags.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmUnknownDeliveryMethod : ICrmDeliveryMethod
    {
        string Url { get; }
        int PopupTopPosition { get; }
        string PopupSize { get; }
        bool? ShowCloseButton { get; }
        bool? ShowFrame { get; }
    }
}
