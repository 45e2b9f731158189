namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Bonus that adds an IsReady flag to IBonus.
    /// </summary>
    public interface IManualBonus : IBonus
    {
        bool IsReady { get; }
    }
}
