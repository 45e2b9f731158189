// Replacement for the outside library CodeTitans (CodeTitans.Bayeux), which no registry serves.
// Written from this project's callers; only the members they use.
using System;
using CodeTitans.JSon;

namespace CodeTitans.Bayeux
{
    /// <summary>
    /// One Bayeux message, a whole reply, or the reason of a failure (then Message may be null).
    /// </summary>
    public class BayeuxConnectionEventArgs : EventArgs
    {
        private readonly string _error;

        public BayeuxConnectionEventArgs(IJSonObject message, string error = null)
        {
            Message = message;
            _error = error;
        }

        public IJSonObject Message { get; private set; }

        public override string ToString()
        {
            return _error ?? (Message != null ? Message.ToString() : string.Empty);
        }
    }
}
