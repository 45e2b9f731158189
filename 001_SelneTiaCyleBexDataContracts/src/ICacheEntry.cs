namespace SelneTia.CyleBex.DataContracts
{
    using System;
    using CodeTitans.JSon;

    /// <summary>
    /// Defines an entry in the cache.
    /// </summary>
    public interface ICacheEntry : IJSonSerializable
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance has downloaded.
        /// </summary>
        /// <value><c>true</c> if this instance has downloaded; otherwise, <c>false</c>.</value>
        bool HasDownloaded { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        string FileName { get; set; }

        /// <summary>
        /// Gets or sets the directory.
        /// </summary>
        /// <value>The directory.</value>
        string Directory { get; set; }

        /// <summary>
        /// Gets or sets the references.
        /// </summary>
        /// <value>The references.</value>
        int References { get; set; }

        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        DateTime Timestamp { get; set; }
    }
}
