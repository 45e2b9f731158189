/*
 * Builds a product catalog from catalog data by wrapping each raw product in a StoreProduct and
 * filing it by ProductId into one of three dictionaries: main, upsale and advertisement products.
 * Upsale items are paired with main products by their position in the two lists. Enumerating the
 * catalog yields main products, then upsale products, then advertisement products. BaseProduct is
 * kept apart and is not enumerated.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.ProductStore.Impl
{
    internal class StoreCatalog : IStoreCatalog
    {
        private readonly CatalogVersion _catalogVersion;

        public StoreCatalog(ICatalogData catalogData)
            : this(catalogData, CatalogVersion.Default)
        {
        }

        public StoreCatalog(ICatalogData catalogData, CatalogVersion version)
        {
            _catalogVersion = version;
            Products = new Dictionary<string, IStoreProduct>();
            UpsaleProducts = new Dictionary<string, IStoreProduct>();
            AdvertisementProducts = new Dictionary<string, IStoreProduct>();

            // catalogData.Catalog is dereferenced without a check, so the caller must pass catalog
            // data whose Catalog is set, as StoreManager.UpdateStore does.
            var data = catalogData.Catalog;

            if(data.BaseProduct != null)
                BaseProduct = new StoreProduct(data.CatalogId, catalogData.Catalog.BaseProduct, _catalogVersion);

            var productEnumerator = GetProductEnumerator(catalogData.Catalog);
            var upsaleProductsEnumerator = GetProductEnumerator(catalogData.UpsaleCatalog);

            CatalogId = data.CatalogId;

            if(productEnumerator != null)
            {
                // The nth main product gets the nth upsale product. With 3 main and 2 upsale
                // items, the third main product has no upsale. With 2 main and 3 upsale items, the
                // third upsale item is never read.
                for (; productEnumerator.MoveNext(); )
                {
                    var storeProduct = new StoreProduct(data.CatalogId, productEnumerator.Current, _catalogVersion);

                    if(upsaleProductsEnumerator != null && upsaleProductsEnumerator.MoveNext())
                    {
                        var upsaleProduct = new StoreProduct(catalogData.UpsaleCatalog.CatalogId, upsaleProductsEnumerator.Current, _catalogVersion);
                        storeProduct.UpsaleProduct = upsaleProduct;
                        // Dictionary.Add throws on a repeated or null ProductId, so a duplicate id
                        // in the data aborts construction.
                        UpsaleProducts.Add(upsaleProduct.ProductId, upsaleProduct);
                    }

                    Products.Add(storeProduct.ProductId, storeProduct);
                }
            }

            if(data.AdvertisementProducts != null)
            {
                foreach (var product in data.AdvertisementProducts)
                {
                    AdvertisementProducts.Add(product.ProductId, new StoreProduct(data.CatalogId, product, _catalogVersion));
                }
            }
        }

        public IStoreProduct BaseProduct { get; private set; }

        public IDictionary<string, IStoreProduct> Products { get; private set; }

        public IDictionary<string, IStoreProduct> UpsaleProducts { get; private set; }

        public IDictionary<string, IStoreProduct> AdvertisementProducts { get; private set; }

        public string CatalogId { get; private set; }

        private static IEnumerator<IProduct> GetProductEnumerator(ICatalog catalog)
        {
            // Returns null instead of an enumerator when the catalog or its product list is
            // missing, and the constructor treats that as having no items.
            return catalog != null && catalog.Products != null ? catalog.Products.GetEnumerator() : null;
        }

        public IEnumerator<IStoreProduct> GetEnumerator()
        {
            foreach (var item in Products)
            {
                yield return item.Value;
            }

            foreach (var item in UpsaleProducts)
            {
                yield return item.Value;
            }

            foreach (var item in AdvertisementProducts)
            {
                yield return item.Value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
