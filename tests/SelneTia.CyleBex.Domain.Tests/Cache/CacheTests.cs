/*
 * Exercises the cache built by Domain.Cache.Factory against a local HttpListener. The listener
 * answers each path with "served <path>", counts requests per path and records the last Range
 * header. Each test instance gets its own temp root with config and data folders, and Dispose
 * closes the listener and deletes the root. Cache promises settle only while Update is called, so
 * Settle pumps Update on the test thread until the promise settles, failing after 20 seconds.
 * FileManager maps the platform file interface onto System.IO, and Downloader is a caller-side
 * downloader that records each url it is given. The tests cover fetching, reuse by a second cache
 * on the same folders, invalidation and expiry while streams are open, prefetch, retries and
 * resumed downloads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Domain.Cache;
using SelneTia.CyleBex.Infrastructure.Reconnect;
using Xunit;
using CacheFactory = SelneTia.CyleBex.Domain.Cache.Factory;

namespace SelneTia.CyleBex.Domain.Tests
{
    public sealed class CacheTests : IDisposable
    {
        /// <summary>
        /// Ids used as cache keys. Missing is used with the URL that answers 404.
        /// </summary>
        public enum Resource
        {
            A,
            B,
            Missing
        }

        /// <summary>
        /// xUnit creates a new instance per test, so each test gets a fresh root and cannot see
        /// another test's cache files.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "cache-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string _config;
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Written on the serving thread and read on the test thread, so every access goes through
        /// lock(_requests).
        /// </summary>
        private readonly Dictionary<string, int> _requests = new Dictionary<string, int>();
        private readonly string _base;
        /// <summary>
        /// volatile because the serving thread writes it and the test thread reads it.
        /// </summary>
        private volatile string _range;

        public CacheTests()
        {
            _config = Directory.CreateDirectory(Path.Combine(_root, "config")).FullName;
            Directory.CreateDirectory(Path.Combine(_root, "data"));
            // Binding to port 0 makes the OS pick a free port; the probe is stopped so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _base = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _listener.Prefixes.Add(_base);
            _listener.Start();
            // A background thread, so a still-waiting GetContext does not keep the test process
            // alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Closing the listener makes the pending GetContext throw, which ends the Serve loop.
            _listener.Close();
            Directory.Delete(_root, true);
        }

        private static byte[] Body(string path)
        {
            return Encoding.UTF8.GetBytes("served " + path);
        }

        /// <summary>Serves "served /path" (from the asked range on), /missing answers 404, /broken breaks off once.</summary>
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // Any failure to get a context, including the listener being closed, ends the
                    // serving thread.
                    return;
                }
                var path = context.Request.Url.AbsolutePath;
                var body = Body(path);
                lock (_requests)
                    _requests[path] = Requests(path) + 1;
                var range = context.Request.Headers["Range"];
                // Keeps the last Range header that was actually sent; requests without one do not
                // clear it.
                _range = range ?? _range;
                if (path == "/missing")
                {
                    context.Response.StatusCode = 404;
                }
                else if (path == "/broken" && Requests(path) == 1)
                {
                    // The first answer breaks off after four bytes.
                    context.Response.ContentLength64 = body.Length;
                    // Content-Length announces the full body but only four bytes are sent, so the
                    // client sees a broken response rather than a short success.
                    context.Response.OutputStream.Write(body, 0, 4);
                    context.Response.OutputStream.Flush();
                    context.Response.Abort();
                    // Abort already ended the response, so Close is skipped.
                    continue;
                }
                else if (range != null)
                {
                    context.Response.StatusCode = 206;
                    // Handles only the open-ended form "bytes=N-": "bytes=4-" gives 4, and the
                    // body is served from byte 4 to its end.
                    var from = int.Parse(range.Substring("bytes=".Length).TrimEnd('-'));
                    context.Response.OutputStream.Write(body, from, body.Length - from);
                }
                else
                {
                    context.Response.OutputStream.Write(body);
                }
                context.Response.Close();
            }
        }

        private int Requests(string path)
        {
            lock (_requests)
                return _requests.TryGetValue(path, out var count) ? count : 0;
        }

        private Uri Url(string path)
        {
            return new Uri(_base + path);
        }

        /// <summary>
        /// With a null downloader the cache performs the HTTP requests itself. parallel caps
        /// concurrent downloads.
        /// </summary>
        private ICache Create(IAssistedDownloader downloader = null, int parallel = 2)
        {
            return CacheFactory.Create(_config, new FileManager(Path.Combine(_root, "data")), downloader, parallel);
        }

        private static void Pump(ICache cache, Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                // Fails the test if the promise has not settled within 20 seconds of pumping.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "the promise did not settle");
                cache.Update();
                Thread.Sleep(5);
            }
        }

        private static T Settle<T>(ICache cache, IPromise<T> promise)
        {
            var result = default(T);
            Exception error = null;
            var done = false;
            // The callbacks run during cache.Update on this thread; a failure is rethrown so
            // Assert.Throws sees the original exception type.
            promise.Then(value => { result = value; done = true; }).Fail(e => { error = e; done = true; });
            Pump(cache, () => done);
            if (error != null)
                throw error;
            return result;
        }

        private static void Settle(ICache cache, IPromise promise)
        {
            var done = false;
            // Waits for settlement whatever the outcome; errors are not surfaced.
            promise.Finally(() => done = true);
            Pump(cache, () => done);
        }

        private static byte[] ReadAll(Stream stream)
        {
            // Disposing the stream releases the cache's hold on the entry, which the invalidation
            // test relies on.
            using (stream)
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Fetch_downloads_the_served_bytes_and_Get_gives_the_file(bool assisted)
        {
            var downloader = assisted ? new Downloader() : null;
            var cache = Create(downloader);
            Assert.False(cache.IsFetched(Resource.A));

            // Fetch yields a stream of the downloaded bytes.
            Assert.Equal(Body("/a"), ReadAll(Settle(cache, cache.Fetch(Resource.A, Url("a")))));

            Assert.True(cache.IsFetched(Resource.A, Url("a")));
            // IsFetched with a url also compares the stored url, so another url reads as not
            // fetched.
            Assert.False(cache.IsFetched(Resource.A, Url("other")));
            var path = Settle(cache, cache.Get(Resource.A));
            Assert.Equal(Body("/a"), File.ReadAllBytes(path));
            // Get reuses the file Fetch stored, so the server saw one request.
            Assert.Equal(1, Requests("/a"));
            if (assisted)
                Assert.Equal(new[] { Url("a").ToString() }, downloader.Urls);
        }

        [Fact]
        public void A_second_cache_on_the_same_folder_serves_the_file_without_a_request()
        {
            var first = Create();
            ReadAll(Settle(first, first.Fetch(Resource.A, Url("a"))));

            var second = Create();

            // The second cache reads the entries from the config folder, so no new download
            // happens.
            Assert.True(second.IsFetched(Resource.A));
            Assert.Equal(Body("/a"), ReadAll(Settle(second, second.Fetch(Resource.A, Url("a")))));
            Assert.Equal(1, Requests("/a"));
        }

        [Fact]
        public void A_second_cache_keeps_two_entries_last_used_at_the_same_time()
        {
            var first = Create();
            Settle(first, first.Prefetch(new Dictionary<Resource, Uri> { { Resource.A, Url("a") }, { Resource.B, Url("b") } }));
            var file = Path.Combine(_config, "cacheEntry.json");
            // Rewrites every "Timestamp" in cacheEntry.json to the same value, so both entries
            // look last used at the same moment; the second cache must still load both.
            File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "(\"Timestamp\":)\\d+", "${1}133000000000000000"));

            var second = Create();

            Assert.True(second.IsFetched(Resource.A) && second.IsFetched(Resource.B));
        }

        [Fact]
        public void Invalidate_waits_for_the_fetch_in_use_then_the_next_fetch_downloads_again()
        {
            var cache = Create();
            var fetch = cache.Fetch(Resource.A, Url("a"));
            ReadAll(Settle(cache, fetch));

            var invalidated = false;
            // Invalidate's promise stays pending while the fetch stream is still open; an Update
            // alone does not settle it.
            cache.Invalidate(new[] { Resource.A }).Then(() => invalidated = true);
            cache.Update();
            Assert.False(invalidated);
            Assert.True(cache.IsFetched(Resource.A));

            ((IDisposable)fetch).Dispose();
            // Disposing the fetch settles the invalidation at once, without another Update.
            Assert.True(invalidated);
            Assert.False(cache.IsFetched(Resource.A));

            // Fetch without a url still works after invalidation, downloading again from the
            // remembered url, so /a sees a second request.
            Assert.Equal(Body("/a"), ReadAll(Settle(cache, cache.Fetch(Resource.A))));
            Assert.Equal(2, Requests("/a"));
        }

        [Fact]
        public void A_disposed_Get_left_to_the_collector_does_not_free_the_Fetch_still_in_use()
        {
            var cache = Create();
            // Runs in a non-inlined method so the Get promise is unreachable before GC.Collect;
            // the test then checks its finalizer does not release the later Fetch's hold.
            GetDisposeAndDrop(cache);
            var fetch = cache.Fetch(Resource.A);
            ReadAll(Settle(cache, fetch));
            GC.Collect();
            GC.WaitForPendingFinalizers();

            var invalidated = false;
            cache.Invalidate(new[] { Resource.A }).Then(() => invalidated = true);
            // The Fetch stream is still undisposed, so invalidation must keep waiting.
            Assert.False(invalidated);
            Assert.True(cache.IsFetched(Resource.A));
            // Keeps the fetch reachable until after the checks, so its own finalizer cannot
            // release it early.
            GC.KeepAlive(fetch);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetDisposeAndDrop(ICache cache)
        {
            var get = cache.Get(Resource.A, Url("a"));
            Settle(cache, get);
            ((IDisposable)get).Dispose();
        }

        [Fact]
        public void Expire_forgets_the_id_and_deletes_the_file()
        {
            var cache = Create();
            var get = cache.Get(Resource.A, Url("a"));
            var path = Settle(cache, get);
            ((IDisposable)get).Dispose();

            // The get was disposed first, so nothing holds the entry and Expire can delete it.
            Settle(cache, cache.Expire(new[] { Resource.A }));

            Assert.False(cache.IsFetched(Resource.A));
            Assert.False(File.Exists(path));
            // Scatter().Second is empty once the only entry is expired.
            Assert.Empty(cache.Scatter().Second);
        }

        [Fact]
        public void Prefetch_downloads_every_url_one_at_a_time()
        {
            // parallel 1 allows one download at a time, so the two URLs are fetched one after the
            // other.
            var cache = Create(null, 1);

            Settle(cache, cache.Prefetch(new Dictionary<Resource, Uri> { { Resource.A, Url("a") }, { Resource.B, Url("b") } }));

            Assert.True(cache.IsFetched(Resource.A) && cache.IsFetched(Resource.B));
            Assert.Equal(1, Requests("/a"));
            Assert.Equal(1, Requests("/b"));
            var scatter = cache.Scatter();
            // Scatter().First maps "<enum full name>_<numeric value>" to the url; B has value 1.
            Assert.Equal(Url("b"), scatter.First[typeof(Resource).FullName + "_1"]);
            Assert.Equal(2, scatter.Second.Count);
        }

        [Fact]
        public void A_prefetch_of_many_ids_over_parallel_native_downloads_caches_every_id()
        {
            // The native downloader writes on pool threads, which commit the resource map beside the updating thread.
            var resources = ((ConsoleColor[])Enum.GetValues(typeof(ConsoleColor))).ToDictionary(c => c, c => Url("c" + (int)c));
            // One url per ConsoleColor value gives many ids. Five rounds, each with its own
            // folders, give concurrent commits more chances to collide.
            for (var round = 0; round < 5; round++)
            {
                var config = Directory.CreateDirectory(Path.Combine(_root, "config" + round)).FullName;
                var files = new FileManager(Directory.CreateDirectory(Path.Combine(_root, "data" + round)).FullName);
                var cache = CacheFactory.Create(config, files, null, 6);
                Exception error = null;
                var done = false;
                cache.Prefetch(resources).Fail(e => error = e).Finally(() => done = true);
                Pump(cache, () => done);

                Assert.Null(error);
                // A fresh cache on the same folders sees every id only if each commit reached the
                // saved resource map.
                var second = CacheFactory.Create(config, files, null, 6);
                Assert.All(resources.Keys, id => Assert.True(second.IsFetched(id)));
            }
        }

        [Fact]
        public void Errors_reach_the_promise_once_the_retries_are_spent()
        {
            var cache = Create();

            // Resource B has no url and was never fetched, so Fetch fails with ArgumentException.
            Assert.Throws<ArgumentException>(() => Settle(cache, cache.Fetch(Resource.B)));

            // The 404 becomes an HttpRequestException after the first try plus the two retries
            // from Options.
            Assert.Throws<HttpRequestException>(() => Settle(cache, cache.Fetch(Resource.Missing, Url("missing"), new Options())));
            // 1 try + 2 retries = 3 requests to /missing.
            Assert.Equal(3, Requests("/missing"));
            Assert.False(cache.IsFetched(Resource.Missing));
        }

        [Fact]
        public void A_resumable_download_that_breaks_off_goes_on_from_the_bytes_written()
        {
            var cache = Create();

            // The first request stops after 4 bytes. With IsResumable the retry asks for
            // "bytes=4-", and the file ends up complete from two requests.
            var path = Settle(cache, cache.Get(Resource.A, Url("broken"), new Options { IsResumable = true }));

            Assert.Equal(Body("/broken"), File.ReadAllBytes(path));
            Assert.Equal(2, Requests("/broken"));
            Assert.Equal("bytes=4-", _range);
        }

        /// <summary>Two retries, no wait between them.</summary>
        private sealed class Options : ICacheOptions
        {
            public bool IsResumable { get; set; }
            public Priority Priority { get; set; }
            /// <summary>
            /// Two retries after the first attempt, as the /missing test counts.
            /// </summary>
            public IRetryStrategy RetryStrategy { get; } = new MaxRetriesStrategy(2);
            /// <summary>
            /// A zero delay between attempts keeps the retry test fast.
            /// </summary>
            public IEscalationStrategy BackoffStrategy { get; } = new UniformEscalationStrategy(TimeSpan.Zero);
        }

        /// <summary>A caller's downloader: fetches the url itself and writes the bytes into the stream.</summary>
        private sealed class Downloader : IAssistedDownloader
        {
            private static readonly HttpClient Client = new HttpClient();
            public readonly List<string> Urls = new List<string>();

            public IPromise Download(string url, Stream output)
            {
                Urls.Add(url);
                var promise = new Promise();
                // Blocks on the download and writes all bytes before returning, so the returned
                // promise is already dispatched.
                output.Write(Client.GetByteArrayAsync(url).Result);
                promise.Dispatch();
                return promise;
            }
        }

        /// <summary>The platform's file access over System.IO; new files go into one data folder.</summary>
        private sealed class FileManager : IFileManagerExtension
        {
            private readonly string _data;

            public FileManager(string data)
            {
                _data = data;
            }

            /// <summary>
            /// Every file goes to the one data folder, whatever its size.
            /// </summary>
            public string SuggestLocation(long fileSize) { return _data; }
            public string ReadAllTextFromFile(string location, string filename) { return File.ReadAllText(Path.Combine(location, filename)); }
            /// <summary>
            /// Copies the file to "&lt;name&gt;.bak", overwriting an older backup; does nothing if
            /// the file is absent.
            /// </summary>
            public void BackupFile(string location, string filename) { if (Exists(location, filename)) File.Copy(Path.Combine(location, filename), Path.Combine(location, filename + ".bak"), true); }
            public void DeleteBackup(string location, string filename) { DeleteFile(location, filename + ".bak"); }
            public void DeleteFile(string location, string filename) { File.Delete(Path.Combine(location, filename)); }
            public void WriteAllTextToFile(string location, string filename, string text) { File.WriteAllText(Path.Combine(location, filename), text); }
            public bool Exists(string location, string filename) { return File.Exists(Path.Combine(location, filename)); }
            /// <summary>
            /// A missing file counts as 0 bytes used.
            /// </summary>
            public long StorageUsed(string location, string filename) { return Exists(location, filename) ? new FileInfo(Path.Combine(location, filename)).Length : 0; }
            public long QueryDiskFreeSpace(string location) { return new DriveInfo(Path.GetPathRoot(location)).AvailableFreeSpace; }
            public string QueryStorageBasePoint(string directory) { return Path.GetPathRoot(directory); }

            public Stream FileOpenWritableStreamShared(string location, string filename)
            {
                // OpenOrCreate does not truncate, so writing in a resumed download keeps the bytes
                // already there. The share flags let readers and deletes proceed while the file is
                // open.
                return new FileStream(Path.Combine(location, filename), FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
            }

            public Stream FileOpenReadonlyStreamShared(string location, string filename)
            {
                return new FileStream(Path.Combine(location, filename), FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            }

            /// <summary>
            /// Shortens or extends the file to newOffset bytes.
            /// </summary>
            public void SetFileSize(string directory, string fileName, long newOffset)
            {
                using (var stream = FileOpenWritableStreamShared(directory, fileName))
                    stream.SetLength(newOffset);
            }
        }
    }
}
