/*
 * Builds a requirement object from JSON by switching on its "type" string and passing the whole
 * object to Json.ToObject for the matching class.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl {
    internal class RequirementsFactory {
        private const string TypeKey = "type";
        private const string LightningTierType = "lightning_tier";
        private const string WinType = "win";
        private const string WagerType = "wager";
        private const string BigWinMultiplierType = "big_win_multiplier";

        public static IRequirement Create(IJSonObject input) {
            // The "type" key is read without a Contains check, so the input must carry it.
            switch (input[TypeKey].StringValue) {
                case RequirementsFactory.LightningTierType:
                    return Json.ToObject<LightningTierRequirement>(input);
                case RequirementsFactory.WinType:
                    return Json.ToObject<WinRequirement>(input);
                case RequirementsFactory.WagerType:
                    return Json.ToObject<WagerRequirement>(input);
                case RequirementsFactory.BigWinMultiplierType:
                    return Json.ToObject<BigWinMultiplierRequirement>(input);
                // Unlisted types return null, so callers must check the result.
                default:
                    return null;
            }
        }
    }
}
