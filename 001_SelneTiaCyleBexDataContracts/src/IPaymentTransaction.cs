/*
 * Read-only payment record with amount, currency, sandbox flag and identifiers; AmountInCents is
 * typed float like Amount, not as an integer count.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPaymentTransaction
    {
        float Amount { get; }
        string Currency { get; }
        bool Sandbox { get; }
        string TransactionId { get; }
        string ProductId { get; }
        bool TransactionWas { get; }
        string MultiplierId { get; }
        float AmountInCents { get; }
    }
}
