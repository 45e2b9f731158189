/*
 * Profile view grouping a display name with the player's IBadges and IStats.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPlayerProfile
    {
        string ProfileName { get; }
        IBadges Badges { get; }
        IStats Stats { get; }
    }
}
