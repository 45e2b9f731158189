/*
 * Reads one gift offer from a JSON object: the display title and text, the amount, the status,
 * send and collect URLs, the action, the object id and the per-friend sending options. Each key is
 * read without a presence test, so the input is expected to carry all eleven.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class Gift : IGift
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public long Amount { get; private set; }
        public string StatusUrl { get; private set; }
        public string SendUrl { get; private set; }
        public string CollectUrl { get; private set; }
        public string Action { get; private set; }
        public string ObjectId { get; private set; }
        public bool GiftsForNotPlayingFriends { get; private set; }
        public int GiftCappingPerFriend { get; private set; }
        public bool SelectAll { get; private set; }

        public void Read(IJSonObject input)
        {
            Title = input["title"].StringValue;
            Text = input["text"].StringValue;
            // Amount is read as a 64-bit value, so amounts beyond the 32-bit range still fit.
            Amount = input["amount"].Int64Value;
            StatusUrl = input["status_url"].StringValue;
            SendUrl = input["send_url"].StringValue;
            CollectUrl = input["collect_url"].StringValue;
            Action = input["action"].StringValue;
            ObjectId = input["object_id"].StringValue;
            GiftsForNotPlayingFriends = input["gifts_for_not_playing_friends"].BooleanValue;
            GiftCappingPerFriend = input["gift_capping_per_friend"].Int32Value;
            SelectAll = input["select_all"].BooleanValue;
        }
    }
}
