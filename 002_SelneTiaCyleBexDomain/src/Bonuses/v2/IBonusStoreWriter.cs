using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Bonuses.v2
{
    /// <summary>
    /// Writable side of the bonus store; updates arrive as bonus lists or vault instances.
    /// </summary>
    public interface IBonusStoreWriter : IBonusStoreReader
    {
        void UpdateStore(IEnumerable<IBonus> bonuses);
        void UpdateStore(IEnumerable<IVaultInstance> vaultInstances);

        /// <summary>
        /// Populates the store with an initial set of bonuses usually coming from the user instance.
        /// Used to guarantee that bonuses are available even if not updates arrive.
        /// </summary>
        void PopulateStore(IEnumerable<IBonus> bonuses);
    }
}
