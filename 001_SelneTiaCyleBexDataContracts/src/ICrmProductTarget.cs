/*
 * Catalog target under its own type; it inherits Catalogs and adds nothing.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmProductTarget : ICrmCatalogTarget
    {
    }
}
