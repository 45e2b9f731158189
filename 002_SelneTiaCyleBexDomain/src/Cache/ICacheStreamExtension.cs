namespace SelneTia.CyleBex.Domain.Cache
{
    /// <summary>
    /// Lets a stream receive the expected download size in advance; the hint is advisory.
    /// </summary>
    public interface ICacheStreamExtension
    {
        /// <summary>
        /// non-binding lenth advice
        /// </summary>
        /// <param name="size">Length of the downloaded entry</param>
        void HintLength(long size);
    }
}
