/*
 * Drives CrmManager with CRM offers deserialized from JSON and checks how the manager queues,
 * schedules, routes, removes, consumes and validates them. Each test first calls Configure, which
 * gives the manager this fixture's fakes for deferred calls, asset downloads, ad loading and
 * action logging. The fakes record every scheduled call, downloaded URL and logged action, and the
 * assertions read those records. Scheduled callbacks never run on their own: a test runs one by
 * calling Fire with that callback's delay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Crm;
using SelneTia.CyleBex.Domain.Crm.Exceptions;
using Xunit;

namespace SelneTia.CyleBex.Domain.Tests.Crm
{
    /// <summary>
    /// CRM offers parsed with Factory&lt;ICrm&gt; and fed to CrmManager, with the caller's services
    /// (deferred call, assets downloader, ads loader, action logger) played by the small classes below.
    /// </summary>
    public class CrmManagerTests
    {
        /// <summary>
        /// Five seconds. Configure passes it to the manager as whole seconds, and the tests compare
        /// it with the delay the manager schedules before moving to the next queued item.
        /// </summary>
        private static readonly TimeSpan Interval = TimeSpan.FromSeconds(5);

        /// <summary>
        /// xUnit creates a new instance of the class for each test, so these recorders start empty
        /// in every test.
        /// </summary>
        private readonly DeferredCalls _calls = new DeferredCalls();
        private readonly ActionLogger _logger = new ActionLogger();
        private readonly AssetsDownloader _downloader = new AssetsDownloader();
        /// <summary>
        /// Items handed to subscribed listeners, in the order they were delivered. _removed
        /// collects the items passed to removal listeners.
        /// </summary>
        private readonly List<ICrmItem> _shown = new List<ICrmItem>();
        private readonly List<ICrmItem> _removed = new List<ICrmItem>();

        [Fact]
        public void PopupsComeOutInPriorityOrderOneIntervalApartAndLogWithTheirToken()
        {
            // Both offers are added before any listener exists, so they can only wait in the
            // queue, and IsQueuedCrmPending reports that.
            var manager = Configure();
            manager.Add(Offer(Popup("low", 2, Coins("tk2"))));
            manager.Add(Offer(Popup("high", 1, Coins("tk1"))));
            Assert.True(manager.IsQueuedCrmPending);

            // Subscribing releases exactly one item. It is "high" with priority 1, even though it
            // was added after "low" with priority 2.
            manager.Subscribe<ICrmImagePopupDeliveryMethod, ICrmCoinsTarget>(_shown.Add);
            var high = Assert.Single(_shown);
            Assert.Equal("high", high.OfferId);
            // The image is downloaded before delivery. The fake downloader returns each URL's own
            // bytes, so asset 0 decodes back to that URL.
            Assert.Equal(new[] { "http://127.0.0.1/high.png" }, _downloader.Urls);
            Assert.True(high.Assets.TryGetBytes(0, out var bytes));
            Assert.Equal("http://127.0.0.1/high.png", Encoding.UTF8.GetString(bytes));

            // Error returns null when the promise has reported no failure.
            Assert.Null(Error(high.Shown()));
            Assert.Null(Error(high.Clicked()));
            // A clicked queued item stays on screen: the queue does not move on until it closes.
            Assert.Empty(_calls.Pending);
            Assert.Null(Error(high.Closed()));
            // Closing an item a second time fails.
            Assert.NotNull(Error(high.Closed()));

            Assert.Single(_shown);
            // After the close, the next item waits one Interval. Firing that call delivers "low".
            _calls.Fire(Interval);
            Assert.Equal(new[] { "high", "low" }, _shown.Select(i => i.OfferId));
            // crm_received is logged for each offer as it is added, in the order of the Add calls
            // and without a token. The user actions carry the target's token "tk1".
            Assert.Equal(new[] { "crm_received|low|", "crm_received|high|", "shown|high|tk1", "clicked|high|tk1", "closed|high|tk1" },
                         _logger.Lines);
        }

        [Fact]
        public void DelayedPopupWaitsForItsDeliveryTime()
        {
            var manager = Configure();
            manager.Subscribe<ICrmImagePopupDeliveryMethod, ICrmCoinsTarget>(_shown.Add);
            // delivery_delay is 30, so the offer is scheduled instead of being shown.
            manager.Add(Offer("{\"offer_id\":\"later\",\"delivery_delay\":30,\"delivery_method\":{\"type\":\"image_popup\",\"target\":"
                              + Coins("t") + "}}"));

            Assert.Empty(_shown);
            var call = Assert.Single(_calls.Pending);
            // The lower bound allows the scheduled delay to be slightly under 30 seconds.
            Assert.InRange(call.Delay.TotalSeconds, 29, 30);
        }

        [Fact]
        public void BannerAndTileAreShownThenRemovedByTheServer()
        {
            var manager = Configure();
            // Banners and tiles reach their listeners as soon as they are added, with no interval
            // between them.
            manager.Subscribe<ICrmInLobbyImageSpecialOfferBannerDeliveryMethod, ICrmBlankTarget>(_shown.Add);
            manager.Subscribe<ICrmImageTileDeliveryMethod, ICrmBlankTarget>(_shown.Add);
            manager.SubscribeToRemoving<ICrmInLobbyImageSpecialOfferBannerDeliveryMethod, ICrmBlankTarget>(_removed.Add);
            manager.SubscribeToRemoving<ICrmImageTileDeliveryMethod, ICrmBlankTarget>(_removed.Add);

            manager.Add(Offer("{\"offer_id\":\"b1\",\"delivery_method\":{\"type\":\"in_lobby_image_special_offer_banner\","
                              + "\"url\":\"http://127.0.0.1/b.png\",\"width\":300,\"height\":100,\"target\":{\"type\":\"blank\",\"token\":\"tb\"}}}"));
            manager.Add(Offer("{\"offer_id\":\"tile-7\",\"delivery_method\":{\"type\":\"image_tile\",\"url\":\"http://127.0.0.1/t.png\","
                              + "\"secondary_url\":\"http://127.0.0.1/t2.png\",\"tile_id_target\":\"7\",\"target\":{\"type\":\"blank\"}}}"));
            Assert.Equal(new[] { "b1", "tile-7" }, _shown.Select(i => i.OfferId));
            // A tile downloads its url and then its secondary_url, so secondary_url becomes asset
            // index 1.
            Assert.Equal(new[] { "http://127.0.0.1/b.png", "http://127.0.0.1/t.png", "http://127.0.0.1/t2.png" }, _downloader.Urls);
            Assert.True(_shown[1].Assets.TryGetBytes(1, out var secondary));
            Assert.Equal("http://127.0.0.1/t2.png", Encoding.UTF8.GetString(secondary));
            // The log is cleared so that the final assertion covers only the shows and the
            // removals.
            _logger.Lines.Clear();
            _shown[0].Shown();
            _shown[1].Shown();

            // remove_banner picks its item by banner_type and not by offer id.
            manager.Add(Offer("{\"offer_id\":\"rb\",\"delivery_method\":{\"type\":\"remove_banner\",\"banner_type\":\"in_lobby_image_special_offer_banner\"}}"));
            Assert.Equal(new[] { "b1" }, _removed.Select(i => i.OfferId));
            // remove_tile_image matches tile_action_id against the tile item's offer_id "tile-7".
            manager.Add(Offer("{\"offer_id\":\"rt\",\"delivery_method\":{\"type\":\"remove_tile_image\",\"tile_action_id\":\"tile-7\"}}"));
            Assert.Equal(new[] { "b1", "tile-7" }, _removed.Select(i => i.OfferId));

            // Each removal logs crm_received for the removal offer, then crm_removed and closed
            // for the removed item. The close carries the removed item's token, "tb" for the
            // banner and nothing for the tile.
            Assert.Equal(new[] { "banner_shown|b1|tb", "tile_shown|tile-7|", "crm_received|rb|", "crm_removed|b1|", "closed|b1|tb",
                                 "crm_received|rt|", "crm_removed|tile-7|", "closed|tile-7|" },
                         _logger.Lines);
        }

        [Fact]
        public void BannerHeldWhileDisabledOutlivesTheRemovalOfTheShownOne()
        {
            var manager = Configure();
            manager.Subscribe<ICrmInLobbyImageSpecialOfferBannerDeliveryMethod, ICrmBlankTarget>(_shown.Add);
            // "ID" is both the offer id and part of the URL, so each Replace changes both.
            const string Banner = "{\"offer_id\":\"ID\",\"delivery_method\":{\"type\":\"in_lobby_image_special_offer_banner\","
                                  + "\"url\":\"http://127.0.0.1/ID.png\",\"width\":300,\"height\":100,\"target\":{\"type\":\"blank\"}}}";
            manager.Add(Offer(Banner.Replace("ID", "b1")));
            _shown[0].Shown();
            // While the banners collection is disabled, b2 is held back and not delivered.
            manager.IsBannersCollectionEnabled = false;
            manager.Add(Offer(Banner.Replace("ID", "b2")));

            // The removal affects only the delivered banner b1. The held b2 survives and is
            // delivered once the collection is enabled again.
            manager.Add(Offer("{\"offer_id\":\"rb\",\"delivery_method\":{\"type\":\"remove_banner\",\"banner_type\":\"in_lobby_image_special_offer_banner\"}}"));
            manager.IsBannersCollectionEnabled = true;

            Assert.Equal(new[] { "b1", "b2" }, _shown.Select(i => i.OfferId));
        }

        [Fact]
        public void ProductTargetReachesTheProductListenerNotTheCatalogOne()
        {
            var manager = Configure();
            var catalog = new List<ICrmItem>();
            // Two listeners share the popup delivery method and differ only in target type. The
            // item must go to the listener whose target type matches its own.
            manager.Subscribe<ICrmImagePopupDeliveryMethod, ICrmCatalogTarget>(catalog.Add);
            manager.Subscribe<ICrmImagePopupDeliveryMethod, ICrmProductTarget>(_shown.Add);

            manager.Add(Offer(Popup("prod", 1, "{\"type\":\"product\",\"token\":\"tp\",\"catalogs\":[]}")));

            Assert.Empty(catalog);
            Assert.IsAssignableFrom<ICrmProductTarget>(Assert.Single(_shown).DeliveryMethod.Target);
        }

        [Fact]
        public void DisabledQueueHoldsOffersBackUntilEnabled()
        {
            var manager = Configure();
            manager.Subscribe<ICrmImagePopupDeliveryMethod, ICrmCoinsTarget>(_shown.Add);
            // With the queue disabled, a listener is present but nothing is delivered.
            manager.IsQueueEnabled = false;

            manager.Add(Offer(Popup("held", 1, Coins("t"))));
            Assert.Empty(_shown);
            Assert.True(manager.IsQueuedCrmPending);

            // Enabling the queue again delivers the held item at once and clears the pending flag.
            manager.IsQueueEnabled = true;
            Assert.Equal("held", Assert.Single(_shown).OfferId);
            Assert.False(manager.IsQueuedCrmPending);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void InterstitialIsShownOnlyOnceItsAdLoads(bool withAdsLoader)
        {
            // Without an ads loader, the interstitial cannot load.
            var manager = Configure(withAdsLoader ? new AdsLoader() : null);
            manager.Subscribe<ICrmDisplayInterstitialAdDeliveryMethod, ICrmBlankTarget>(_shown.Add);

            manager.Add(Offer("{\"offer_id\":\"ad1\",\"delivery_method\":{\"type\":\"display_interstitial_ad\",\"offer_id\":\"x\",\"target\":{\"type\":\"blank\"}}}"));

            // The item is delivered only when the ad loads. Otherwise crm_failed_to_load is logged
            // for it.
            Assert.Equal(withAdsLoader, _shown.Count == 1);
            Assert.Equal(!withAdsLoader, _logger.Lines.Contains("crm_failed_to_load|ad1|"));
            // A failed item leaves the queue, which then waits one interval for the next.
            Assert.Equal(!withAdsLoader, _calls.Pending.Any(c => c.Delay == Interval));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OfferConsumerClosesTheWaitingOffer(bool byDeliveryType)
        {
            var manager = Configure();
            // The consumer is subscribed before _shown and receives the same item.
            var consumer = new CrmOfferConsumerExtension();
            manager.Subscribe<ICrmImagePopupDeliveryMethod, ICrmCoinsTarget>(consumer.WaitForConsumption);
            manager.Subscribe<ICrmImagePopupDeliveryMethod, ICrmCoinsTarget>(_shown.Add);
            manager.Add(Offer(Popup("p1", 1, Coins("tk"))));
            _shown[0].Shown();

            if (byDeliveryType)
            {
                // Consuming by delivery type returns a promise that is checked here. Consuming by
                // offer id returns nothing that the test checks.
                Assert.Null(Error(consumer.ConsumeOffer(CrmDeliveryType.ImagePopup)));
            }
            else
            {
                consumer.ConsumeOffer("p1");
            }

            // Either way, the item closes with its token, and the queue schedules its next step
            // one Interval later.
            Assert.Equal("closed|p1|tk", _logger.Lines.Last());
            Assert.Equal(Interval, Assert.Single(_calls.Pending).Delay);
            // Consuming the same offer again produces no second close.
            consumer.ConsumeOffer("p1");
            Assert.Single(_logger.Lines, "closed|p1|tk");
        }

        [Fact]
        public void ClickOnAUserDetailTargetIsRefusedWhenThePhoneOrEmailIsInvalid()
        {
            var manager = Configure();
            manager.Subscribe<ICrmImagePopupDeliveryMethod, ICrmUserProvidedDetailTarget>(_shown.Add);
            manager.Add(Offer(Popup("ph", 1, "{\"type\":\"user_provided_detail\",\"token\":\"tu\"}")));
            var item = Assert.Single(_shown);
            item.Shown();

            // An invalid phone is refused, and the error message contains the rejected pair
            // written as "key -> value".
            var refused = Error(item.Clicked(new Dictionary<string, string> { { "phone", "call me" } }));
            Assert.Contains("phone -> call me", refused.Message);
            Assert.IsType<CrmValidationException>(Error(item.Clicked(new Dictionary<string, string> { { "email", "player at example dot org" } })));
            // An address whose domain has no dot is also refused.
            Assert.NotNull(Error(item.Clicked(new Dictionary<string, string> { { "email", "player@example" } })));
            // A valid phone together with a valid email is accepted, and the click is logged with
            // the token "tu".
            Assert.Null(Error(item.Clicked(new Dictionary<string, string> { { "phone", "+44 20 7946 0018" }, { "email", "player@example.org" } })));
            Assert.Equal("clicked|ph|tu", _logger.Lines.Last());
        }

        /// <summary>
        /// Passing null as the ads loader leaves the configuration without one.
        /// </summary>
        private CrmManager Configure(ICrmAdsLoader adsLoader = null)
        {
            var manager = new CrmManager();
            manager.OnConfiguration(new CrmConfiguration
            {
                Interval = (int)Interval.TotalSeconds,
                DeferredCall = _calls,
                AssetDownloader = _downloader,
                AdsLoader = adsLoader,
                ActionLogger = _logger
            });
            return manager;
        }

        /// <summary>
        /// Fails the test if the JSON does not deserialize. Otherwise it returns the parsed offer.
        /// </summary>
        private static ICrm Offer(string json)
        {
            var crm = Factory<ICrm>.Deserialize(json, out var error);
            Assert.Null(error);
            return crm;
        }

        private static string Popup(string offerId, int priority, string target)
        {
            return "{\"offer_id\":\"" + offerId + "\",\"priority\":" + priority + ",\"delivery_method\":{\"type\":\"image_popup\","
                   + "\"url\":\"http://127.0.0.1/" + offerId + ".png\",\"target\":" + target + "}}";
        }

        /// <summary>
        /// A coins target with a fixed amount of 1000. Only the token varies, and the logger
        /// records it.
        /// </summary>
        private static string Coins(string token)
        {
            return "{\"type\":\"coins\",\"coins_amount\":1000,\"token\":\"" + token + "\"}";
        }

        /// <summary>
        /// Returns the failure reported to Fail, or null if none had been reported when the handler
        /// was registered.
        /// </summary>
        private static Exception Error(IPromise promise)
        {
            Exception error = null;
            promise.Fail(e => error = e);
            return error;
        }

        /// <summary>
        /// Records each scheduled callback with its delay instead of running it, so a test can
        /// check the delay and choose when the callback runs.
        /// </summary>
        private sealed class DeferredCalls : ICrmDeferredCall
        {
            public readonly List<(TimeSpan Delay, Action Action)> Pending = new List<(TimeSpan, Action)>();

            public void Execute(TimeSpan time, Action action)
            {
                Pending.Add((time, action));
            }

            /// <summary>
            /// Runs the first pending callback whose delay equals the given one. If no callback has
            /// that delay, FindIndex gives -1 and the indexer throws.
            /// </summary>
            public void Fire(TimeSpan delay)
            {
                var index = Pending.FindIndex(c => c.Delay == delay);
                var action = Pending[index].Action;
                // The entry is removed before the callback runs, so any call the callback
                // schedules is added as a fresh entry.
                Pending.RemoveAt(index);
                action();
            }
        }

        /// <summary>
        /// Flattens each log call to "event|offer|token". LogEvent has no token, so its lines end
        /// in "|".
        /// </summary>
        private sealed class ActionLogger : ICrmActionLogger
        {
            public readonly List<string> Lines = new List<string>();

            public IPromise Log(string eventType, string offerId = null, IDictionary<string, string> data = null, string token = null)
            {
                Lines.Add(eventType + "|" + offerId + "|" + token);
                return Done();
            }

            public IPromise LogEvent(string eventType, string offerId = null)
            {
                Lines.Add(eventType + "|" + offerId + "|");
                return Done();
            }
        }

        /// <summary>
        /// Records the requested URLs and resolves immediately with one stream per URL, containing
        /// that URL's UTF-8 bytes.
        /// </summary>
        private sealed class AssetsDownloader : ICrmAssetsDownloader
        {
            public readonly List<string> Urls = new List<string>();

            public IPromise<ICollection<Stream>> Download(ICrmDownloadableDeliveryMethod crm)
            {
                Urls.AddRange(crm.Urls);
                var promise = new Promise<ICollection<Stream>>();
                promise.Dispatch(crm.Urls.Select(u => (Stream)new MemoryStream(Encoding.UTF8.GetBytes(u))).ToList());
                return promise;
            }
        }

        /// <summary>
        /// Resolves at once, so the interstitial counts as loaded.
        /// </summary>
        private sealed class AdsLoader : ICrmAdsLoader
        {
            public IPromise LoadInterstitial()
            {
                return Done();
            }
        }

        /// <summary>
        /// An already resolved promise, used by the fakes so the manager's next steps run
        /// synchronously.
        /// </summary>
        private static IPromise Done()
        {
            var promise = new Promise();
            promise.Dispatch();
            return promise;
        }
    }
}
