using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Lightning milestone: an integer amount and the rewards it lists.
    /// </summary>
    public interface ILightningMilestone
    {
        int Amount { get; }
        IEnumerable<IReward> Rewards { get; }
    }
}
