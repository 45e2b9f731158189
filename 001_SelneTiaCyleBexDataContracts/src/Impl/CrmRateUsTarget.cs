/*
 * A CRM target with only shared CrmTarget fields, tagged RateUsCrmTarget once base.Read has reset
 * Type.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmRateUsTarget : CrmTarget, ICrmRateUsTarget
    {
        public CrmRateUsTarget()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.RateUsCrmTarget;
        }
    }
}
