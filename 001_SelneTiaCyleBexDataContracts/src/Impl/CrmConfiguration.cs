/*
 * Holds CRM settings read from one JSON object: two URLs, an interval, a queue limit and an
 * optional availability value.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmConfiguration : ICrmConfiguration
    {
        #region Constructors

        public CrmConfiguration()
        {
        }

        #endregion

        #region ICrmConfiguration Members

        public string CrmActionUrl { get; private set; }
        public string PromotionUrl { get; private set; }
        public int IntervalTime { get; private set; }
        public int MaxCrmQueue { get; private set; }
        public int? AvailableFor { get; private set; }

        #endregion

        #region IJSonReadable Members

        public void Read(IJSonObject input)
        {
            // These four keys are read without a Contains check, unlike available_for, so Read
            // expects all four to be present.
            CrmActionUrl = input["crm_action_url"].StringValue;
            PromotionUrl = input["promotion_url"].StringValue;
            IntervalTime = input["interval_time"].Int32Value;
            MaxCrmQueue = input["max_crm_queue"].Int32Value;

            // AvailableFor stays null when the key is missing or holds JSON null. Any other value
            // is read as a 32-bit integer.
            if (input.Contains("available_for") && !input["available_for"].IsNull)
            {
                AvailableFor = input["available_for"].Int32Value;
            }
        }

        #endregion
    }
}
