using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Core.Types;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache
{
    /// <summary>
    /// String-keyed cache over a downloader with a set number of parallel downloads.
    /// </summary>
    public interface IWebCache
    {
        /// <summary>
        /// Purpose: Initializes the internal state iff first invocation, otherwise does nothing.
        /// Note: Must be called before update().
        /// </summary>
        /// <param name="numParallelDownloads">Number of parallel downloads</param>
        void Initialize(IAssistedDownloader downloader, int numParallelDownloads);

        /// <summary>
        /// Purpose: expires one or more cache entries.
        /// Note: an expired url can still be retrieved, but
        /// a new request will replace its data as soon as possible.
        /// </summary>
        /// <param name="resourceId">Resource Ids</param>
        IPromise Expire(IList<string> resourceId);

        /// <summary>
        /// Purpose: invalidates the cache for each specified resource.
        /// Note: an invalidated url will be overwritten when trying to retrieve it.
        /// </summary>
        /// <param name="resourceId">Resource identifiers</param>
        IPromise Invalidate(IList<string> resourceId);

        /// <summary>
        /// Parameter checking method
        /// Purpose: queries weather a resource is cached.
        /// Note: Url will be used as a key if not null.
        ///       Id will be converted to a string otherwise.
        /// </summary>
        /// <param name="resourceId">resource identifier</param>
        /// <param name="resourceUrl">FQN url</param>
        /// <returns>true if the resource has been fetched before</returns>
        bool IsFetched(string resourceId, Uri resourceUrl = null);

        /// <summary>
        /// Purpose: suggests the cache to prefetch a collection of resources.
        /// Note: the optimized channel of the underlying streaming infrastructure
        ///       guarantees for N downloads every eta T
        /// </summary>
        /// <param name="resources">collection of urls
        ///  mapped onto resources ids</param>
        /// <param name="cacheOptions">Additional cache options</param>
        /// <returns>Promise is ressolved when parallel activites are done.
        /// Exceptions are not delivered, so neither errback nor cancelation are called.</returns>
        IPromise Prefetch(IDictionary<string, Uri> resources, ICacheOptions cacheOptions = null);

        /// <summary>
        /// Purpose: retrieves the url(s) contents from cache (blocking), or first from cache then from the
        ///          network (non blocking)
        /// Note: a url is unique. It will never be retrieved twice if previously cached while being non expired.
        /// </summary>
        /// <param name="resourceId">Resource identifier</param>
        /// <param name="resourceUrl">Resource url</param>
        /// <param name="cacheOptions">Additional cache options</param>
        /// <returns>Promise is ressolved if contents ready, ressolved with exception otherwise.</returns>
        IPromise<System.IO.Stream> Fetch(string resourceId, Uri resourceUrl = null, ICacheOptions cacheOptions = null);

        /// <summary>
        /// Purpose: interface coherency for simple url transfers
        /// </summary>
        /// <param name="resourceUrl">resource url</param>
        /// <param name="cacheOptions">additional cache options</param>
        IPromise<string> Get(string resourceId, Uri resourceUrl = null, ICacheOptions cacheOptions = null);

        /// <summary>
        /// Purpose: updates the cache -- cache must be updated periodically&which can take
        ///          considerable amount of runtime
        /// </summary>
        void Update();

        /// <summary>
        /// Purpose: retrieves the complete list of cached resources
        /// </summary>
        /// <returns>tuple containing information about what to cache</returns>
        ITuple<IDictionary<string, Uri>, IDictionary<string, ICacheEntry>> Scatter();
    }
}
