/*
 * One possible tier win, placed by position and labelled with a MultiTierType.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPossibleTierWin
    {
        int Position { get; }
        long Value { get; }
        bool IsQualified { get; }
        MultiTierType MultiTierType { get; }
    }
}
