/*
 * An event argument that carries one exception, fixed when the argument is built.
 */
using System;

namespace SelneTia.CyleBex.Core.EventArgs
{
    public class ExceptionEventArg : System.EventArgs
    {
        public ExceptionEventArg(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; private set; }
    }
}
