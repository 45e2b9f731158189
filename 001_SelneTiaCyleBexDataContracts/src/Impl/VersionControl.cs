/*
 * Reads upgrade prompt data from either a "required" or an "optional" object. It records which of
 * the two was found in IsRequired, then copies the version, URL, message and release notes from
 * that object.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class VersionControl : IVersionControl, IJSonReadable
    {
        private const string VersionKey = "version";
        private const string RequiredKey = "required";
        private const string OptionalKey = "optional";
        private const string UpgradeUrlKey = "upgrade_url";
        private const string MessageKey = "message";
        private const string ReleaseNotesKey = "release_notes";
        
        #region Implementation of IVersionControl

        public bool IsRequired { get; private set; }

        public string Version { get; private set; }

        public string UpgradeUrl { get; private set; }

        public string Message { get; private set; }

        public string ReleaseNotes { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        public void Read(IJSonObject input)
        {
            IJSonObject versionControl = null;

            if (input.Contains(RequiredKey)) 
			{
				versionControl = input[RequiredKey];
				IsRequired = true;
			}

			// Checked after "required", so when both objects are present the optional one wins and
			// IsRequired ends false.
			if (input.Contains(OptionalKey)) 
			{
				versionControl = input[OptionalKey];
				IsRequired = false;
			}

			// With neither object present, every property stays at its default: IsRequired false
			// and the strings null.
			if (versionControl != null) 
			{
				// Each field inside the chosen object is optional.
				if (versionControl.Contains(VersionKey)) 
				{
					Version = versionControl[VersionKey].StringValue;
				}

				if (versionControl.Contains(UpgradeUrlKey)) 
				{
					UpgradeUrl = versionControl[UpgradeUrlKey].StringValue;
				}

				if (versionControl.Contains(MessageKey)) 
				{
					Message = versionControl[MessageKey].StringValue;
				}

				if (versionControl.Contains(ReleaseNotesKey))
				{
					ReleaseNotes = versionControl[ReleaseNotesKey].StringValue;
				}
			}
        }

        #endregion
    }
}
