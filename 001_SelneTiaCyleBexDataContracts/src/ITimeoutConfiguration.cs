namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Timeout rules configuration data contract.
    /// </summary>
    public interface ITimeoutConfiguration
    {
        /// <summary>
        /// Maximum number of seconds allowed for game configuration retrieving from the server.
        /// </summary>
        int MaxGameLoadTime { get; }

        /// <summary>
        /// Maximum number of seconds allowed for game server to respond.
        /// </summary>
        int MaxResponseTime { get; }

        /// <summary>
        /// Total number of high responses that will formally flag the client as unresponsive.
        /// </summary>
        int HighResponsesLimit { get; }
    }
}
