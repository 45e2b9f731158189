/*
 * Reply to a geotracking call; it exposes nothing beyond the Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGeotrackingData : IErrorableData
    {
    }
}
