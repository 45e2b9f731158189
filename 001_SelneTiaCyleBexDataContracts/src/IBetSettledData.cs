namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Interface for the data to return when we refresh user/jackpots data after a spin
    /// </summary>
    public interface IBetSettledData : IAfterSpinUpdateData, IErrorableData
    {
        /// <summary>
        /// Gets mega jackpot status
        /// </summary>
        IGlobalVault GlobalVault { get; }
    }
}
