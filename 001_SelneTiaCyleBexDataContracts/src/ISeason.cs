/*
 * Season record with time left, lightning collected, badges and asset names; PreviousSeason is
 * itself an ISeason, so seasons can chain back through earlier ones.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface ISeason
    {
        string Name { get; }
        int TimeLeft { get; }
        bool SeasonInfoPopupSeen { get; }
        ISeason PreviousSeason { get; }
        int LightningCollected { get; }
        ICollection<IBadge> Badges { get; }
        ICollection<string> Assets { get; }
        string AssetName { get; }
    }
}
