/*
 * Notification pairing a mutable collection of vault instances with reward-bonus win details.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardBonusInfoNotification
    {
        ICollection<IVaultInstance> VaultInstances { get; }
        IRewardBonusWinInfo WinInfo { get; }
    }
}
