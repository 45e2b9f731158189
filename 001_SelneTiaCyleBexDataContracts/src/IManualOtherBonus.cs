namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Manual bonus subtype with no added members.
    /// </summary>
    public interface IManualOtherBonus : IManualBonus
    {
    }
}
