/*
 * Read-only snapshot of a player: identifiers and API token, coin and vault balances, experience,
 * loyalty, locale and multiplier data. CashbackBalance, AllocatedXpMultiplier and
 * RunningBetAverage are nullable, so consumers must handle a missing value rather than assume
 * zero.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPlayer
    {
        string ApiToken { get; }
        string PlatformAccountId { get; }
        string GameAccountId { get; }
        long Balance { get; }
        long VaultBalance { get; }
        IPlayerExperience Experience { get; }
        ILightning Lightning { get; }
        string EmailAddress { get; }
        int LoyaltyLevelPosition { get; }
        long LoyaltyPoints { get; }
        string PreferredCurrency { get; }
        string Language { get; }
        bool Tutorial { get; }
        long? CashbackBalance { get; }
        float? AllocatedXpMultiplier { get; }
        IRewardMultiplierInfo RewardMultiplierInfo { get; }
        string LoginType { get; }
        double? RunningBetAverage { get; }
    }
}
