/*
 * Scheduled, tiered bonus that adds an integer FriendsCount.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFriendsBonus : IScheduledBonus, ITieredBonus
    {
        int FriendsCount { get; }
    }
}
