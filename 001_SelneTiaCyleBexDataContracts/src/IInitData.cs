/*
 * Startup payload holding the player and its IConfiguration settings. It also carries bonuses,
 * loyalty tables, levels, jackpot and tournament templates with their wins, notifications,
 * tutorial, season, games configuration, asset settings and lobby components. Unlike most replies
 * here, it does not extend IErrorableData, so it carries no Error.
 */
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts.Tournaments;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IInitData
    {
        IEnumerable<IBonus> Bonuses { get; }
        IEnumerable<IUpsaleWheelMultiplier> UpsaleWheelMultipliers { get; }
        IEnumerable<IAbTest> AbTesting { get; }
        string VipGroup { get; }
        IEnumerable<IPermission> Permissions { get; }
        IFacebookApiConfiguration FacebookApiSettings { get; }
        IEnumerable<ILoyaltyLevel> LoyaltyLevels { get; }
        IEnumerable<ILoyaltyBonus> LoyaltyBonusTable { get; }
        /// <summary>
        /// User, Levels, GamesConfiguration, ProgressMeter and ProgressMeterRewards also appear on
        /// IGameUpdate with the same types, so handling code can serve both payloads.
        /// </summary>
        IPlayer User { get; }
        /// <summary>
        /// Elements are typed as the base IJackpotTemplate, so tier data is reached only through a
        /// subtype such as IJackpotMultiTierTemplate.
        /// </summary>
        IEnumerable<IJackpotTemplate> JackpotsTemplates { get; }
        IEnumerable<IJackpotWin> JackpotsWins { get; }
        IAccountStatus AccountStatus { get; }
        ILightningRewardSet LightningRewardSet { get; }
        IEnumerable<ILevel> Levels { get; }
        IConfiguration Settings { get; }
        IEnumerable<INotification> Notifications { get; }
        ITutorialConfiguration Tutorial { get; }
        IEnumerable<ICommonAsset> CommonAssets { get; }
        ISeason Season { get; }
        IFeedbackFormConfig FeedbackForm { get; }
        IGamesConfiguration GamesConfiguration { get; }
        IZendeskMobileApi ZendeskMobileApi { get; }
        IAssetsConfiguration AssetsConfiguration { get; }
        IRewardMultiplierSettings RewardMultiplierSettings { get; }
        IGoogleServicesConfiguration GoogleServicesConfiguration { get; }
        IProgressionMeter ProgressMeter { get; }
        IEnumerable<IProgressionMeterReward> ProgressMeterRewards { get; }
        ILobbyComponents LobbyComponents { get; }
        IEnumerable<ITournamentTemplate> TournamentTemplates { get; }
        IEnumerable<ITournamentWin> TournamentWins { get; }
        IDisplayAdSettings DisplayAdSettings { get; }
    }
}
