/*
 * Reply to collecting a progression meter: an error state plus the player.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class ProgressionMeterCollectedData : ErrorableData, IProgressionMeterCollectedData
    {
        public ProgressionMeterCollectedData()
        {
        }

        public IPlayer User { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // The player is read from the whole reply, not from a nested key.
            User = Json.ToObject<Player>(input);
        }
    }
}
