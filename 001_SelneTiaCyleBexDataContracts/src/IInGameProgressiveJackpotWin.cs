/*
 * Jackpot win that records the game, multiplier, tier position and Gdk session id.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IInGameProgressiveJackpotWin : IJackpotWin
    {
        int GameId { get; }
        int Multiplier { get; }
        int TierPosition { get; }
        string GdkSessionId { get; }
    }
}
