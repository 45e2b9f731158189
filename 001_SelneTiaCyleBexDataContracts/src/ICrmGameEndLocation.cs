/*
 * End location that identifies one game by its integer id.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmGameEndLocation : ICrmEndLocation
    {
        int GameId { get; }
    }
}
