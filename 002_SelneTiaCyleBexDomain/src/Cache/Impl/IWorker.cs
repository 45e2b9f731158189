/*
 * Internal worker contract: schedule a url-to-stream transfer as a promise, and run the next one.
 */
using System.IO;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal interface IWorker
    {
        IPromise TaskScheduler(string url, Stream output, ICacheOptions cacheOptions);

        void ExecuteNext();
    }
}
