/*
 * Reply to toggling sound; it carries only the inherited Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IToggleSoundData : IErrorableData
    {
    }
}
