/*
 * A CRM target with only the shared CrmTarget fields. Read tags it BlankCrmTarget after the base
 * resets Type.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmBlankTarget : CrmTarget, ICrmBlankTarget
    {
        public CrmBlankTarget()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.BlankCrmTarget;
        }
    }
}
