/*
 * Byte-level storage accounting per location: query, reclaim and consume space.
 */
namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal interface IStorageController
    {
        long QueryAvailable(string location);

        bool Reclaim(string location, long cbytes);

        bool Consume(string location, long bytes);
    }
}
