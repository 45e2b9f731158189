// Replacement for the outside library CodeTitans (CodeTitans.JSon), which no registry serves.
// Written from this project's callers; only the members they use. The text is produced by
// System.Text.Json's Utf8JsonWriter, so it always reads back through JSonReader.
using System.IO;
using System.Text;
using System.Text.Json;

namespace CodeTitans.JSon
{
    /// <summary>
    /// Builds compact JSON text.
    /// </summary>
    public class JSonWriter : IJSonWriter
    {
        private readonly MemoryStream _stream = new MemoryStream();
        private readonly Utf8JsonWriter _writer;

        public JSonWriter()
        {
            _writer = new Utf8JsonWriter(_stream);
        }

        public void WriteObjectBegin()
        {
            _writer.WriteStartObject();
        }

        public void WriteObjectEnd()
        {
            _writer.WriteEndObject();
        }

        /// <summary>
        /// Lets an <see cref="IJSonWritable"/> write its members into the open object; no braces are added.
        /// </summary>
        public void Write(object value)
        {
            ((IJSonWritable)value).Write(this);
        }

        public void WriteMember(string name, string value)
        {
            _writer.WriteString(name, value);
        }

        public void WriteMember(string name, bool value)
        {
            _writer.WriteBoolean(name, value);
        }

        public void WriteMember(string name, int value)
        {
            _writer.WriteNumber(name, value);
        }

        public void WriteMember(string name, long value)
        {
            _writer.WriteNumber(name, value);
        }

        public JSonObjectScope WriteObject(string name)
        {
            _writer.WriteStartObject(name);
            return new JSonObjectScope(this);
        }

        /// <summary>The JSON text written so far.</summary>
        public override string ToString()
        {
            _writer.Flush();
            return Encoding.UTF8.GetString(_stream.GetBuffer(), 0, (int)_stream.Length);
        }
    }
}
