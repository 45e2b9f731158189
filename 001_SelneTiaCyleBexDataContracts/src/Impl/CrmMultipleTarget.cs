/*
 * Parses a CRM target that holds several other targets and says how they are to be awarded. After
 * the base fields are read, each array entry is turned into a concrete target by CrmTargetFactory
 * from its type string and then reads itself. The "target_to_award" string then maps onto
 * AwardInstruction.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Defines a multiple target.
    /// </summary>
    internal class CrmMultipleTarget : CrmTarget, ICrmMultipleTarget
    {
        private const string TargetsKey = "targets";
        private const string TargetToAwardKey = "target_to_award";
        public CrmMultipleTarget()
        {
        }

        public IEnumerable<ICrmTarget> Targets { get; private set; }

        public AwardInstruction TargetToAward { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // When "targets" is missing or not an array, Targets is not assigned and stays null on
            // a new instance.
            if (input.Contains(TargetsKey) && input[TargetsKey].IsArray)
            {
                var targets = new List<ICrmTarget>();

                foreach (IJSonObject target in input[TargetsKey].ArrayItems)
                {
                    // An entry with no type key is built as a "blank" target.
                    string type = target.Contains(TypeKey) ? target[TypeKey].StringValue : "blank";
                    var crmTarget = CrmTargetFactory.Create(type);
                    crmTarget.Read(target);
                    targets.Add(crmTarget);
                }

                Targets = targets;
            }

            // A missing or JSON-null value leaves TargetToAward at its default, Unknown. Matching
            // is exact, so "All" also falls to Unknown.
            if (input.Contains(TargetToAwardKey) && !input[TargetToAwardKey].IsNull)
            {
                switch (input[TargetToAwardKey].StringValue)
                {
                    case "all":
                        TargetToAward = AwardInstruction.All;
                        break;

                    case "user_choice":
                        TargetToAward = AwardInstruction.UserChoice;
                        break;

                    default:
                        TargetToAward = AwardInstruction.Unknown;
                        break;
                }
            }
        }
    }
}
