/*
 * Version check data: required flag, version text, upgrade URL, message and release notes.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IVersionControl
    {
        bool IsRequired { get; }
        string Version { get; }
        string UpgradeUrl { get; }
        string Message { get; }
        string ReleaseNotes { get; }
    }
}
