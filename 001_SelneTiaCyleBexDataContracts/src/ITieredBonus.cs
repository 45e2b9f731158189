/*
 * Bonus extended with an enumerable of IBonusTier entries.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface ITieredBonus : IBonus
    {
        IEnumerable<IBonusTier> Tiers { get; }
    }
}
