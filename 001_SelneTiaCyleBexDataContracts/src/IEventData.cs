/*
 * Empty marker for event payloads; it declares no members.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IEventData
    {
    }
}
