/*
 * Runtime checks that throw InvalidOperationException on failure, so a broken assumption stops the
 * caller instead of letting it carry on.
 */
using System;

namespace SelneTia.CyleBex.Core.Assertions
{
    /// <summary>
    /// A failed assertion throws.
    /// </summary>
    public static class Assert
    {
        public static void IsNotNull(object value)
        {
            if (value == null)
                throw new InvalidOperationException("Assertion failed: value is null");
        }

        /// <summary>
        /// The message holds both numbers, so IsEqual(2, 3) reports expected 2, got 3.
        /// </summary>
        public static void IsEqual(int expected, int actual)
        {
            if (expected != actual)
                throw new InvalidOperationException(string.Format("Assertion failed: expected {0}, got {1}", expected, actual));
        }
    }
}
