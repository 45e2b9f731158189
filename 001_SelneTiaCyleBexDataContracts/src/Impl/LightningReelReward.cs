/*
 * Reward that can also trigger side reels. The base reward is read first, then the flag.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    using CodeTitans.JSon;

    internal class LightningReelReward : Reward, ILightningReelReward
    {
        private const string TriggerSideReelsKey = "triggers_side_reels";

        public LightningReelReward()
        {
        }

        public bool TriggerSideReels { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // Specific handling of LightningReelReward's properties
            if (input.Contains(TriggerSideReelsKey))
            {
                // The flag stays false when the key is absent.
                TriggerSideReels = input[TriggerSideReelsKey].BooleanValue;
            }
        }
    }
}
