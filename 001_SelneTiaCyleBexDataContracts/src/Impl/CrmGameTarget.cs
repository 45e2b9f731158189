/*
 * Parses a CRM target aimed at games. It accepts either a single "game_id" or a "game_ids" array,
 * and exposes both a single GameId and a GameIds list whichever form arrived.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmGameTarget : CrmTarget, ICrmGameTarget
    {
        private const string GameIdKey = "game_id";
        private const string GameIdsKey = "game_ids";
        
        public CrmGameTarget()
        {
        }

        #region ICrmGameTarget Members

        public int GameId { get; private set; }
        public ICollection<int> GameIds { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.GameCrmTarget;
            
            // A non-null game_id takes precedence over game_ids. For example,
            // {"game_id":7,"game_ids":[1,2]} gives GameId 7 and GameIds [7].
            if (input.Contains(GameIdKey) && !input[GameIdKey].IsNull)
            {
                GameId = input[GameIdKey].Int32Value;
                GameIds = new List<int> { GameId }.AsReadOnly();
            }
            else
            {
                var gameIds = new List<int>();

                if (input.Contains(GameIdsKey) && !input[GameIdsKey].IsNull)
                {
                    foreach (IJSonObject json in input[GameIdsKey].ArrayItems)
                    {
                        gameIds.Add(json.Int32Value);
                    }
                }

                // GameIds is empty, never null, when neither key holds a value.
                GameIds = gameIds.AsReadOnly();

                // The first listed id becomes GameId; for example, [4,9] gives GameId 4. With an
                // empty list, GameId stays 0.
                if (gameIds.Count > 0)
                {
                    GameId = gameIds[0];
                }
            }
        }

        #endregion
    }
}
