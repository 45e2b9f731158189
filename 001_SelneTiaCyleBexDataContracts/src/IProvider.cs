/*
 * Provider record: name, partner id, call endpoint and client authorization URL.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IProvider
    {
        string Name { get; }
        string CallEndpoint { get; }
        string PartnerId { get; }
        string ClientAuthorizationUrl { get; }
    }
}
