/*
 * Reads a lightning-tier requirement of type LightningTier. After the base read, Target is taken
 * as a 32-bit id from lightning_tier_id and is left unchanged when that key is absent.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class LightningTierRequirement : Requirement<int>
    {
        private const string TargetKey = "lightning_tier_id";

        public LightningTierRequirement() : base(RequirementType.LightningTier)
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            if (input.Contains(TargetKey))
                Target = input[TargetKey].Int32Value;
        }
    }
}
