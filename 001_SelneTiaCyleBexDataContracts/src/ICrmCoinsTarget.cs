/*
 * CRM target that carries a coin amount as a 64-bit long.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmCoinsTarget : ICrmTarget
    {
        long CoinsAmount { get; }
    }
}
