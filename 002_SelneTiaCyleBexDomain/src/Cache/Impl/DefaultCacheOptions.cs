using SelneTia.CyleBex.Infrastructure.Reconnect;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	/// Default Cache Options
	/// </summary>
	internal class DefaultCacheOptions : ICacheOptions
	{
		/// <summary>
		/// Constructs an instance, with all settings set to default.
		/// </summary>
		public DefaultCacheOptions()
		{
			// Defaults: resumable, normal priority, up to 5 retries with exponential backoff.
			IsResumable = true;
			Priority = Priority.Normal;
			RetryStrategy = new MaxRetriesStrategy(5);
			BackoffStrategy = new ExponentialEscalationStrategy(10.0, 3);
		}

		/// <summary>
		/// Resumable downloads
		/// </summary>
		public bool IsResumable { get; set; }
		/// <summary>
		/// Loading Priority 
		/// </summary>
		public Priority Priority { get; set; }

		/// <summary>
		/// RetryStrategy of the downloader
		/// </summary>
		public IRetryStrategy RetryStrategy { get; private set; }
		/// <summary>
		/// Escalationstrategy
		/// </summary>
		public IEscalationStrategy BackoffStrategy { get; private set; }
	}
}
