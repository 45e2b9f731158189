/*
 * Reads store, payment, profile, version, leaderboard, account and acknowledgement replies through
 * Contracts.Read, each from its own inline JSON. The assertions record how nulls, numbers sent as
 * strings, absent keys and alternative layouts land in the typed properties. Across these tests,
 * null numbers become 0 or false, numeric strings are parsed, null list entries are dropped, and
 * some values may sit under a nested object or at the top level.
 */
using System;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.GDPR;
using Xunit;

namespace SelneTia.CyleBex.DataContracts.Tests
{
    /// <summary>Jobs 11 and 12: store and payments; profile, account and acknowledgements.</summary>
    public class StoreAndProfileTests
    {
        [Fact]
        public void CatalogReadsCatalogsProductsAndPrices()
        {
            // The product mixes null numbers, a price amount sent as a string, and a fractional
            // bonus percent to test the lenient conversions.
            var data = Contracts.Read<ICatalogData>("""
                {"catalog":{"id":"c1","name":"Coins","base_product":{"id":"b"},"products":[{"id":"p1","product_id":"coins_1",
                  "game_amount":1000,"old_game_amount":null,"price":{"amount":4.99,"currency":"USD"},"additional_prices":[{"amount":"5.5"}],
                  "best_value":true,"ftd":null,"bonus_percent":12.5}]},"upsale_catalog":{"id":"u1"}}
                """);

            Assert.Equal("c1", data.Catalog.Id);
            Assert.Equal("b", data.Catalog.BaseProduct.Id);
            // No advertisement key means a null list, not an empty one.
            Assert.Null(data.Catalog.AdvertisementProducts);
            var product = Assert.Single(data.Catalog.Products);
            Assert.Equal(1000, product.GameAmount);
            // A null old_game_amount reads as 0.
            Assert.Equal(0, product.OldGameAmount);
            Assert.Equal(4.99f, product.Price.Amount);
            Assert.Equal("USD", product.Price.Currency);
            // The string "5.5" is parsed into the float amount.
            Assert.Equal(5.5f, Assert.Single(product.AdditionalPrices).Amount);
            Assert.True(product.IsBestValue);
            // A null ftd reads as false.
            Assert.False(product.IsFirstTimeDeposit);
            Assert.Equal(12.5f, product.BonusPercent);
            Assert.Equal("u1", data.UpsaleCatalog.Id);
        }

        [Fact]
        public void PaymentCreatedAndConsumedReadTransactions()
        {
            var created = Contracts.Read<IPaymentCreatedData>("""
                {"user":{"balance":4},"payment":{"transaction_id":"t1","amount":4.99,"currency":"EUR","sandbox":true},
                 "upsale_wheel_multipliers":[{"id":1,"multiplier":3,"color":"red"}]}
                """);
            Assert.Equal(4, created.User.Balance);
            Assert.Equal("t1", created.Payment.TransactionId);
            Assert.True(created.Payment.Sandbox);
            var multiplier = Assert.Single(created.UpsaleWheelMultipliers);
            Assert.Equal(3, multiplier.Multiplier);
            // No segment key is sent, so SegmentType is an empty string rather than null. The
            // color field does not feed it.
            Assert.Equal(string.Empty, multiplier.SegmentType);

            // The single "payment" joins the "payments" list after it.
            var consumed = Contracts.Read<IPaymentsConsumedData>("""
                {"payments":[{"transaction_id":"a"},{"transaction_id":"b"}],"payment":{"transaction_id":"c"},
                 "displayad":{"displayad_ad_enabled":true}}
                """);
            Assert.Equal(new[] { "a", "b", "c" }, consumed.Payments.Select(p => p.TransactionId));
            Assert.True(consumed.DisplayAd.AdEnabled);
            // The consumed reply has no user key, so User stays null.
            Assert.Null(consumed.User);
        }

        [Fact]
        public void PlayerProfileReadsBadgesAndStats()
        {
            var profile = Contracts.Read<IPlayerProfile>("""
                {"profile_name":"Ann","badges":{"profile_badge_id":null,"account_badges":[{"id":1,"name":"b1"},null],
                  "season_badges":[{"name":"s1","badges":[1,null,2]}]},"stats":{"current_season":{"spins":10,"jackpot_wins":"2"}}}
                """);

            Assert.Equal("Ann", profile.ProfileName);
            Assert.Null(profile.Badges.ProfileBadgeId);
            // The null entry in account_badges is dropped, leaving the single named badge.
            Assert.Equal("b1", Assert.Single(profile.Badges.AccountBadges).Name);
            // The season badge groups become a dictionary keyed by group name. The null id inside
            // the group is skipped, leaving 1 and 2.
            Assert.Equal(new[] { 1, 2 }, profile.Badges.SeasonBadges["s1"]);
            // The current_season object lands in CurrentLightningSeason.
            Assert.Equal(10, profile.Stats.CurrentLightningSeason.Spins);
            // jackpot_wins arrives as the string "2" and is parsed into a number.
            Assert.Equal(2, profile.Stats.CurrentLightningSeason.JackpotWins);
            // No all-time key, so AllTime is null.
            Assert.Null(profile.Stats.AllTime);
        }

