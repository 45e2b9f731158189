/*
 * Requirement kinds with explicit values, so reordering members keeps their stored integers.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    public enum RequirementType
    {
        Default = 0,
        LightningTier = 1,
        Win = 2,
        Wager = 3,
        BigWinMultiplier = 4,
    }
}
