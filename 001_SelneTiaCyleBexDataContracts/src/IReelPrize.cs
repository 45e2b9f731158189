/*
 * A reel prize identifier paired with its position.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IReelPrize
    {
        int Position { get; }
        int Id { get; }
    }
}
