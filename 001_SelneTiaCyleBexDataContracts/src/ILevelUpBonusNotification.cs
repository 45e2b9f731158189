using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Level-up notification: timestamp and account id as strings, the level, an integer reward,
    /// bets per line, a collected flag and a NotificationMode.
    /// </summary>
    public interface ILevelUpBonusNotification
    {
        string Timestamp { get; }
        string PlatformAccountId { get; }
        int Level { get; }
        int Reward { get; }
        IEnumerable<IBetsPerLine> BetsPerLine { get; }
        bool IsCollected { get; }
        NotificationMode Mode { get; }
    }
}
