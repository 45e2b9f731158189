/*
 * Pairs a jackpot's status with the details of one win.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotWinInfoPush
    {
        IJackpotStatus Jackpot { get; }
        IJackpotWinInfo WinInfo { get; }
    }
}
