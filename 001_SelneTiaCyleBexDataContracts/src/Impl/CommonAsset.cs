/*
 * Reads an asset reference from JSON. Provider is optional and stays null when absent, while url
 * and file_signature are indexed directly.
 */
using System.Linq;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class CommonAsset : ICommonAsset, IJSonReadable
    {
        public CommonAsset()
        {
        }

        public string Provider { get; private set; }

        public string Url { get; private set; }

        public string FileSignature { get; private set; }

        public void Read(IJSonObject input)
        {
            if (input.Contains("provider"))
            {
                Provider = input["provider"].StringValue;
            }
            Url = input["url"].StringValue;
            FileSignature = input["file_signature"].StringValue;
        }
    }
}
