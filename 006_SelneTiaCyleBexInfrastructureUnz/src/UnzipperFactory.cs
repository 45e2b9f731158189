/*
 * Exposes extraction as one static call that starts an UnzipTask immediately and returns its
 * promise.
 */
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Infrastructure.Unzipper.Impl;

namespace SelneTia.CyleBex.Infrastructure.Unzipper
{
    public class UnzipperFactory
    {
        public static IPromise Extract(string zip, string location)
        {
            return new UnzipTask(zip, location).Outcome;
        }
    }
}
