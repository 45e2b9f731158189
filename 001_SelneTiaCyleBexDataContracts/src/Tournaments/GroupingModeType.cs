/*
 * Grouping modes; the zero default is ByTier, with no Unknown member.
 */
namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public enum GroupingModeType
    {
        ByTier,
        ByBet
    }
}
