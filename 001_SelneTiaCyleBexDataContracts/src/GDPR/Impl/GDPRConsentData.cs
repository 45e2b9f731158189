/*
 * Fills a GDPR consent contract from JSON, after the base class has read its part: the prompt
 * text, the consent form URL and whether consent must be asked for. Factory builds this class when
 * callers ask it for IGDPRConsentData.
 */
using SelneTia.CyleBex.DataContracts.Impl;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.GDPR.Impl
{
    class GDPRConsentData : ErrorableData, IGDPRConsentData
    {
        public string PromptText { get; private set; }
        public bool ShouldAsk { get; private set; }
        public string Url { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            PromptText = input["popup_text"].StringValue;
            // The Contains check makes a missing consent_required key read as false, so ShouldAsk
            // is false unless the flag is present and true.
            ShouldAsk = input.Contains("consent_required") && input["consent_required"].BooleanValue;
            Url = input["consent_form_url"].StringValue;
        }
    }
}
