/*
 * CRM target that points at one TargetUrl string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmUrlTarget : ICrmTarget
    {
        string TargetUrl { get; }
    }
}
