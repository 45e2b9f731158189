/*
 * A multi-action CRM item that lives in the store's tiles collection, which it joins on
 * construction and which decides whether it is enabled and handles its suspension. It reports
 * shown and clicked actions under tile-specific names. On removal it also leaves the manager if it
 * is currently shown, and logs a removed event.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Crm.Impl.Collections;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Items
{
    internal class CrmTileItem : MultiActionCrmItem
    {
        private const string TileClickedAction = "tile_clicked";
        private const string TileShownAction = "tile_shown";

        private readonly ICrmCollection _tilesCollection;

        public CrmTileItem(ICrm crm, CrmManager manager, Type deliveryMethodType, Type targetType) : base(crm, manager, deliveryMethodType, targetType) 
        {
            _tilesCollection = manager.Store.TilesCollection;
            _tilesCollection.Add(this);
        }

        protected override bool IsEnabled
        {
            get { return _tilesCollection.IsEnabled; }
        }

        protected override void Suspend()
        {
            _tilesCollection.Suspend(this);
        }

        /// <summary>
        /// Returns a fresh promise that is dispatched before it is handed back, rather than one
        /// tied to the tile actually closing.
        /// </summary>
        public override IPromise Closed()
        {
            var promise = new Promise();
            promise.Dispatch();
            return promise;
        }

        protected override void Remove()
        {
            _tilesCollection.Remove(this);

            if (IsShown)
            {
                Manager.Remove(this);
            }

            //Log action before disposal
            if (Manager.ActionLogger != null)
            {
                Manager.ActionLogger.LogEvent(RemovedAction, OfferId);
            }

            Dispose();
        }

        /// <summary>
        /// Example: ShownAction becomes "tile_shown" and ClickedAction becomes "tile_clicked"; any
        /// other name, such as RemovedAction, passes through unchanged.
        /// </summary>
        protected override string ModifyActionName(string actionName)
        {
            switch (actionName)
            {
                case ShownAction:
                    return TileShownAction;
                case ClickedAction:
                    return TileClickedAction;
            }

            return actionName;
        }
    }
}
