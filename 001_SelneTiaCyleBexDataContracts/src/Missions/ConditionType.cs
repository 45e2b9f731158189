/*
 * Mission condition kinds; inserting a member shifts the implicit values after it.
 */
namespace SelneTia.CyleBex.DataContracts.Missions
{
    public enum ConditionType
    {
        Unknown,
        BigWinMultiplier,
        SymbolIds,
        Win,
        Wager
    }
}
