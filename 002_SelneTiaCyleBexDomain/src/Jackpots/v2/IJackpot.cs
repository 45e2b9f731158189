/*
 * A jackpot that can be enumerated as tiers. It has a template and a status, looks up tiers by
 * position, and assigns or unassigns games by id, with IsLinked and HasGames flags.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots.v2
{
    public interface IJackpot : IEnumerable<ITier>
    {
        IJackpotTemplate Template { get; }
        IJackpotStatus Status { get; }

        ITier GetTier(int position);

        void AssignGame(int id, IGameJackpotTemplate template);
        void UnassignGame(int id);

        bool IsLinked { get; }
        bool HasGames { get; }
    }
}
