/*
 * Reads the reply after payments are consumed: the shared error fields, an optional user, the
 * consumed transactions and an optional display ad. Transactions from a "payments" array and from
 * a single "payment" are merged into one list.
 */
using CodeTitans.JSon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class PaymentsConsumedData : ErrorableData, IPaymentsConsumedData
    {
        private const string UserKey = "user";
        private const string PaymentsKey = "payments";
        private const string PaymentKey = "payment";
        private const string DisplayAdKey = "displayad";

        public PaymentsConsumedData()
        {
        }

        public IPlayer User { get; private set; }

        public IEnumerable<IPaymentTransaction> Payments { get; private set; }

        public IDisplayAd DisplayAd { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            if (input != null)
            {
                // One list collects both forms. Array items come first, then the single payment.
                // If both keys are present, the result holds every array item plus one more.
                var list = new List<IPaymentTransaction>();

                if (input.Contains(UserKey))
                {
                    var userData = new Player();
                    userData.Read(input[UserKey]);
                    User = userData;
                }

                // "payments"
                if (input.Contains(PaymentsKey))
                {
                    foreach (var transactionJson in input[PaymentsKey].ArrayItems)
                    {
                        var transactionData = new PaymentTransaction();
                        transactionData.Read(transactionJson);
                        list.Add(transactionData);
                    }
                }

                // "payment"
                if (input.Contains(PaymentKey))
                {
                    // The single payment is built through Json.ToObject instead of an explicit
                    // PaymentTransaction.Read call, and it is appended after the array items.
                    list.Add(Json.ToObject<PaymentTransaction>(input[PaymentKey]));
                }

                if (input.Contains(DisplayAdKey))
                {
                    DisplayAd = Json.ToObject<DisplayAd>(input[DisplayAdKey]);
                }

                // Payments is an empty list when neither key is present. It stays null only when
                // the input itself is null.
                Payments = list;
            }
        }
    }
}
