/*
 * Contract for running an action after a given time span.
 */
using System;

namespace SelneTia.CyleBex.Domain.Crm
{
    public interface ICrmDeferredCall
    {
        void Execute(TimeSpan time, Action action);
    }
}
