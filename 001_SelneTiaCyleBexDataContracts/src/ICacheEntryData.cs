namespace SelneTia.CyleBex.DataContracts
{
    using System.Collections.Generic;
    using CodeTitans.JSon;

    /// <summary>
    /// Defines a mechanism to store the cacaching structures in a persistant way.
    /// </summary>
    public interface ICacheEntryData : IJSonSerializable
    {
        /// <summary>
        /// Gets the resource map.
        /// </summary>
        /// <value>The resource map.</value>
        Dictionary<string, ICacheEntry> ResourceMap { get; }
    }
}
