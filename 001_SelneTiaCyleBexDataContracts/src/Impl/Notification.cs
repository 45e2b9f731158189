/*
 * Reads a notification definition. Every key is read unconditionally, and the values are stored as
 * they arrive.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class Notification : INotification
    {
        public Notification()
        {
        }

        public int Id { get; private set; }

        public string Title { get; private set; }

        public string Body { get; private set; }

        public string RunAt { get; private set; }

        public bool Vibrate { get; private set; }

        public bool PlaySound { get; private set; }

        public string SoundName { get; private set; }

        public string PromotionCode { get; private set; }

        public string NotificationRef { get; private set; }

        public int Delay { get; private set; }

        public void Read(IJSonObject input)
        {
            Id = input["id"].Int32Value;
            Title = input["title"].StringValue;
            Body = input["body"].StringValue;
            // RunAt stays the raw string from the JSON and is not parsed into a date or time here.
            RunAt = input["run_at"].StringValue;
            Vibrate = input["vibrate"].BooleanValue;
            PlaySound = input["play_sound"].BooleanValue;
            SoundName = input["sound_name"].StringValue;
            PromotionCode = input["promotion_code"].StringValue;
            NotificationRef = input["notification_ref"].StringValue;
            // Delay is a plain integer, and this code gives it no unit.
            Delay = input["delay"].Int32Value;
        }
    }
}
