/*
 * Builds the three CRM collections from one configuration, sharing its deferred-call service and
 * its starting enabled state. It then passes the enabled flag and the listener checks on to all
 * three, in queue, banners, tiles order.
 */
using System;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Collections
{
    internal class CrmStore
    {
        private bool _isEnabled;

        public CrmStore(CrmConfiguration configuration)
        {
            // No collection is built when the deferred call is missing; neither CrmQueue nor the
            // immediate collections check it themselves.
            if (configuration.DeferredCall == null)
                throw new ArgumentException("Crm deferred call can't be null.");

            _isEnabled = configuration.IsEnabled;

            // CrmQueue validates the limit and interval and throws ArgumentException when either
            // is out of range.
            Queue = new CrmQueue(configuration.QueueLimit, configuration.Interval, _isEnabled, configuration.DeferredCall);
            BannersCollection = new CrmBannersCollection(_isEnabled, configuration.DeferredCall);
            TilesCollection = new CrmTilesCollection(_isEnabled, configuration.DeferredCall);
        }

        public ICrmCollection Queue { get; private set; }

        public CrmBannersCollection BannersCollection { get; private set; }

        public ICrmCollection TilesCollection { get; private set; }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                Queue.IsEnabled = _isEnabled;
                BannersCollection.IsEnabled = _isEnabled;
                TilesCollection.IsEnabled = _isEnabled;
            }
        }

        public void CheckItemsWithoutListeners()
        {
            Queue.CheckItemsWithoutListeners();
            BannersCollection.CheckItemsWithoutListeners();
            TilesCollection.CheckItemsWithoutListeners();
        }
    }
}
