using System;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Creates a <see cref="IProgressionMeter"/> object from a <see cref="IJSonObject"/> Type.
    /// </summary>
    internal static class ProgressionMeterFactory
    {
        /// <summary>
        /// Creates the specified json.
        /// </summary>
        /// <param name="json">The json.</param>
        /// <returns>A concrete <see cref="IProgressionMeter"/> implementation.</returns>
        public static IProgressionMeter Create(IJSonObject json)
        {
            // Picks the concrete meter class from "reward_type"; a missing key or an unknown value
            // returns null.
            if (json.Contains(ProgressionMeter.RewardTypeKey))
            {
                string rewardType = json[ProgressionMeter.RewardTypeKey].StringValue;
                switch (rewardType)
                {
                    case "coins":
                        return Json.ToObject<CoinsProgressionMeter>(json);

                    case "allocated_item":
                        return Json.ToObject<AllocatedItemProgressionMeter>(json);

                    // Only unknown values are logged; a missing key returns null without a log
                    // entry.
                    default:
                        Log.Warn(null, "ProgressionMeterFactory: A progression meter must have a reward type associated with it");
                        break;
                }
            }

            return null;
        }
    }
}
