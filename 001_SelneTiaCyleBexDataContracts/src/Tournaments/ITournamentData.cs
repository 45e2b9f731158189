/*
 * Tournament instance with template, start, end and grace-period times, nullable next start and
 * groups; extending IJSonReadable means implementers also meet that JSON library's reading
 * contract.
 */
using CodeTitans.JSon;
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface ITournamentData : IJSonReadable
    { 
        ITournamentTemplate Template { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        DateTime GracePeriodEnd { get; }
        DateTime? NextStartTime { get; }
        IEnumerable<IGroup> Groups { get; } 
    }
}
