/*
 * Parses a CRM target that awards lightning points. It reads the shared CrmTarget fields, then
 * optional "points" and "award_on" values, then the Type tag.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmLightningPointsTarget : CrmTarget, ICrmLightningPointsTarget
    {
        public CrmLightningPointsTarget()
        {
        }

        #region ICrmLightningPointsTarget Members

        public int Points { get; private set; }
        public string AwardOn { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // Both keys are skipped when missing or JSON null, which leaves Points at 0 and
            // AwardOn null.
            if (input.Contains("points") && !input["points"].IsNull)
            {
                Points = input["points"].Int32Value;
            }

            if (input.Contains("award_on") && !input["award_on"].IsNull)
            {
                AwardOn = input["award_on"].StringValue;
            }

            // Type is set after base.Read, which resets it to Unknown.
            Type = CrmTargetType.LightningPointsCrmTarget;
        }

        #endregion
    }
}
