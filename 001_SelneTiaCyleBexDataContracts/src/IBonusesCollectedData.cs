using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Data returned when bonuses have been collected
    /// </summary>
    public interface IBonusesCollectedData : IErrorableData
    {
        /// <summary>
        /// The current state of the player (basic style, for efficiency)
        /// </summary>
        IPlayer User { get; }

        /// <summary>
        /// Gets bonuses collected
        /// </summary>
        IEnumerable<IBonus> Bonuses { get; }
    }
}