        [Theory]
        [InlineData("required", true)]
        [InlineData("optional", false)]
        public void VersionControlReadsRequiredOrOptionalUpgrade(string key, bool required)
        {
            // The wrapper key comes from the theory argument, so the payload is {"required":{…}}
            // or {"optional":{…}}. Only that key decides IsRequired, while the inner fields are
            // read the same way in both cases.
            var version = Contracts.Read<IVersionControl>("{\"" + key + "\":{\"version\":\"2.1\",\"upgrade_url\":\"u\",\"message\":\"m\"}}");

            Assert.Equal(required, version.IsRequired);
            Assert.Equal("2.1", version.Version);
            Assert.Equal("u", version.UpgradeUrl);
        }

        [Fact]
        public void LeaderboardIsABareArray()
        {
            // The leaderboard reply is a top-level array, not an object. The second level is a
            // string above int.MaxValue, so Level must be unsigned to hold 4000000000.
            var leaderboard = Contracts.Read<ILeaderboard>("""[{"id":"a","level":7},{"id":"b","level":"4000000000"}]""");

            // A bare array has nowhere to carry an error, so Error is null.
            Assert.Null(leaderboard.Error);
            Assert.Equal(new[] { 7u, 4000000000u }, leaderboard.LeaderboardItems.Select(i => i.Level));
        }

        [Fact]
        public void AccountRepliesReadTheirFields()
        {
            // consent_required maps to ShouldAsk and consent_form_url to Url.
            var consent = Contracts.Read<IGDPRConsentData>("""{"popup_text":"p","consent_required":true,"consent_form_url":"u"}""");
            Assert.True(consent.ShouldAsk);
            Assert.Equal("u", consent.Url);

            var log = Contracts.Read<IGdkRecoveryLogResponse>("""{"id":1,"game_name":"g","created_at":"2026-01-02T03:04:05","version_id":"3"}""");
            Assert.Equal("g", log.GameName);
            // created_at has no offset; DateTime equality compares ticks only, so this checks the
            // parsed wall-clock value.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), log.CreatedAt);
            // version_id arrives as the string "3" and is parsed into an int.
            Assert.Equal(3, log.VersionId);

            Assert.True(Contracts.Read<IPlatformAccountDeactivatedData>("""{"deactivated":true}""").Deactivated);
            Assert.Equal(6, Contracts.Read<IFacebookLogout>("""{"user":{"balance":6}}""").User.Balance);
            // A logout reply with only an error leaves User null.
            var refused = Contracts.Read<IFacebookLogout>("""{"error":{"code":5,"message":"m"}}""");
            Assert.Equal(5, refused.Error.Code);
            Assert.Null(refused.User);
            // The connected reply reads a top-level "code" into Error even without an "error"
            // object around it.
            Assert.Equal(5, Contracts.Read<IFacebookConnectedData>("""{"code":5}""").Error.Code);
            Assert.Equal(8, Contracts.Read<IFacebookConnectedData>("""{"user":{"balance":8}}""").User.Balance);
        }

        [Fact]
        public void EmptyAcknowledgementsCarryOnlyTheServerError()
        {
            // None of these acknowledgements carries an error, so each reports a null Error.
            const string Ok = "{\"ok\":true}";
            Assert.Null(Contracts.Read<IGeotrackingData>(Ok).Error);
            Assert.Null(Contracts.Read<ITutorialSeenData>(Ok).Error);
            Assert.Null(Contracts.Read<ILogEventsData>(Ok).Error);
            Assert.Null(Contracts.Read<IDeviceInfoSavedData>(Ok).Error);
            Assert.Null(Contracts.Read<IFavouriteGameAddedData>(Ok).Error);
            Assert.Null(Contracts.Read<IFavouriteGameRemovedData>(Ok).Error);
            Assert.Null(Contracts.Read<IPermissionsUpdatedData>(Ok).Error);
            Assert.Null(Contracts.Read<IErrorLoggedData>(Ok).Error);

            // The error may sit under "error" or at the top level.
            Assert.Equal(5, Contracts.Read<IToggleSoundData>("""{"error":{"code":5,"message":"m"}}""").Error.Code);
            // A top-level "message" alone is enough to produce an Error.
            Assert.Equal("late", Contracts.Read<IToggleSoundData>("""{"message":"late"}""").Error.Message);
        }
    }
}
