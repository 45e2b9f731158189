/*
 * Message wrapping an enumerable of IProgressionMeterReward entries.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IProgressionMeterRewardPush
    {
        IEnumerable<IProgressionMeterReward> Rewards { get; }
    }
}
