/*
 * Carries three integer limits read from a JSON object; because the setters are private, only Read
 * assigns them, so all stay zero until it runs.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class TimeoutConfiguration : ITimeoutConfiguration, IJSonReadable
    {
        #region Implementation of ITimeoutConfiguration

        public int MaxGameLoadTime { get; private set; }
        public int MaxResponseTime { get; private set; }
        public int HighResponsesLimit { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        public void Read(IJSonObject input)
        {
            // Each key is read as a 32-bit integer with no presence check.
            MaxGameLoadTime = input["max_game_load_time"].Int32Value;
            MaxResponseTime = input["max_response_time"].Int32Value;
            HighResponsesLimit = input["high_responses_limit"].Int32Value;
        }

        #endregion
    }
}
