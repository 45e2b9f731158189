using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Mirrors the api type Bonuses::BonusDetails.
    /// Defines a bonus as it is recieved from teh server
    /// </summary>
    public interface IBonus
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        int Id { get; }

        /// <summary>
        /// Gets the type string.
        /// </summary>
        /// <value>The type string.</value>
        string TypeString { get; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        BonusType Type { get; }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>The amount.</value>
        long Amount { get; }

        /// <summary>
        /// Gets display name.
        /// </summary>
        /// <value>The name.</value>
        string DisplayName { get; }

        /// <summary>
        /// Gets the loyalty multipliers
        /// </summary>
        /// <value>The loyalty multipliers</value>
        IEnumerable<ILoyaltyMultiplier> LoyaltyMultipliers { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is collected.
        /// </summary>
        /// <value><c>true</c> if this instance is collected; otherwise, <c>false</c>.</value>
        bool IsCollected { get; }

        /// <summary>
        /// Gets notification text
        /// </summary>
        /// <value>Notification text that will be used to display on toaster messages</value>
        string NotificationText { get; }

        /// <summary>
        /// Gets notification profile
        /// </summary>
        /// <value>Notification profile</value>
        string NotificationProfile { get; }

        /// <summary>
        /// Gets notification title
        /// </summary>
        /// <value>Notification title</value>
        string NotificationTitle { get; }

        /// <summary>
        /// Gets notification ref
        /// </summary>
        /// <value>Notification ref</value>
        string NotificationRef { get; }

        /// <summary>
        /// Gets banner text that is to be displayed on the coin shake.
        /// </summary>
        /// <value>The banner text.</value>
        string BannerText { get; }
    }
}
