/*
 * Display modes for notifications, with Unknown as the zero default.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum NotificationMode
    {
        Unknown,
        Toast,
        Popup,
        Banner
    }
}
