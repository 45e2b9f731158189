/*
 * Reward kinds with explicit values 0 to 6; the zero default is Unknown.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum RewardType
    {
        Unknown = 0,
        Coins = 1,
        Lightning = 2,
        AllocatedItem = 3,
        Badge = 4,
        ExtraLightningBonus = 5,
        Vault = 6,
    }
}
