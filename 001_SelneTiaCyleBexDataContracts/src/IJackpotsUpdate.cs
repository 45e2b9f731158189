using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Reply that lists jackpot statuses, plus the inherited Error.
    /// </summary>
    public interface IJackpotsUpdate : IErrorableData
    {
        IEnumerable<IJackpotStatus> Jackpots { get; }
    }
}
