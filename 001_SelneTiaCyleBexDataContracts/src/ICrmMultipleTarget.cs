/*
 * CRM target that groups several targets, with an AwardInstruction named TargetToAward.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmMultipleTarget : ICrmTarget
    {
        IEnumerable<ICrmTarget> Targets { get; }
        AwardInstruction TargetToAward { get; }
    }
}
