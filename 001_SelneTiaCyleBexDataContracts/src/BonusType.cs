namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines what type of bonus we are dealing with. Mirrors the api enumeration Bonuses::BonusType.
    /// </summary>
    public enum BonusType
    {
        /// <summary>
        /// Used if the SDK doesn't understand the bonus coming from the backend
        /// </summary>
        UnknownBonus,

        /// <summary>
        /// Defines a cashback bonus.
        /// </summary>
        CashbackBonus,

        /// <summary>
        /// Defines a spin wheel bonus.
        /// </summary>
        SpinWheelBonus,

        /// <summary>
        /// Defines a daily return bonus.
        /// </summary>
        DailyReturnBonus,

        /// <summary>
        /// Defines a time bonus.
        /// </summary>
        TimeBonus,

        /// <summary>
        /// Defines a friends bonus / friend rewards (same thing!).
        /// </summary>
        FriendsBonus,

        /// <summary>
        /// Defines a facebook connect bonus.
        /// </summary>
        FacebookConnectBonus,

        /// <summary>
        /// Defines a friend referral reward.
        /// </summary>
        FriendsReferralBonus,

        /// <summary>
        /// Defines a level up bonus.
        /// </summary>
        LevelUpBonus,

        /// <summary>
        /// Defines a instant reward.
        /// </summary>
        InstantRewardBonus,

        /// <summary>
        /// Defines a turbo reward bonus.
        /// </summary>
        TurboRewardBonus,

        /// <summary>
        /// Defines a daily reward bonus
        /// </summary>
        DailyRewardBonus,

        /// <summary>
        /// Defines a manually added "other" bonus
        /// </summary>
        ManualOtherBonus,

        /// <summary>
        /// Defines a manually added viP weekly bonus
        /// </summary>
        ManualVipWeeklyBonus,

        /// <summary>
        /// Defines a manually discretionary vip weekly bonus
        /// </summary>
        ManualVipDiscretionaryBonus,

        /// <summary>
        /// Defines a lightning bonus
        /// </summary>
        LightningBonus,

        /// <summary>
        /// Defines a lightning headstart bonus
        /// </summary>
        LightningHeadStartBonus,

        /// <summary>
        /// Defines a mini bonus
        /// </summary>
        MiniBonus
    }
}
