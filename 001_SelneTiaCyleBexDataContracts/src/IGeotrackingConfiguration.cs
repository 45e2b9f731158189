/*
 * Geotracking on/off flag plus a TrackUrl string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGeotrackingConfiguration
    {
        bool Enabled { get; }
        string TrackUrl { get; }
    }
}
