/*
 * Base jackpot template: id and type, a wager range as min and max longs, a maximum amount, a
 * scalable flag, display and link types, notification text and thresholds, and requirements.
 * Subtypes add their own tiers.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotTemplate
    {
        int Id { get; }
        JackpotTemplateType Type { get; }
        long MinWager { get; }
        long MaxWager { get; }
        string NotificationText { get; }
        bool IsScalable { get; }
        long MaxJackpotAmount { get; }
        JackpotDisplayType DisplayType { get; }
        ICollection<IRequirement> Requirements { get; }
        ICollection<INotificationThreshold> NotificationThresholds { get; }
        LinkType LinkType { get; }
    }
}
