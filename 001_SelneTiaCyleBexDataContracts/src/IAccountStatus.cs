namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines an account status wrapper for the player.
    /// </summary>
    public interface IAccountStatus
    {
        /// <summary>
        /// Gets a value indicating whether this account is blocked or not.
        /// </summary>
        /// <value><c>true</c> if this <see cref="IAccountStatus"/> is blocked; otherwise, <c>false</c>.</value>
        bool Blocked { get; }

        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <returns>The display text.</returns>
        string DisplayText { get; }
    }
}
