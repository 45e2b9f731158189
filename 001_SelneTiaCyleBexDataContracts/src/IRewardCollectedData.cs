namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Contains data about a reward that was previously collected.
    /// </summary>
    public interface IRewardCollectedData
    {
        /// <summary>
        /// This is the unique identifier of the reward that was collected
        /// </summary>
        int Id { get; }
    }
}
