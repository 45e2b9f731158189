/*
 * Corner positions numbered implicitly, so the zero default is Unknown.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum IntercomNotificationPosition
    {
        Unknown,
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft
    }
}
