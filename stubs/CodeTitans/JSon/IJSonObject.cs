// Replacement for the outside library CodeTitans (CodeTitans.JSon), which no registry serves.
// Written from this project's callers; only the members they use.
using System;
using System.Collections.Generic;

namespace CodeTitans.JSon
{
    /// <summary>
    /// How a JSON value is turned into a DateTime.
    /// </summary>
    public enum JSonDateTimeKind
    {
        /// <summary>A date text (read with the invariant culture), or a number of seconds since 1970.</summary>
        Default,
        /// <summary>A number of seconds since 1970-01-01 UTC.</summary>
        UnixEpochSeconds
    }

    /// <summary>
    /// One node of a parsed JSON text: an object, an array or a scalar.
    /// </summary>
    public interface IJSonObject
    {
        /// <summary>The member with the given name; throws when the node is no object or has no such member.</summary>
        IJSonObject this[string name] { get; }

        /// <summary>True when the node is an object holding the member (even with a null value).</summary>
        bool Contains(string name);

        /// <summary>The text of a string, the invariant text of a number, null for JSON null.</summary>
        string StringValue { get; }

        int Int32Value { get; }

        long Int64Value { get; }

        uint UInt32Value { get; }

        float SingleValue { get; }

        double DoubleValue { get; }

        bool BooleanValue { get; }

        /// <summary>The value as a string, long, double or bool; the node itself for objects and arrays; null for JSON null.</summary>
        object ObjectValue { get; }

        bool IsArray { get; }

        /// <summary>The items of an array; a JSON null item is null.</summary>
        IEnumerable<IJSonObject> ArrayItems { get; }

        /// <summary>The members of an object in document order.</summary>
        IEnumerable<KeyValuePair<string, IJSonObject>> ObjectItems { get; }

        IEnumerable<string> Names { get; }

        DateTime ToDateTimeValue();

        DateTime ToDateTimeValue(JSonDateTimeKind kind);

        T ToObjectValue<T>();

        /// <summary>"c" gives compact JSON text, any other format indented JSON text.</summary>
        string ToString(string format);
    }

    public static class JSonObjectExtensions
    {
        extension(IJSonObject node)
        {
            /// <summary>
            /// True for a JSON null: the node of a null member, or the null that ArrayItems gives for
            /// a null item.
            /// </summary>
            public bool IsNull
            {
                get { return node == null || node.ObjectValue == null; }
            }
        }
    }
}
