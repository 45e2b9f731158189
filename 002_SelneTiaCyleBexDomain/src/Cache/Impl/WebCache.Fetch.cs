using System;
using System.IO;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal partial class WebCache
    {
        public IPromise<Stream> Fetch(string resourceId, Uri resourceUrl = null, ICacheOptions cacheOptions = null)
        {
            return Retrieve<Stream>(resourceId, resourceUrl, cacheOptions);
        }

        public IPromise<string> Get(string resourceId, Uri resourceUrl = null, ICacheOptions cacheOptions = null)
        {
            return Retrieve<string>(resourceId, resourceUrl, cacheOptions);
        }

        /// <summary>
        /// Maps the id onto its url, then hands the controller's entry to a hot promise that
        /// delivers it as a path or a stream; errors reach the promise instead of being thrown.
        /// </summary>
        private IPromise<TType> Retrieve<TType>(string resourceId, Uri resourceUrl, ICacheOptions cacheOptions) where TType : class
        {
            string url;
            try
            {
                url = ValidateUrl(resourceId, resourceUrl);
            }
            catch (Exception e)
            {
                var failed = new Promise<TType>();
                failed.ReportFail(e);
                return failed;
            }

            var outcome = new HotPromise<TType>(_cacheController, _fileManagerExtension, url);
            var entry = _cacheController.Get(url, cacheOptions ?? new DefaultCacheOptions());
            outcome.LinkRef(entry);
            entry.Then(outcome.Deliver).Fail(outcome.ReportFail);
            return outcome;
        }
    }
}
