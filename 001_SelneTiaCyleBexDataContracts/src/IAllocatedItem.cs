using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// defines a game unlock
    /// </summary>
    public interface IAllocatedItem
    {
        /// <summary>
        /// gets a string to identify this unlock
        /// </summary>
        string Id { get; }

        /// <summary>
        /// gets the type of allocated item
        /// </summary>
        AllocatedItemType ItemType { get; }

        /// <summary>
        /// gets a description of this unlock
        /// </summary>
        string Description { get; }

        /// <summary>
        /// gets the id of the game for this unlock
        /// </summary>
        int GameId { get; }

        /// <summary>
        /// gets the ids of the games for this unlock
        /// </summary>
        ICollection<int> GameIds { get; }

        /// <summary>
        /// gets asset id of image to represent this unlock
        /// </summary>
        string AssetId { get; }

        /// <summary>
        /// gets a value indicating if this unlock is active or not
        /// </summary>
        bool? Active { get; }

        /// <summary>
        /// gets a number of seconds before this unlock expires
        /// </summary>
        long? SecondsToExpire { get; }

        /// <summary>
        /// gets the expiration type, see ExpirationType
        /// </summary>
        ExpirationType ExpirationType { get; }

        /// <summary>
        /// gets the value of use for the client (multiplier value)
        /// </summary>
        int? Value { get; }
    }
}
