/*
 * Settings for the CRM manager: a polling interval and queue limit (defaults 1 and 30), the
 * enabled flag (default true), an optional expiration and the CRM collaborators, which are all
 * copied by CrmManager.OnConfiguration.
 */
namespace SelneTia.CyleBex.Domain.Crm
{
    public class CrmConfiguration
    {
        private const int DefaultInterval = 1;
        private const int DefaultQueueLimit = 30;

        public CrmConfiguration()
        {
            Interval = DefaultInterval;
            QueueLimit = DefaultQueueLimit;
            IsEnabled = true;
        }

        public int Interval
        {
            get;
            set;
        }

        public int QueueLimit
        {
            get;
            set;
        }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// Null leaves CrmItem.DefaultExpiration unchanged; a value replaces it for every item.
        /// </summary>
        public int? AvailableFor { get; set; }

        public ICrmAssetsDownloader AssetDownloader { get; set; }

        public ICrmAdsLoader AdsLoader { get; set; }

        public ICrmActionLogger ActionLogger { get; set; }

        public ICrmDeferredCall DeferredCall { get; set; }
    }
}
