/*
 * A catalog target read exactly like CrmCatalogTarget, including its "catalogs" array, but
 * retagged ProductCrmTarget afterwards.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmProductTarget : CrmCatalogTarget, ICrmProductTarget
    {
        public CrmProductTarget()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.ProductCrmTarget;
        }
    }
}
