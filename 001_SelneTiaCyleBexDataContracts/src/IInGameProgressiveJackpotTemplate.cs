/*
 * Jackpot template that adds a collection of IJackpotTier tiers.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IInGameProgressiveJackpotTemplate : IJackpotTemplate
    {
        ICollection<IJackpotTier> Tiers { get; }
    }
}
