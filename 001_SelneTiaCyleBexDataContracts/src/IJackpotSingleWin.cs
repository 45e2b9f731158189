/*
 * Single jackpot win; it adds nothing to IJackpotWin.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotSingleWin : IJackpotWin
    {
    }
}
