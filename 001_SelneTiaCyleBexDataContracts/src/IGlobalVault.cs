/*
 * Global vault state: an integer value, the last spin and a compensation flag.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGlobalVault
    {
        int Value { get; }
        int LastSpin { get; }
        bool AwardCompensation { get; }
    }
}
