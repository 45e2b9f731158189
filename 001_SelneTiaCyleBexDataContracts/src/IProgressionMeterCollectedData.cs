/*
 * Result of collecting a progression meter, extending IErrorableData with the player.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IProgressionMeterCollectedData : IErrorableData
    {
        IPlayer User { get; }
    }
}
