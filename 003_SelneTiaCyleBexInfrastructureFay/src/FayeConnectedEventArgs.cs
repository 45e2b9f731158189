using System;

namespace SelneTia.CyleBex.Infrastructure.Faye2
{
    /// <summary>
    /// Carries the elapsed time and attempt count of a completed connect; both are fixed at
    /// construction.
    /// </summary>
    public class FayeConnectedEventArgs : EventArgs
    {
        public FayeConnectedEventArgs(TimeSpan timeToConnect, long numberOfAttempts)
        {
            TimeToConnect = timeToConnect;
            NumberOfAttempts = numberOfAttempts;
        }

        /// <summary>
        /// How long it took to connect
        /// </summary>
        public TimeSpan TimeToConnect { get; private set; }

        /// <summary>
        /// The number of attempts made.
        /// </summary>
        public long NumberOfAttempts { get; private set; }
    }
}
