namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// AwardInstruction is used to know how mutiple targets are to be treated when the Crm Reward is delivered.
    /// Mirrors salsa api enum Targets::FlexibleTargetTargetToAward
    /// </summary>
    public enum AwardInstruction
    {
        /// <summary>
        /// Unset
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Award all targets in the considered list.
        /// </summary>
        All = 1,

        /// <summary>
        /// Award a single target form the considered list, determined by user choice when the Crm Reward is displayed.
        /// </summary>
        UserChoice = 2,
    }
}
