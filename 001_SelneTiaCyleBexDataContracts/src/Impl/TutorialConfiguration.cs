/*
 * Reads tutorial settings from a JSON object and tolerates missing keys: Read assigns a property
 * only when its key is present, so absent values keep what they held, which is false and null
 * before any Read.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class TutorialConfiguration : ITutorialConfiguration, IJSonReadable
    {
        private const string ShowKey = "show";
        private const string GameConfigurationKey = "game_configuration";

        #region Implementation of ITutorialConfiguration

        public bool Show { get; private set; }

        public string GameConfiguration { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        public void Read(IJSonObject input)
        {
            if (input.Contains(ShowKey))
            {
                Show = input[ShowKey].BooleanValue;
            }

            // A game_configuration that is present but null is also skipped, leaving
            // GameConfiguration unchanged instead of reading StringValue from a null node.
            if (input.Contains(GameConfigurationKey) && !input[GameConfigurationKey].IsNull)
            {
                GameConfiguration = input[GameConfigurationKey].StringValue;
            }
        }

        #endregion
    }
}
