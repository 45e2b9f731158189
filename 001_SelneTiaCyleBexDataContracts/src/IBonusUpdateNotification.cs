using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines a response from the server containing bonus related information following a bonus collect event.
    /// </summary>
    public interface IBonusUpdateNotification
    {
        /// <summary>
        /// Gets details about the bonus that was collected
        /// </summary>
        /// <value>The bonus statuse</value>
        IBonusesStatus BonusesStatus { get; }

        /// <summary>
        /// Gets vault instances
        /// </summary>
        /// <value>The vault instances</value>
        ICollection<IVaultInstance> VaultInstances { get; }

        /// <summary>
        /// Gets win info that might be sent for tiered bonuses
        /// </summary>
        /// <value>win info</value>
        IRewardBonusWinInfo WinInfo { get; }
    }
}
