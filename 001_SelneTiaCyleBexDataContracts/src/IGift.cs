/*
 * Gift settings: display text, a long amount, status, send and collect URLs, action strings, a
 * per-friend cap and two selection flags.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGift
    {
        string Title { get; }
        string Text { get; }
        long Amount { get; }
        string StatusUrl { get; }
        string SendUrl { get; }
        string CollectUrl { get; }
        string Action { get; }
        string ObjectId { get; }
        bool GiftsForNotPlayingFriends { get; }
        int GiftCappingPerFriend { get; }
        bool SelectAll { get; }
    }
}
