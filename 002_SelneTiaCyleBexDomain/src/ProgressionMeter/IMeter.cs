/*
 * Progression meter contracts: a reader exposes meter metadata, time left, progress, current value
 * and rewards, with lifecycle events. A writer adds increments per trigger, meter and reward
 * updates, and a Full event. A rewards provider hands out rewards, and a factory creates deferred
 * expiry calls.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Async;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.ProgressionMeter
{
	public interface IExpirationTimerFactory
	{
		IDeferredCall Create(TimeSpan time, Action onExpired);
	}

	public interface IMeterReader
	{
		event Action<IProgressionMeter> New;
		event Action<IProgressionMeter> Disabled;
		event Action Expired;
		event Action Completed;

		IProgressionMeter Metadata { get; }
		TimeSpan TimeLeft { get; }
		double Progress { get; }
		long CurrentValue { get; }
		IRewardsProvider Rewards { get; }
	}

	public interface IMeterWriter : IMeterReader
	{
		/// <summary>
		/// Full is declared only on the writer, so code holding a reader cannot subscribe to it.
		/// </summary>
		event Action Full;

		void Increment(TargetTrigger trigger, long value);
		void Update(IProgressionMeter meter);
		void Update(IProgressionMeterReward reward);
	}

	public interface IRewardsProvider : IEnumerable<IProgressionMeterReward>
	{
		event Action<IProgressionMeterReward> NewReward;

		bool HasUncollectedRewards { get; }

		/// <summary>
		/// Uses the Try pattern, reporting with its bool result whether a reward was produced;
		/// consuming a reward is a separate call.
		/// </summary>
		bool TryFetchNext(out IProgressionMeterReward reward);
		void Consume(IProgressionMeterReward reward);
	}
}
