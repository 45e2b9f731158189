/*
 * Win collection result extending IErrorableData with the player.
 */
namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface ITournamentWinCollectedData : IErrorableData
    {
        IPlayer User { get; }
    }
}
