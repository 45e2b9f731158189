/*
 * Reply to logging an error; it carries only the inherited Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IErrorLoggedData : IErrorableData
    {
    }
}
