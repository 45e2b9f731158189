/*
 * Exposes the server-sent client settings as get-only properties. They cover server time, the
 * session token and its validation flag, and the sound state. There is a long list of endpoint
 * URLs kept as plain strings, along with integer intervals and limits and feature flags. Nested
 * configuration objects group gifts, jackpots, CRM, bonuses, timeouts, payments, loyalty, game
 * updates, missions, tournaments and rewards. IInitData hands one instance out as Settings, so
 * code reaches these values through the init payload.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IConfiguration
    {
        System.DateTime ServerTime { get; }
        string SessionToken { get; }
        bool ValidateSessionToken { get; }
        bool SoundEnabled { get; }
        string BaseUrl { get; }
        string SelectGameUrl { get; }
        string AfterSpinUpdateUrl { get; }
        string TutorialSeenUrl { get; }
        string CreatePaymentUrl { get; }
        string PaymentsCatalogsUrl { get; }
        string ProcessUnconsumedPayments { get; }
        string LogEventsUrl { get; }
        string CollectBonusesUrl { get; }
        string BonusesStatusUrl { get; }
        string ToggleSoundUrl { get; }
        string LeaderboardUrl { get; }
        string FacebookApiConnectUrl { get; }
        string ApiDeviceUrl { get; }
        string ContactUsUrl { get; }
        string SetFavouriteGameUrl { get; }
        string RemoveFavouriteGameUrl { get; }
        string SeasonInfoSeenUrl { get; }
        /// <summary>
        /// MaxIdleTimeInSlotGame, OtherLevelsUpdateInterval, ReinitInterval and
        /// ProcessSpinWaitingTime are bare integers; the contract fixes no unit, so take it from
        /// the code that fills or reads them.
        /// </summary>
        int MaxIdleTimeInSlotGame { get; }
        bool DisplayFeedbackButton { get; }
        int OtherLevelsUpdateInterval { get; }
        string PermissionsUpdateUrl { get; }
        int ReinitInterval { get; }
        /// <summary>
        /// Each typed section below is a separate interface, so adding a member to one changes only
        /// that contract and its implementers, not IConfiguration itself.
        /// </summary>
        IGift Gifts { get; }
        IJackpotConfiguration Jackpots { get; }
        IFayeConfiguration Faye { get; }
        ICrmConfiguration Crm { get; }
        IGdkConfiguration Gdk { get; }
        IGeotrackingConfiguration Geotracking { get; }
        ITeakConfiguration Teak { get; }
        IBonusConfiguration Bonuses { get; }
        ITimeoutConfiguration Timeout { get; }
        string LogErrorsUrl { get; }
        string MobilePayloadUrl { get; }
        IPaymentsConfiguration Payments { get; }
        ILoyaltyConfiguration Loyalty { get; }
        string TermsAndConditionsUrl { get; }
        IAppsflyerConfiguration AppsFlyer { get; }
        string DeactivatePlatformAccountUrl { get; }
        string PrivacyPolicyUrl { get; }
        IGameUpdateConfiguration GameUpdates { get; }
        string PingUrl { get; }
        IIntercomIoConfiguration IntercomIo { get; }
        int ProcessSpinWaitingTime { get; }
        bool AutoRemoveSpecialOffer { get; }
        string UpdateProfileBadgeUrl { get; }
        IPlayerProfileConfiguration PlayerProfileConfiguration { get; }
        IMissionsConfiguration MissionsConfiguration { get; }
        string FacebookLogoutUrl { get; }
        string ProgressionMeterCollectUrl { get; }
        Tournaments.ITournamentSettings TournamentSettings { get; }
        IRewardsConfiguration RewardsConfiguration { get; }
        bool PerformAgeValidation { get; }
        string GDPRConsentUrl { get; }
    }
}
