/*
 * Reads product catalogs from JSON. Catalog copies its optional id, name, type, skin type and
 * description strings. It then builds Product objects for the base product, the product list and
 * the advertisement product list. CatalogData reads the ErrorableData fields first, then a main
 * catalog and an upsale catalog, each through Catalog.Read. Every key is optional, so an absent
 * section leaves its property null.
 */
using System.Collections.Generic;
using System.Linq;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class Catalog : ICatalog
    {
        private const string IdKey = "id";
        private const string CatalogIdKey = "catalog_id";
        private const string NameKey = "name";
        private const string TypeKey = "type";
        private const string SkinTypeKey = "skin_type";
        private const string DescriptionKey = "description";
        private const string ProductsKey = "products";
        private const string BaseProductKey = "base_product";
        private const string AdProductsKey = "ad_products";

        public Catalog()
        {
        }

        public string Id { get; private set; }
        public string CatalogId { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public string SkinType { get; private set; }
        public string Description { get; private set; }
        public IEnumerable<IProduct> Products { get; private set; }
        public IProduct BaseProduct { get; private set; }
        public IEnumerable<IProduct> AdvertisementProducts { get; private set; }

        /// <summary>
        /// On a fresh instance each property stays null unless its key is present; no member is
        /// indexed without a Contains check.
        /// </summary>
        public void Read(IJSonObject input)
        {
            if (input.Contains(IdKey))
                Id = input[IdKey].StringValue;
            if (input.Contains(CatalogIdKey))
                CatalogId = input[CatalogIdKey].StringValue;
            if (input.Contains(NameKey))
                Name = input[NameKey].StringValue;
            if (input.Contains(TypeKey))
                Type = input[TypeKey].StringValue;
            if (input.Contains(SkinTypeKey))
                SkinType = input[SkinTypeKey].StringValue;
            if (input.Contains(DescriptionKey))
                Description = input[DescriptionKey].StringValue;

            // BaseProduct is a single Product read from base_product, separate from the products
            // list.
            if (input.Contains(BaseProductKey))
            {
                var product = new Product();
                product.Read(input[BaseProductKey]);
                BaseProduct = product;
            }

            if (input.Contains(ProductsKey))
            {
                // ToList runs every Product.Read immediately, so parse errors surface inside
                // Catalog.Read and the JSON is not re-read on each enumeration. The cast makes the
                // list's element type IProduct.
                var products = input[ProductsKey].ArrayItems.Select(p =>
                {
                    var product = new Product();
                    product.Read(p);
                    return (IProduct)product;
                }).ToList();

                Products = products;
            }

            if (input.Contains(AdProductsKey))
            {
                // Advertisement products come from ad_products and are built the same way as the
                // main list.
                var products = input[AdProductsKey].ArrayItems.Select(p =>
                {
                    var product = new Product();
                    product.Read(p);
                    return (IProduct)product;
                }).ToList();

                AdvertisementProducts = products;
            }
        }
    }

    /// <summary>
    /// Combines the ErrorableData fields with up to two catalogs, read from catalog and
    /// upsale_catalog.
    /// </summary>
    class CatalogData : ErrorableData, ICatalogData
    {
        private const string CatalogKey = "catalog";
        private const string UpsaleCatalogKey = "upsale_catalog";

        public CatalogData()
        {
        }

        public ICatalog Catalog { get; private set; }
        public ICatalog UpsaleCatalog { get; private set; }

        public override void Read(IJSonObject input)
        {
            // The base reads first, and only afterwards is input checked for null. Either catalog
            // stays null when its key is missing.
            base.Read(input);

            if (input != null)
            {
                if (input.Contains(CatalogKey))
                {
                    var catalog = new Catalog();
                    catalog.Read(input[CatalogKey]);
                    Catalog = catalog;
                }

                if (input.Contains(UpsaleCatalogKey))
                {
                    var catalog = new Catalog();
                    catalog.Read(input[UpsaleCatalogKey]);
                    UpsaleCatalog = catalog;
                }
            }
        }
    }
}
