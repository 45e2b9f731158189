namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Season counters as integers: lightning, spins, jackpot wins, bonus and mini-bonus spins, and
    /// tier upgrades.
    /// </summary>
    public interface ILightningSeasonStats
    {
        int Lightning { get; }
        int Spins { get; }
        int JackpotWins { get; }
        int LightningBonusSpins { get; }
        int MiniBonusSpins { get; }
        int TierUpgrades { get; }
    }
}
