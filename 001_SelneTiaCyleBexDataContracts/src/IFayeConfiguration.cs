/*
 * Configuration section that IConfiguration exposes as Faye; it declares no members.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFayeConfiguration
    {
    }
}
