/*
 * Parses a CRM target aimed at a game category. The shared CrmTarget fields are read first; then
 * the "game_category" string is converted to a GameCategory through
 * GameCategoryFactory.FromString.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmGameCategoryTarget : CrmTarget, ICrmGameCategoryTarget
    {
        private const string GameCategoryKey = "game_category";

        public CrmGameCategoryTarget()
        {
        }

        #region ICrmGameCategoryTarget Members

        public GameCategory GameCategory { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.GameCategoryCrmTarget;

            // Without this key, GameCategory keeps its default value and FromString is not called.
            if (input.Contains(GameCategoryKey))
            {
                GameCategory = GameCategoryFactory.FromString(input[GameCategoryKey].StringValue);
            }
        }

        #endregion
    }
}
