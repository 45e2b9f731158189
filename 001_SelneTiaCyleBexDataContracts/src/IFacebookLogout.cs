/*
 * Reply to a logout call, carrying the player and the inherited Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFacebookLogout : IErrorableData
    {
        IPlayer User { get; }
    }
}
