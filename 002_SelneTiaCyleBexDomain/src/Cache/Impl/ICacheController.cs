/*
 * Internal cache controller that adds url-keyed cache operations on top of storage-space control.
 * These cover initialization with a downloader and a parallel-download count, reference counting
 * tied to a ReferencesPromise, hit testing, entry retrieval as a promise, freeing, updating, and
 * cloning of the entry dictionary.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal interface ICacheController : IStorageController
    {
        void Initialize(IAssistedDownloader downloader, int numParallelDownloads);

        void Invalidate(ReferencesPromise outcome, string url);

        void AddRef(ReferencesPromise outcome, string url);

        void Release(ReferencesPromise outcome, string url);

        bool HitTest(string url);

        IPromise<ICacheEntry> Get(string url, ICacheOptions cacheOptions);

        void Free(string url);

        void Update();

        IDictionary<string, ICacheEntry> Clone();
    }
}
