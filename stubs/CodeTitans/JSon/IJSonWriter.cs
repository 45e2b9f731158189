// Replacement for the outside library CodeTitans (CodeTitans.JSon), which no registry serves.
// Written from this project's callers; only the members they use.
using System;

namespace CodeTitans.JSon
{
    /// <summary>
    /// Writes members into the JSON object that is open.
    /// </summary>
    public interface IJSonWriter
    {
        /// <summary>Writes "name":"value", or "name":null for a null value.</summary>
        void WriteMember(string name, string value);

        void WriteMember(string name, bool value);

        void WriteMember(string name, int value);

        void WriteMember(string name, long value);

        /// <summary>Opens the member "name":{ ... }; disposing the scope closes it.</summary>
        JSonObjectScope WriteObject(string name);
    }

    /// <summary>
    /// A nested object opened by <see cref="IJSonWriter.WriteObject"/>, closed on Dispose.
    /// </summary>
    public sealed class JSonObjectScope : IDisposable
    {
        private readonly JSonWriter _writer;
        private bool _closed;

        internal JSonObjectScope(JSonWriter writer)
        {
            _writer = writer;
        }

        /// <summary>Writes the members of an <see cref="IJSonWritable"/> into this object.</summary>
        public void Write(object value)
        {
            _writer.Write(value);
        }

        public void Dispose()
        {
            if (!_closed)
            {
                _closed = true;
                _writer.WriteObjectEnd();
            }
        }
    }
}
