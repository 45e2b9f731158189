/*
 * A CRM target with only the shared CrmTarget fields, tagged ProvidedEmailCrmTarget after
 * base.Read resets Type.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmProvidedEmailTarget : CrmTarget, ICrmProvidedEmailTarget
    {
        public CrmProvidedEmailTarget()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.ProvidedEmailCrmTarget;
        }
    }
}
