/*
 * Reply to adding a favourite game; only the Error is exposed.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFavouriteGameAddedData : IErrorableData
    {
    }
}
