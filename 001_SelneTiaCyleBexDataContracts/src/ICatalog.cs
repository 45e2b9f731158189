using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Represents a catalog of products
    /// </summary>
    public interface ICatalog
    {
        /// <summary>
        /// The primary key
        /// </summary>
        string Id { get; }

        /// <summary>
        /// The catalog id
        /// </summary>
        string CatalogId { get; }

        /// <summary>
        /// Gets the name of the catalog
        /// </summary>
        string Name { get; }

        /// <summary>
        /// maps to the API enumeration property of package.name
        /// </summary>
        string Type { get; }

        /// <summary>
        /// the type of skin if using the inlob upsell product type.
        /// </summary>
        string SkinType { get; }

        /// <summary>
        /// A description of the catalog
        /// </summary>
        string Description { get; }

        /// <summary>
        /// gets the base product of the catalogue
        /// </summary>
        IProduct BaseProduct { get; }

        /// <summary>
        /// The list of products in the caltalo
        /// </summary>
        IEnumerable<IProduct> Products { get;  }

        /// <summary>
        /// gets the list of advertisement products of the catalog
        /// </summary>
        IEnumerable<IProduct> AdvertisementProducts { get; }
    }
}
