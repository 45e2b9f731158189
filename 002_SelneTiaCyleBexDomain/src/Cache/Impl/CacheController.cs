using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;
using System.Collections;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	///   This implements a C-Controller in a conventinal MVC design.
	/// </summary>
	/// <remarks>
	///   The way this is designed, is that it serves as an interface between the cachemanager (Model) and the webcache (View).
	///   The controller holds a limited storage. If you desired more intelligence with respect to space allocated on the target enviorment, it will have to be modeled here.
	///   Most notabely, this cache is capable to synchonize timestamp/file contents. So in the event of a file corruption, the cache will attempt to redownload the file automatically once the controller initializes.
	/// </remarks>
	internal class CacheController : ICacheController, IStorageController
	{
		/// <summary>
		/// Consume keeps this much free disk space untouched, so a write fails once free space
		/// minus 16 MiB is less than the bytes requested.
		/// </summary>
		private const long ReservedDiskSpace = 16*1024*1024;
		private readonly long _maxStorage;
		private long _currentUsage;
		private readonly string _configFolder;
		private readonly IFileManagerExtension _fileManagerExtension;
		private ICacheManager _cacheManager;
		private readonly bool _allowFullAutoMode;

		private readonly Dictionary<string, HotReference> _hotReferences = new Dictionary<string, HotReference>();

		private class InternalCache
		{
			public readonly Dictionary<string, LinkedListNode<KeyValuePair<string, ICacheEntry>>> ExpireMap =
				new Dictionary<string, LinkedListNode<KeyValuePair<string, ICacheEntry>>>();

			public readonly LinkedList<KeyValuePair<string, ICacheEntry>> ExpireEntries =
				new LinkedList<KeyValuePair<string, ICacheEntry>>();
		}

		private readonly Dictionary<string, InternalCache> _caches = new Dictionary<string, InternalCache>();

		public CacheController(string configFolder, IFileManagerExtension fileManagerExtension, long maxStorage,
		                       bool allowFullAutoMode)
		{
			_configFolder = configFolder;
			_fileManagerExtension = fileManagerExtension;
			_maxStorage = maxStorage;
			_allowFullAutoMode = allowFullAutoMode;
			_currentUsage = 0;
		}

		public void Initialize(IAssistedDownloader downloader, int numParallelDownloads)
		{
			//each Cache Entry is sorted by datetime (of last used)
			_cacheManager = CreateCacheManager(_configFolder, _fileManagerExtension);
			_cacheManager.Initialize(downloader, numParallelDownloads);

			// Keyed by timestamp, so the oldest entries come first and become the front of each
			// eviction list; the url breaks ties, so entries with the same timestamp are all kept.
			var sortedResources = new SortedDictionary<(DateTime, string), KeyValuePair<string, ICacheEntry>>();
			var entries = _cacheManager.GetResources();
			foreach (var entry in entries)
			{
				//We lost file location, so we lost file
				if (entry.Value.Directory == null) continue;
				sortedResources.Add((entry.Value.Timestamp, entry.Key), entry);
			}

			//now that we have sorted entries, we need to link ourselves to the storage units (aka: file location of the current platform)
			foreach (var sortedResource in sortedResources)
			{
				// Entries are grouped by storage base point so that Reclaim only evicts files on
				// the volume that needs space.
				var storageBasePoint = _fileManagerExtension.QueryStorageBasePoint(sortedResource.Value.Value.Directory);
				if (!_caches.ContainsKey(storageBasePoint))
					_caches.Add(storageBasePoint, new InternalCache());

				_caches[storageBasePoint].ExpireMap.Add(sortedResource.Value.Key,
				                                        _caches[storageBasePoint].ExpireEntries.AddLast(sortedResource.Value));
				//then we add up all the consumed kilobytes
				if (sortedResource.Value.Value.Directory != null)
					_currentUsage += _fileManagerExtension.StorageUsed(sortedResource.Value.Value.Directory,
					                                                   sortedResource.Value.Value.FileName);
			}
		}

        protected virtual ICacheManager CreateCacheManager(string configFolder, IFileManagerExtension fileManagerExtension)
        {
            return new CacheManager(configFolder, fileManagerExtension);
        }

		/// <summary>
		///   invalidates a cache entry, un-mapping the cache entry, such that any subsequent fetch will result in a download
		/// </summary>
		/// <param name="outcome"></param>
		/// <param name="url"></param>
		public void Invalidate(ReferencesPromise outcome, string url)
		{
			// The extra reference keeps the outcome pending until the invalidation really runs,
			// which may be deferred until the hot reference is freed.
			outcome.AddRef(); //keep promise alive until we actually interact with the 
			lock (_hotReferences)
			{
				HotReference reference;
				if (!_hotReferences.TryGetValue(url, out reference))
				{
					try
					{
						_cacheManager.Invalidate(url);
						outcome.Release();
					}
					catch (Exception e)
					{
						outcome.ReportFail(e);
					}
				}
				else
				{
					// While the url is in use by a pending Get, invalidation waits until its last
					// reference is freed so an open file is never deleted under a reader.
					reference.Release += () =>
					                     {
					                       	lock (_hotReferences)
					                       	{
					                       		Exception e = null;
					                       		try
					                       		{
					                       			if (!outcome.Aborted)
					                       				_cacheManager.Invalidate(url);
					                       		}
					                       		catch (Exception ex)
					                       		{
					                       			e = ex;
					                       		}
					                       		outcome.Release(e);
					                       	}
					                     };
				}
			}
		}

		/// <summary>
		///   adds a refernece to the cache entry, to prevent it from being discarded. (If maps to none exists, will create a new entry)
		/// </summary>
		/// <param name="outcome"></param>
		/// <param name="url"></param>
		public void AddRef(ReferencesPromise outcome, string url)
		{
			outcome.AddRef(); //keep promise alive until we actually interact with the 
			lock (_hotReferences)
			{
				try
				{
					if (!outcome.Aborted)
						_cacheManager.AddRef(url);
					outcome.Release();
				}
				catch (Exception e)
				{
					outcome.ReportFail(e);
				}
			}
		}

		/// <summary>
		///   releases a refernence the cache entry, to prevent it from being discarded. (If references reach zero, the cache entry will be discarded, and the underlying file removed from the file system)
		/// </summary>
		/// <param name="outcome"></param>
		/// <param name="url"></param>
		public void Release(ReferencesPromise outcome, string url)
		{
			outcome.AddRef(); //keep promise alive until we actually interact with the 
			lock (_hotReferences)
			{
				HotReference reference;
				if (!_hotReferences.TryGetValue(url, out reference))
				{
					try
					{
						if (!outcome.Aborted)
							_cacheManager.Release(url);
						outcome.Release();
					}
					catch (Exception e)
					{
						outcome.ReportFail(e);
					}
				}
				else
				{
					// Same deferral as Invalidate: a release on a url in use waits until the hot
					// reference goes away.
					reference.Release += () =>
					                     {
					                       	try
					                       	{
					                       		if (!outcome.Aborted)
					                       			_cacheManager.Release(url);
					                       		outcome.Release();
					                       	}
					                       	catch (Exception e)
					                       	{
					                       		outcome.ReportFail(e);
					                       	}
					                     };
				}
			}
		}


		/// <summary>
		///   Hit-Tests the url in the cachemanager, returns true if the cache contains the data represented by url
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public bool HitTest(string url)
		{
			lock (_hotReferences)
			{
				return _cacheManager.Test(url);
			}
		}

		/// <summary>
		///   Gets the cacheentry for the given url from the cache (or resolves a download if url is mapping none)
		/// </summary>
		/// <param name="url"></param>
		/// <param name="cacheOptions"></param>
		/// <returns></returns>
		public IPromise<ICacheEntry> Get(string url, ICacheOptions cacheOptions)
		{
			// Without options no download can be configured, and callers receive null, not a
			// failed promise.
			if (cacheOptions == null)
				return null;

			lock (_hotReferences)
			{
				HotReference reference;
				if (_hotReferences.TryGetValue(url, out reference))
				{
					// A repeated request joins the existing download and raises its priority,
					// taking the lower enum value as the stronger one; priority is never lowered.
					reference.CacheOptions.Priority = (Priority) Math.Min((int) reference.CacheOptions.Priority,
					                                                      (int) cacheOptions.Priority);
					++reference.References;
					return reference.Outcome;
				}
				try
				{
					reference = new HotReference
					            	{
					            		Url = url,
					            		References = 1,
					            		CacheOptions = cacheOptions,
					            		Outcome = _cacheManager.Hit(url, this, cacheOptions)
					            	};
					reference.Outcome.Then(entity =>
					                       	{
					                       		// Once the entry is delivered, freeing the last
					                       		// reference moves the url to the tail of its
					                       		// eviction list, marking it most recently used.
					                       		reference.Release += () =>
					                       		                     {
					                       		                     	var location =
					                       		                     		_fileManagerExtension.QueryStorageBasePoint(entity.Directory);
					                       		                     	lock (_caches)
					                       		                     	{
					                       		                     		//re-insert the key at the end of the queue, is most recently used
					                       		                     		if (!_caches.ContainsKey(location))
					                       		                     			_caches.Add(location, new InternalCache());

					                       		                     		if (_caches[location].ExpireMap.ContainsKey(url))
					                       		                     			_caches[location].ExpireEntries.Remove(_caches[location].ExpireMap[url]);
					                       		                     		_caches[location].ExpireMap[url] = _caches[location].ExpireEntries.AddLast(
					                       		                     			new KeyValuePair<string, ICacheEntry>(url, entity));
					                       		                     	}
					                       		                     };
					                       	});
					_hotReferences.Add(url, reference);
					return reference.Outcome;
				}
				catch (Exception e)
				{
					var result = new Promise<ICacheEntry>();
					result.ReportFail(e);
					return result;
				}
			}
		}

		/// <remarks>
		///   frees up a reference to the cache, thus allowing to discard it provided that there are no longer other references to it
		/// </remarks>
		/// <param name="url"></param>
		public void Free(string url)
		{
			lock (_hotReferences)
			{
				HotReference reference;
				if (!_hotReferences.TryGetValue(url, out reference))
					return;
				// Only the last Free runs the release callbacks and removes the hot reference; a
				// Free for an unknown url does nothing.
				if (Interlocked.Decrement(ref reference.References) == 0)
				{
					reference.OnRelease();
					_hotReferences.Remove(url);
				}
			}
		}

		/// <summary>
		///   Executes elements in cache queueu, as far as that time allows it, provided the underlying cache implementation is in scaled execution mode. Blocking vs. Non-Blocking. (Blocking mode requries to that there's no executable tasks)
		/// </summary>
		public void Update()
		{
			_cacheManager.Update();
		}

		/// <remarks>
		///   allows to copy the internal state
		/// </remarks>
		/// <returns>copy of the internal cache state</returns>
		public IDictionary<string, ICacheEntry> Clone()
		{
			var result = new Dictionary<string, ICacheEntry>();
			foreach (var cacheEntry in _cacheManager.GetResources())
			{
				var entry = Factory<ICacheEntry>.CreateType();
				// Missing paths are replaced with a placeholder so the snapshot never carries null
				// paths.
				entry.Directory = cacheEntry.Value.Directory ?? "***?Unspecified?***";
				entry.FileName = cacheEntry.Value.FileName ?? "***?Unspecified?***";
				entry.HasDownloaded = cacheEntry.Value.HasDownloaded;
				entry.References = cacheEntry.Value.References;
				entry.Timestamp = cacheEntry.Value.Timestamp;
				result.Add(string.Copy(cacheEntry.Key), entry);
			}
			return result;
		}

		/// <summary>
		///   queries the total amount of bytes the file system reports for the given location
		/// </summary>
		/// <param name="location"></param>
		/// <returns>total number of bytes</returns>
		public long QueryAvailable(string location)
		{
			return _fileManagerExtension.QueryDiskFreeSpace(location);
		}

		/// <summary>
		///   frees up at least this much bytes, guarantees nothing, if cache entries contain additional references
		/// </summary>
		/// <param name="location">in implementation, any files of the huddl update folder from this location will be frreed</param>
		/// <param name="cbytes">bytes to acquire</param>
		/// <returns> true if freed up that much space </returns>
		public bool Reclaim(string location, long cbytes)
		{
			//disk IO is synhronous, let's keep everything synchronous for now
			var storageBasePoint = _fileManagerExtension.QueryStorageBasePoint(location);
			//take into account clusters and compute the abosulute minimum number of bytes when consuming
			cbytes += 128*1024 - 1; //this is 64 blocks worth of data
			cbytes = cbytes & 0x7FFFFFFFFFFF0000; //get rid of bits that make the number irregular, provided number is positive, and round up
			lock (_caches)
			{
				while (cbytes > 0)
				{
					// check if there are any caches corresponding to the given location
					if (!_caches.ContainsKey(storageBasePoint))
						return false;

					//query the list of elements before there were executed
					if (_caches[storageBasePoint].ExpireEntries.Count == 0)
						return false;


					// check if there are any caches corresponding to the given location
					var listingEntry = _caches[storageBasePoint].ExpireEntries.First;
					// Entries currently held by a pending Get are skipped, so eviction only
					// touches files nobody is using.
					while (listingEntry != null && _hotReferences.ContainsKey(listingEntry.Value.Key)) //skip hot referneces
						listingEntry = listingEntry.Next;

					if (listingEntry == null) return false;

					var entry = listingEntry.Value;
					var used = _fileManagerExtension.StorageUsed(entry.Value.Directory, entry.Value.FileName);
					//take into account clusters and compute the abosulute minimum number of bytes needed to reserve for allocation
					var minSize = used + 64*1024 - 1; //this is 32 blocks worth of data
					minSize = minSize & 0x7FFFFFFFFFFF0000; //get rid of bits that make the number irregular, provided number is positive, and round up
					///if this file deallocates enough memory to perist
					if (cbytes > minSize)
					{
						entry.Value.HasDownloaded = false;
						_fileManagerExtension.DeleteFile(entry.Value.Directory, entry.Value.FileName);
						entry.Value.Directory = null;
						_caches[storageBasePoint].ExpireEntries.Remove(listingEntry);
						_caches[storageBasePoint].ExpireMap.Remove(entry.Key);

						_currentUsage -= used;
						cbytes -= used;
					}
					else //all we need is a fraction, let's truncate the file, we need to truncate it because we're overflowing our storage units, doesn't matter where the overflow packs occupy
					{
						// The file is cut to what is left after taking the request from its
						// rounded size, and marked not downloaded so the next fetch downloads it
						// again.
						var remaining = minSize - cbytes;
						_currentUsage -= used - remaining;
						_fileManagerExtension.SetFileSize(entry.Value.Directory, entry.Value.FileName, remaining);
						cbytes = 0;
						entry.Value.HasDownloaded = false;
					}
					// Every eviction step is saved at once so metadata matches the files on disk
					// if the process stops mid-reclaim.
					_cacheManager.Commit(); //update resource accross sessions
				}
				return cbytes == 0;
			}
		}

		/// <summary>
		///   consumes at least this number of bytes
		/// </summary>
		/// <param name="location">in implementation, any files of the huddl update folder from this location will be frreed</param>
		/// <param name="bytes"></param>
		/// <returns></returns>
		public bool Consume(string location, long bytes)
		{
			lock (_caches)
			{
				// The free-space check comes first, so a full disk fails at once even in auto
				// mode.
				if (_fileManagerExtension.QueryDiskFreeSpace(location) - ReservedDiskSpace < bytes)
				{
					return false;
				}
				else if (_currentUsage + bytes > _maxStorage)
				{
					if (!_allowFullAutoMode)
						return false;

					//ironical story: swapping minus will minimize amount of reclaim, and if this is iterative, will create cyclical behavior that will stabilze around the minimum size the cache needs to operate
					var bytesToReclaim = _currentUsage - (_maxStorage - bytes);
					if (Reclaim(location, bytesToReclaim))
						return Consume(location, bytes);
					return false;
				}
				else
				{
					_currentUsage += bytes;
				}
				return true;
			}
		}
	}
}
