/*
 * Store contracts: a catalog of products keyed by string, products with localized price data and
 * an optional upsale, a reader for lookups and change events, and a writer that loads catalog data
 * and applies per-product localization.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.ProductStore
{
	/// <summary>
	/// Both members have explicit values of 0 and 1, so their stored or transmitted numbers stay
	/// the same if the members are reordered.
	/// </summary>
	public enum CatalogVersion
	{
		Default = 0,
		PricePoints = 1,
	}

	/// <summary>
	/// A catalog is itself enumerable over products and also exposes them through three
	/// string-keyed dictionaries.
	/// </summary>
	public interface IStoreCatalog : IEnumerable<IStoreProduct>
	{
		string CatalogId { get; }
		IStoreProduct BaseProduct { get; }
		IDictionary<string, IStoreProduct> Products { get; }
		IDictionary<string, IStoreProduct> UpsaleProducts { get; }
		IDictionary<string, IStoreProduct> AdvertisementProducts { get; }
	}

	public interface IStoreProduct : IProduct
	{
		bool IsProductAvailable { get; }
		string CatalogId { get; }

		IStoreProduct UpsaleProduct { get; }

		string LocalizedPriceString { get; }
		IPrice PriceLocalized { get; }

		/// <summary>
		/// Takes the same price text, currency code and decimal amount as
		/// IStoreWriter.UpdateLocalizationForProduct, minus the product id.
		/// </summary>
		void Update(string localizedPriceString, string localizedCurrencyCode, decimal localizedPrice);
		string OfferId { get; set; }
		bool IsPricePoint { get; }
	}

	public interface IStoreReader
	{
		IStoreCatalog Catalog { get; }
        IStoreProduct GetProductWithStoreId(string productId);
        ICollection<IStoreProduct> GetStoreProducts(string storeProductid);
        IStoreProduct GetProduct(string productId);
		ICollection<string> ProductsIds { get; }

		event EventHandler ShopUpdated;
		event EventHandler CurrencyCodeUpdated;
		string CurrencyCode { get; }
	}

	public interface IStoreWriter : IStoreReader
	{
		void UpdateStore(ICatalogData catalog);
		void UpdateLocalizationForProduct(string productId, string priceString, string currency, decimal price);
	}
}
