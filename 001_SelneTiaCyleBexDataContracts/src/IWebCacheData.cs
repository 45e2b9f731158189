using CodeTitans.JSon;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Extends IJSonSerializable, so implementers handle their own JSON reading and writing.
    /// </summary>
    public interface IWebCacheData : IJSonSerializable
    {
        Dictionary<string,string> ResourceMap { get; }
    }
}
