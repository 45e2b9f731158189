/*
 * Holds a currency code and an amount. The decimal amount is narrowed to a float by
 * Convert.ToSingle when the object is constructed.
 */
using System;
using SelneTia.CyleBex.Core.Assertions;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.ProductStore.Impl
{
    internal class Price : IPrice
    {
        public Price(string currency, decimal amount)
        {
            Currency = currency;
            Amount = Convert.ToSingle(amount);
        }

        public float Amount { get; private set; }

        public string Currency { get; private set; }
    }
}
