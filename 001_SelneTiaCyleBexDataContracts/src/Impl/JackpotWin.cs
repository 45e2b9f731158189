/*
 * Reads a jackpot win from JSON and picks the concrete win subclass from the "type" key. Create
 * looks at that key and hands the object to the matching subclass. Each subclass's Read runs this
 * base Read for the shared fields, and some then override Type.
 */
using System;
using SelneTia.CyleBex.Core.Logging;
using System.Linq;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotWin : IJackpotWin, IJSonReadable
    {
        private const string WinIdKey = "win_id";
        private const string TypeKey = "type";
        private const string TemplateIdKey = "template_id";
        private const string ValueKey = "value";
        private const string CollectedKey = "collected";

        public JackpotWin()
        {
        }

        public int Id { get; private set; }

        public string RawType { get; private set; }

        public JackpotWinType Type { get; protected set; }

        public int TemplateId { get; private set; }

        public long Value { get; private set; }

        public bool IsCollected { get; private set; }

        /// <summary>
        /// Type is reset to Default before anything else, so an overriding Read has to set its own
        /// type after calling this one. RawType keeps the type string exactly as received. The
        /// other fields are optional and keep their current values when absent.
        /// </summary>
        public virtual void Read(IJSonObject input)
        {
            Type = JackpotWinType.Default;

            if (input.Contains(WinIdKey))
            {
                Id = input[WinIdKey].Int32Value;
            }

            if (input.Contains(TypeKey))
            {
                RawType = input[TypeKey].StringValue;
            }

            if (input.Contains(TemplateIdKey))
            {
                TemplateId = input[TemplateIdKey].Int32Value;
            }

            if (input.Contains(ValueKey))
            {
                // The value is read as a double and rounded to a whole number. Math.Round rounds
                // halves to even by default, so 12.5 becomes 12 and 13.5 becomes 14.
                Value = (long)Math.Round(input[ValueKey].DoubleValue);
            }

            if (input.Contains(CollectedKey))
            {
                IsCollected = input[CollectedKey].BooleanValue;
            }
        }

        /// <summary>
        /// Returns null after logging a warning when "type" is missing or unknown, and
        /// JackpotsWinData drops those nulls. The wins use "multi", while JackpotTemplatesFactory
        /// expects "multi_tier" for templates.
        /// </summary>
        public static IJackpotWin Create(IJSonObject input)
        {
            if (!input.Contains(TypeKey))
            {
                Log.Warn(string.Empty, "Jackpot type is not present");
                return null;
            }

            var jackpotType = input[TypeKey].StringValue;
            switch (jackpotType)
            {
                case "single": return Json.ToObject<JackpotSingleWin>(input);
                case "multi": return Json.ToObject<JackpotMultiTierWin>(input);
                case "sap": return Json.ToObject<JackpotSapWin>(input);
                case "wap": return Json.ToObject<JackpotWapWin>(input);
                case "fixed": return Json.ToObject<JackpotFixedWin>(input);
                default: Log.Warn(string.Empty, "Unknown jackpot type: {0}", jackpotType); return null;
            }
        }
    }
}
