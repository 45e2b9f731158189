using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Holds the status of various bonuses, noting what they are awarding etc.
    /// </summary>
    public interface IBonusesStatus : IErrorableData
    {
        /// <summary>
        /// Gets the collection of bonuses as they are on the backend-side.
        /// </summary>
        /// <value>The bonuses.</value>
        IEnumerable<IBonus> Bonuses { get; }
    }
}
