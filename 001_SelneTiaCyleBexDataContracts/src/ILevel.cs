/*
 * Read-only contract for a level: its number, XP value and reward, all as long.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ILevel
    {
        long Number { get; }

        long Xp { get; }

        long Reward { get; }
    }
}
