/*
 * Keeps a map from resource IDs to URL strings, saved by a DataHolder as "webcache.json" in the
 * config folder, and hands the cached content of those URLs to a cache controller. Methods that
 * change the map (Expire, ValidateUrl) commit it right away, and a failed commit reverts the
 * in-memory map. Methods that return a promise create one ReferencesPromise, pass it to every
 * controller call they make, and then call Release once after queuing their work. The constructor
 * only loads the map. Initialize creates the controller, and every method that touches it depends
 * on Initialize having run first.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Core.Types;
using SelneTia.CyleBex.DataContracts;
using Tuple = SelneTia.CyleBex.Core.Types.Tuple;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal partial class WebCache : IWebCache
    {
        /// <summary>
        /// Storage limit that is only passed on to the cache controller.
        /// </summary>
        private readonly int _maxStorage;
        private readonly string _configFolder;
        /// <summary>
        /// Resource ID to URL string, persisted in webcache.json; the URL is stored as the Uri's
        /// ToString form, and later comparisons use that same form.
        /// </summary>
        private readonly DataHolder<IWebCacheData> _resourceMap;
        /// <summary>
        /// Null until Initialize runs; not readonly because it is created there and not in the
        /// constructor.
        /// </summary>
        private ICacheController _cacheController;
        private readonly IFileManagerExtension _fileManagerExtension;

        /// <summary>
        /// Only the saved resource map is read here; nothing is downloaded. Initialize must run
        /// before any method that reaches the cache controller, or those calls dereference null.
        /// </summary>
        public WebCache(string configFolder, IFileManagerExtension fileManagerExtension, int maxStorage)
        {
            _configFolder = configFolder;
            _maxStorage = maxStorage;
            _fileManagerExtension = fileManagerExtension;
            _resourceMap = new DataHolder<IWebCacheData>(fileManagerExtension, configFolder, "webcache.json");
        }

        public void Initialize(IAssistedDownloader downloader, int numParallelDownloads)
        {
            // Called with no arguments, so the controller built here always has auto cleanup mode
            // off.
            _cacheController = CreateCacheController();
            _cacheController.Initialize(downloader, numParallelDownloads);
        }

        protected virtual ICacheController CreateCacheController(bool allowAutoCleanupMode = false)
        {
            return new CacheController(_configFolder, _fileManagerExtension, _maxStorage, allowAutoCleanupMode);
        }

        /// <summary>
        /// Saves current state of web resources
        /// </summary>
        private bool Commit()
        {
            // Revert puts the in-memory map back to the persisted state, so a failed save leaves
            // memory and disk in agreement; callers treat false as failure.
            if (!_resourceMap.Commit())
            {
                _resourceMap.Revert();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the controller is told to invalidate each known URL; the ID-to-URL map is not
        /// changed and nothing is committed. Unknown IDs are skipped, and an empty list yields a
        /// promise that is only released.
        /// </summary>
        public IPromise Invalidate(IList<string> resourceId)
        {
            var outcome = new ReferencesPromise();

            foreach (var id in resourceId)
            {
                string url;

                if (!_resourceMap.Data.ResourceMap.TryGetValue(id, out url))
                {
                    continue;
                }

                _cacheController.Invalidate(outcome, url);
            }

            outcome.Release();
            return outcome;
        }

        /// <summary>
        /// Each known ID loses its mapping and the controller's reference to its URL. A commit
        /// happens only if at least one entry was removed. Example: ["a","b"] with only "a" mapped
        /// gives one Remove, one controller Release and one commit. A failed commit is reported on
        /// the returned promise and does not throw.
        /// </summary>
        public IPromise Expire(IList<string> resourceId)
        {
            var isDirty = false;
            var outcome = new ReferencesPromise();

            foreach (var id in resourceId)
            {
                string url;

                if (!_resourceMap.Data.ResourceMap.TryGetValue(id, out url))
                {
                    continue;
                }

                _resourceMap.Data.ResourceMap.Remove(id);
                _cacheController.Release(outcome, url);
                isDirty = true;
            }

            if (isDirty && !Commit())
            {
                outcome.ReportFail(new Exception("Failed to commit changes"));
            }

            outcome.Release();
            return outcome;
        }

        /// <summary>
        /// Returns false for an unknown ID, or when a URL is given and its ToString differs from
        /// the stored string; otherwise the controller's HitTest for the stored URL decides.
        /// </summary>
        public bool IsFetched(string resourceId, Uri resourceUrl = null)
        {
            string url;

            if (!_resourceMap.Data.ResourceMap.TryGetValue(resourceId, out url))
            {
                return false;
            }

            if (resourceUrl != null && resourceUrl.ToString() != url)
            {
                return false;
            }

            return _cacheController.HitTest(url);
        }

        /// <summary>
        /// Before each Get, AddRef adds one reference to the shared outcome, and that Get's Then or
        /// Fail drops it (Fail passes the error along). The Release after the loop comes only once
        /// every resource has been queued.
        /// </summary>
        public IPromise Prefetch(IDictionary<string, Uri> resources, ICacheOptions cacheOptions = null)
        {
            var outcome = new ReferencesPromise();

            foreach (var resourceDescription in resources)
            {
                outcome.AddRef();
                outcome.Keep(
                    Get(resourceDescription.Key, resourceDescription.Value, cacheOptions).Then(
                        filename => outcome.Release()).Fail(error => outcome.Release(error)));
            }

            outcome.Release();

            return outcome;
        }

        public void Update()
        {
            _cacheController.Update();
        }

        /// <summary>
        /// Copies the map into a new dictionary with string.Copy keys and Uri values, and pairs it
        /// with the controller's Clone. new Uri throws if a stored string is not an absolute URI.
        /// </summary>
        public ITuple<IDictionary<string, Uri>, IDictionary<string, ICacheEntry>> Scatter()
        {
            var resMap = new Dictionary<string, Uri>();

            foreach (var mapping in _resourceMap.Data.ResourceMap)
            {
                resMap.Add(string.Copy(mapping.Key), new Uri(mapping.Value));
            }

            return Tuple.Create<IDictionary<string, Uri>, IDictionary<string, ICacheEntry>>(resMap,
                                                                                            _cacheController.Clone());
        }

        private string ValidateUrl(string resourceId, Uri resourceUrl)
        {
            string url;

            if (_resourceMap.Data.ResourceMap.TryGetValue(resourceId, out url))
            {
                if (resourceUrl == null)
                {
                    return url;
                }

                if (url == resourceUrl.ToString())
                {
                    return url;
                }

                // updated resource
                var outcome = new ReferencesPromise();
                _cacheController.Release(outcome, url);

                url = resourceUrl.ToString();
                _cacheController.AddRef(outcome, url);

                _resourceMap.Data.ResourceMap[resourceId] = url;
                if (!Commit())
                {
                    throw new Exception("Failed to commit changes");
                }
            }
            else if (resourceUrl != null)
            {
                // new resource
                var outcome = new ReferencesPromise();
                url = resourceUrl.ToString();

                _cacheController.AddRef(outcome, url);
                _resourceMap.Data.ResourceMap[resourceId] = url;

                if (!Commit())
                {
                    throw new Exception("Failed to commit changes");
                }
            }
            else
            {
                throw new ArgumentException();
            }

            return url;
        }
    }
}
