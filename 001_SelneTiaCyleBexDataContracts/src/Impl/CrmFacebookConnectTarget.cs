/*
 * A CRM target with only the shared CrmTarget fields, tagged FacebookConnectCrmTarget once the
 * base has reset Type.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmFacebookConnectTarget : CrmTarget, ICrmFacebookConnectTarget
    {
        public CrmFacebookConnectTarget()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.FacebookConnectCrmTarget;
        }
    }
}
