namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Reply to event logging; it carries only the inherited Error.
    /// </summary>
    public interface ILogEventsData : IErrorableData
    {
    }
}
