/*
 * Reads CRM offers through Contracts.Read and checks how each polymorphic part is chosen: the
 * delivery method by its type string, its target by the target's type string, and the target's end
 * location by its own type string, with a multiple target holding further targets. Unknown strings
 * fall back to an unknown class or enum value, while RawType keeps the text as given. Three reply
 * contracts are also read from one JSON that wraps the same offer next to a user.
 */
using System;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using Xunit;

namespace SelneTia.CyleBex.DataContracts.Tests
{
    /// <summary>Job 9: CRM offers with their delivery methods, targets and end locations.</summary>
    public class CrmTests
    {
        /// <summary>
        /// One full offer: an image popup whose target is a multiple target holding a game target
        /// with a game end location, and a coins target. Other tests reuse it verbatim.
        /// </summary>
        private const string Offer = """
        {"offer_id":"o1","priority":2,"expiry_in":3600,"delivery_delay":5,"delivery_method":{"type":"image_popup",
         "url":"http://127.0.0.1:8000/p.png","target":{"type":"multiple","target_to_award":"all","targets":[
          {"type":"game","game_ids":[3,5],"end_location":{"type":"game","game_id":3}},{"type":"coins","coins_amount":1000}]}}}
        """;

        [Fact]
        public void CrmOfferReadsDeliveryMethodAndNestedTargets()
        {
            var crm = Contracts.Read<ICrm>(Offer);

            Assert.Equal("o1", crm.OfferId);
            Assert.Equal(2, crm.Priority);
            // expiry_in and delivery_delay land in Expiration and Delay as plain numbers.
            Assert.Equal(3600, crm.Expiration);
            Assert.Equal(5, crm.Delay);
            // The JSON has no default key, so IsDefault is true when the key is absent; the tile
            // test shows false when it is given.
            Assert.True(crm.IsDefault);

            var popup = Assert.IsAssignableFrom<ICrmImagePopupDeliveryMethod>(crm.DeliveryMethod);
            Assert.Equal(CrmDeliveryType.ImagePopup, popup.Type);
            // A single url key becomes a one-item Urls list.
            Assert.Equal(new[] { "http://127.0.0.1:8000/p.png" }, popup.Urls);

            var multiple = Assert.IsAssignableFrom<ICrmMultipleTarget>(popup.Target);
            Assert.Equal(AwardInstruction.All, multiple.TargetToAward);
            var targets = multiple.Targets.ToList();
            var game = Assert.IsAssignableFrom<ICrmGameTarget>(targets[0]);
            Assert.Equal(new[] { 3, 5 }, game.GameIds);
            // GameId reads 3, which matches both the first of the game ids and the end location's
            // game id in the JSON.
            Assert.Equal(3, game.GameId);
            Assert.Equal(3, Assert.IsAssignableFrom<ICrmGameEndLocation>(game.EndLocation).GameId);
            Assert.Equal(1000, Assert.IsAssignableFrom<ICrmCoinsTarget>(targets[1]).CoinsAmount);
        }

        [Fact]
        public void CrmRepliesCarryUserAndOffer()
        {
            // The offer sits under a crm key next to a user object, the shape that each of the
            // three reply contracts below reads.
            var json = "{\"user\":{\"balance\":3},\"crm\":" + Offer + "}";

            var triggered = Contracts.Read<IPromotionTriggeredData>(json);
            Assert.Equal(3, triggered.User.Balance);
            Assert.Equal("o1", triggered.Crm.OfferId);

            var sent = Contracts.Read<IMobilePayloadSentData>(json);
            Assert.Equal(2, sent.Crm.Priority);

            Assert.Equal(3, Contracts.Read<ICrmActionLoggedData>(json).User.Balance);
        }

        [Fact]
        public void ImageTileListsItsSecondaryUrlAfterTheMainOne()
        {
            var crm = Contracts.Read<ICrm>("""
                {"default":false,"delivery_method":{"type":"image_tile","url":"a.png","secondary_url":"b.png","tile_id_target":"t1"}}
                """);

            Assert.False(crm.IsDefault);
            var tile = Assert.IsAssignableFrom<ICrmImageTileDeliveryMethod>(crm.DeliveryMethod);
            Assert.Equal("t1", tile.TileId);
            // secondary_url is appended after url, giving two Urls in that order.
            Assert.Equal(new[] { "a.png", "b.png" }, tile.Urls);
            // No target key leaves Target null.
            Assert.Null(tile.Target);
        }

