/*
 * Where and how often to request game updates: a Url and an integer Interval.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGameUpdateConfiguration
    {
        string Url { get; }
        int Interval { get; }
    }
}
