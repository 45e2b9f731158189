using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Interface for the data to return when we refresh user/jackpots data after a spin
    /// </summary>
    public interface IAfterSpinUpdateData : IErrorableData
    {
        /// <summary>
        /// The current state of the player (basic style, for efficiency)
        /// </summary>
        IPlayer User { get; }

        /// <summary>
        /// Gets collection of jackpot wins (one per jackpot won)
        /// </summary>
        IEnumerable<IJackpotWin>JackpotWins { get; }

        /// <summary>
        /// Gets collection of jackpot messages (one per jackpot)
        /// </summary>
        IEnumerable<IJackpotStatus> JackpotStatuses { get; }
    }
}
