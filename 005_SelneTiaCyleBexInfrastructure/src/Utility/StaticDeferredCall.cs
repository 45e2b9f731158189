/*
 * Runs an action after a delay through GenericDeferredCall, on the main thread by default, always
 * passing false as its third argument.
 */
using System;
using SelneTia.CyleBex.Core.Async;

namespace SelneTia.CyleBex.Infrastructure.Utility
{
    public sealed class StaticDeferredCall
    {
        public StaticDeferredCall()
        {
        }

        public static void Execute(TimeSpan time, Action action, bool executeOnMainThread = true)
        {
            GenericDeferredCall.Execute(time, action, false, executeOnMainThread);
        }
    }
}
