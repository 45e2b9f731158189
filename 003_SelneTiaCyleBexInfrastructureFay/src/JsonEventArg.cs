/*
 * Carries one Bayeux JSON message to handlers of the client's subscribe, unsubscribe and long-poll
 * events.
 */
using System;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.Infrastructure.Faye2
{
    public class JsonEventArg : EventArgs
    {
        public JsonEventArg(IJSonObject obj)
        {
            Value = obj;
        }

        public IJSonObject Value { get; private set; }
    }
}
