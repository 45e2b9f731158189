/*
 * Reply to a permissions update; only the Error is exposed.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPermissionsUpdatedData : IErrorableData
    {
    }
}
