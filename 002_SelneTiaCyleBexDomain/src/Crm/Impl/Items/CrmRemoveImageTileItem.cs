/*
 * Handles a remove-tile message in its constructor: a non-matching delivery method throws
 * ArgumentException, and a received event is logged when an action logger exists. The first tile
 * that TryGetFirstItemLikeOfferId finds for TileActionId is then force-closed.
 */
using System;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Crm.Impl.Collections;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Items
{
    internal class CrmRemoveImageTileItem
    {
        private const string CrmRemovedTileEvent = "crm_removed";
        private const string CrmReceivedEvent = "crm_received";

        public CrmRemoveImageTileItem(ICrm crm, CrmManager manager)
        {
            var removeImageTileMethod = crm.DeliveryMethod as ICrmRemoveImageTileDeliveryMethod;
            if (removeImageTileMethod == null)
            {
                throw new ArgumentException();
            }

            if (manager.ActionLogger != null)
            {
                manager.ActionLogger.LogEvent(CrmReceivedEvent, crm.OfferId);
            }

            var tilesCollection = manager.Store.TilesCollection as CrmTilesCollection;
            CrmItem item;
            // At most one tile is closed per message, even if several match.
            if (manager != null && tilesCollection.TryGetFirstItemLikeOfferId(removeImageTileMethod.TileActionId, out item))
            {
                item.ForcedClosed();
            }
        }
    }
}
