/*
 * Image popup delivery: a main Url, top position, size string, and nullable close-button and frame
 * flags.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmImagePopupDeliveryMethod : ICrmDownloadableDeliveryMethod
    {
        string Url { get; }
        int PopupTopPosition { get; }
        string PopupSize { get; }
        bool? ShowCloseButton { get; }
        bool? ShowFrame { get; }
    }
}
