/*
 * Error carried by replies: an integer code plus a message string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IError
    {
        int Code { get; }
        string Message { get; }
    }
}
