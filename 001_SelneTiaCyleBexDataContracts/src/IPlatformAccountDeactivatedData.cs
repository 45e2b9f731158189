/*
 * Deactivation result extending IErrorableData with one flag for whether the account was
 * deactivated.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPlatformAccountDeactivatedData : IErrorableData
    {
        bool Deactivated { get; }
    }
}
