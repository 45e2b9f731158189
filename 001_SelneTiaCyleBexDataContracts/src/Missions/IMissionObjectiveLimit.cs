/*
 * Objective limit with a type, a value, a limit value and a reached flag.
 */
using System;

namespace SelneTia.CyleBex.DataContracts.Missions
{
    public interface IMissionObjectiveLimit
    {
        MissionObjectiveLimitType Type { get; }
        long Value { get; }
        long LimitValue { get; }
        bool Reached { get; }
    }
}
