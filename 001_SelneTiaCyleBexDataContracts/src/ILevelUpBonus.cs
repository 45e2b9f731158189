namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Bonus with an optional level delta and a levelled-up flag.
    /// </summary>
    public interface ILevelUpBonus : IBonus
    {
        int? LevelDelta { get; }
        bool HasLevelledUp { get; }
    }
}
