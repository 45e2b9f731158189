/*
 * Reward bonus subtype with no members of its own.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IInstantRewardBonus : IRewardBonus
    {
    }
}
