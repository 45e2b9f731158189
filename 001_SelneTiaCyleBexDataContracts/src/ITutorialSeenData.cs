/*
 * Reply to marking the tutorial seen; only the Error is exposed.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ITutorialSeenData : IErrorableData
    {
    }
}
