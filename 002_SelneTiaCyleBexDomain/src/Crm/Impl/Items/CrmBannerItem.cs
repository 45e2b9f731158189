/*
 * Banner CRM item that registers itself with the store's banner collection when constructed. It
 * routes its enabled flag, suspension and removal through that collection, and renames the generic
 * shown and clicked actions to banner ones.
 */
using System;
using SelneTia.CyleBex.Domain.Crm.Impl.Collections;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Items
{
    internal class CrmBannerItem : MultiActionCrmItem
    {
        private const string BannerClickedAction = "banner_clicked";
        private const string BannerShownAction = "banner_shown";

        private readonly ICrmCollection _bannersCollection;

        public CrmBannerItem(
            DataContracts.ICrm crm,
            CrmManager manager,
            Type deliveryMethodType,
            Type targetType)
            : base(crm, manager, deliveryMethodType, targetType, false)
        {
            _bannersCollection = manager.Store.BannersCollection;
            // Registration happens inside the constructor, so the collection receives this item
            // before any code that follows construction runs.
            _bannersCollection.Add(this);
        }

        protected override bool IsEnabled
        {
            get
            {
                return _bannersCollection.IsEnabled;
            }
        }

        public override Core.Promises.IPromise Closed()
        {
            var promise = new Core.Promises.Promise();
            // The promise is dispatched before it is returned, so callers waiting on close
            // continue at once.
            promise.Dispatch();

            return promise;
        }

        protected override void Suspend()
        {
            _bannersCollection.Suspend(this);
        }

        protected override void Remove()
        {
            _bannersCollection.Remove(this);

            // The manager is told only about banners that were shown.
            if (IsShown)
            {
                Manager.Remove(this);
            }

            if (Manager.ActionLogger != null)
            {
                Manager.ActionLogger.LogEvent(RemovedAction, OfferId);
            }

            // Dispose comes last, after the collection, the manager and the logger have used the
            // item.
            Dispose();
        }

        protected override string ModifyActionName(string actionName)
        {
            switch (actionName)
            {
                case ShownAction:
                    return BannerShownAction;

                case ClickedAction:
                    return BannerClickedAction;
            }

            return actionName;
        }
    }
}
