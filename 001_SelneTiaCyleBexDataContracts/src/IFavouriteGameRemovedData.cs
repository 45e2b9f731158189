/*
 * Removal counterpart of IFavouriteGameAddedData, likewise limited to the inherited Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFavouriteGameRemovedData : IErrorableData
    {
    }
}
