namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines the AppsFlyer configuration.
    /// </summary>
    public interface IAppsflyerConfiguration
    {
        /// <summary>
        /// Gets the developer key.
        /// </summary>
        string DeveloperKey { get; }

        /// <summary>
        /// Gets the app id.
        /// </summary>
        string AppId { get; }

        /// <summary>
        /// Gets a value indicating whether event reporting is enabled.
        /// </summary>
        bool EventReportingEnabled { get; }
    }
}
