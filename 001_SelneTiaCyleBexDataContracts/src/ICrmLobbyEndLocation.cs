/*
 * End location for the lobby; it adds no members to the base.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmLobbyEndLocation : ICrmEndLocation
    {
    }
}
