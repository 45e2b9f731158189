namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// CRM target types.
    /// </summary>
    public enum CrmTargetType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// No-value.
        /// </summary>
        BlankCrmTarget = 1,

        /// <summary>
        /// Catalog.
        /// </summary>
        CatalogCrmTarget = 2,

        /// <summary>
        /// Coin.
        /// </summary>
        CoinsCrmTarget = 3,

        /// <summary>
        /// Game.
        /// </summary>
        GameCrmTarget = 4,

        /// <summary>
        /// Product.
        /// </summary>
        ProductCrmTarget = 5,

        /// <summary>
        /// Url.
        /// </summary>
        UrlCrmTarget = 6,

        /// <summary>
        /// AllocatedItem
        /// </summary>
        AllocatedItemCrmTarget = 7,

        /// <summary>
        /// RateUs
        /// </summary>
        RateUsCrmTarget = 8,

        /// <summary>
        /// Push Notifications
        /// </summary>
        PushNotificationsCrmTarget = 9,

        /// <summary>
        /// Facebook Connect Push
        /// </summary>
        FacebookConnectCrmTarget = 10,

        /// <summary>
        /// Provided Email push
        /// </summary>
        ProvidedEmailCrmTarget = 11,

        /// <summary>
        /// Game Category
        /// </summary>
        GameCategoryCrmTarget = 12,

        /// <summary>
        /// single user detail push
        /// </summary>
        UserProvidedDetailCrmTarget = 13,

        /// <summary>
        /// LoyaltyPointsCrmTarget
        /// </summary>
        LoyaltyPointsCrmTarget = 14,

        /// <summary>
        /// ShopCrmTarget
        /// </summary>
        ShopCrmTarget = 15,

        /// <summary>
        /// LightningPointsCrmTarget
        /// </summary>
        LightningPointsCrmTarget = 16,

        /// <summary>
        /// BadgeCrmTarget
        /// </summary>
        BadgeCrmTarget = 17,
    }
}
