/*
 * Consent prompt data extending IErrorableData: a link, a flag for whether to ask, and prompt
 * text.
 */
namespace SelneTia.CyleBex.DataContracts.GDPR
{
    public interface IGDPRConsentData : IErrorableData
    {
        string Url { get; }
        bool ShouldAsk { get; }
        string PromptText { get; }
    }
}
