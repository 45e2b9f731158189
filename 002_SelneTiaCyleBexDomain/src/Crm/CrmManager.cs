/*
 * Front end of the CRM subsystem. OnConfiguration copies the collaborators out of a
 * CrmConfiguration and builds the state machine and the store. Every member that reads Store,
 * including Subscribe and the enabled and pending flags, needs OnConfiguration to have run first,
 * or it dereferences null. Two lookup tables, keyed by delivery method type and then by target
 * type, hold multicast listener delegates. Show calls the ready listeners and Remove calls the
 * removing listeners for an item's pair of types, and exceptions from listeners are passed to
 * InvocationError. HasListenersFor lets callers check whether a ready listener exists for an item.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Crm.Impl;
using SelneTia.CyleBex.Domain.Crm.Impl.Collections;
using SelneTia.CyleBex.Domain.Crm.Impl.Items;

namespace SelneTia.CyleBex.Domain.Crm
{
    public class CrmManager : ICrmManager
    {
        /// <summary>
        /// Outer key is the delivery method type, inner key the target type; the value is a
        /// multicast delegate that may combine several listeners.
        /// </summary>
        private readonly IDictionary<Type, IDictionary<Type, Action<ICrmItem>>> _crmReadyListeners =
            new Dictionary<Type, IDictionary<Type, Action<ICrmItem>>>();

        /// <summary>
        /// Same layout as _crmReadyListeners, used for listeners called when an item is removed.
        /// </summary>
        private readonly IDictionary<Type, IDictionary<Type, Action<ICrmItem>>> _crmRemovingListeners =
            new Dictionary<Type, IDictionary<Type, Action<ICrmItem>>>();

        public CrmManager()
        {
            
        }

        internal CrmStore Store
        {
            get;
            private set;
        }
        internal ICrmAssetsDownloader Downloader { get; private set; }
        internal ICrmAdsLoader AdsLoader { get; private set; }
        internal ICrmActionLogger ActionLogger { get; private set; }
        internal ICrmDeferredCall DeferredCall { get; private set; }
        internal CrmStateMachine StateMachine { get; private set; }

        public void OnConfiguration(CrmConfiguration configuration)
        {
            Downloader = configuration.AssetDownloader;
            AdsLoader = configuration.AdsLoader;
            ActionLogger = configuration.ActionLogger;
            DeferredCall = configuration.DeferredCall;

            // Each call builds a new state machine and store, so calling it again replaces all
            // existing store state.
            StateMachine = new CrmStateMachine();
            Store = new CrmStore(configuration);

            if(configuration.AvailableFor.HasValue)
            {
                // DefaultExpiration is static, so this setting applies across all managers in the
                // process.
                CrmItem.DefaultExpiration = configuration.AvailableFor.Value;
            }

            // Set last, once every collaborator and the store are in place.
            IsConfigured = true;
        }

        public bool IsConfigured { get; private set; }

        public bool IsEnabled
        {
            get
            {
                return Store.IsEnabled;
            }
            set
            {
                Store.IsEnabled = value;
            }
        }

        public bool IsQueueEnabled
        {
            get
            {
                return Store.Queue.IsEnabled;
            }
            set
            {
                Store.Queue.IsEnabled = value;
            }
        }
        
        public bool IsBannersCollectionEnabled
        {
            get
            {
                return Store.BannersCollection.IsEnabled;
            }
            set
            {
                Store.BannersCollection.IsEnabled = value;
            }
        }
        
        public bool IsTilesCollectionEnabled
        {
            get
            {
                return Store.TilesCollection.IsEnabled;
            }
            set
            {
                Store.TilesCollection.IsEnabled = value;
            }
        }

        /// <summary>
        /// Items are created through CrmItemFactory with this manager passed in; nothing is
        /// returned here.
        /// </summary>
        public void Add(ICrm crm, bool topPriority = false)
        {
            CrmItemFactory.Create(crm, this, topPriority);
        }

        /// <summary>
        /// Listeners are combined with +=, so one pair of types can have several; subscribing the
        /// same delegate twice makes it run twice. The store's items-without-listeners check runs
        /// after the table has been updated.
        /// </summary>
        public void Subscribe<TDeliveryMethod, TTarget>(Action<ICrmItem> listener)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget
        {
            var target = typeof(TTarget);
            var deliveryMethod = typeof(TDeliveryMethod);

            if (_crmReadyListeners.ContainsKey(deliveryMethod))
            {
                var entry = _crmReadyListeners[deliveryMethod];
                if (entry.ContainsKey(target))
                {
                    entry[target] += listener;
                }
                else
                {
                    entry[target] = listener;
                }
            }
            else
            {
                var entry = new Dictionary<Type, Action<ICrmItem>>();
                _crmReadyListeners[deliveryMethod] = entry;
                entry[target] = listener;
            }

            Store.CheckItemsWithoutListeners();
        }

        /// <summary>
        /// Drops every target's listeners for this delivery method at once, whatever target they
        /// were registered with.
        /// </summary>
        public void Unsubscribe<TDeliveryMethod>()
            where TDeliveryMethod : ICrmDeliveryMethod
        {
            _crmReadyListeners.Remove(typeof(TDeliveryMethod));
        }

        public void Unsubscribe(Action<ICrmItem> listener)
        {
            Unsubscribe(listener, _crmReadyListeners);
        }

        public void Unsubscribe<TDeliveryMethod, TTarget>(Action<ICrmItem> listener)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget
        {
            Unsubscribe<TDeliveryMethod, TTarget>(listener, _crmReadyListeners);
        }

        /// <summary>
        /// An item with no matching pair is skipped silently. In a multicast delegate, an exception
        /// from one listener stops the listeners after it.
        /// </summary>
        internal void Show(CrmItem item)
        {
            if (_crmReadyListeners.ContainsKey(item.DeliveryMethodType))
            {
                var byDeliveryMethod = _crmReadyListeners[item.DeliveryMethodType];
                if (byDeliveryMethod.ContainsKey(item.TargetType))
                {
                    try
                    {
                        byDeliveryMethod[item.TargetType](item);
                    }
                    
                    // Exceptions thrown by Crm listeners are reported
                    // through InvocationError
                    catch (Exception ex)
                    {
                        OnInvocationError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// The null check covers the case where nothing has subscribed to InvocationError.
        /// </summary>
        protected virtual void OnInvocationError(Exception e)
        {
            if(InvocationError != null)
            {
                InvocationError(e);
            }
        }

        public event Action<Exception> InvocationError;

        public void SubscribeToRemoving<TDeliveryMethod, TTarget>(Action<ICrmItem> listener)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget
        {
            var target = typeof(TTarget);
            var deliveryMethod = typeof(TDeliveryMethod);

            if (_crmRemovingListeners.ContainsKey(deliveryMethod))
            {
                var entry = _crmRemovingListeners[deliveryMethod];
                if (entry.ContainsKey(target))
                {
                    entry[target] += listener;
                }
                else
                {
                    entry[target] = listener;
                }
            }
            else
            {
                var entry = new Dictionary<Type, Action<ICrmItem>>();
                _crmRemovingListeners[deliveryMethod] = entry;
                entry[target] = listener;
            }
        }

        public void UnsubscribeFromRemoving<TDeliveryMethod>()
            where TDeliveryMethod : ICrmDeliveryMethod
        {
            _crmRemovingListeners.Remove(typeof(TDeliveryMethod));
        }

        public void UnsubscribeFromRemoving(Action<ICrmItem> listener)
        {
            Unsubscribe(listener, _crmRemovingListeners);
        }

        public void UnsubscribeFromRemoving<TDeliveryMethod, TTarget>(Action<ICrmItem> listener)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget
        {
            Unsubscribe<TDeliveryMethod, TTarget>(listener, _crmRemovingListeners);
        }

        /// <summary>
        /// Removes the listener from every pair. Each inner dictionary is enumerated through a copy
        /// because writing to it while enumerating it would throw. When -= leaves null, the key is
        /// removed. Outer delivery-method keys stay even when their inner dictionary becomes empty.
        /// </summary>
        private static void Unsubscribe(Action<ICrmItem> listener,
                                        IDictionary<Type, IDictionary<Type, Action<ICrmItem>>> listeners)
        {
            foreach (var listenersEntry in listeners)
            {
                foreach (var entry in new Dictionary<Type, Action<ICrmItem>>(listenersEntry.Value))
                {
                    listenersEntry.Value[entry.Key] -= listener;
                    if (listenersEntry.Value[entry.Key] == null)
                    {
                        listenersEntry.Value.Remove(entry.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Affects only the given pair; a missing pair or listener is ignored.
        /// </summary>
        private static void Unsubscribe<TDeliveryMethod, TTarget>(Action<ICrmItem> listener, IDictionary<Type, IDictionary<Type, Action<ICrmItem>>> listeners)
            where TDeliveryMethod : ICrmDeliveryMethod
            where TTarget : ICrmTarget
        {
            var deliveryMethod = typeof (TDeliveryMethod);

            if (listeners.ContainsKey(deliveryMethod))
            {
                var target = typeof (TTarget);

                var entry = listeners[deliveryMethod];

                if (entry.ContainsKey(target))
                {
                    entry[target] -= listener;
                    if (entry[target] == null) entry.Remove(target);
                }
            }
        }

        /// <summary>
        /// Each pending flag reports whether the matching store collection holds suspended items.
        /// </summary>
        public bool IsQueuedCrmPending
        {
            get
            {
                return Store.Queue.HasSuspendedItems;
            }
        }

        public bool IsBannerCrmPending
        {
            get
            {
                return Store.BannersCollection.HasSuspendedItems;
            }
        }

        public bool IsTileCrmPending
        {
            get
            {
                return Store.TilesCollection.HasSuspendedItems;
            }
        }

        /// <summary>
        /// Same lookup as Show, but for removing listeners; an exception stops the later listeners
        /// and goes to InvocationError.
        /// </summary>
        internal void Remove(CrmItem item)
        {
            if (_crmRemovingListeners.ContainsKey(item.DeliveryMethodType))
            {
                var byDeliveryMethod = _crmRemovingListeners[item.DeliveryMethodType];
                if (byDeliveryMethod.ContainsKey(item.TargetType))
                {
                    try
                    {
                        byDeliveryMethod[item.TargetType](item);
                    }
                    
                    // Exceptions thrown by Crm listeners are reported
                    // through InvocationError
                    catch(Exception ex)
                    {
                        if(InvocationError != null)
                        {
                            OnInvocationError(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs a ready listener under both the delivery method type and the target type; an empty
        /// inner dictionary left behind by unsubscribing returns false.
        /// </summary>
        internal bool HasListenersFor(CrmItem item)
        {
            return _crmReadyListeners.ContainsKey(item.DeliveryMethodType)
                && _crmReadyListeners[item.DeliveryMethodType].ContainsKey(item.TargetType);
        }
    }
}
