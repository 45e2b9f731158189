/*
 * Read-only contract for lightning data: amount, spin-to-win increase and percent, and a tier id.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ILightning
    {
        long Amount { get; }

        long SpinToWinIncrease { get; }

        float SpinToWinPercent { get; }
        int TierId { get; }        
    }
}
