namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines a basic badge.
    /// </summary>
    public interface IBadge
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        int Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the image URL.
        /// </summary>
        /// <value>The image URL.</value>
        string ImageURL { get; }

        /// <summary>
        /// Gets the asset id.
        /// </summary>
        /// <value>The asset id.</value>
        string AssetId { get; }
    }
}
