/*
 * Scheduled notification: id, title, body, a RunAt string, vibrate and sound flags, sound name,
 * promotion code, reference and integer delay.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface INotification
    {
        int Id { get; }
        string Title { get; }
        string Body { get; }
        string RunAt { get; }
        bool Vibrate { get; }
        bool PlaySound { get; }
        string SoundName { get; }
        string PromotionCode { get; }
        string NotificationRef { get; }
        int Delay { get; }
    }
}
