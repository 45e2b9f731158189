/*
 * Bonus with a ready flag and a long DisplayAmount.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFacebookConnectBonus : IBonus
    {
        bool IsReady { get; }
        long DisplayAmount { get; }
    }
}
