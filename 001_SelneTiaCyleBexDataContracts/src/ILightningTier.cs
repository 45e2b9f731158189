using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Lightning tier: id, name, a From integer, a badge and its milestones.
    /// </summary>
    public interface ILightningTier
    {
        int Id { get; }
        string Name { get; }
        int From { get; }
        IBadge Badge { get; }
        IEnumerable<ILightningMilestone> Milestones { get; }
    }
}
