/*
 * Tests UnzipperFactory.Extract against zip files built on the fly in a per-test temporary folder,
 * with extraction going into a target subfolder. Extract waits for the returned promise by pumping
 * the TestScheduler until the promise sets either _done or _error. The tests cover full
 * extraction, entries whose paths escape the target folder, and a missing archive. Dispose deletes
 * the whole folder afterwards.
 */
using System;
using System.IO;
using System.IO.Compression;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Infrastructure.Unzipper;
using Xunit;

namespace SelneTia.CyleBex.Tests
{
    public class UnzipperTests : IDisposable
    {
        private readonly TestScheduler _scheduler = new TestScheduler();
        /// <summary>
        /// A GUID in the name keeps the folders of separate tests and runs apart.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "unzip-" + Guid.NewGuid().ToString("N"));
        private readonly string _target;
        private Exception _error;
        private bool _done;

        public UnzipperTests()
        {
            Infrastructure.Factory.Initialise(_scheduler);
            _target = Path.Combine(_root, "target");
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Entry names containing '/' become nested folders on extraction, as in "sub/deep/b.bin".
        /// </summary>
        private string MakeZip(params (string Name, byte[] Data)[] entries)
        {
            var zip = Path.Combine(_root, "archive.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    using (var stream = archive.CreateEntry(entry.Name).Open())
                        stream.Write(entry.Data, 0, entry.Data.Length);
                }
            }
            return zip;
        }

        private void Extract(string zip)
        {
            UnzipperFactory.Extract(zip, _target)
                .Then(() => _done = true)
                .Fail(e => _error = e);
            // Returns as soon as the promise has either resolved or failed; 10 s is the upper
            // bound on the wait.
            Assert.True(_scheduler.PumpUntil(() => _done || _error != null, TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void ExtractWritesEveryFileThenDispatches()
        {
            var big = new byte[5000];
            // A fixed seed gives the same 5000 bytes on every run.
            new Random(3).NextBytes(big);
            Extract(MakeZip(("a.txt", new byte[] { 1, 2, 3 }), ("sub/deep/b.bin", big)));

            Assert.True(_done);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(_target, "a.txt")));
            Assert.Equal(big, File.ReadAllBytes(Path.Combine(_target, "sub", "deep", "b.bin")));
        }

        [Theory]
        [InlineData("../x")]
        [InlineData("../target2/x")]
        public void EntryOutsideTheFolderFailsThePromise(string name)
        {
            Extract(MakeZip((name, new byte[] { 1 })));

            Assert.Contains("outside the target folder", Assert.IsType<IOException>(_error).Message);
            // GetFullPath collapses the ".." so the check looks at where the file would actually
            // have landed.
            Assert.False(File.Exists(Path.GetFullPath(Path.Combine(_target, name))));
        }

        [Fact]
        public void MissingZipFailsThePromise()
        {
            // No archive was ever written at this path, so opening it must fail the promise.
            Extract(Path.Combine(_root, "missing.zip"));

            Assert.IsType<FileNotFoundException>(_error);
        }
    }
}
