namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// defines the represention of catalog contents as it comes from the server
    /// </summary>
    public interface ICatalogData : IErrorableData
    {
        /// <summary>
        /// gives a newly populated catalog
        /// </summary>
        ICatalog Catalog { get; }
        /// <summary>
        /// The catalog read alongside Catalog in the same reply.
        /// </summary>
        ICatalog UpsaleCatalog { get; }
    }
}
