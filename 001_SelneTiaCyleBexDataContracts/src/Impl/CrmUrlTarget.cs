/*
 * Parses a CRM target that leads to a URL. The shared CrmTarget fields are read first; then Type
 * is tagged UrlCrmTarget and an optional "target_url" string is stored.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmUrlTarget : CrmTarget, ICrmUrlTarget
    {
        private const string TargetUrlKey = "target_url";

        public CrmUrlTarget()
        {
        }

        #region ICrmUrlTarget Members

        public string TargetUrl { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.UrlCrmTarget;

            // Without this key, TargetUrl stays null.
            if (input.Contains(TargetUrlKey))
            {
                TargetUrl = input[TargetUrlKey].StringValue;
            }
        }

        #endregion
    }
}
