/*
 * One vault instance identified by id with a long value.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IVaultInstance
    {
        int Id { get; }
        long Value { get; }
    }
}
