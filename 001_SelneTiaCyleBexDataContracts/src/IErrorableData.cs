/*
 * Base of many server replies, each of which exposes one IError.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IErrorableData
    {
        IError Error { get; }
    }
}
