/*
 * Reads the geotracking switch and tracking URL from a JSON object; both keys are read without
 * presence tests.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class GeotrackingConfiguration : IGeotrackingConfiguration
    {
        public bool Enabled { get; private set; }
        public string TrackUrl { get; private set; }

        public void Read(IJSonObject input)
        {
            Enabled = input["enabled"].BooleanValue;
            TrackUrl = input["track_url"].StringValue;
        }
    }
}
