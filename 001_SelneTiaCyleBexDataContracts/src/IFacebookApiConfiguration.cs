/*
 * Empty contract for the API settings object in init data; nothing is declared here.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFacebookApiConfiguration
    {
    }
}
