/*
 * Progress message carrying objectives and the player.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Missions
{
    public interface IMissionProgressPush
    {
        ICollection<IMissionObjective> Objectives { get; }
        IPlayer User { get; }
    }
}
