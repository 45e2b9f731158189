/*
 * Checks LoyaltyManager and StoreManager against parsed sample data. LoyaltyManager combines level
 * metadata with the player's position and points to produce the current level, the percent
 * complete and a level-up flag. StoreManager indexes catalog products, pairs upsale products with
 * them and marks a product available once it receives a localized price.
 */
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Loyalty;
using SelneTia.CyleBex.Domain.ProductStore;
using Xunit;
using static SelneTia.CyleBex.Domain.Tests.Samples;

namespace SelneTia.CyleBex.Domain.Tests
{
    [Collection(Samples.Sequential)]
    public class LoyaltyManagerTests
    {
        /// <summary>
        /// The levels are given out of order, as Bronze, Gold, Silver, and the bonus cells as
        /// Silver, Bronze. The player is at position 1 with 150 points.
        /// </summary>
        private static readonly IInitData Data =
            Init("'loyalty_levels':[{'id':1,'name':'Bronze','points_to_unlock':0},{'id':3,'name':'Gold','points_to_unlock':300}," +
                 "{'id':2,'name':'Silver','points_to_unlock':100}]",
                 "'loyalty_bonus_table':[{'bonus_name':'Cashback','cells':[{'loyalty_level_id':2,'value':'5','type':'percent'}," +
                 "{'loyalty_level_id':1,'value':'1','type':'percent'}]}]",
                 "'user':{'balance':1,'loyalty_level_position':1,'loyalty_points':150}");

        /// <summary>
        /// A player update with only the level position and points varied.
        /// </summary>
        private static IPlayer Player(int position, int points)
        {
            return Parse<IGameUpdate>("{'user':{'balance':1,'loyalty_level_position':" + position + ",'loyalty_points':" + points + "}}").User;
        }

        [Fact]
        public void Level_progress_and_level_up_follow_the_player()
        {
            var data = Data;
            var manager = new LoyaltyManager();
            ILoyaltyProgress notified = null;
            manager.LoyaltyLevelUpdated += p => notified = p;

            manager.UpdateLoyaltyMetaData(data.Settings.Loyalty, data.LoyaltyLevels, data.LoyaltyBonusTable);
            manager.UpdateLoyaltyLevel(data.User);

            Assert.True(manager.IsEnabled);
            // The levels come back ordered Bronze, Silver, Gold.
            Assert.Equal(new[] { "Bronze", "Silver", "Gold" }, manager.Levels.Select(l => l.Name));
            // The cells line up with the ordered levels. Gold has no cell, so its entry is null.
            Assert.Equal(new[] { "1", "5", null }, manager.BonusTable.Single().Cells.Select(c => c == null ? null : c.Value));
            Assert.Same(manager.UserLevel, notified);
            Assert.Equal("Silver", notified.LoyaltyLevel.Name);
            // Position 1 is Silver at 100 points, and the next level, Gold, unlocks at 300. So
            // (150 - 100) / (300 - 100) = 0.25.
            Assert.Equal(0.25f, notified.PercentComplete);
            Assert.False(notified.HasLevelledUp);

            // 320 points reach Gold's 300, and position 2 is Gold.
            manager.UpdateLoyaltyLevel(Player(2, 320));

            Assert.True(notified.HasLevelledUp);
            Assert.Equal("Gold", notified.LoyaltyLevel.Name);
            Assert.Equal(1f, notified.PercentComplete);
            // A further update at the same level clears the level-up flag.
            manager.UpdateLoyaltyLevel(Player(2, 330));
            Assert.False(notified.HasLevelledUp);
        }

        [Fact]
        public void Progress_before_the_levels_is_filled_in_when_they_arrive_and_a_position_past_the_end_takes_the_last()
        {
            var data = Data;
            var manager = new LoyaltyManager();
            var metaUpdates = 0;
            manager.LoyaltyMetaDataUpdated += () => metaUpdates++;

            manager.UpdateLoyaltyLevel(Player(0, 50));
            // No levels are known yet, so the progress has no level.
            Assert.Null(manager.UserLevel.LoyaltyLevel);
            // Settings are null here, which leaves loyalty disabled. The stored progress is still
            // resolved: Bronze at 0 with Silver at 100 gives 50 / 100 = 0.5.
            manager.UpdateLoyaltyMetaData(null, data.LoyaltyLevels, data.LoyaltyBonusTable);

            Assert.Equal(1, metaUpdates);
            Assert.False(manager.IsEnabled);
            Assert.Equal("Bronze", manager.UserLevel.LoyaltyLevel.Name);
            Assert.Equal(0.5f, manager.UserLevel.PercentComplete);
            // Position 7 is past the three levels, so the last level, Gold, is used.
            manager.UpdateLoyaltyLevel(Player(7, 900));
            Assert.Equal("Gold", manager.UserLevel.LoyaltyLevel.Name);
        }
    }

