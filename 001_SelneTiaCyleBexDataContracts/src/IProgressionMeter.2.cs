namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// The non-generic base lets meters with different reward types share one collection.
    /// </summary>
    public interface IProgressionMeter<T> : IProgressionMeter
    {
        T Reward { get; }
    }
}
