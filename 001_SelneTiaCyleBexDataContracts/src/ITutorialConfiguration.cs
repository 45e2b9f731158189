/*
 * Tutorial settings: a show flag and game configuration kept as a string.
 */
namespace SelneTia.CyleBex.DataContracts 
{
    public interface ITutorialConfiguration
    {
        bool Show { get; }
        string GameConfiguration { get; }
    }
}
