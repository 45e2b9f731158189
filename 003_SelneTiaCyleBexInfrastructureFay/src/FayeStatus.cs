/*
 * Lists the states a client can report, covering startup, connection, handshake, subscription,
 * processing, shutdown and two failure states.
 */
namespace SelneTia.CyleBex.Infrastructure.Faye2
{
    public enum FayeStatus
    {
        NotInitialized,
        Starting,
        Connecting,
        Disconnected,
        Handshaking,
        Subscribing,
        Subscribed,
        Unsubscribing,
        Unsubscribed,
        Processing,
        Waiting,
        WaitingDone,
        Stopping,
        ConnectionFailed,
        InternalError
    }

}
