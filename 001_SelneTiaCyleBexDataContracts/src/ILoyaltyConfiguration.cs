namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Loyalty settings with a single Show flag.
    /// </summary>
    public interface ILoyaltyConfiguration
    {
        bool Show { get; }
    }
}
