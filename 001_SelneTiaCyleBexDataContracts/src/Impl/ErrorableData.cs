using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Defines a data contract that also holds an error state
    /// </summary>
    internal abstract class ErrorableData : IErrorableData, IJSonReadable
    {
        private static string ErrorKey = "error";

        protected ErrorableData()
        {
        }

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>The error.</value>
        public IError Error { get; private set; }

        /// <summary>
        /// Reads a specifically formatted <see cref="IJSonObject"/>.
        /// </summary>
        /// <param name="input">The input.</param>
        public virtual void Read(IJSonObject input)
        {
            // The error may be nested under "error" or sit at the top level of the reply, so both
            // shapes are accepted.
            Error error = Json.ToObject<Error>(input.Contains(ErrorKey) ? input[ErrorKey] : input);
            // A code of 0 with no message means no error, so Error stays null and callers can test
            // it against null.
            if (error.Message == null && error.Code == 0)
            {
                // No error detected, don't populate it
                Error = null;
                return;
            }
            Error = error;
        }
    }
}
