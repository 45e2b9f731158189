/*
 * Holds the Teak on/off flag and secret, filled from a JSON object by Read; the private setters
 * mean only Read changes them.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class TeakConfiguration : ITeakConfiguration, IJSonReadable
    {
        #region Implementation of ITeakConfiguration

        public bool TeakEnabled { get; private set; }

        public string TeakSecret { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        public void Read(IJSonObject input)
        {
            // Unlike the tutorial reader, both keys are read with no presence check.
            TeakEnabled = input["teak_enabled"].BooleanValue;
            TeakSecret = input["teak_secret"].StringValue;
        }

        #endregion
    }
}
