/*
 * Reads a feature-total-win change response. The base class reads its part of the JSON, and then
 * an optional "user" sub-object becomes a Player through Json.ToObject.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class FeatureTotalWinChangedData : ErrorableData, IFeatureTotalWinChangedData
    {
        private const string UserKey = "user";

        public FeatureTotalWinChangedData()
        {
        }

        #region IFeatureTotalWinChangedData Members

        public IPlayer User { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            // A null input returns before base.Read is called, which leaves User null.
            if (input == null)
            {
                return;
            }

            base.Read(input);

            if (input.Contains(UserKey))
            {
                User = Json.ToObject<Player>(input[UserKey]);
            }
        }

        #endregion
    }
}
