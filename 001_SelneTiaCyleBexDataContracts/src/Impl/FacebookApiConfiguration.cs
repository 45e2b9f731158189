using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// The "facebook_api_settings" object. Nothing reads a member of it, so Read keeps nothing.
    /// </summary>
    internal class FacebookApiConfiguration : IFacebookApiConfiguration, IJSonReadable
    {
        public FacebookApiConfiguration()
        {
        }

        public void Read(IJSonObject input)
        {
        }
    }
}
