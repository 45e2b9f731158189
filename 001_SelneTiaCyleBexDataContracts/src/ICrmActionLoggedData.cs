/*
 * Reply to a logged CRM action, carrying the player and the inherited Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmActionLoggedData : IErrorableData
    {
        IPlayer User { get; }
    }
}
