/*
 * Returns jackpot_data_timestamp from a JSON object as a DateTime, treating the number as Unix
 * epoch seconds, or null when the key is absent.
 */
using CodeTitans.JSon;
using System;

namespace SelneTia.CyleBex.DataContracts.Jackpots.Impl
{
    internal class JackpotDataTimestampParser
    {
        private const string JackpotDataTimestampKey = "jackpot_data_timestamp";

        public static DateTime? GetTimestamp(IJSonObject input)
        {
            if (input.Contains(JackpotDataTimestampKey))
            {
                return input[JackpotDataTimestampKey].ToDateTimeValue(JSonDateTimeKind.UnixEpochSeconds);
            }

            return null;
        }
    }
}
