/*
 * Jackpot asset entry: the type, parsed and raw, a Url and a Signature.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotMobileAsset
    {
        JackpotMobileAssetType Type { get; }
        string RawType { get; }
        string Url { get; }
        string Signature { get; }
    }
}
