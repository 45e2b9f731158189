/*
 * Mission record: identity, template text, progression type, status, a time window with TimeLeft,
 * and game assignment with game ids, plus mutable collections of objectives and rewards.
 */
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Missions
{
    public interface IMission
    {
        /// <summary> Not the analytic ID. </summary>
        int Id { get; }
        string InstanceId { get; }
        int TemplateId { get; }
        string TemplateName { get; }
        string TemplateDescription { get; }
        string ProgressionType { get; }
        string Name { get; }
        string Status { get; }
        /// <summary>
        /// Marked Obsolete, so any use is flagged; it stays a plain string.
        /// </summary>
        [Obsolete("Will change to enum when clearly defined")]
        string DisplayType { get; }
        TimeSpan TimeLeft { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        GameAssignmentType GameAssignment { get; }
        ICollection<string> GameIds { get; }
        ICollection<IMissionObjective> Objectives { get; }
        ICollection<IReward> Rewards { get; }
    }
}
