/*
 * Jackpot state for one template: the starting fund and long value, a scalable flag, an optional
 * timestamp and the per-tier statuses.
 */
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotStatus
    {
        int TemplateId { get; }
        long StartingFund { get; }
        long Value { get; }
        bool IsScalable { get; }
        DateTime? Timestamp { get; }
        ICollection<IJackpotTierStatus> JackpotTierStatuses { get; }
    }
}
