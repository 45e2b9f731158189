namespace SelneTia.CyleBex.DataContracts
{
    using System.Collections.Generic;

    /// <summary>
    /// defines a possible bet on a line
    /// </summary>
    public interface IBetsPerLine
    {
        /// <summary>
        /// gets a collection of possible bets
        /// </summary>
        IEnumerable<int> Bets { get; }

        /// <summary>
        /// gets the id of this bet line
        /// </summary>
        int id { get; }
    }
}
