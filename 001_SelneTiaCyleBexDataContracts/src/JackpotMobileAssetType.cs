/*
 * Asset quality choices, implicitly numbered from 0 with Unknown as default.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum JackpotMobileAssetType
    {
        Unknown,
        Sd,
        Hd
    }
}
