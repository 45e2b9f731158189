/*
 * Result of creating a payment, extending IErrorableData, that carries the player, the
 * IPaymentTransaction and an enumerable of upsale wheel multipliers.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IPaymentCreatedData : IErrorableData
    {
        IPlayer User { get; }
        IPaymentTransaction Payment { get; }
        IEnumerable<IUpsaleWheelMultiplier> UpsaleWheelMultipliers { get; }
    }
}
