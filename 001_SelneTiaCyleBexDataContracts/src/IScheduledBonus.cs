/*
 * Bonus with timing; TimeLeft is nullable so a missing remaining time is representable, alongside
 * receive and expiry times.
 */
using System;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IScheduledBonus : IBonus
    {
        int? TimeLeft { get; }
        DateTime ReceivedAt { get;  }
        DateTime ExpirationDate { get; }
    }
}
