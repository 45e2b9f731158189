/*
 * Experience pair of accumulated Xp as a long and the current level.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPlayerExperience
    {
        long Xp { get; }
        int Level { get; }
    }
}
