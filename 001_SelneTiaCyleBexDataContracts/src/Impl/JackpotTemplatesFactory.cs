/*
 * Maps a jackpot template type string to a new template object. Matching is exact and
 * case-sensitive; any other string, including an empty one, yields null, so callers must handle a
 * missing template.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal static class JackpotTemplatesFactory
    {
        public static JackpotTemplate Create(string type)
        {
            switch (type)
            {
                case "single": return new JackpotSingleTemplate();
                case "multi_tier": return new JackpotMultiTierTemplate();
                // All three progressive kinds share one class, told apart only by the
                // JackpotTemplateType passed in. For example, "wap" and "fixed" build the same
                // type with different tags.
                case "sap": return new InGameProgressiveJackpotTemplate(JackpotTemplateType.Sap);
                case "wap": return new InGameProgressiveJackpotTemplate(JackpotTemplateType.Wap);
                case "fixed": return new InGameProgressiveJackpotTemplate(JackpotTemplateType.Fixed);
                default: return null;
            }
        }
    }
}
