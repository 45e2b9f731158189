using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots.v2
{
    /// <summary>
    /// A game's view of the jackpot tiers assigned to it, each filtered by what the total bet
    /// qualifies for.
    /// </summary>
    public interface IJackpotGame
    {
        event Action<IJackpot> JackpotRemoved;

        /// <summary>
        ///     Gets inGame progressives with the ability to support sub 1cent betting.
        /// </summary>
        /// <param name="totalBet">Used for sub-1 cent betting.</param>
        /// <returns>The inGame progressive tiers of this game.</returns>
        ICollection<ITier> GetInGameProgressiveTiers(long totalBet = long.MaxValue);

        /// <summary>
        /// Takes the same totalBet as the tier getters, so the default of long.MaxValue treats
        /// every bet-gated tier as qualifying.
        /// </summary>
        ITier GetSingleTierJackpot(long totalBet = long.MaxValue);

        /// <summary>
        ///     Gets multi-level progressives with the ability to support sub 1cent betting.
        /// </summary>
        /// <param name="totalBet">Used for sub-1 cent betting.</param>
        /// <returns>The multi-level progressive tiers of this game.</returns>
        ICollection<ITier> GetMultiLevelProgressiveTiers(long totalBet = long.MaxValue);

        /// <summary>
        ///     Indicates if the current game has inGame progressives.
        /// </summary>
        bool HasInGameProgressives { get; }

        /// <summary>
        ///     Indicates if the current game has boltOn jackpots.
        /// </summary>
        bool HasBoltOnJackpots { get; }

        /// <summary>
        ///     Indicates if the current game has Lightning Link jackpots. Consider preference of <see cref="HasLink"/> for LightningLink instead.
        /// </summary>
        [Obsolete("Use HasLink")]
		bool IsLightningLinkGame { get; }

        /// <summary>
        /// Indicates if the current game has Link jackpots of a specific type.
        /// </summary>
        /// <param name="linkType">The type of link to check for.</param>
        /// <returns>True if the game has link jackpots of the defined type.</returns>
        bool HasLink(LinkType linkType);

        /// <summary>
        /// Indicates if the current game has any Link jackpots.
        /// </summary>
        bool IsLinked { get; }

        /// <summary>
        /// Matches the gameId argument of IJackpotsReader.TryGetJackpotGame.
        /// </summary>
        int GameId { get; }
        
        /// <summary>
        /// Indicates if this game has qualifying jackpots for the given bet level.
        /// </summary>
        /// <param name="betLevel">The bet to qualify.</param>
        /// <returns>True if the game has qualifying jackpots.</returns>
        bool HasQualifyingJackpots(long betLevel);

        /// <summary>
        /// Use HasJackpotsOfType or HasLink for new checks rather than the obsolete Lightning Link
        /// flag.
        /// </summary>
        bool HasJackpotsOfType(JackpotTemplateType type);

        bool HasTemplate(int templateId);

        /// <summary>
        /// Unlike the getters above, this takes no bet, so it does not narrow the tiers by bet
        /// level.
        /// </summary>
        ICollection<ITier> GetAllTiers();

        bool IsSinglePlayerGame { get; }
    }
}
