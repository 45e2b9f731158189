/*
 * Reads the reply after a payment is created: the shared error fields, an optional user, an
 * optional payment transaction and optional upsale wheel multipliers. Each nested part is built by
 * its own reader. A part that is absent or arrives with null input stays null.
 */
using CodeTitans.JSon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class PaymentCreatedData : ErrorableData, IPaymentCreatedData
    {
        private const string UserKey = "user";
        private const string PaymentKey = "payment";
        private const string UpsaleWheelMultipliersKey = "upsale_wheel_multipliers";

        public PaymentCreatedData()
        {
        }

        public IPlayer User { get; private set; }

        public IPaymentTransaction Payment { get; private set; }

        public IEnumerable<IUpsaleWheelMultiplier> UpsaleWheelMultipliers { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            // base.Read runs before this null check, so only the fields in this class are
            // protected by it.
            if (input != null)
            {
                if (input.Contains(UserKey))
                {
                    var userData = new Player();
                    userData.Read(input[UserKey]);
                    User = userData;
                }

                if (input.Contains(PaymentKey))
                {
                    var transactionData = new PaymentTransaction();
                    transactionData.Read(input[PaymentKey]);
                    Payment = transactionData;
                }

                // UpsaleWheelMultipliers stays null when the key is absent, but becomes an empty
                // list when the key holds an empty array. Callers have to check for null.
                if (input.Contains(UpsaleWheelMultipliersKey))
                {
                    var upsaleWheelMultipliers = new List<IUpsaleWheelMultiplier>();
                    foreach (var json in input[UpsaleWheelMultipliersKey].ArrayItems)
                    {
                        var data = new UpsaleWheelMultiplier();
                        data.Read(json);
                        upsaleWheelMultipliers.Add(data);
                    }

                    UpsaleWheelMultipliers = upsaleWheelMultipliers;
                }
            }
        }
    }
}
