/*
 * Missions settings: a list URL and a TimeSpan timeframe.
 */
using System;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IMissionsConfiguration
    {
        string ListUrl { get; }
        TimeSpan MissionsTimeframe { get; }
    }
}
