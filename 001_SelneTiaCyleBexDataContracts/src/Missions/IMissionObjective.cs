/*
 * One mission objective with status, type, name and description, holding mutable collections of
 * targets, limits, conditions and rewards. Conditions are typed as non-generic IRequirement, so
 * reading a target value needs a cast to IRequirement<T>.
 */
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Missions
{
    public interface IMissionObjective
    {
        string InstanceId { get; }
        MissionObjectiveStatusType Status { get; }
        ICollection<IMissionObjectiveTarget> Targets { get; }
        ICollection<IMissionObjectiveLimit> Limits { get; }
        ICollection<IRequirement> Conditions { get; }
        ICollection<IReward> Rewards { get; }
        string Name { get; }
        string Description { get; }
        MissionObjectiveType Type { get; }
    }
}
