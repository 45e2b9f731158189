namespace SelneTia.CyleBex.DataContracts
{
    public interface IXpMultiplier
    {
        float Value { get; }
        long XpRequired { get; } // This is the Xp required to get this multiplier
    }
}
