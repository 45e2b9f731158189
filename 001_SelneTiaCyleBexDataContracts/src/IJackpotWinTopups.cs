using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Top-up amounts, keyed by integer tier, for one bet level.
    /// </summary>
    public interface IJackpotWinTopups
    {
        long BetLevel { get; }
        IDictionary<int, long> TopupsPerTier { get; }
    }
}
