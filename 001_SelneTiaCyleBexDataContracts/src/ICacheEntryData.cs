namespace SelneTia.CyleBex.DataContracts
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines a mechanism to store the cacaching structures in a persistant way.
    /// </summary>
    public interface ICacheEntryData
    {
        /// <summary>
        /// Gets the resource map.
        /// </summary>
        /// <value>The resource map.</value>
        Dictionary<string, ICacheEntry> ResourceMap { get; }
    }
}
