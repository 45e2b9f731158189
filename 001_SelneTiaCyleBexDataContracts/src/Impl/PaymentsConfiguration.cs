/*
 * Reads payment settings: whether resumption is enabled and an optional product id.
 */
using CodeTitans.JSon;
using System;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class PaymentsConfiguration : IPaymentsConfiguration
    {
        private const string ProductIdKey = "initialisation_product";

        public PaymentsConfiguration()
        {
        }

        public bool ResumptionEnabled { get; private set; }

        public string ProductId { get; private set; }

        public void Read(IJSonObject input)
        {
            // "resumption_enabled" is read without a Contains check. The product id, under the key
            // "initialisation_product", is optional and stays null when missing.
            ResumptionEnabled = input["resumption_enabled"].BooleanValue;
            if (input.Contains(ProductIdKey))
            {
                ProductId = input[ProductIdKey].StringValue;
            }
        }
    }
}
