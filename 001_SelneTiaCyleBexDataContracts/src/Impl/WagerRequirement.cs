/*
 * Reads a wager requirement. The base fields are read first, then Target from threshold and
 * SecondTarget from threshold2, both as 64-bit values. Each is set only when its key is present,
 * and otherwise left unchanged.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class WagerRequirement : Requirement<long>
    {
        const string TargetKey = "threshold";
        const string SecondTargetKey = "threshold2";

        public WagerRequirement() : base(RequirementType.Wager)
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            if (input.Contains(TargetKey))
                Target = input[TargetKey].Int64Value;
            if (input.Contains(SecondTargetKey))
                SecondTarget = input[SecondTargetKey].Int64Value;
        }
    }
}
