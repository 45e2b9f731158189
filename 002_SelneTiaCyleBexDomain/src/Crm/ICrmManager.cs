/*
 * Central CRM contract. It takes a configuration, accepts CRMs through Add with an optional
 * top-priority flag, and hands them out as ICrmItem to listeners keyed by delivery-method and
 * target types. Listeners for removal notifications are registered separately. Both kinds of
 * listener have three unsubscribe forms: by delivery-method type, by listener alone, or by both.
 * Flags switch the manager, the queue, and the banner and tile collections, and the pending flags
 * report whether queued, banner or tile CRMs are waiting. Failures surface through
 * InvocationError.
 */
using System;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Crm
{
    public interface ICrmManager
    {
        event Action<Exception> InvocationError;

        void OnConfiguration(CrmConfiguration config);

        // Subscription involves also pulling CRMs already available
        // in underlying .queue/.collections when subscribing to a 'vault/banners' slot.
        void Subscribe<TDeliveryMethod, TTarget>(Action<ICrmItem> listener)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget;
        void Unsubscribe<TDeliveryMethod>()
            where TDeliveryMethod : ICrmDeliveryMethod;
        /// <summary>
        /// Names no types, so the listener is matched by the delegate alone.
        /// </summary>
        void Unsubscribe(Action<ICrmItem> listener);
        void Unsubscribe<TDeliveryMethod, TTarget>(Action<ICrmItem> listener)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget;

        void SubscribeToRemoving<TDeliveryMethod, TTarget>(Action<ICrmItem> listener)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget;
        void UnsubscribeFromRemoving<TDeliveryMethod>()
            where TDeliveryMethod : ICrmDeliveryMethod;
        void UnsubscribeFromRemoving(Action<ICrmItem> listener);
        void UnsubscribeFromRemoving<TDeliveryMethod, TTarget>(Action<ICrmItem> listener)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget;


        bool IsConfigured { get; }

        bool IsEnabled { get; set; }

        bool IsQueueEnabled { get; set; }

        // Enables or disables both banners and tile banners updates.
        bool IsBannersCollectionEnabled { get; set; }
        bool IsTilesCollectionEnabled { get; set; }

        void Add(ICrm crm, bool topPriority = false);

        bool IsQueuedCrmPending { get; }

        bool IsBannerCrmPending { get; }

        bool IsTileCrmPending { get; }
    }
}
