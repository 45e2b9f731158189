/*
 * Reads the missions list URL and the interval for fetching missions from a JSON object.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    using System;
    using CodeTitans.JSon;

    internal class MissionsConfiguration : IMissionsConfiguration, IJSonReadable
    {
        private const string ListUrlKey = "list_url";
        private const string TimeframeKey = "get_missions_timeframe";

        public MissionsConfiguration()
        {
        }

        public string ListUrl { get; private set; }

        public TimeSpan MissionsTimeframe { get; private set; }

        public void Read(IJSonObject input)
        {
            // Unlike the timeframe, "list_url" is read without a Contains check.
            ListUrl = input[ListUrlKey].StringValue;

            if (input.Contains(TimeframeKey))
            {
                // The value is in whole minutes, so 30 gives a half-hour span. When the key is
                // absent the span stays TimeSpan.Zero.
                MissionsTimeframe = TimeSpan.FromMinutes(input[TimeframeKey].Int64Value);
            }
        }
    }
}
