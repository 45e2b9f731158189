/*
 * Scheduled wheel bonus exposing prizes both as raw values and as prize objects, plus a selected
 * prize index.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface ISpinWheelBonus : IScheduledBonus, IBonus
    {
        IEnumerable<long> Prizes { get; }
        IEnumerable<ISpinWheelBonusPrize> PrizesArray { get; }
        int SelectedPrizeIndex { get; }
    }
}
