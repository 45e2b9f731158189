// Replacement for the outside library CodeTitans (CodeTitans.Bayeux), which no registry serves.
// Written from this project's callers; only the members they use.
namespace CodeTitans.Bayeux
{
    /// <summary>
    /// Where a <see cref="BayeuxConnection"/> stands with its server.
    /// </summary>
    public enum BayeuxConnectionState
    {
        Disconnected,
        Connecting,
        Connected
    }

    /// <summary>
    /// How the messages after the handshake travel.
    /// </summary>
    public enum BayeuxConnectionTypes
    {
        LongPolling,
        WebSocket
    }
}
