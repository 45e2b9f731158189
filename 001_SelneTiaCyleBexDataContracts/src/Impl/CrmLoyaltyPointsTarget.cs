/*
 * Parses a CRM target that grants loyalty points. It reads the shared CrmTarget fields, then an
 * optional points value, then the Type tag.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmLoyaltyPointsTarget : CrmTarget, ICrmLoyaltyPointsTarget
    {
        public CrmLoyaltyPointsTarget()
        {
        }

        #region ICrmLoyaltyPointsTarget Members

        public int? Points { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // Points stays null, not 0, when the key is missing or JSON null.
            if (input.Contains("points") && !input["points"].IsNull)
            {
                Points = input["points"].Int32Value;
            }

            Type = CrmTargetType.LoyaltyPointsCrmTarget;
        }

        #endregion
    }
}
