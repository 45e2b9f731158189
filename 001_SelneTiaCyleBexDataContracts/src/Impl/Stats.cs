/*
 * Reads lightning season stats for the current season and for all time. Each section is parsed
 * with Json.ToObject into LightningSeasonStats only when its key is present, so a missing section
 * leaves its property null.
 */
using SelneTia.CyleBex.DataContracts.Impl;
using System;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class Stats : IStats, CodeTitans.JSon.IJSonReadable
    {
        const string CurrentSeasonKey = "current_season";
        const string AllTimeKey = "all_time";

        public ILightningSeasonStats CurrentLightningSeason { get; private set; }

        public ILightningSeasonStats AllTime { get; private set; }

        public void Read(CodeTitans.JSon.IJSonObject input)
        {
            if (input.Contains(CurrentSeasonKey))
                CurrentLightningSeason = Json.ToObject<LightningSeasonStats>(input[CurrentSeasonKey]);
            if (input.Contains(AllTimeKey))
                AllTime = Json.ToObject<LightningSeasonStats>(input[AllTimeKey]);
        }
    }
}
