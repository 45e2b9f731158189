/*
 * Wraps one raw product with store-side state. Most properties read straight through to the
 * wrapped product. Availability, the localized price and its display string stay empty until
 * Update is called with data from the store. The id the store knows the product by is fixed at
 * construction from the catalog version.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.ProductStore.Impl
{
    internal class StoreProduct : IStoreProduct
    {
        private readonly IProduct _product;

        public StoreProduct(string catalogId, IProduct product)
            : this(catalogId, product, CatalogVersion.Default)
        {  
        }

        public StoreProduct(string catalogId, IProduct product, CatalogVersion catalogVersion)
        {
            _product = product;
            CatalogId = catalogId;
            UpsaleProduct = null;
            // Price-point mode needs both the PricePoints catalog version and a store id on the
            // product. Otherwise the product is known in the store by its ProductId.
            IsPricePoint = catalogVersion == CatalogVersion.PricePoints && product.StoreProductId != null;
        }

        public string Id { get { return _product.Id; } }

        public string ProductId { get { return _product.ProductId; } }

        public string Name { get { return _product.Name; } }

        public string Description { get { return _product.Description; } }

        public string MetaUrl { get { return _product.MetaUrl; } }

        public long GameAmount { get { return _product.GameAmount; } }

        public long OldGameAmount { get { return _product.OldGameAmount; } }

        public long CoinBonusAmountPercent { get { return _product.CoinBonusAmountPercent; } }

        public string GameCurrency { get { return _product.GameCurrency; } }

        public long LoyaltyPoints { get { return _product.LoyaltyPoints; } }

        public bool IsBestValue { get { return _product.IsBestValue; } }

        public bool IsMostPopular { get { return _product.IsMostPopular; } }

        public IPrice Price { get { return _product.Price; } }

        public IEnumerable<IPrice> AdditionalPrices { get { return _product.AdditionalPrices; } }

        public bool IsFirstTimeDeposit { get { return _product.IsFirstTimeDeposit; } }

        public float BonusPercent { get { return _product.BonusPercent; } }

        /// <summary>
        /// For example, a product with ProductId "a" and StoreProductId "b" reports "b" under
        /// PricePoints and "a" under any other version.
        /// </summary>
        public string StoreProductId { get { return IsPricePoint ? _product.StoreProductId : ProductId; } }

        public bool IsProductAvailable { get; private set; } //is available from store

        public string CatalogId { get; private set; }

        public IStoreProduct UpsaleProduct { get; set; }

        public string LocalizedPriceString { get; private set; }

        public IPrice PriceLocalized { get; private set; }

        public string OfferId { get; set; }

        public bool IsPricePoint { get; private set; }

        /// <summary>
        /// Marks the product available and records its localized price, with the decimal price
        /// stored as a float through Price. StoreManager calls this for every product that shares a
        /// store id.
        /// </summary>
        public void Update(string localizedPriceString, string localizedCurrencyCode, decimal localizedPrice)
        {
            IsProductAvailable = true;
            LocalizedPriceString = localizedPriceString;
            PriceLocalized = new Price(localizedCurrencyCode, localizedPrice);
        }
    }
}
