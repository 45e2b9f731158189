/*
 * Builds the cache with int.MaxValue as its third constructor argument, then initializes it with
 * the downloader and parallel limit before handing it out.
 */
using SelneTia.CyleBex.Domain.Cache.Impl;

namespace SelneTia.CyleBex.Domain.Cache
{
    public static class Factory
    {
        public static ICache Create(string configFolder, IFileManagerExtension fileManager, IAssistedDownloader downloader, int maxParallelDownloads)
        {
            var cache = new Impl.Cache(configFolder, fileManager, int.MaxValue);
            cache.Initialize(downloader, maxParallelDownloads);

            return cache;
        }
    }
}
