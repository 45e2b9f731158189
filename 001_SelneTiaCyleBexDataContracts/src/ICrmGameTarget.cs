/*
 * CRM target that has both a single GameId and a collection of GameIds.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmGameTarget : ICrmTarget
    {
        int GameId { get; }
        ICollection<int> GameIds { get; }
    }
}
