/*
 * Turbo reward bonus with no members beyond IRewardBonus.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ITurboRewardBonus : IRewardBonus
    {
    }
}
