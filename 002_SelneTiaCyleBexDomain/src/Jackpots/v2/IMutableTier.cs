/*
 * Internal writable tier: extends ITier with status updates, assignment to games by id, and access
 * to its template and template id.
 */
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots.v2
{
	interface IMutableTier : ITier
	{
	    IJackpotTier TierTemplate { get; }

		void Update(IJackpotTierStatus status);

        void AssignGame(int id, IGameJackpotTemplate gameTemplate);
        void UnassignGame(int id);
        bool IsAssignedToGame(int id);

        int TemplateId { get; }
	}
}
