/*
 * Details of a jackpot win: winner name, image, profile name and badge, value, template and game
 * ids, and tier position. It also holds notify and current-user flags and optional long and float
 * multipliers.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotWinInfo
    {
        string Name { get; }
        string Image { get; }
        long Value { get; }
        string PlatformAccountId { get; }
        int TemplateId { get; }
        int GameId { get; }
        int Position { get; }
        bool ShouldNotify { get; }
        bool IsCurrentUser { get; }
        long? Multiplier { get; }
        JackpotDisplayType DisplayType { get; }
        string ProfileName { get; }
        IBadge Badge { get; }
        float? ScalableMultiplier { get; }
    }
}
