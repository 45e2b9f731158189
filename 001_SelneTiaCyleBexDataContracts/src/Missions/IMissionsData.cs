/*
 * Wraps a mutable collection of IMission records.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Missions
{
    public interface IMissionsData
    {
        ICollection<IMission> Missions { get; }
    }
}
