/*
 * Fills the assets settings from a JSON object. Each key is optional, so a missing key leaves its
 * property null; the object is filled only through Read.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// DTO for the assets section of set configuration API response
    /// </summary>
    internal class AssetsConfiguration : IAssetsConfiguration, IJSonReadable
    {
        #region Implementation of IAssetsConfiguration

        public string AssetBundleRoot { get; private set; }

        public string OverrideAssetBundle { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        public void Read(IJSonObject input)
        {
            // Setters are private, so this is the only place these values come from.
            if (input.Contains("unity_asset_bundles_root"))
            {
                AssetBundleRoot = input["unity_asset_bundles_root"].StringValue;
            }

            if (input.Contains("override_asset_bundle"))
            {
                OverrideAssetBundle = input["override_asset_bundle"].StringValue;
            }
        }

        #endregion
    }
}
