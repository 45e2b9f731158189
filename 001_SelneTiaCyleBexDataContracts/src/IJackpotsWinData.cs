using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Jackpot win reply: the statuses, the wins and the player, plus the inherited Error.
    /// </summary>
    public interface IJackpotsWinData : IErrorableData
    {
        IEnumerable<IJackpotStatus> Jackpots { get; }
        IEnumerable<IJackpotWin> JackpotWins { get; }
        IPlayer User { get; }
    }
}
