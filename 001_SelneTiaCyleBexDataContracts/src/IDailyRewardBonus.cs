/*
 * Reward bonus subtype that declares no members of its own.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IDailyRewardBonus : IRewardBonus
    {
    }
}
