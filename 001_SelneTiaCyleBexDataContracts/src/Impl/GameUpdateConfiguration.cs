/*
 * Reads the update address and interval from a JSON object. Both keys are read without a presence
 * test, so both are expected in the input.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class GameUpdateConfiguration : IGameUpdateConfiguration
    {
        #region Keys

        private const string UrlKey = "url";
        private const string IntervalKey = "interval";

        #endregion

        #region Properties

        public string Url { get; private set; }
        public int Interval { get; private set; }

        #endregion

        #region Methods

        public void Read(IJSonObject input)
        {
            Url = input[UrlKey].StringValue;
            Interval = input[IntervalKey].Int32Value;
        }

        #endregion
    }
}
