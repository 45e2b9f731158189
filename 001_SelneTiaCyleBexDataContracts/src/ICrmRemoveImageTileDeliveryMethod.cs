/*
 * Delivery method that names a tile type, parsed and raw, plus a TileActionId string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmRemoveImageTileDeliveryMethod : ICrmDeliveryMethod
    {
        CrmDeliveryType TileType { get; }
        string RawTileType { get; }
        string TileActionId { get; }
    }
}
