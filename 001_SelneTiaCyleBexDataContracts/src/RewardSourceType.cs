/*
 * Reward origin kinds; Unknown 0, Mission 1, Objective 2.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum RewardSourceType
    {
        Unknown,
        Mission,
        Objective
    }
}
