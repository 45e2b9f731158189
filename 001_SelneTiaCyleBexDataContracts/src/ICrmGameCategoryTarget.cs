/*
 * CRM target that carries a single GameCategory value.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmGameCategoryTarget : ICrmTarget
    {
        GameCategory GameCategory { get; }
    }
}
