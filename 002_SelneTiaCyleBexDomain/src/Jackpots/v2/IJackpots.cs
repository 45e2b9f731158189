using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots.v2
{
    /// <summary>
    /// Represents a collection of jackpots visible to a user.
    /// </summary>
    public interface IJackpotsReader
    {
        /// <summary>
        /// Raised when a game no longer has any jackpot; holders of the IJackpotGame should drop
        /// it.
        /// </summary>
        event Action<IJackpotGame> JackpotGameRemoved;
        event Action<IJackpot> JackpotRemoved;
        /// <summary>
        /// Carries the tiers that changed in an update, not necessarily every tier.
        /// </summary>
        event Action<ICollection<ITier>> JackpotsUpdated;

        AssetsProvider AssetsProvider { get; }

        /// <summary>
        /// Attempts to find a JackpotGame assocociated with a given gameId.
        /// </summary>
        /// <param name="gameId">The game id.</param>
        /// <param name="jackpotGame">Returns null if no jackpot game is found.</param>
        /// <returns>True if any jackpot are based on this game.</returns>
        bool TryGetJackpotGame(int gameId, out IJackpotGame jackpotGame);

        /// <summary>
        /// Gets a namespace API for the jackpot with the given id.
        /// </summary>
        /// <param name="templateId">The template id.</param>
        /// <returns>A valid Jackpot object.</returns>
        IJackpot GetJackpot(int templateId);

        /// <summary>
        /// Gets a namespace API for the jackpot tier with the given id.
        /// </summary>
        /// <param name="templateId">The template id.</param>
        /// <param name="position">The position of the jackpot tier.</param>
        /// <returns>A valid Jackpot Tier object.</returns>
        IJackpotTier GetJackpotTier(int templateId, int position);

        /// <summary>
        /// Tiers across all games visible to the user, rather than the tiers of a single game.
        /// </summary>
        ICollection<ITier> GetAllTiers();
        
        /// <summary>
        /// IsJackpotLinked covers any link type; IsLightningLinkJackpot checks only one of them.
        /// </summary>
        bool IsJackpotLinked(int templateId);

        bool IsLightningLinkJackpot(int templateId);

        /// <summary>
        /// Gets a namespace API for all the user's recent wins.
        /// </summary>
        IJackpotWinCollection UserWins { get; }

        /// <summary>
        ///     Gets common jackpots defined in the array of game configurations.
        /// </summary>
        IEnumerable<IJackpot> GetCommonJackpots(IEnumerable<IGameConfiguration> games);

        /// <summary>
        /// Position 0 is the default tier, so single-tier templates need no position.
        /// </summary>
        IEnumerable<IRequirement> GetRequirements(int templateId, int tierPosition = 0);
    }

    /// <summary>
    /// Only the side that receives server updates should hold the writer; everything else reads
    /// through IJackpotsReader.
    /// </summary>
    public interface IJackpotsWriter : IJackpotsReader
    {
        /// <summary>
        /// Call Init before any Update, since the status updates refer to the templates and games
        /// given here.
        /// </summary>
        void Init(IEnumerable<IJackpotTemplate> templates, IEnumerable<IGameConfiguration> games);

        void Update(IEnumerable<IGameConfiguration> gamesConfig);
        /// <summary>
        /// gameId narrows the update to one game; shouldTryRemove lets a batch that leaves out a
        /// jackpot remove it and raise JackpotRemoved.
        /// </summary>
        void Update(IEnumerable<IJackpotStatus> statuses, int? gameId = null, bool shouldTryRemove = true);
        void Update(IJackpotStatus status);

        void Update(IEnumerable<IJackpotWin> wins);
        /// <summary>
        /// Handles the status of a jackpot that was just won, kept apart from the routine status
        /// updates.
        /// </summary>
        void UpdateWinningJackpot(IJackpotStatus status);
    }
}
