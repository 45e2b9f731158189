/*
 * Delivery method that shows an interstitial ad and is tied to an offer id.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmDisplayInterstitialAdDeliveryMethod : ICrmDeliveryMethod
    {
        string OfferId { get; }
    }
}
