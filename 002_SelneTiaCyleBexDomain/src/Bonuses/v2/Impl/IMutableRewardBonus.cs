/*
 * Internal try-style contract for updating a bonus prize from a vault instance.
 */
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Bonuses.v2.Impl
{
    internal interface IMutableRewardBonus
    {
        bool TryUpdateVaultPrize(IVaultInstance vault);
    }
}
