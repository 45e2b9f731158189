namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Mirrors the backend type Game_Model::TOPPER.
    /// </summary>
    public enum GameTopper
    {
        /// <summary>
        /// Unknown topper.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// E.g. "None".
        /// </summary>
        None = 1,

        /// <summary>
        /// E.g. "High roller".
        /// </summary>
        HighRoller = 2,

        /// <summary>
        /// E.g. "New".
        /// </summary>
        NewGame = 3,

        /// <summary>
        /// E.g. "Normal".
        /// </summary>
        Normal = 4,

        /// <summary>
        /// E.g. "Sneak preview".
        /// </summary>
        SneakPreview = 5,

        /// <summary>
        /// E.g. "Featured".
        /// </summary>
        FeaturedGame = 6,

        /// <summary>
        /// E.g. "Vip exclusive".
        /// </summary>
        VipExclusive = 7,

        /// <summary>
        /// Defines a map progression topper.
        /// </summary>
        MapProgression = 8,

        /// <summary>
        /// Defines a MightyCash topper.
        /// </summary>
        MightyCash = 9,

        /// <summary>
        /// Defines a FastCash topper.
        /// </summary>
        FastCash = 10
    }
}
