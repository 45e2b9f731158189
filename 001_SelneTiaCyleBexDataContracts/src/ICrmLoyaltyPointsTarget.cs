/*
 * CRM target whose Points is nullable, so it may carry no amount at all.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmLoyaltyPointsTarget : ICrmTarget
    {
        int? Points { get; }
    }
}
