namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines a set of configuration values for the bonus component.
    /// </summary>
    public interface IBonusConfiguration
    {
        /// <summary>
        /// Gets the level up collect enabled.
        /// </summary>
        /// <value>The level up collect enabled.</value>
        bool LevelUpCollectEnabled { get; }
    }
}
