/*
 * Lobby tile for one game. It extends ITileConfiguration with both ids, status, cabinet styling,
 * two multipliers, a Sider string and unlock requirements by level and lightning.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGameTileConfiguration : ITileConfiguration
    {
        int GameTileId { get; }
        int GameId { get; }
        GameStatus Status { get; }
        GameSubstatus Substatus { get; }
        GameCabinet CabinetType { get; }
        GameTopper Topper { get; }
        GameFooter Footer { get; }
        int BigWinMultiplier { get; }
        int XpMultiplier { get; }
        string Sider { get; }
        int UnlockLevel { get; }
        int LightningRequired { get; }
    }
}
