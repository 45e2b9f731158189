/*
 * A CRM target with only the shared CrmTarget fields, tagged ShopCrmTarget after base.Read resets
 * Type.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmShopTarget : CrmTarget, ICrmShopTarget
    {
        public CrmShopTarget()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.ShopCrmTarget;
        }
    }
}
