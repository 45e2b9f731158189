/*
 * One possible fixed win: type text, value, qualification flag and allocated item.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPossibleFixedWin
    {
        string Type { get; }
        long Value { get; }
        bool IsQualified { get; }
        IAllocatedItem AllocatedItem { get; }
    }
}
