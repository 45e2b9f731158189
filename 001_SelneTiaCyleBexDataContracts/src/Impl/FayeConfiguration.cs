using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// The settings "faye" object. Nothing reads a member of it, so Read keeps nothing.
    /// </summary>
    internal class FayeConfiguration : IFayeConfiguration, IJSonReadable
    {
        public FayeConfiguration()
        {
        }

        public void Read(IJSonObject input)
        {
        }
    }
}
