/*
 * Result of consuming payments, extending IErrorableData, with the player, an enumerable of
 * IPaymentTransaction records and an IDisplayAd.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IPaymentsConsumedData : IErrorableData
    {
        IPlayer User { get; }
        IEnumerable<IPaymentTransaction> Payments { get; }
        IDisplayAd DisplayAd { get; }
    }
}
