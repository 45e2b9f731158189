/*
 * Named threshold given as a float percentage.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface INotificationThreshold
    {
        string ThresholdName { get; }
        float ThresholdPercentage { get; }
    }
}
