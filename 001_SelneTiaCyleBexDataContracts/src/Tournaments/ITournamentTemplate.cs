/*
 * Tournament template: id, name, run time and run delay as TimeSpan, plus grouping and
 * contribution modes.
 */
using System;

namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface ITournamentTemplate
    {
        int TemplateId { get; }
        string TournamentName { get; }
        TimeSpan RunTime { get; }
        TimeSpan RunDelay { get; }
        GroupingModeType GroupingMode { get; }
        ContributionType Contribution { get; }
    }
}
