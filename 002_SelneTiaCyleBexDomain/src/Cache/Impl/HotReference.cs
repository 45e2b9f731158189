using System;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    /// <summary>
    /// A url in use by pending Get/Fetch promises: counts them, and runs the deferred work queued on
    /// Release once the last one is freed.
    /// </summary>
    internal class HotReference
    {
        public string Url;
        public int References;
        public ICacheOptions CacheOptions;
        public IPromise<ICacheEntry> Outcome;

        public event Action Release;

        public void OnRelease()
        {
            var release = Release;
            if (release != null)
                release();
        }
    }
}
