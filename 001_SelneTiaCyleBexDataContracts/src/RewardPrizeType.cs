/*
 * Prize kinds, implicitly numbered, with Unknown as the zero default.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum RewardPrizeType
    {
        Unknown,
        Coins,
        Vault,
    }
}
