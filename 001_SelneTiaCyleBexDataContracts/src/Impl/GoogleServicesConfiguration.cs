/*
 * Reads the Firebase Cloud Messaging project id from the "fcm_project_id" key into
 * FcmProjectNumber. The property stays null when the key is absent.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class GoogleServicesConfiguration : IGoogleServicesConfiguration, IJSonReadable
    {
        #region Implementation of IGoogleServicesConfiguration

        public string FcmProjectNumber { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        public void Read(IJSonObject input)
        {
            if (input.Contains("fcm_project_id"))
            {
                FcmProjectNumber = input["fcm_project_id"].StringValue;
            }
        }

        #endregion
    }
}
