/*
 * Holds an error code and message read from JSON. ErrorableData treats a code of 0 with a null
 * message as no error.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class Error : IError, IJSonReadable
    {
        private static string CodeKey = "code";
        private static string MessageKey = "message";

        public Error()
        {
        }

        public int Code { get; private set; }

        public string Message { get; private set; }

        public void Read(IJSonObject input)
        {
            // A missing key leaves Code at 0 and Message at null.
            if (input.Contains(CodeKey))
            {
                Code = input[CodeKey].Int32Value;
            }

            if (input.Contains(MessageKey))
            {
                Message = input[MessageKey].StringValue;
            }
        }
    }
}
