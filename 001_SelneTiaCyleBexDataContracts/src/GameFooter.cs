namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Mirrors the backend type Game_Model::FOOTER.
    /// </summary>
    public enum GameFooter
    {
        /// <summary>
        /// Unknown footer.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// E.g. "None".
        /// </summary>
        None,

        /// <summary>
        /// E.g. "High roller".
        /// </summary>
        HighRoller,

        /// <summary>
        /// E.g. "New".
        /// </summary>
        NewGame,

        /// <summary>
        /// E.g. "Early access".
        /// </summary>
        EarlyAccess,

        /// <summary>
        /// E.g. "Sneak preview".
        /// </summary>
        SneakPreview,

        /// <summary>
        /// E.g. "VIP exclusive".
        /// </summary>
        VipExclusive,

        /// <summary>
        /// E.g. "Coming soon".
        /// </summary>
        ComingSoon,

        /// <summary>
        /// E.g. "Tournament"
        /// </summary>
        Tournament,

        /// <summary>
        /// E.g. "Featured".
        /// </summary>
        Featured,

        /// <summary>
        /// E.g. "Most popular".
        /// </summary>
        MostPopular,

        /// <summary>
        /// E.g. "Mission game".
        /// 
        /// Indicates that the specified game is only available as part of a mission. 
        /// </summary>
        MissionGame,

        /// <summary>
        /// E.g. "Social machine".
        /// </summary>
        SocialMachine,

        /// <summary>
        /// E.g. "Time limited".
        /// </summary>
        TimeLimited
    }
}
