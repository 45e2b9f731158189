using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Event data created empty through Factory.CreateType; it carries no members.
    /// </summary>
    internal class EventData : IEventData, IJSonReadable
    {
        public EventData()
        {
        }

        public void Read(IJSonObject input)
        {
        }
    }
}
