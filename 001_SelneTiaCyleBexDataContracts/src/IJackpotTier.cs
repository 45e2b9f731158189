/*
 * One jackpot tier: its type, position, maximum amount, name, win notification flag and qualifying
 * bet.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotTier
    {
        JackpotTemplateType Type { get; }
        int Position { get; }
        long MaxJackpotAmount { get; }
        string Name { get; }
        bool NotifyWins { get; }
        long QualifyingBet { get; }
    }
}
