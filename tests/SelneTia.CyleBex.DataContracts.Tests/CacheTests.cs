/*
 * Round-trips cache contracts through Factory<T>. Each round-trip test builds an object with
 * CreateType, fills its ResourceMap, turns it into JSON with Serialize and reads it back through
 * Contracts.Read, which fails the test on any ParseException. Other tests read hand-written JSON
 * to check how a cache entry's download flag is decided, and check that CreateType returns null
 * for a contract with no maker.
 */
using System;
using SelneTia.CyleBex.DataContracts;
using Xunit;

namespace SelneTia.CyleBex.DataContracts.Tests
{
    /// <summary>Job 14: the cache data saved with Serialize and read back with Deserialize.</summary>
    public class CacheTests
    {
        [Fact]
        public void WebCacheDataRoundTripsItsEntries()
        {
            var data = Factory<IWebCacheData>.CreateType();
            Assert.Empty(data.ResourceMap);
            // The key mixes query characters and quotes, and the value holds a newline and
            // non-ASCII characters, so the comparison after reading shows that escaping survives
            // both ways.
            data.ResourceMap["http://127.0.0.1:8000/a?x=1&y=\"2\""] = "line1\nline2 \u00e9\u2603";
            // A null value must come back as a null entry, not as a dropped key.
            data.ResourceMap["gone"] = null;

            var read = Contracts.Read<IWebCacheData>(Factory<IWebCacheData>.Serialize(data));

            Assert.Equal(data.ResourceMap, read.ResourceMap);
            // Each CreateType call yields a new instance.
            Assert.NotSame(data, Factory<IWebCacheData>.CreateType());
        }

        [Fact]
        public void CacheEntryDataRoundTripsEntriesWithExactFileTimeStamps()
        {
            // The extra 1234567 ticks add a sub-second part that only an exact file-time round
            // trip keeps.
            var stamp = new DateTime(2026, 12, 13, 10, 11, 12, DateTimeKind.Local).AddTicks(1234567);
            var data = Factory<ICacheEntryData>.CreateType();
            Assert.Empty(data.ResourceMap);
            var entry = Factory<ICacheEntry>.CreateType();
            entry.HasDownloaded = true;
            entry.FileName = "a.zip";
            entry.Directory = "cache/a";
            entry.References = 3;
            entry.Timestamp = stamp;
            data.ResourceMap["asset:a"] = entry;
            var other = Factory<ICacheEntry>.CreateType();
            other.Timestamp = DateTime.FromFileTime(1);
            data.ResourceMap["asset:b"] = other;

            var json = Factory<ICacheEntryData>.Serialize(data);
            var read = Contracts.Read<ICacheEntryData>(json);

            Assert.Equal(new[] { "asset:a", "asset:b" }, read.ResourceMap.Keys);
            var back = read.ResourceMap["asset:a"];
            Assert.True(back.HasDownloaded);
            Assert.Equal("a.zip", back.FileName);
            Assert.Equal("cache/a", back.Directory);
            Assert.Equal(3, back.References);
            Assert.Equal(stamp.ToFileTime(), back.Timestamp.ToFileTime());
            // The JSON stores Timestamp as the bare file-time number, with no quotes.
            Assert.Contains("\"Timestamp\":" + stamp.ToFileTime(), json);
            Assert.Null(read.ResourceMap["asset:b"].FileName);
            Assert.Equal(1, read.ResourceMap["asset:b"].Timestamp.ToFileTime());
        }

        [Fact]
        public void CacheEntryWithoutLocationIsNeverDownloaded()
        {
            // The JSON has a directory but no file name, and HasDownloaded reads false even though
            // the JSON says true, while References is still read.
            var entry = Contracts.Read<ICacheEntry>("""{"HasDownloaded":true,"Directory":"d","References":2}""");

            Assert.False(entry.HasDownloaded);
            Assert.Equal(2, entry.References);
        }

        [Fact]
        public void CreateTypeGivesNullForATypeWithNoMaker()
        {
            Assert.Null(Factory<IInitData>.CreateType());
        }
    }
}
