/*
 * Install reply that carries only the player; it has no Error member.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IInstallData
    {
        IPlayer User { get; }
    }
}
