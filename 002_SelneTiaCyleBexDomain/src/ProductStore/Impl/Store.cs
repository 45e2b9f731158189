/*
 * Keeps the current product catalog and the active currency code, and answers product lookups
 * against them. Update swaps in a catalog, drops the cached list of store product ids and raises
 * ShopUpdated. Every lookup reads Catalog, so calling any of them before the first Update fails on
 * a null catalog. The currency code starts as USD and raises CurrencyCodeUpdated only when a new
 * value differs from the old one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.Core.Logging;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.ProductStore.Impl
{
    internal class Store : IStoreReader
    {
        internal const string DefaultCurrencyCode = "USD";

        private string _currencyCode = DefaultCurrencyCode;

        public void Update(IStoreCatalog catalog)
        {
            Assert.IsNotNull(catalog);

            Catalog = catalog;
            // Clears the cache so that ProductsIds is rebuilt from the new catalog the next time
            // it is read.
            _storeProductIds = null;
            if (ShopUpdated != null) ShopUpdated(this, EventArgs.Empty);
        }

        public IStoreCatalog Catalog { get; private set; }
       
        public IStoreProduct GetProductWithStoreId(string productId)
        {
            return Catalog.FirstOrDefault(arg => arg.StoreProductId == productId);
        }

        public IStoreProduct GetProduct(string productId)
        {
            IStoreProduct storeProduct = null;

            // Searches products, then upsale products, then advertisement products, and stops at
            // the first hit. TryGetValue leaves storeProduct null on a miss, so an id found in
            // none of them returns null.
            var result = Catalog.Products.TryGetValue(productId, out storeProduct)
                         || Catalog.UpsaleProducts.TryGetValue(productId, out storeProduct)
                         || Catalog.AdvertisementProducts.TryGetValue(productId, out storeProduct);

            return storeProduct;
        }

        public ICollection<IStoreProduct> GetStoreProducts(string storeProductid)
        {
            return Catalog.Where(arg => arg.StoreProductId == storeProductid).ToArray();
        }

        private static readonly IEqualityComparer<IStoreProduct> Comparator = new ProductComparator();

        private ICollection<string> _storeProductIds;

        public ICollection<string> ProductsIds
        {
            get
            {
                // Built once per catalog. Entries are de-duplicated by StoreProductId, so two
                // products that share one store id give a single entry.
                return _storeProductIds = _storeProductIds ?? Catalog.Distinct(Comparator).Select(arg => arg.StoreProductId).ToArray();
            }
        }

        public event EventHandler ShopUpdated;

        public string CurrencyCode
        {
            get { return _currencyCode; }

            internal set
            {
                // A null value falls back to USD, so the currency code is never null.
                var currency = value ?? DefaultCurrencyCode;

                if (_currencyCode != currency)
                {
                    _currencyCode = currency;
                    if (CurrencyCodeUpdated != null) CurrencyCodeUpdated(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler CurrencyCodeUpdated;

        private class ProductComparator : IEqualityComparer<IStoreProduct>
        {
            public ProductComparator() {}

            public bool Equals(IStoreProduct x, IStoreProduct y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.StoreProductId == y.StoreProductId;
            }

            public int GetHashCode(IStoreProduct obj)
            {
                // Uses the id's length as the hash. Equal ids always have the same length, which
                // keeps the hash consistent with Equals above.
                return obj.StoreProductId == null ? 0 : obj.StoreProductId.Count();
            }
        }
    }
}
