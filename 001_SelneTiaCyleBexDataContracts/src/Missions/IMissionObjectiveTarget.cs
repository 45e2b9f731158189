/*
 * Objective target with a value and a nullable target value that may be absent.
 */
using System;

namespace SelneTia.CyleBex.DataContracts.Missions
{
    public interface IMissionObjectiveTarget
    {
        MissionObjectiveTargetType Type { get; }
        long Value { get; }
        long? TargetValue { get; }
    }
}
