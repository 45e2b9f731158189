/*
 * Fronts one Store. Whenever new catalog data arrives, it builds a StoreCatalog for the catalog
 * version fixed at construction. It also applies localized prices to products and forwards reads
 * and events to the store. Events subscribed here attach to the store directly.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.Core.Logging;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.ProductStore.Impl;

namespace SelneTia.CyleBex.Domain.ProductStore
{
    public class StoreManager : IStoreWriter, IStoreReader
    {
        private readonly CatalogVersion _catalogVersion;

        public StoreManager()
            : this(CatalogVersion.Default)
        {
        }

        private readonly Store _store = new Store();

        public StoreManager(CatalogVersion versionNumnber)
        {
            _catalogVersion = versionNumnber;
        }

        public void UpdateStore(ICatalogData catalog)
        {
            // Data without a main catalog is logged and ignored, which leaves the previous catalog
            // in place and raises no ShopUpdated.
            if (catalog != null && catalog.Catalog != null)
            {
                _store.Update(new StoreCatalog(catalog, _catalogVersion));
            }
            else
            {
                Log.Warn(this, "Catalog data was null - aborting store update.");
            }
        }

        public void UpdateLocalizationForProduct(string productId, string priceString, string currency, decimal price)
        {
            // Matches on StoreProductId, not ProductId, so every catalog entry that shares that
            // store id, such as several price-point products, gets the same localized price.
            var products = _store.GetStoreProducts(productId);

            foreach (var product in products)
            {
                product.Update(priceString, currency, price);
            }

            // An empty or null currency leaves the code unchanged. Otherwise the code is set even
            // when no product matched, and CurrencyCodeUpdated fires only after the products have
            // been updated.
            if (!string.IsNullOrEmpty(currency))
            {
                _store.CurrencyCode = currency;
            }
        }

        public IStoreCatalog Catalog { get { return _store.Catalog; } }

        public IStoreProduct GetProductWithStoreId(string productId)
        {
            return _store.GetProductWithStoreId(productId);
        }

        public ICollection<IStoreProduct> GetStoreProducts(string storeProductid)
        {
            return _store.GetStoreProducts(storeProductid);
        }

        public IStoreProduct GetProduct(string productId)
        {
            return _store.GetProduct(productId);
        }

        public ICollection<string> ProductsIds { get { return _store.ProductsIds; } }

        public event System.EventHandler ShopUpdated
        {
            add { _store.ShopUpdated += value; }

            remove { _store.ShopUpdated -= value; }
        }

        public event System.EventHandler CurrencyCodeUpdated
        {
            add
            {
                _store.CurrencyCodeUpdated += value;
            }

            remove
            {
                _store.CurrencyCodeUpdated -= value;
            }
        }

        public string CurrencyCode { get { return _store.CurrencyCode; } }
    }
}
