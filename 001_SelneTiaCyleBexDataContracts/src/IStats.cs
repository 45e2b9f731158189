/*
 * Lightning season stats for the current season and for all time.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IStats
    {
        ILightningSeasonStats CurrentLightningSeason { get; }
        ILightningSeasonStats AllTime { get; }
    }
}
