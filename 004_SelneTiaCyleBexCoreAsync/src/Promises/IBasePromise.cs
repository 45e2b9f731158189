using System;

namespace SelneTia.CyleBex.Core.Promises
{
    /// <summary>
    /// What every promise offers whatever its values: failing it and aborting it.
    /// </summary>
    public interface IBasePromise
    {
        void ReportFail(Exception error);
        void Abort(string message, Exception innerException);
    }
}
