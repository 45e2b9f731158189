using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Lobby asset map from string keys to string values.
    /// </summary>
    public interface ILobbyComponents
    {
        IDictionary<string, string> Assets { get; }
    }
}
