/*
 * Contract for loading an interstitial ad, completing through a promise.
 */
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Domain.Crm
{
    public interface ICrmAdsLoader
    {
        IPromise LoadInterstitial();
    }
}
