/*
 * Vault prize extending ICoinRewardPrizeValue with an id, per-minute increment minimum, balance
 * cap and receive time.
 */
using System;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IVaultRewardPrizeValue : ICoinRewardPrizeValue
    {
        int Id { get; }
        long IncrementPerMinuteMin { get;}
        long MaxBalance { get; }
        DateTime ReceivedAt { get; }
    }
}
