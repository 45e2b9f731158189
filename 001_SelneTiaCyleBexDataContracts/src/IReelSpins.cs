/*
 * Remaining spin count plus a mutable collection of IReelPrize side-reel prizes.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IReelSpins
    {
        int SpinsLeft { get; }
        ICollection<IReelPrize> SideReelPrizes { get; } 
    }
}
