/*
 * In-app messaging settings: app id, API key, notification position, and X and Y padding.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IIntercomIoConfiguration
    {
        string AppId { get; }
        string ApiKey { get; }
        IntercomNotificationPosition Position { get; }
        int PaddingX { get; }
        int PaddingY { get; }
    }
}
