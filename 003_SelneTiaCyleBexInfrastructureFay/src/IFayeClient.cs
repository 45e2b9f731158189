/*
 * Declares a disposable client that starts and stops through promises, subscribes receivers to
 * named channels, and reports connection, subscription, long-poll and failure events to listeners.
 */
using System;

using SelneTia.CyleBex.Core.Promises;


namespace SelneTia.CyleBex.Infrastructure.Faye2
{
	public interface IFayeClient : IDisposable
    {
		[Obsolete("Use BackoffStrategy")]
		SelneTia.CyleBex.Infrastructure.Reconnect.IEscalationStrategy TimeoutStrategy { get; set; }
		SelneTia.CyleBex.Infrastructure.Reconnect.IEscalationStrategy BackoffStrategy { get; set; }
		SelneTia.CyleBex.Infrastructure.Reconnect.IRetryStrategy RetryStrategy { get; set; }

		IPromise Start();
        /// <summary>
        /// The optional hardStop defaults to false, so calling Stop() with no argument requests an
        /// ordinary stop.
        /// </summary>
        IPromise Stop(bool hardStop = false);

		bool IsRunning { get; }

        event EventHandler Connected;
		event EventHandler Disconnected;

		event EventHandler<JsonEventArg> ChannelSubscribed;
        event EventHandler<JsonEventArg> ChannelUnsubscribed;

		void Subscribe(string channel, Action<CodeTitans.JSon.IJSonObject> receiver);
        void Unsubscribe(string channel, Action<CodeTitans.JSon.IJSonObject> receiver);

		event EventHandler<JsonEventArg> LongPollResponse;

		event EventHandler ConnectionFailed;
		event EventHandler WatchdogTimeout;

		event Action<Exception> InternalError;
		event Action<TimeSpan, long> ConnectionPending;

		event Action FayeReady;

		bool IsWebSocket { get; }

		/// <summary>
		/// Reports the current FayeStatus value, while IsRunning gives only a yes-or-no view.
		/// </summary>
		FayeStatus Status { get; }
    }
}