    [Collection(Samples.Sequential)]
    public class StoreManagerTests
    {
        /// <summary>
        /// p1 and p2 share the store_product_id "sku", p3 has none, and the upsale catalog holds a
        /// single product.
        /// </summary>
        private const string Catalog =
            "{'catalog':{'catalog_id':'c1','base_product':{'product_id':'base'},'products':[{'product_id':'p1','store_product_id':'sku'," +
            "'price':{'amount':4.99,'currency':'USD'}},{'product_id':'p2','store_product_id':'sku'},{'product_id':'p3'}]," +
            "'ad_products':[{'product_id':'ad1'}]},'upsale_catalog':{'catalog_id':'u1','products':[{'product_id':'u1p'}]}}";

        [Fact]
        public void Catalog_pairs_upsales_lists_ids_and_takes_localized_prices()
        {
            var manager = new StoreManager();
            var shopUpdates = 0;
            var currencyUpdates = 0;
            manager.ShopUpdated += (s, e) => shopUpdates++;
            manager.CurrencyCodeUpdated += (s, e) => currencyUpdates++;

            manager.UpdateStore(Parse<ICatalogData>(Catalog));

            Assert.Equal(1, shopUpdates);
            Assert.Equal("c1", manager.Catalog.CatalogId);
            Assert.Equal("base", manager.Catalog.BaseProduct.ProductId);
            // Only p1 is paired with the upsale product. The upsale product reports its own
            // catalog id, "u1".
            Assert.Equal("u1p", manager.GetProduct("p1").UpsaleProduct.ProductId);
            Assert.Equal("u1", manager.GetProduct("u1p").CatalogId);
            Assert.Null(manager.GetProduct("p2").UpsaleProduct);
            Assert.Equal("ad1", manager.GetProduct("ad1").ProductId);
            // The ids include ad and upsale products but not the base product.
            Assert.Equal(new[] { "ad1", "p1", "p2", "p3", "u1p" }, manager.ProductsIds.OrderBy(i => i));
            // A product is unavailable until it receives a localized price.
            Assert.False(manager.GetProduct("p1").IsProductAvailable);

            manager.UpdateLocalizationForProduct("p1", "4,59 EUR", "EUR", 4.59m);

            var p1 = manager.GetProductWithStoreId("p1");
            Assert.True(p1.IsProductAvailable);
            Assert.Equal("4,59 EUR", p1.LocalizedPriceString);
            Assert.Equal(4.59f, p1.PriceLocalized.Amount);
            // The catalog price is kept alongside the localized one.
            Assert.Equal(4.99f, p1.Price.Amount);
            Assert.Equal("EUR", manager.CurrencyCode);
            manager.UpdateLocalizationForProduct("p1", "4,59 EUR", "EUR", 4.59m);
            // Repeating the same currency, or passing an empty one, raises no further
            // CurrencyCodeUpdated and leaves EUR in place.
            manager.UpdateLocalizationForProduct("p1", "", "", 0m);
            Assert.Equal(1, currencyUpdates);
            Assert.Equal("EUR", manager.CurrencyCode);
        }

        [Fact]
        public void Price_point_catalogs_match_on_the_store_product_id()
        {
            var manager = new StoreManager(CatalogVersion.PricePoints);
            manager.UpdateStore(Parse<ICatalogData>(Catalog));

            Assert.Equal(2, manager.GetStoreProducts("sku").Count);
            // With price points, four ids are listed instead of five.
            Assert.Equal(4, manager.ProductsIds.Count);

            // Localizing by the store product id makes every product carrying it available. p3 has
            // no store id, so it stays unavailable.
            manager.UpdateLocalizationForProduct("sku", "1 GBP", "GBP", 1m);

            Assert.True(manager.GetProduct("p2").IsProductAvailable);
            Assert.False(manager.GetProduct("p3").IsProductAvailable);
        }

        [Fact]
        public void Data_without_a_catalog_keeps_the_previous_one()
        {
            var manager = new StoreManager();
            manager.UpdateStore(Parse<ICatalogData>(Catalog));
            var shopUpdates = 0;
            manager.ShopUpdated += (s, e) => shopUpdates++;

            // Data with only an upsale catalog, and a null argument, both leave the catalog c1 in
            // place and raise no ShopUpdated.
            manager.UpdateStore(Parse<ICatalogData>("{'upsale_catalog':{'catalog_id':'u2'}}"));
            manager.UpdateStore(null);

            Assert.Equal(0, shopUpdates);
            Assert.Equal("c1", manager.Catalog.CatalogId);
        }
    }
}
