using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// The "lightning_reward_set" object. Nothing reads a member of it, so Read keeps nothing.
    /// </summary>
    internal class LightningRewardSet : ILightningRewardSet, IJSonReadable
    {
        public LightningRewardSet()
        {
        }

        public void Read(IJSonObject input)
        {
        }
    }
}
