/*
 * Objective kinds with explicit values from 0 to 11, so stored integers keep their meaning when
 * members are reordered or added at the end.
 */
namespace SelneTia.CyleBex.DataContracts.Missions
{
    public enum MissionObjectiveType
    {
        Unknown = 0,
        BetAmount = 1,
        WinAmount = 2,
        TotalSpins = 3,
        TotalJackpots = 4,
        BonusCollection = 5,
        ConsecutiveWins = 6,
        BigWinAmount = 7,
        TotalBigWins = 8,
        TotalSymbols = 9,
        TotalWinningSymbols = 10,
        SymbolWinAmount = 11
    }
}
