/*
 * Hands the given scheduler to BaseDeferredCall's static Initialise method.
 */
using SelneTia.CyleBex.Core.Async;

namespace SelneTia.CyleBex.Infrastructure
{
    public class Factory
    {
        public Factory()
        {
        }

        public static void Initialise(IScheduler scheduler)
        {
            BaseDeferredCall.Initialise(scheduler);
        }

    }
}
