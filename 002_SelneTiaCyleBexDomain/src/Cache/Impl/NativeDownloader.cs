using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    /// <summary>
    /// The downloader used when the caller hands in none: an HTTP GET written into the output
    /// stream, asking only for the rest when the stream already holds part of the file.
    /// </summary>
    internal class NativeDownloader : IAssistedDownloader
    {
        private static readonly HttpClient Client = new HttpClient();

        public IPromise Download(string url, Stream output)
        {
            var outcome = new Promise();
            Transfer(url, output).ContinueWith(task =>
            {
                if (task.Exception != null)
                    outcome.ReportFail(task.Exception.GetBaseException());
                else
                    outcome.Dispatch();
            });
            return outcome;
        }

        private static async Task Transfer(string url, Stream output)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                var offset = output.Position;
                if (offset > 0)
                    request.Headers.Range = new RangeHeaderValue(offset, null);

                using (var response = await Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    // A server that ignores the range sends the whole file again.
                    if (offset > 0 && response.StatusCode != HttpStatusCode.PartialContent)
                        output.Position = offset = 0;

                    var length = response.Content.Headers.ContentLength;
                    var hint = output as ICacheStreamExtension;
                    if (length.HasValue && hint != null)
                        hint.HintLength(offset + length.Value);

                    await response.Content.CopyToAsync(output);
                    await output.FlushAsync();
                }
            }
        }
    }
}
