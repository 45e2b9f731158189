/*
 * Lobby banner delivery: one image Url with integer Width and Heigth.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmInLobbyImageSpecialOfferBannerDeliveryMethod : ICrmDownloadableDeliveryMethod
    {
        string Url { get; }
        int Width { get; }
        int Heigth { get; }
    }
}
