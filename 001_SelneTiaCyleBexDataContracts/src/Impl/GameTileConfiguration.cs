/*
 * Fills a game tile's settings from one JSON object, after the base TileConfiguration.Read has set
 * the fields it handles. The ids, multipliers and sider string are read directly. The cabinet,
 * status, substatus, topper and footer strings are mapped onto enums through switch tables, and
 * any text a table does not list gives Unknown. Optional keys are tested with Contains before they
 * are read, but status and the plain numeric keys are read without that test, so the input is
 * expected to carry them. Every property has a private setter, so Read is the only place any of
 * them changes.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Tile entry for one game: GameTileId comes from the "id" key and GameId from "game_id", so
    /// the two are separate values.
    /// </summary>
    internal class GameTileConfiguration : TileConfiguration, IGameTileConfiguration
    {
        #region Keys

        /// <summary>
        /// Kept as a constant because the key is used twice, once for the presence test and once
        /// for the read.
        /// </summary>
        private const string LightningRequiredKey = "lightning_required";

        #endregion

        #region Properties

        public int GameTileId { get; private set; }
        public int GameId { get; private set; }
        public GameStatus Status { get; private set; }
        public GameSubstatus Substatus { get; private set; }
        public GameCabinet CabinetType { get; private set; }
        public GameTopper Topper { get; private set; }
        public GameFooter Footer { get; private set; }
        public int BigWinMultiplier { get; private set; }
        public int XpMultiplier { get; private set; }
        public string Sider { get; private set; }
        public int UnlockLevel { get; private set; }
        /// <summary>
        /// Stays 0 on a new instance when lightning_required is absent, because Read assigns it
        /// only inside the Contains test.
        /// </summary>
        public int LightningRequired { get; private set; }

        #endregion

        #region Methods

        public override void Read(IJSonObject input)
        {
            // Runs first so the base fields are filled before this class adds its own; an override
            // that dropped this call would leave them unset.
            base.Read(input);

            GameTileId = input["id"].Int32Value;
            GameId = input["game_id"].Int32Value;
            XpMultiplier = input["xp_multiplier"].Int32Value;
            BigWinMultiplier = input["big_win_multiplier"].Int32Value;
            Sider = input["sider"].StringValue;

            // Set before the presence test so that a missing cabinet_type gives Unknown rather
            // than keeping whatever the property held before.
            CabinetType = GameCabinet.Unknown;
            if (input.Contains("cabinet_type"))
            {
                // Matching is exact and case sensitive: "double_arc" gives DoubleArc, but
                // "Double_Arc" or "doubleArc" falls to Unknown.
                switch (input["cabinet_type"].StringValue)
                {
                    case "viridian":
                        CabinetType = GameCabinet.Viridian;
                        break;
                    case "verve":
                        CabinetType = GameCabinet.Verve;
                        break;
                    case "helix":
                        CabinetType = GameCabinet.Helix;
                        break;
                    case "double_arc":
                        CabinetType = GameCabinet.DoubleArc;
                        break;
                    default:
                        CabinetType = GameCabinet.Unknown;
                        break;
                }
            }

            // Two states accept both a camelCase and a snake_case spelling, and "unlocked" counts
            // as Enabled. For example, "level_locked" and "levelLocked" both give LevelLocked,
            // while any unlisted text gives Unknown. Unlike the enums around it, status is read
            // without a Contains test.
            switch (input["status"].StringValue)
            {
                case "comingSoon":
                case "coming_soon":
                    Status = GameStatus.ComingSoon;
                    break;
                case "enabled":
                case "unlocked":
                    Status = GameStatus.Enabled;
                    break;
                case "locked":
                    Status = GameStatus.Locked;
                    break;
                case "levelLocked":
                case "level_locked":
                    Status = GameStatus.LevelLocked;
                    break;
                case "disabled":
                    Status = GameStatus.Disabled;
                    break;
                case "secret":
                    Status = GameStatus.Secret;
                    break;
                default:
                    Status = GameStatus.Unknown;
                    break;
            }

            // Follows the same default-then-override pattern as the cabinet, so an absent or
            // unrecognised substatus ends as Unknown.
            Substatus = GameSubstatus.Unknown;
            if (input.Contains("substatus"))
            {
                switch (input["substatus"].StringValue)
                {
                    case "secret":
                        Substatus = GameSubstatus.Secret;
                        break;
                    case "early_access":
                        Substatus = GameSubstatus.EarlyAccess;
                        break;
                    case "coming_soon":
                        Substatus = GameSubstatus.ComingSoon;
                        break;
                    default:
                        Substatus = GameSubstatus.Unknown;
                        break;
                }
            }

            // None and Unknown differ here: None comes only from an explicit "none", while Unknown
            // means the key was missing or its text matched no case.
            Topper = GameTopper.Unknown;
            if (input.Contains("topper"))
            {
                switch (input["topper"].StringValue)
                {
                    case "highRoller":
                        Topper = GameTopper.HighRoller;
                        break;
                    case "none":
                        Topper = GameTopper.None;
                        break;
                    case "normal":
                        Topper = GameTopper.Normal;
                        break;
                    case "newGame":
                        Topper = GameTopper.NewGame;
                        break;
                    case "sneakPreview":
                        Topper = GameTopper.SneakPreview;
                        break;
                    case "featured":
                        // The JSON text "featured" maps to the enum member FeaturedGame, not to a
                        // member named Featured.
                        Topper = GameTopper.FeaturedGame;
                        break;
                    case "vipExclusive":
                        Topper = GameTopper.VipExclusive;
                        break;
                    case "mightyCash":
                        Topper = GameTopper.MightyCash;
                        break;
                    case "mapProgression":
                        Topper = GameTopper.MapProgression;
                        break;
                    case "fastCash":
                        Topper = GameTopper.FastCash;
                        break;
                    default:
                        Topper = GameTopper.Unknown;
                        break;
                }
            }

            // The footer table accepts a different set of strings from the topper table; for
            // example "normal" is a valid topper but gives Unknown as a footer, and "tournament"
            // is the reverse.
            Footer = GameFooter.Unknown;
            if (input.Contains("footer"))
            {
                switch (input["footer"].StringValue)
                {
                    case "highRoller":
                        Footer = GameFooter.HighRoller;
                        break;
                    case "none":
                        Footer = GameFooter.None;
                        break;
                    case "newGame":
                        Footer = GameFooter.NewGame;
                        break;
                    case "sneakPreview":
                        Footer = GameFooter.SneakPreview;
                        break;
                    case "earlyAccess":
                        Footer = GameFooter.EarlyAccess;
                        break;
                    case "vipExclusive":
                        Footer = GameFooter.VipExclusive;
                        break;
                    case "comingSoon":
                        Footer = GameFooter.ComingSoon;
                        break;
                    case "tournament":
                        Footer = GameFooter.Tournament;
                        break;
                    case "featured":
                        Footer = GameFooter.Featured;
                        break;
                    case "mostPopular":
                        Footer = GameFooter.MostPopular;
                        break;
                    case "missionGame":
                        Footer = GameFooter.MissionGame;
                        break;
                    case "socialMachine":
                        Footer = GameFooter.SocialMachine;
                        break;
                    case "timeLimited":
                        Footer = GameFooter.TimeLimited;
                        break;
                    default:
                        Footer = GameFooter.Unknown;
                        break;
                }
            }

            // The IsNull test lets the server send unlock_level as JSON null. In that case, as
            // when the key is missing, UnlockLevel keeps its earlier value, which is 0 on a new
            // instance.
            if (input.Contains("unlock_level") &&
                !input["unlock_level"].IsNull)
            {
                UnlockLevel = input["unlock_level"].Int32Value;
            }

            // Only presence is tested here; the value is read as a 32-bit integer.
            if (input.Contains(LightningRequiredKey))
            {
                LightningRequired = input[LightningRequiredKey].Int32Value;
            }
        }

        #endregion
    }
}
