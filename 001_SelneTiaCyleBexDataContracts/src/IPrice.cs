namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// A float amount plus a currency string; IProduct uses the same shape for its prices.
    /// </summary>
    public interface IPrice
    {
        float Amount { get; } // Money amount
        string Currency { get; } // Money currency
    }
}
