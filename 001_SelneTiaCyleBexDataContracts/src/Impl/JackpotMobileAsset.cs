/*
 * Reads one mobile asset entry: a type string mapped to JackpotMobileAssetType, plus a URL and a
 * signature, each from an optional key.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotMobileAsset : IJackpotMobileAsset, IJSonReadable
    {
        private const string TypeKey = "type";
        private const string UrlKey = "url";
        private const string SignatureKey = "signature";

        public JackpotMobileAsset()
        {}

        public JackpotMobileAssetType Type { get; private set; }
        /// <summary>
        /// Keeps the type string exactly as sent, so values that map to Unknown are still available
        /// to callers.
        /// </summary>
        public string RawType { get; private set; }
        public string Url { get; private set; }
        public string Signature { get; private set; }

        public void Read(IJSonObject input)
        {
            // If the type key is absent, both Type and RawType keep their defaults instead of
            // being set to Unknown.
            if(input.Contains(TypeKey))
            {
                RawType = input[TypeKey].StringValue;
                Type = ToJackpotMobileAssetType(RawType);
            }

            if(input.Contains(UrlKey))
            {
                Url = input[UrlKey].StringValue;
            }

            if(input.Contains(SignatureKey))
            {
                Signature = input[SignatureKey].StringValue;
            }
        }

        private JackpotMobileAssetType ToJackpotMobileAssetType(string type)
        {
            // Exact match only: "sd" and "hd" are recognised, and anything else, including "HD" or
            // null, yields Unknown.
            switch (type)
            {
                case "sd":
                    return JackpotMobileAssetType.Sd;
                case "hd":
                    return JackpotMobileAssetType.Hd;
                default:
                    return JackpotMobileAssetType.Unknown;
            }
        }
    }
}
