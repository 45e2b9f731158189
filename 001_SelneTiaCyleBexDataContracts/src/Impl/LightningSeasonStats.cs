/*
 * Reads season lightning totals: lightning, spins, jackpot wins, lightning bonus spins, mini bonus
 * spins and tier upgrades, all as 32-bit integers. Each key is optional; a missing one leaves its
 * counter unchanged, which is 0 on a new instance.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LightningSeasonStats : ILightningSeasonStats, IJSonReadable
    {
        private const string LightningKey = "lightning";
        private const string SpinsKey = "spins";
        private const string JackpotWinsKey = "jackpot_wins";
        private const string LightningBonusSpinsKey = "lightning_bonus_spins";
        private const string MiniBonusSpinsKey = "mini_bonus_spins";
        private const string TierUpgradesKey = "tier_upgrades";

        public LightningSeasonStats() {}

        public int Lightning { get; private set; }
        public int Spins { get; private set; }
        public int JackpotWins { get; private set; }
        public int LightningBonusSpins { get; private set; }
        public int MiniBonusSpins { get; private set; }
        public int TierUpgrades { get; private set; }

        /// <summary>
        /// Read only assigns the values that are present, so re-reading a partial object mixes new
        /// counters with earlier ones; use a new instance to start from zero.
        /// </summary>
        public void Read(IJSonObject input)
        {
            if (input.Contains(LightningKey))
            {
				Lightning = input[LightningKey].Int32Value;
            }

            if (input.Contains(SpinsKey))
            {
				Spins = input[SpinsKey].Int32Value;
            }

            if (input.Contains(JackpotWinsKey))
            {
				JackpotWins = input[JackpotWinsKey].Int32Value;
            }

            if (input.Contains(LightningBonusSpinsKey))
            {
				LightningBonusSpins = input[LightningBonusSpinsKey].Int32Value;
            }

            if (input.Contains(MiniBonusSpinsKey))
            {
				MiniBonusSpins = input[MiniBonusSpinsKey].Int32Value;
            }

            if (input.Contains(TierUpgradesKey))
            {
				TierUpgrades = input[TierUpgradesKey].Int32Value;
            }
        }
    }
}
