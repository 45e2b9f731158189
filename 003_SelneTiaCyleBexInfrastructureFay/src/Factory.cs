/*
 * Builds Faye clients, returning the concrete FayeClient only through the IFayeClient interface.
 */
using SelneTia.CyleBex.Infrastructure.Faye2.Impl;

namespace SelneTia.CyleBex.Infrastructure.Faye2
{
    public static class Factory
    {
        /// <summary>
        /// allowWebsocket defaults to true and is passed to the new client unchanged.
        /// </summary>
        public static IFayeClient Create(string url, bool allowWebsocket = true)
        {
            return new FayeClient(url, allowWebsocket);
        }
    }
}
