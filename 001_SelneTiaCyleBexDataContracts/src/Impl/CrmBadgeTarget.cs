/*
 * CRM target that awards a badge. The base target fields are read first, then the badge id and the
 * "award_on" string, each only when its key is present.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    using CodeTitans.JSon;

    internal class CrmBadgeTarget : CrmTarget, ICrmBadgeTarget
    {
        private const string BadgeIdKey = "badge_id";
        private const string AwardOnKey = "award_on";

        public CrmBadgeTarget()
        {
        }

        public int BadgeId { get; private set; }

        public string AwardOn { get; private set; }

        /// <summary>
        /// A string that Read never assigns, so it is null unless set elsewhere.
        /// </summary>
        public new string EndLocationType { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // This runs after base.Read, so it is the value that stands whatever the input holds.
            Type = CrmTargetType.BadgeCrmTarget;

            if (input.Contains(BadgeIdKey))
            {
                this.BadgeId = input[BadgeIdKey].Int32Value;
            }

            if (input.Contains(AwardOnKey))
            {
                this.AwardOn = input[AwardOnKey].StringValue;
            }
        }
    }
}
