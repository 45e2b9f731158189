/*
 * An end location pointing at one game. After the base keeps the raw type, Type is set to
 * GameEndLocation and "game_id" is read as a 32-bit integer.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmGameEndLocation : CrmEndLocation, ICrmGameEndLocation
    {
        private const string GameIdKey = "game_id";

        public CrmGameEndLocation()
        {
        }

        #region ICrmGameEndLocation Members

        public int GameId { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmEndLocationType.GameEndLocation;

            // Without this key, GameId stays 0.
            if (input.Contains(GameIdKey))
            {
                GameId = input[GameIdKey].Int32Value;
            }
        }

        #endregion
    }
}
