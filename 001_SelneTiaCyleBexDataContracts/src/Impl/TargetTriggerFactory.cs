namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// A static utility that can create the correct <see cref="TargetTrigger"/> enum from a string input.
    /// </summary>
    [System.Obsolete("We no longer use target triggers")]
    internal static class TargetTriggerFactory
    {
        /// <summary>
        /// Converts triggerString to a TargetTrigger.
        /// </summary>
        /// <param name="triggerString">A string value that maps to a target trigger</param>
        /// <returns>A valid <see cref="TargetTrigger"/> if it can find one, otherwise <see cref="TargetTrigger.Unknown"/>.</returns>
        public static TargetTrigger ToTrigger(string triggerString)
        {
            // Exact, case-sensitive match; unmatched or null strings give Unknown.
            switch(triggerString)
            {
                case "coins_won":
                    return TargetTrigger.CoinsWon;

                case "coins_spent":
                    return TargetTrigger.CoinsSpent;

                case "spins_count":
                    return TargetTrigger.SpinsCount;
            }

            return TargetTrigger.Unknown;
        }
    }
}
