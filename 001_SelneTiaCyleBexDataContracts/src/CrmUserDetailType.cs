namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// this is used to represent specific fields that need to be gathered from a user.
    /// </summary>
    public enum CrmUserDetailType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Email.
        /// </summary>
        Email = 1,

        /// <summary>
        /// phone.
        /// </summary>
        Phone = 2,

        /// <summary>
        /// name.
        /// </summary>
        Name = 3,

        /// <summary>
        /// Postal Address.
        /// </summary>
        PostalAddress = 4
    }
}
