/*
 * Reads one payment transaction. Every key is optional, and a missing one leaves that property at
 * its default: zero, false or null.
 */
using CodeTitans.JSon;
using System;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class PaymentTransaction : IPaymentTransaction, IJSonReadable
    {
        private const string AmountKey = "amount";
        private const string CurrencyKey = "currency";
        private const string SandboxKey = "sandbox";
        private const string TransactionIdKey = "transaction_id";
        private const string ProductIdKey = "product_id";
        private const string TransactionWasKey = "transaction_was";
        private const string MultiplierIdKey = "multiplier_id";
        private const string AmountInCentsKey = "amount_in_cents";

        public PaymentTransaction()
        {
        }

        /// <summary>
        /// Amount and AmountInCents are read from separate keys. Neither is derived from the other,
        /// so the two can disagree.
        /// </summary>
        public float Amount { get; private set; }

        public string Currency { get; private set; }

        public bool Sandbox { get; private set; }

        public string TransactionId { get; private set; }

        public string ProductId { get; private set; }

        public bool TransactionWas { get; private set; }

        public string MultiplierId { get; private set; }

        public float AmountInCents { get; private set; }

        /// <summary>
        /// Reuses the same PaymentTransaction reader for the single "payment" and for each item of
        /// "payments" in PaymentsConsumedData.
        /// </summary>
        public void Read(IJSonObject input)
        {
            if (input.Contains(AmountKey))
            {
                Amount = input[AmountKey].SingleValue;
            }
            if (input.Contains(CurrencyKey))
            {
                Currency = input[CurrencyKey].StringValue;
            }
            if (input.Contains(SandboxKey))
            {
                Sandbox = input[SandboxKey].BooleanValue;
            }
            if (input.Contains(TransactionIdKey))
            {
                TransactionId = input[TransactionIdKey].StringValue;
            }
            if (input.Contains(ProductIdKey))
            {
                ProductId = input[ProductIdKey].StringValue;
            }
            if (input.Contains(TransactionWasKey))
            {
                TransactionWas = input[TransactionWasKey].BooleanValue;
            }
            if (input.Contains(MultiplierIdKey))
            {
                MultiplierId = input[MultiplierIdKey].StringValue;
            }
            if (input.Contains(AmountInCentsKey))
            {
                AmountInCents = input[AmountInCentsKey].SingleValue;
            }
        }
    }
}
