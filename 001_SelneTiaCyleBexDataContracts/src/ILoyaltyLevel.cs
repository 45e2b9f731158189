namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Loyalty level: id, name, and the long points needed to unlock it.
    /// </summary>
    public interface ILoyaltyLevel
    {
        int Id { get; }
        string Name { get; }
        long PointsToUnlock { get; }
    }
}
