/*
 * Tournament contracts: ITournament exposes a tournament's games, groups, qualification, payouts,
 * state and timing, with change events, and an internal writable form adds updates, game
 * assignment and disqualification. A reader enumerates tournaments and answers per-game
 * qualification and pot queries. A win collection handles adding and consuming wins, and the
 * manager extends the reader with initialisation, bulk and single updates, groups, server time and
 * id lookup.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.Tournaments;

namespace SelneTia.CyleBex.Domain.Tournaments
{
	/// <summary>
	/// Members take implicit values 0 through 6 in declaration order, so inserting or reordering
	/// members changes their numeric values.
	/// </summary>
	public enum TournamentState
	{
		Disabled,
		Running,
		Grace,
		Pending,
		Limbo,
		Disqualified,
		Completed
	}

	/// <summary>
	/// Because it is IEquatable, implementations supply their own equality, which
	/// EqualityComparer.Default and therefore Contains and hash-based lookups over tournaments use.
	/// </summary>
	public interface ITournament : IEquatable<ITournament>
	{
		event Action<IGameConfiguration> GameRemoved;
		event Action<IGameConfiguration> GameAdded;
		event Action<TournamentState> StateChanged;
		event Action Updated;
		event Action<IEnumerable<IGroup>> GroupsUpdated;

		IEnumerable<IGameConfiguration> AssignedGames { get; }
		IEnumerable<IGroup> ActiveGroups { get; }
		bool HasQualified { get; }
		bool UserEligibleForPayout { get; }
		IEnumerable<IPayoutTier> UserPayoutTiers { get; }
		long HighestPotAmount { get; }
		ContributionType Contribution { get; }

		TournamentState State { get; }

		TimeSpan UntilStart { get; }
		TimeSpan UntilEnd { get; }
		TimeSpan UntilGracePeriodEnd { get; }
		/// <summary>
		/// Unlike the other spans, UntilNextStart is nullable, so callers must handle the case
		/// where no next start is given.
		/// </summary>
		TimeSpan? UntilNextStart { get; }
		TimeSpan TotalRunTime { get; }
		TimeSpan CurrentRunTime { get; }

        float RunTimePercentage { get; }
	}

	/// <summary>
	/// Internal writable form that also implements IDisposable, so whoever holds one must dispose
	/// it when done.
	/// </summary>
	interface ITournamentWritable : ITournament, IDisposable
	{
		int TemplateId { get; }

		void Update(ITournamentData update);

		/// <summary>
		/// Takes a TimeSpan offset, whereas ITournamentsManager.UpdateServerTime takes an absolute
		/// DateTime.
		/// </summary>
		void UpdateServerTimeOffset(TimeSpan offset);
		void UpdateTemplate(ITournamentTemplate template);
		void UpdateGroups(IEnumerable<IGroup> groups);

		// Note: only tournaments which can be assigned (have assignedGames) can be assigned to games
		void AssignToGame(IGameConfiguration game);

		/// <summary>
		/// Removal needs only the game id, while AssignToGame takes the full game configuration.
		/// </summary>
		void RemoveFromGame(int gameId);

		void Disqualify();
	}

	public interface ITournamentsReader : IEnumerable<ITournament>
	{
		IEnumerable<ITournament> GetQualifiedTournamentsForGame(IGameConfiguration game);

		long GetHighestPotForGame(IGameConfiguration game);

		IEnumerable<ITournament> QualifiedTournaments { get; }
		IEnumerable<ITournamentWin> TournamentWins { get; }

		long GetHighestPot();

		event Action<IEnumerable<ITournament>> TournamentsRemoved;
		event Action<IEnumerable<ITournament>> TournamentsAdded;
		event Action<IEnumerable<ITournament>> Updated;
		event Action<IEnumerable<ITournamentWin>> WinsAdded;
	}

	/// <summary>
	/// Single wins use Try methods that report success as a bool, while bulk adds and consumes
	/// return nothing; WinsAdded reports added wins as a sequence.
	/// </summary>
	public interface IWinCollection : IEnumerable<ITournamentWin>
	{
		bool TryAddWin(ITournamentWin win);
		void AddWins(IEnumerable<ITournamentWin> win);

		bool TryConsumeWin(ITournamentWin win);
		void ConsumeWins(IEnumerable<ITournamentWin> wins);
		
		event Action<IEnumerable<ITournamentWin>> WinsAdded;
	}

	public interface ITournamentsManager : ITournamentsReader
	{
		void Init(IEnumerable<ITournamentTemplate> templates, IGamesConfiguration gamesConfig, IPlayer user);

		/// <summary>
		/// currentGameId is optional and defaults to null, while UpdateSingle requires a template
		/// id.
		/// </summary>
		void Update(IEnumerable<ITournamentData> updates, int? currentGameId = null);
		void UpdateSingle(IEnumerable<ITournamentData> updates, int templateId);
		void Update(IGamesConfiguration gamesConfig);

		void UpdateGroups(int templateId, IEnumerable<IGroup> groups);
		void UpdateServerTime(DateTime serverTime);

		IEnumerable<ITournament> GetAllTournamentsForGame(IGameConfiguration game);

		int GetId(ITournament tournament);

		IWinCollection WinCollection { get; }
	}
}
