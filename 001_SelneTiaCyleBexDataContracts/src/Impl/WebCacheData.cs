/*
 * Stores a string-to-string resource map that Write emits as JSON members and Read fills back from
 * an object's members.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal class WebCacheData : IWebCacheData, IJSonSerializable
	{
        public WebCacheData()
        {
            ResourceMap = new Dictionary<string, string>();
        }

		public void Write(IJSonWriter output)
		{
			foreach (var pair in ResourceMap)
			{
                output.WriteMember(pair.Key, pair.Value);
			}
		}

		public void Read(IJSonObject input)
		{
			foreach (var pair in input.ObjectItems)
			{
				// Dictionary.Add throws on a key already in the map, so reading into a non-empty
				// instance with overlapping keys fails.
				ResourceMap.Add(pair.Key, pair.Value.StringValue);
			}
		}

        public Dictionary<string, string> ResourceMap { get; private set; }
	}
}
