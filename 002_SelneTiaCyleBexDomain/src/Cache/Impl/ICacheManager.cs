/*
 * Internal manager of url-keyed cache entries. Hit takes an IStorageController alongside the
 * options, so each request brings its own storage accounting with it.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal interface ICacheManager
    {
        /// <summary>
        /// Same shape as ICacheController.Initialize: a downloader plus a parallel download count.
        /// </summary>
        void Initialize(IAssistedDownloader downloader, int numParallelDownloads);
        void Invalidate(string url);
        void Release(string url);
        void AddRef(string url);

        IPromise<ICacheEntry> Hit(string url,
            IStorageController controller, ICacheOptions cacheOptions);

        bool Test(string url);
        IDictionary<string, ICacheEntry> GetResources();

        /// <summary>
        /// Atomic commit of file system to memory directory
        /// </summary>
        /// <returns>true if success</returns>
        bool Commit();

        void Update();
    }
}
