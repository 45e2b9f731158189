/*
 * Reply to saving device info; it carries only the inherited Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IDeviceInfoSavedData : IErrorableData
    {
    }
}
