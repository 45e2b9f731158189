namespace SelneTia.CyleBex.DataContracts
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines a badge provider.
    /// </summary>
    public interface IBadges
    {
        /// <summary>
        /// Gets the profile badge id.
        /// </summary>
        /// <value>The profile badge id.</value>
        int? ProfileBadgeId { get; }

        /// <summary>
        /// Gets the badges.
        /// </summary>
        /// <value>The badges.</value>
        ICollection<IBadge> AccountBadges { get; }

        /// <summary>
        /// Gets the season badges
        /// </summary>
        /// <value>The season badges</value>
        IDictionary<string, ICollection<int>> SeasonBadges { get; }
    }
}
