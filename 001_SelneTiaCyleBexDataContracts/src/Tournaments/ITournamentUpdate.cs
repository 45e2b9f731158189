/*
 * Update result extending IErrorableData with tournaments, tournament wins and the player.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public interface ITournamentUpdate : IErrorableData
    {
        IEnumerable<ITournamentData> Tournaments { get; }
        IEnumerable<ITournamentWin> TournamentWins { get; }
        IPlayer User { get; }
    }
}
