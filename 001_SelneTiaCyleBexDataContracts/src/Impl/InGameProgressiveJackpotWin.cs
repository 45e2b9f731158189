/*
 * Extends the base jackpot win with a game id, multiplier, tier position and session id, each read
 * from an optional key after the base fields.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class InGameProgressiveJackpotWin : JackpotWin, IInGameProgressiveJackpotWin
    {
        private const string GameIdKey = "game_id";
        private const string MultiplierKey = "multiplier";
        private const string TierPositionKey = "tier_position";
        private const string GdkSessionIdKey = "gdk_session_id";

        public InGameProgressiveJackpotWin()
        {}

        public int GameId { get; private set; }
        public int Multiplier { get; private set; }
        public int TierPosition { get; private set; }
        public string GdkSessionId { get; private set; }

        public override void Read(IJSonObject input)
        {
            // The base fields are read first, and this class only adds its own keys on top of
            // them.
            base.Read(input);

            if (input.Contains(GameIdKey))
            {
                GameId = input[GameIdKey].Int32Value;
            }

            // Multiplier is reset to 1 on every Read, so a payload without a multiplier key means
            // a multiplier of 1, not 0 or an earlier value; the other fields keep their prior
            // values when their keys are absent.
            Multiplier = 1;
            if (input.Contains(MultiplierKey))
            {
                Multiplier = input[MultiplierKey].Int32Value;
            }

            if (input.Contains(TierPositionKey))
            {
                TierPosition = input[TierPositionKey].Int32Value;
            }

            if (input.Contains(GdkSessionIdKey))
            {
                GdkSessionId = input[GdkSessionIdKey].StringValue;
            }
        }
    }
}
