using System;
using System.Collections.Generic;
using System.IO;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	///   The platform class that holds metadata about each cache entry
	/// </summary>
	/// <remarks>
	///   The important thing to note, that this class only organizes instantiations of different caches, which are identified by uri/name.
	///     The directory that the underlying platform will put the cached files into, can be defined somewhere else.
	/// </remarks>
	internal class CacheManager : ICacheManager
	{
		/// <summary>
		/// File holding the serialized metadata of all entries inside the config folder.
		/// </summary>
		internal const string ConfigFile = "cacheEntry.json";

	    private readonly IFileManagerExtension _fileManagerExtension;
		private readonly DataHolder<ICacheEntryData> _resourceMap;

		private IWorker _worker;


		public CacheManager(string configFolder, IFileManagerExtension fileManagerExtension)
		{
            _resourceMap = new DataHolder<ICacheEntryData>(fileManagerExtension, configFolder, ConfigFile);
			_fileManagerExtension = fileManagerExtension;
		}

        /// <summary>
        /// initializes the cache manager 
        /// </summary>
        /// <param name="downloader">implementation of a downloader utility, can be NULL, which will resolve in native downloader</param>
        /// <param name="numParallelDownloads">maximum number of downloads executed concurrently in parallel per update cycle</param>
        public void Initialize(IAssistedDownloader downloader, int numParallelDownloads)
        {
            _worker = CreateWorker(downloader, numParallelDownloads);
        }

        protected virtual IWorker CreateWorker(IAssistedDownloader downloader, int numParallelDownloads)
        {
            return new Worker(downloader, numParallelDownloads);
        }

        /// <summary>
		///   Commits the changes made to the cache
		/// </summary>
		/// <returns></returns>
		public bool Commit()
		{
			// A failed write reloads the last saved state, so in-memory metadata does not drift
			// away from disk. The lock keeps a download that commits on another thread from
			// writing at the same time as the other callers.
			lock (_resourceMap)
			{
				if (!_resourceMap.Commit())
				{
					_resourceMap.Revert();
					return false;
				}
				return true;
			}
		}

		/// <summary>
		///   Updates any pending download operation
		/// </summary>
		public void Update()
		{
			_worker.ExecuteNext();
		}

		/// <summary>
		///   invalidates the cache entry for url
		/// </summary>
		/// <param name="url"></param>
		public void Invalidate(string url)
		{
			lock (_resourceMap)
			{
				ICacheEntry cacheEntry;
				if (!_resourceMap.Data.ResourceMap.TryGetValue(url, out cacheEntry))
					return;

				cacheEntry.HasDownloaded = false;
				// The entry is saved as not downloaded before the file goes, so a crash between
				// the two steps leaves a download that is redone, not a record pointing at a
				// missing file.
				if (!Commit())
					throw new Exception("Failed to commit changes");

				_fileManagerExtension.DeleteFile(cacheEntry.Directory, cacheEntry.FileName);
			}
		}

		/// <summary>
		/// releases reference to a cache entry
		/// </summary>
		/// <param name="url"></param>
		public void Release(string url)
		{
			lock (_resourceMap)
			{
				ICacheEntry cacheEntry;
				if (!_resourceMap.Data.ResourceMap.TryGetValue(url, out cacheEntry))
					return;

				cacheEntry.References--;
				// At zero references the entry is removed and saved before the file is deleted,
				// keeping the same crash order as Invalidate.
				if (cacheEntry.References == 0)
				{
					_resourceMap.Data.ResourceMap.Remove(url);
					if (!Commit())
						throw new Exception("Failed to commit changes");
					_fileManagerExtension.DeleteFile(cacheEntry.Directory, cacheEntry.FileName);
				}
				else if (!Commit())
					throw new Exception("Failed to commit changes");
			}
		}

		/// <summary>
		/// "Adds Reference" to cache, ensuring the cache entry is valid and usable until Release is resolved the same number of times as AddRef.
		/// </summary>
		/// <param name="url"></param>
		public void AddRef(string url)
		{
			lock (_resourceMap)
			{
				ICacheEntry cacheEntry;
				if (_resourceMap.Data.ResourceMap.TryGetValue(url, out cacheEntry))
				{
					++cacheEntry.References;
				}
				else
				{
					cacheEntry = Factory<ICacheEntry>.CreateType();
					cacheEntry.HasDownloaded = false;
					// A new entry gets a unique file name but no directory; that is assigned when
					// the download runs.
					cacheEntry.FileName = Guid.NewGuid().ToString() + ".dat";
					cacheEntry.References = 1;
					cacheEntry.Timestamp = DateTime.UtcNow;
					_resourceMap.Data.ResourceMap.Add(url, cacheEntry);
				}

				if (!Commit())
					throw new Exception("Failed to commit changes");
			}
		}

		/// <summary>
		/// determines whether a cache entry exists or is being downloaded
		/// </summary>
		/// <param name="url"></param>
		/// <param name="controller"></param>
		/// <param name="cacheOptions"></param>
		/// <returns></returns>
		public IPromise<ICacheEntry> Hit(string url, IStorageController controller, ICacheOptions cacheOptions)
		{
			lock (_resourceMap)
			{
				ICacheEntry cacheEntry;
				if (!_resourceMap.Data.ResourceMap.TryGetValue(url, out cacheEntry))
					return null;
				// Each hit refreshes the timestamp, which sets eviction order at the next startup.
				cacheEntry.Timestamp = DateTime.UtcNow;
				if (!Commit())
					throw new Exception("Failed to commit changes");

				if (!cacheEntry.HasDownloaded)
				{
					// Entries not yet downloaded return a download task that saves the metadata
					// through Commit when it finishes.
					return new AbortableDownloadTask(url, controller, cacheOptions, cacheEntry, _fileManagerExtension, _worker,
					                                 Commit);
				}
				var result = new Promise<ICacheEntry>();
				result.Dispatch(cacheEntry);
				return result;
			}
		}

		/// <summary>
		///   Tests whether or not a cache entry has been downloaded
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public bool Test(string url)
		{
			lock (_resourceMap)
			{
				ICacheEntry entry;
				if (!_resourceMap.Data.ResourceMap.TryGetValue(url, out entry)) return false;
				return entry.HasDownloaded;
			}
		}

		/// <remarks>
		///   allows to query the cache manager for structure metadata
		/// </remarks>
		/// <returns></returns>
		public IDictionary<string, ICacheEntry> GetResources()
		{
			return _resourceMap.Data.ResourceMap;
		}
	}
}
