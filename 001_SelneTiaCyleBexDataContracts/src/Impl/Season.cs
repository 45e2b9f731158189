/*
 * Reads a season description: name, time left, popup-seen flag, lightning collected, badges, asset
 * list, asset name and, recursively, the previous season as another Season. The name may come from
 * the top level or from a nested season object, and the badge and asset lists are only built when
 * their keys hold arrays. Fields whose keys are missing keep their defaults, so Badges, Assets and
 * PreviousSeason can be null after Read.
 */
using System.Collections.Generic;
using CodeTitans.JSon;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class Season : ISeason, IJSonReadable
    {
        private const string SeasonKey = "season";
        private const string NameKey = "name";
        private const string TimeLeftKey = "time_left";
        private const string SeasonInfoPopupSeenKey = "season_info_popup_seen";
        private const string PreviousSeasonInfoKey = "previous_season_info";
        private const string LightningCollectedKey = "lightning_collected";
        private const string BadgesKey = "badges";
        private const string AssetsKey = "assets";
        private const string AssetNameKey = "asset_name";

        public Season() 
        { }

        public string Name { get; private set; }
        public int TimeLeft { get; private set; }
        public bool SeasonInfoPopupSeen { get; private set; }
        public ISeason PreviousSeason { get; private set; }
        public int LightningCollected { get; private set; }
        public ICollection<IBadge> Badges { get; private set; }
        public ICollection<string> Assets { get; private set; }
        public string AssetName { get; private set; }

        public void Read(IJSonObject input)
        {
            // A top-level name wins, and season.name is used only when it is missing, so
            // {"name":"A","season":{"name":"B"}} gives A.
            if (input.Contains(NameKey))
            {
                Name = input[NameKey].StringValue;
            }
            else if (input[SeasonKey].Contains(NameKey))
            {
                Name = input[SeasonKey][NameKey].StringValue;
            }

            if (input.Contains(TimeLeftKey))
            {
                TimeLeft = input[TimeLeftKey].Int32Value;
            }

            if (input.Contains(SeasonInfoPopupSeenKey))
            {
                SeasonInfoPopupSeen = input[SeasonInfoPopupSeenKey].BooleanValue;
            }

            if (input.Contains(PreviousSeasonInfoKey))
            {
                // Parsed with Json.ToObject<Season>, so the previous season goes through this same
                // Read and can carry its own previous season in turn.
                PreviousSeason = Json.ToObject<Season>(input[PreviousSeasonInfoKey]);
            }

            if (input.Contains(LightningCollectedKey))
            {
                LightningCollected = input[LightningCollectedKey].Int32Value;
            }

            // The IsArray check means a badges value of any other JSON type is skipped, and Badges
            // then stays null instead of becoming an empty list; assets below follow the same
            // rule.
            if (input.Contains(BadgesKey) && input[BadgesKey].IsArray)
            {
                var badges = new List<IBadge>();
                foreach (var item in input[BadgesKey].ArrayItems)
                {
                    badges.Add(Json.ToObject<Badge>(item));
                }
                Badges = badges;
            }

            if (input.Contains(AssetsKey) && input[AssetsKey].IsArray)
            {
                Assets = new List<string>();
                foreach (var item in input[AssetsKey].ArrayItems)
                {
                    Assets.Add(item.StringValue);
                }
            }

            if (input.Contains(AssetNameKey))
            {
                AssetName = input[AssetNameKey].StringValue;
            }
        }
    }
}
