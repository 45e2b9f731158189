/*
 * Scheduled bonus that recurs on an interval and lists its prize values alongside the collected
 * ones.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardBonus : IScheduledBonus, IBonus
    {
        int RecurrenceInterval { get; }
        IEnumerable<ICoinRewardPrizeValue> Prizes { get; }
        IEnumerable<ICoinRewardPrizeValue> CollectedPrizes { get; }      
    }
}
