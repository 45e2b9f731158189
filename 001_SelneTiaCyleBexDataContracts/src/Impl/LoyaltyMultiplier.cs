/*
 * Reads a loyalty multiplier: a loyalty level id and its multiplier as a float. Both keys are read
 * without checks.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LoyaltyMultiplier : ILoyaltyMultiplier, IJSonReadable
    {
        public LoyaltyMultiplier()
        {
        }

        public int LoyaltyLevelId { get; private set; }

        public float Value { get; private set; }

        public void Read(IJSonObject input)
        {
            LoyaltyLevelId = input["loyalty_level_id"].Int32Value;
            Value = input["value"].SingleValue;
        }
    }
}
