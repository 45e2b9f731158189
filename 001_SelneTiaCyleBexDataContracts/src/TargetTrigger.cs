/*
 * Trigger kinds where the zero default is None, while Unknown is 1.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum TargetTrigger
    {
        None = 0,
        Unknown = 1,
        CoinsWon = 2,
        CoinsSpent = 3,
        SpinsCount = 4
    }
}
