/*
 * Ties a jackpot template id to its win top-ups per bet level and to scalable multipliers keyed by
 * long.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IGameJackpotTemplate
    {
        int Id { get; }
        ICollection<IJackpotWinTopups> WinTopups { get; }
        IDictionary<long, long> ScalableMultipliers { get; }
    }
}
