/*
 * Contribution result for a round: platform account, template ids, round start, bet and
 * contribution amounts, and tournament groups as IGroup entries.
 */
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface ITournamentContributionResultPush
    {
        string PlatformAccountId { get; }
        IEnumerable<int> TemplateIds { get; }
        DateTime RoundStartTime { get; }
        long BetAmount { get; }
        long Contribution { get; }
        IEnumerable<IGroup> Tournaments { get; }
    }
}
