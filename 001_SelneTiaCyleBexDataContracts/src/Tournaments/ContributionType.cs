/*
 * Contribution modes; the zero default is ByBet since no Unknown exists.
 */
namespace SelneTia.CyleBex.DataContracts.Tournaments
{
    public enum ContributionType
    {
        ByBet,
        ByWin
    }
}
