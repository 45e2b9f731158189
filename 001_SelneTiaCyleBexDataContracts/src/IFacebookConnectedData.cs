/*
 * Reply to an account connect call, carrying the player and the Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFacebookConnectedData : IErrorableData
    {
        IPlayer User { get; }
    }
}
