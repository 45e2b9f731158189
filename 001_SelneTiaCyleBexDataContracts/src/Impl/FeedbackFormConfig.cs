using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// The "feedback_form" object. Nothing reads a member of it, so Read keeps nothing.
    /// </summary>
    internal class FeedbackFormConfig : IFeedbackFormConfig, IJSonReadable
    {
        public FeedbackFormConfig()
        {
        }

        public void Read(IJSonObject input)
        {
        }
    }
}
