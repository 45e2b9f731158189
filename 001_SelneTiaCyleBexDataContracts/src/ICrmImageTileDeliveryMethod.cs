/*
 * Image tile delivery: the popup fields plus a TileId and a SecondaryUrl, alongside the inherited
 * Urls list.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmImageTileDeliveryMethod : ICrmDownloadableDeliveryMethod
    {
        string Url { get; }
        int PopupTopPosition { get; }
        string PopupSize { get; }
        bool? ShowCloseButton { get; }
        bool? ShowFrame { get; }
        string TileId { get; }
        string SecondaryUrl { get; }
    }
}
