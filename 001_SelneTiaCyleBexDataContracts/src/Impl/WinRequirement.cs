/*
 * Reads a win requirement of type Win. After the base read, Target comes from threshold and
 * SecondTarget from threshold2, both as 64-bit values. Each is set only when its key is present.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class WinRequirement : Requirement<long>
    {
        const string TargetKey = "threshold";
        const string SecondTargetKey = "threshold2";

        public WinRequirement() : base(RequirementType.Win)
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
