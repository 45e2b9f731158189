/*
 * Template kinds numbered implicitly; MaxJackpotTemplateType is last and equals 6.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum JackpotTemplateType
    {
        Unknown,
        Single,
        MultiTier,
        Sap,
        Wap,
        Fixed,
        MaxJackpotTemplateType
    }
}