        /// <summary>
        /// image_popup and image_promotion_code share one class, and an unknown type such as
        /// sky_writing gets the unknown class; in every row RawType keeps the string from the JSON.
        /// </summary>
        [Theory]
        [InlineData("image_popup", typeof(ICrmImagePopupDeliveryMethod))]
        [InlineData("image_promotion_code", typeof(ICrmImagePopupDeliveryMethod))]
        [InlineData("in_lobby_image_special_offer_banner", typeof(ICrmInLobbyImageSpecialOfferBannerDeliveryMethod))]
        [InlineData("remove_banner", typeof(ICrmRemoveBannerDeliveryMethod))]
        [InlineData("display_interstitial_ad", typeof(ICrmDisplayInterstitialAdDeliveryMethod))]
        [InlineData("image_tile", typeof(ICrmImageTileDeliveryMethod))]
        [InlineData("remove_tile_image", typeof(ICrmRemoveImageTileDeliveryMethod))]
        [InlineData("sky_writing", typeof(ICrmUnknownDeliveryMethod))]
        public void DeliveryMethodTypeChoosesItsClass(string type, Type expected)
        {
            var crm = Contracts.Read<ICrm>("{\"delivery_method\":{\"type\":\"" + type + "\"}}");

            Assert.IsAssignableFrom(expected, crm.DeliveryMethod);
            Assert.Equal(type, crm.DeliveryMethod.RawType);
        }

        [Theory]
        [InlineData(null, typeof(ICrmBlankTarget))]
        [InlineData("blank", typeof(ICrmBlankTarget))]
        [InlineData("product_catalog", typeof(ICrmCatalogTarget))]
        [InlineData("coins", typeof(ICrmCoinsTarget))]
        [InlineData("game", typeof(ICrmGameTarget))]
        [InlineData("product", typeof(ICrmProductTarget))]
        [InlineData("url", typeof(ICrmUrlTarget))]
        [InlineData("allocated_item", typeof(ICrmAllocatedItemTarget))]
        [InlineData("rate_us", typeof(ICrmRateUsTarget))]
        [InlineData("push_notifications", typeof(ICrmPushNotificationsTarget))]
        [InlineData("facebook_connect", typeof(ICrmFacebookConnectTarget))]
        [InlineData("provided_email", typeof(ICrmProvidedEmailTarget))]
        [InlineData("game_category", typeof(ICrmGameCategoryTarget))]
        [InlineData("user_provided_detail", typeof(ICrmUserProvidedDetailTarget))]
        [InlineData("coin_shop", typeof(ICrmShopTarget))]
        [InlineData("loyalty_points", typeof(ICrmLoyaltyPointsTarget))]
        [InlineData("lightning_points", typeof(ICrmLightningPointsTarget))]
        [InlineData("badge", typeof(ICrmBadgeTarget))]
        [InlineData("multiple", typeof(ICrmMultipleTarget))]
        public void TargetTypeChoosesItsClass(string type, Type expected)
        {
            // The null row leaves out the type key entirely, which must still give a blank target;
            // token is set in every row so the base Token is checked for each class.
            var target = type == null ? "{\"token\":\"k\"}" : "{\"token\":\"k\",\"type\":\"" + type + "\"}";
            var crm = Contracts.Read<ICrm>("{\"delivery_method\":{\"type\":\"image_popup\",\"target\":" + target + "}}");

            Assert.IsAssignableFrom(expected, crm.DeliveryMethod.Target);
            Assert.Equal("k", crm.DeliveryMethod.Target.Token);
        }

        [Fact]
        public void UnknownTargetTypeKeepsItsRawType()
        {
            // An unknown target type still gives a target: Type is Unknown, RawType keeps the
            // text, and target_id is still read.
            var crm = Contracts.Read<ICrm>("""{"delivery_method":{"type":"image_popup","target":{"type":"moon","target_id":4}}}""");

            Assert.Equal(CrmTargetType.Unknown, crm.DeliveryMethod.Target.Type);
            Assert.Equal("moon", crm.DeliveryMethod.Target.RawType);
            Assert.Equal(4, crm.DeliveryMethod.Target.TargetId);
        }

        /// <summary>
        /// game_category has an enum value but no interface of its own, so only the base
        /// ICrmEndLocation is expected; the unknown moon type maps to Unknown.
        /// </summary>
        [Theory]
        [InlineData("lobby", typeof(ICrmLobbyEndLocation), CrmEndLocationType.LobbyEndLocation)]
        [InlineData("game", typeof(ICrmGameEndLocation), CrmEndLocationType.GameEndLocation)]
        [InlineData("game_category", typeof(ICrmEndLocation), CrmEndLocationType.GameCategoryEndLocation)]
        [InlineData("moon", typeof(ICrmEndLocation), CrmEndLocationType.Unknown)]
        public void EndLocationTypeChoosesItsClass(string type, Type expected, CrmEndLocationType expectedType)
        {
            var crm = Contracts.Read<ICrm>(
                "{\"delivery_method\":{\"type\":\"image_popup\",\"target\":{\"type\":\"game\",\"end_location\":{\"type\":\"" + type + "\"}}}}");

            var endLocation = crm.DeliveryMethod.Target.EndLocation;
            Assert.IsAssignableFrom(expected, endLocation);
            Assert.Equal(expectedType, endLocation.Type);
            Assert.Equal(type, endLocation.RawType);
        }
    }
}
