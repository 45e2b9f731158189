/*
 * Processed spin reply, shaped exactly like IBetSettledData.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IProcessedSpinData : IBetSettledData
    {
    }
}
