/*
 * Game update reply that bundles the player, bonus status, jackpot values and global vault. It
 * also carries the games configuration, allocated items, the progression meter and its rewards,
 * levels and uncollected rewards, alongside the inherited Error.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IGameUpdate : IErrorableData
    {
        IPlayer User { get; }
        IBonusesStatus BonusesStatus { get; }
        IJackpotsUpdate JackpotsUpdate { get; }
        IGlobalVault GlobalVault { get; }
        IGamesConfiguration GamesConfiguration { get; }
        ICollection<IAllocatedItem> AllocatedItems { get; }
        IProgressionMeter ProgressMeter { get; }
        IEnumerable<IProgressionMeterReward> ProgressMeterRewards { get; }
        IEnumerable<ILevel> Levels { get; }
        IEnumerable<IUncollectedReward> UncollectedRewards { get; }
    }
}
