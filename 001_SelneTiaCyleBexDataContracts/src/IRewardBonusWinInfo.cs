/*
 * Win details for a reward bonus: its BonusType, the winning user and the prize values.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardBonusWinInfo
    {
        BonusType Type { get; }
        IRewardBonusWinningUser User { get; }
        IEnumerable<ICoinRewardPrizeValue> Prizes { get; }
    }
}
