namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines a valid player Asset bundles available for management.
    /// </summary>
    public interface IAssetsConfiguration
    {
        /// <summary>
        /// Gets the asset bundle root URL prefix.
        /// </summary>
        /// <value>The asset bundle root.</value>
        string AssetBundleRoot { get; }

        /// <summary>
        /// Gets the override asset bundle.
        /// </summary>
        /// <value>The override asset bundle.</value>
        string OverrideAssetBundle { get; }
    }
}
