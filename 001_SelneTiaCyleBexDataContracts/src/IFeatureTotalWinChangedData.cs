/*
 * Reply after a feature's total win changes, carrying the player and the Error.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFeatureTotalWinChangedData : IErrorableData
    {
        IPlayer User { get; }
    }
}
