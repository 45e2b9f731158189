/*
 * An end location that leads to the lobby and has no fields beyond the raw type. Read tags it
 * LobbyEndLocation after the base reset.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmLobbyEndLocation : CrmEndLocation, ICrmLobbyEndLocation
    {
        public CrmLobbyEndLocation()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmEndLocationType.LobbyEndLocation;
        }
    }
}
