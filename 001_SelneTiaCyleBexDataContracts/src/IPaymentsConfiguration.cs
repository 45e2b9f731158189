/*
 * Payments settings holding a resumption-enabled flag and a single product identifier.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPaymentsConfiguration
    {
        bool ResumptionEnabled { get; }
        string ProductId { get; }
    }
}
