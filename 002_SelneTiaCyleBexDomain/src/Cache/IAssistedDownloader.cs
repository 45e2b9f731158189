/*
 * Contract for downloading a url into a caller-supplied stream, completing through a promise.
 */
using System.IO;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Domain.Cache
{
    public interface IAssistedDownloader
    {
        IPromise Download(string url, Stream output);
    }
}
