using System;
using System.Collections.Generic;
using System.IO;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Core.Types;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	///   Basic Cache Implementation.
	/// </summary>
	/// <remarks>
	///   This is a LRU implementation of cache. 
	/// </remarks>
	/// <remarks>
	///   <b>Garantee</b>: 
	///     - any resource file, <br/>
	///     once downloaded, will remain on the calling system, <br/>
	///     even if application closes unexpectedely, no corruption of file system should happen. <br/>
	///     
	///     - upon startup, any <br/>
	///     resource file on the calling system, <br/>
	///     will stay consistent, as of any downloaded resources at any one point in time.
	///     
	///   <b>WorstCase</b>: <br/>
	///     the downloaded file might appear corrupted on a power surge or atomic bomb, which <br/>
	///     could happen during an write operation (of approximately 15 cpu cycles). <br/>
	///    
	///   <b>Important Rule for using this cache</b>:<br/>
	///     For any resource, (aka: object identified by a url or a file), and a given, single thread (main thread),
	///     all invocations on methods to cache (prefetch, fetch), must have matched invocations to Invalidate or matching Acquire and Release (!) <br/>
	///   If that rule is broken, results are undetermined, and an exception might be thrown.
	/// </remarks>
	internal class Cache : ICache
	{
		private IWebCache _webCache;
		private readonly int _maxStorage;
		private readonly string _configFolder;
		private readonly IFileManagerExtension _fileManagerExtension;

		public Cache(string configFolder, IFileManagerExtension fileManager, int maxStorage)
		{
			_maxStorage = maxStorage;
			_configFolder = configFolder;
			_fileManagerExtension = fileManager;
		}

		/// <summary>
		///   initializes the cache.
		/// </summary>
		/// <param name="downloader">implementation of a downloader utlity. Can be null, if native downloader is to be used</param>
		/// <param name="numParallelDownloads">number of the concurrent downloads per Update. However large this number is, some downloads might still happen on the same update, with the trade-off of hitting connection limits</param>
		public void Initialize(IAssistedDownloader downloader, int numParallelDownloads)
		{
			// The web cache is created here, not in the constructor, so every other member needs
			// Initialize to have run first or it dereferences a null field.
			_webCache = CreateWebCache(_configFolder, _fileManagerExtension, downloader);
			_webCache.Initialize(downloader, numParallelDownloads);
		}

        /// <summary>
        /// Override point for supplying another IWebCache; the downloader argument is not used by
        /// this default.
        /// </summary>
        protected virtual IWebCache CreateWebCache(string configFolder, IFileManagerExtension fileManager, IAssistedDownloader downloader)
        {
            return new WebCache(configFolder, fileManager, _maxStorage);
        }

		/// <summary>
		///   converts a list of Enums to a list of strings
		/// </summary>
		/// <typeparam name="TEnumId"></typeparam>
		/// <param name="resourceId">list of ids to convert</param>
		/// <returns></returns>
		private static List<string> ConvertEnums<TEnumId>(IList<TEnumId> resourceId) where TEnumId : struct, IConvertible
		{
			var result = new List<string>();
			// An empty list gives an empty key list; a null list throws before anything reaches
			// the web cache.
			foreach (var r in resourceId)
			{
				// The key is the enum type's full name, an underscore and the numeric value, so
				// equal values of different enum types never collide. Every public method below
				// builds keys the same way; changing the format orphans entries already saved on
				// disk.
				result.Add(typeof (TEnumId).FullName + "_" + Convert.ToInt32(r));
			}
			return result;
		}

        /// <summary>
        /// gets the size in bytes, that this cache will maximally consume from the machine\
        /// </summary>
        public int MaxSize { get { return _maxStorage; } }

		/// <summary>
		///  expires the resource described by resourceId
		/// </summary>
		/// <typeparam name="TEnumId">type of the ID to be expired</typeparam>
		/// <param name="resourceId">list of resources to be expired</param>
		/// <returns>a promise of expiration</returns>
		public IPromise Expire<TEnumId>(IList<TEnumId> resourceId) where TEnumId : struct, IConvertible
		{
			return _webCache.Expire(ConvertEnums(resourceId));
		}

		/// <summary>
		/// invalidates a resource, rendering the previous downloads obsolete, and forcing a download on next fetch
		/// [not to be mistaken eith Expire]
		/// </summary>
		/// <typeparam name="TEnumId"></typeparam>
		/// <param name="resourceId"></param>
		/// <returns></returns>
		public IPromise Invalidate<TEnumId>(IList<TEnumId> resourceId) where TEnumId : struct, IConvertible
		{
			return _webCache.Invalidate(ConvertEnums(resourceId));
		}

		/// <summary>
		/// get wether or not a resource is fetched or if it will need to be downloaded
		/// </summary>
		/// <typeparam name="TEnumId"></typeparam>
		/// <param name="resourceId"></param>
		/// <param name="resourceUrl"></param>
		/// <returns></returns>
		public bool IsFetched<TEnumId>(TEnumId resourceId, Uri resourceUrl = null)
		{
			// IsFetched has no struct constraint, so a non-enum type argument still compiles and
			// fails only when Convert.ToInt32 runs.
			return _webCache.IsFetched(typeof (TEnumId).FullName + "_" + Convert.ToInt32(resourceId), resourceUrl);
		}

		/// <summary>
		/// prefetches the resource, although is not designated to be Fetched afterwards, the point being an initial put into cache, with resolution of entry/response
		/// </summary>
		/// <typeparam name="TEnumId"></typeparam>
		/// <param name="resources"></param>
		/// <param name="cacheOptions"></param>
		/// <returns></returns>		
		public IPromise Prefetch<TEnumId>(IDictionary<TEnumId, Uri> resources, ICacheOptions cacheOptions = null) where TEnumId : struct, IConvertible
		{
            // Two ids mapping to the same key make Add throw, so a duplicate id stops the whole
            // prefetch before any download is queued.
            Dictionary<string, Uri> transientResources = new Dictionary<string, Uri>();

			foreach (var transientResource in resources)
			{
				transientResources.Add(
                    typeof (TEnumId).FullName + "_" + Convert.ToInt32(transientResource.Key), transientResource.Value);
			}

            return _webCache.Prefetch(transientResources, cacheOptions);
		}

		/// <summary>
		/// test whether or not the resource is available, and provides a promise to the response stream buffer
		/// </summary>
		/// <typeparam name="TEnumId"></typeparam>
		/// <param name="resourceId"></param>
		/// <param name="resourceUrl"></param>
		/// <param name="cacheOptions"></param>
		/// <returns></returns>
		public IPromise<Stream> Fetch<TEnumId>(TEnumId resourceId, Uri resourceUrl = null,
		                                       ICacheOptions cacheOptions = null) where TEnumId : struct, IConvertible
		{
            return _webCache.Fetch(typeof(TEnumId).FullName + "_" + Convert.ToInt32(resourceId), resourceUrl, cacheOptions);
		}

		/// <summary>
		/// acquires the cache promise to a file (as opposed to fetch, which returns a stream)
		/// </summary>
		/// <typeparam name="TEnumId"></typeparam>
		/// <param name="resourceId"></param>
		/// <param name="resourceUrl"></param>
		/// <param name="cacheOptions"></param>
		/// <returns></returns>
		public IPromise<string> Get<TEnumId>(TEnumId resourceId, Uri resourceUrl = null, ICacheOptions cacheOptions = null)
			where TEnumId : struct, IConvertible
		{
            return _webCache.Get(typeof(TEnumId).FullName + "_" + Convert.ToInt32(resourceId), resourceUrl, cacheOptions);
        }


		/// <summary>
		/// This method assumes main thread synchronicity, and shall be invoked from the main thread only. (Download progress events will be dispatched on this call)
		/// You should create a scheduler or call this method appropriately per frame or update_cycle tick, <br/>
		///   if downloadable resources are to be retrieved (otherwise Fetch will return no data, ever). <br/>
		///   If you don't call update, any task in the cache execution queue will stall, while a download is in
		///   progress (no timeout exists at this point). <br/>
		/// </summary>
		public void Update()
		{
            // Downloads only advance through this call; without periodic calls, pending fetches
            // never complete.
            _webCache.Update();
		}

        /// <summary>
        ///  allows to clone the state of the internal cache. This is a snapshot, the original cache remains the same.
        /// </summary>
        /// <returns></returns>
        public ITuple<IDictionary<string, Uri>, IDictionary<string, ICacheEntry>> Scatter()
        {
            return _webCache.Scatter();
        }
    }
}
