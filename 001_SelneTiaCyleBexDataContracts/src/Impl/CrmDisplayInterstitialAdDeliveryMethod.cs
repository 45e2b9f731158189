/*
 * Parses a delivery method that shows an interstitial ad. The base reads the raw type and target;
 * then Type is fixed to DisplayInterstitialAd and an optional "offer_id" string is stored.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmDisplayInterstitialAdDeliveryMethod : CrmDeliveryMethod, ICrmDisplayInterstitialAdDeliveryMethod
    {
        private const string OfferIdKey = "offer_id";

        public CrmDisplayInterstitialAdDeliveryMethod()
        {
        }

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmDeliveryType.DisplayInterstitialAd;
            
            // Without this key, OfferId stays null.
            if (input.Contains(OfferIdKey))
            {
                OfferId = input[OfferIdKey].StringValue;
            }
        }

        #endregion

        #region ICrmDisplayInterstitialAdDeliveryMethod Members

        public string OfferId { get; private set; }

        #endregion
    }
}
