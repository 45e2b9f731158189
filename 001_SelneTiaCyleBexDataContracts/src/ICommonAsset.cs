namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines a common asset.
    /// </summary>
    public interface ICommonAsset
    {
        /// <summary>
        /// Gets the provider.
        /// </summary>
        /// <value>
        /// The provider.
        /// </value>
        string Provider { get; }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        string Url { get; }

        /// <summary>
        /// Gets the file signature
        /// </summary>
        string FileSignature { get; }
    }
}
