namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Interface for the data to return when we refresh user/jackpots data after a play symbol placement action
    /// </summary>
    public interface IBetPlacedData : IErrorableData
    {
        /// <summary>
        /// The current state of the player (basic style, for efficiency)
        /// </summary>
        IPlayer User { get; }
    }
}
