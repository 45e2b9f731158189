/*
 * Tier names numbered implicitly; Unknown is 0, Mini 1, Mega 2, Grand 3.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum MultiTierType
    {
        Unknown,
        Mini,
        Mega,
        Grand
    }
}
