/*
 * Collect reply with the player and an optional count of collected coins.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotWinCollectedData : IErrorableData
    {
        IPlayer User { get; }
        long? CollectedCoins { get; }
    }
}
