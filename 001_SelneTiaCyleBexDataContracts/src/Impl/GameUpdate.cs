/*
 * Parses a game-state response into typed parts, after ErrorableData.Read has handled the shared
 * fields. The player, global vault, allocated items, progression meter and its rewards, levels and
 * uncollected rewards are each read only when their key is present. The list parts also need the
 * value to be an array. Any part that is skipped stays null on a new instance. Bonus status and
 * jackpot updates are built on every call, and they, like the games configuration, are given the
 * whole input object rather than a child node.
 */
using CodeTitans.JSon;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class GameUpdate : ErrorableData, IGameUpdate
    {
        #region Keys

        private const string UserKey = "user";
        private const string GlobalVaultKey = "global_vault";
        private const string GameCategoriesKey = "game_categories";
        private const string GameConfigurationsKey = "game_configurations";
        private const string GameNameKey = "name";
        private const string AllocatedItemsKey = "allocated_items";
        private const string ProgressMeterKey = "progression_meter";
        private const string ProgressMeterRewardsKey = "progression_meter_rewards";
        private const string LevelsKey = "levels";
        private const string UncollectedRewardsKey = "uncollected_rewards";

        #endregion

        #region Proeprties

        public IPlayer User { get; private set; }
        public IBonusesStatus BonusesStatus { get; private set; }
        public IJackpotsUpdate JackpotsUpdate { get; private set; }
        public IGlobalVault GlobalVault { get; private set; }
        public IGamesConfiguration GamesConfiguration { get; private set; }
        public ICollection<IAllocatedItem> AllocatedItems { get; private set; }
        public IProgressionMeter ProgressMeter { get; private set; }
        public IEnumerable<IProgressionMeterReward> ProgressMeterRewards { get; private set; }
        public IEnumerable<ILevel> Levels { get; private set; }
        public IEnumerable<IUncollectedReward> UncollectedRewards { get; private set; }

        #endregion

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            if (input.Contains(UserKey))
            {
                var player = new Player();
                player.Read(input[UserKey]);
                User = player;
            }

            // Built on every call and handed the root object, so BonusesStatus and JackpotsUpdate
            // are never null after Read returns.
            var bonusesStatus = new BonusesStatus();
            bonusesStatus.Read(input);
            BonusesStatus = bonusesStatus;
            var jackpotsUpdate = new JackpotsUpdate();
            jackpotsUpdate.Read(input);
            JackpotsUpdate = jackpotsUpdate;

            if (input.Contains(GlobalVaultKey))
            {
                var globalVault = new GlobalVault();
                globalVault.Read(input[GlobalVaultKey]);

                GlobalVault = globalVault;
            }

            // The game_categories key only decides whether this runs; GamesConfiguration.Read
            // receives the whole input, so it can reach sibling keys.
            if (input.Contains(GameCategoriesKey))
            {
                var gamesConfiguration = new GamesConfiguration();
                gamesConfiguration.Read(input);

                GamesConfiguration = gamesConfiguration;
            }

            // If the key is present but its value is not an array, it is ignored and
            // AllocatedItems stays null; an empty array gives an empty list.
            if (input.Contains(AllocatedItemsKey) && input[AllocatedItemsKey].IsArray)
            {
                var allocatedItems = new List<IAllocatedItem>();
                foreach (var item in input[AllocatedItemsKey].ArrayItems)
                {
                    allocatedItems.Add(Json.ToObject<AllocatedItem>(item));
                }

                AllocatedItems = allocatedItems;
            }

            if (input.Contains(ProgressMeterKey))
            {
                // The meter object comes from ProgressionMeterFactory rather than from a
                // constructor called here.
                ProgressMeter = Impl.ProgressionMeterFactory.Create(input[ProgressMeterKey]);
            }

            // Same rule as allocated items: a value that is not an array leaves
            // ProgressMeterRewards null.
            if (input.Contains(ProgressMeterRewardsKey) && input[ProgressMeterRewardsKey].IsArray)
            {
                var progressionMeterRewards = new List<IProgressionMeterReward>();
                foreach (var item in input[ProgressMeterRewardsKey].ArrayItems)
                {
                    progressionMeterRewards.Add(Json.ToObject<ProgressionMeterReward>(item));
                }

                ProgressMeterRewards = progressionMeterRewards;
            }

            if (input.Contains(LevelsKey) && input[LevelsKey].IsArray)
            {
                var levels = new List<ILevel>();
                foreach (var item in input[LevelsKey].ArrayItems)
                {
                    // Levels are built with their own Read method rather than Json.ToObject, and
                    // the list keeps the order of the array.
                    var level = new Level();
                    level.Read(item);
                    levels.Add(level);
                }

                Levels = levels;
            }

            if (input.Contains(UncollectedRewardsKey) && input[UncollectedRewardsKey].IsArray)
            {
                var uncollectedRewards = new List<IUncollectedReward>();
                foreach (var item in input[UncollectedRewardsKey].ArrayItems)
                {
                    var reward = Json.ToObject<UncollectedReward>(item);
                    uncollectedRewards.Add(reward);
                }

                UncollectedRewards = uncollectedRewards;
            }
        }
    }
}
