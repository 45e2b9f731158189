namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// CRM delivery type.
    /// </summary>
    public enum CrmDeliveryType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Image popup.
        /// </summary>
        ImagePopup = 1,

        /// <summary>
        /// Image promotion code.
        /// </summary>
        ImagePromotionCode = 2,

        /// <summary>
        /// In lobby image special offer banner.
        /// </summary>
        InLobbyImageSpecialOfferBanner = 3,

        /// <summary>
        /// Remove banner.
        /// </summary>
        RemoveBanner = 4,

        /// <summary>
        /// Display interstitial ad.
        /// </summary>
        DisplayInterstitialAd = 5,

        /// <summary>
        ///  image file tile
        /// </summary>
        ImageTile = 6,

        /// <summary>
        ///  remove image tile.
        /// </summary>
        RemoveTile = 7
    }
}
