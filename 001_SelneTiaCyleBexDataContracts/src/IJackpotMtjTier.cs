/*
 * Jackpot tier tagged with a MultiTierType value.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotMtjTier : IJackpotTier
    {
        MultiTierType MultiTierType { get; }
    }
}
