namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Reward that carries a flag to trigger the side reels.
    /// </summary>
    public interface ILightningReelReward : IReward
    {
        bool TriggerSideReels { get; }
    }
}
