// Replacement for the outside library CodeTitans (CodeTitans.JSon), which no registry serves.
// Written from this project's callers; only the members they use. Parsing is handed on to
// System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace CodeTitans.JSon
{
    /// <summary>
    /// Parses JSON text into <see cref="IJSonObject"/> nodes.
    /// </summary>
    public class JSonReader
    {
        /// <summary>Parses the text; malformed text throws a <see cref="JsonException"/>.</summary>
        public IJSonObject ReadAsJSonObject(string text)
        {
            using (var document = JsonDocument.Parse(text))
            {
                return new JSonElementObject(document.RootElement.Clone());
            }
        }
    }

    /// <summary>
    /// An <see cref="IJSonObject"/> over a System.Text.Json element.
    /// </summary>
    internal sealed class JSonElementObject : IJSonObject
    {
        private readonly JsonElement _element;

        public JSonElementObject(JsonElement element)
        {
            _element = element;
        }

        public IJSonObject this[string name]
        {
            get { return new JSonElementObject(_element.GetProperty(name)); }
        }

        public bool Contains(string name)
        {
            JsonElement value;
            return _element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(name, out value);
        }

        public string StringValue
        {
            get
            {
                switch (_element.ValueKind)
                {
                    case JsonValueKind.Null:
                        return null;
                    case JsonValueKind.String:
                        return _element.GetString();
                    default:
                        return _element.GetRawText();
                }
            }
        }

        public int Int32Value
        {
            get { return checked((int)Int64Value); }
        }

        public long Int64Value
        {
            get
            {
                var text = NumberText();
                long value;
                if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                return checked((long)double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
            }
        }

        public uint UInt32Value
        {
            get { return checked((uint)Int64Value); }
        }

        public float SingleValue
        {
            get { return float.Parse(NumberText(), NumberStyles.Float, CultureInfo.InvariantCulture); }
        }

        public double DoubleValue
        {
            get { return double.Parse(NumberText(), NumberStyles.Float, CultureInfo.InvariantCulture); }
        }

        public bool BooleanValue
        {
            get
            {
                switch (_element.ValueKind)
                {
                    case JsonValueKind.True:
                        return true;
                    case JsonValueKind.False:
                        return false;
                    case JsonValueKind.String:
                        bool value;
                        if (bool.TryParse(_element.GetString(), out value))
                        {
                            return value;
                        }
                        return DoubleValue != 0;
                    default:
                        return DoubleValue != 0;
                }
            }
        }

        public object ObjectValue
        {
            get
            {
                switch (_element.ValueKind)
                {
                    case JsonValueKind.Number:
                        long value;
                        if (_element.TryGetInt64(out value))
                        {
                            return value;
                        }
                        return _element.GetDouble();
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        return BooleanValue;
                    case JsonValueKind.Object:
                    case JsonValueKind.Array:
                        return this;
                    default:
                        return StringValue;
                }
            }
        }

        public bool IsArray
        {
            get { return _element.ValueKind == JsonValueKind.Array; }
        }

        public IEnumerable<IJSonObject> ArrayItems
        {
            get
            {
                return _element.EnumerateArray()
                    .Select(item => item.ValueKind == JsonValueKind.Null ? null : (IJSonObject)new JSonElementObject(item))
                    .ToList();
            }
        }

        public IEnumerable<KeyValuePair<string, IJSonObject>> ObjectItems
        {
            get
            {
                return _element.EnumerateObject()
                    .Select(p => new KeyValuePair<string, IJSonObject>(p.Name, new JSonElementObject(p.Value)))
                    .ToList();
            }
        }

        public IEnumerable<string> Names
        {
            get { return _element.EnumerateObject().Select(p => p.Name).ToList(); }
        }

        public DateTime ToDateTimeValue()
        {
            return ToDateTimeValue(JSonDateTimeKind.Default);
        }

        public DateTime ToDateTimeValue(JSonDateTimeKind kind)
        {
            if (kind == JSonDateTimeKind.Default && _element.ValueKind == JsonValueKind.String)
            {
                return DateTime.Parse(_element.GetString(), CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            }
            return DateTime.UnixEpoch.AddSeconds(DoubleValue);
        }

        public T ToObjectValue<T>()
        {
            if (typeof(T) == typeof(string))
            {
                return (T)(object)StringValue;
            }
            return (T)Convert.ChangeType(ObjectValue, typeof(T), CultureInfo.InvariantCulture);
        }

        public string ToString(string format)
        {
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = format != "c" }))
            {
                _element.WriteTo(writer);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public override string ToString()
        {
            return _element.GetRawText();
        }

        /// <summary>The text of a number or of a numeric string; any other value has no number.</summary>
        private string NumberText()
        {
            if (_element.ValueKind == JsonValueKind.Number)
            {
                return _element.GetRawText();
            }
            if (_element.ValueKind == JsonValueKind.String)
            {
                return _element.GetString();
            }
            throw new InvalidOperationException("The JSON value " + _element.ValueKind + " has no number value");
        }
    }
}
