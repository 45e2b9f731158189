using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Loyalty bonus row: name, string id, and cells tagged by loyalty level id.
    /// </summary>
    public interface ILoyaltyBonus
    {
        string BonusName { get; }
        string BonusId { get; }
        IEnumerable<ILoyaltyBonusCell> Cells { get; }
    }
}
