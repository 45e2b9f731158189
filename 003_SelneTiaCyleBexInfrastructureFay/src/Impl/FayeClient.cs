/*
 * Keeps a Faye (Bayeux) session alive on its own worker thread, and opens a new connection after a
 * failure or watchdog timeout until Stop or Dispose sets the stop event. Start spawns Entry, which
 * handshakes and then lets MainLoop send queued unsubscribe and subscribe requests one at a time;
 * once both queues are empty, MainLoop issues a connect. Two shared counters gate this work:
 * _lockRequests counts requests still waiting for a response and is decremented by the Bayeux
 * event handlers, while _weakLock marks an outstanding connect until data arrives. Subscribe and
 * Unsubscribe record receivers in _subscribers and queue channel changes, and incoming channel
 * data is passed to those receivers. Startup and shutdown are reported through promises, and
 * everything else through events whose handler exceptions go to InternalError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CodeTitans.Bayeux;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.EventArgs;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Infrastructure.Reconnect;

namespace SelneTia.CyleBex.Infrastructure.Faye2.Impl
{
    internal class FayeClient : IFayeClient, IDisposable
    {
        private const String ChannelTag = "channel";
        private const String HandshakeTag = "/meta/handshake";
        private const String ConnectTag = "/meta/connect";
        private const String SubscribeTag = "/meta/subscribe";
        private const String UnsubscribeTag = "/meta/unsubscribe";
        private const String DisconnectTag = "/meta/disconnect";
        private const String AdviceIdTag = "advice";
        private const String TimeoutIdTag = "timeout";
        /// <summary>
        /// Poll interval of the worker loop in milliseconds; it is also the sleep step while
        /// waiting for a disconnect reply.
        /// </summary>
        private const Int32 WaitTimePeriod = 100;
        /// <summary>
        /// Seconds without data allowed when the server gives no advice; also the initial watchdog
        /// deadline.
        /// </summary>
        private const Int32 DefaultTimeout = 180;
        /// <summary>
        /// Seconds allowed from Launch until the first data arrives.
        /// </summary>
        private const Int32 HandshakeTimeOut = 60;
        /// <summary>
        /// Caps the wait for a disconnect reply at 60 sleeps of WaitTimePeriod, about 6 seconds.
        /// </summary>
        private const Int32 MaxLoopsBeforeAbandonConnection = 60;
        private const Double DefaultBackoffTimeout = 20;
        private const Int32 DefaultClamp = 1;
        /// <summary>
        /// A pending-connection report is raised on every fifth InvalidOperationException since the
        /// last successful connect.
        /// </summary>
        private const Int64 DefaultReportingPeriod = 5;
        /// <summary>
        /// Lower bound in seconds for a watchdog period derived from server advice.
        /// </summary>
        private const Int32 MinTimeoutPeriod = 30;

        private readonly String _url;
        /// <summary>
        /// Maps each channel name to its receivers; its lock also guards both channel queues.
        /// </summary>
        private readonly Dictionary<String, List<Action<IJSonObject>>> _subscribers = new Dictionary<String, List<Action<IJSonObject>>>();
        private readonly Boolean _allowWebsocket;
        /// <summary>
        /// Channels waiting for a subscribe or unsubscribe request; callers and Launch fill them,
        /// and only the worker drains them.
        /// </summary>
        private readonly Queue<String> _channelsSubscribeQueue = new Queue<String>();
        private readonly Queue<String> _channelsUnsubscribeQueue = new Queue<String>();

        private BayeuxConnection _connection;
        /// <summary>
        /// Watchdog period in seconds, updated from server advice by KeepAlive.
        /// </summary>
        private Int64 _connectionTimeout = DefaultTimeout;
        /// <summary>
        /// Handshake, subscribe, unsubscribe or disconnect requests sent and not yet answered;
        /// MainLoop runs only while this is zero.
        /// </summary>
        private Int64 _lockRequests;
        /// <summary>
        /// Set to 1 when MainLoop issues a connect, and cleared when data arrives, the connection
        /// drops or a channel request is sent, so only one connect is pending at a time.
        /// </summary>
        private Int64 _weakLock;
        /// <summary>
        /// Deadline after which the worker drops the current connection and starts a new attempt.
        /// </summary>
        private DateTime _watchdogTimeout = DateTime.UtcNow.AddSeconds(DefaultTimeout);
        /// <summary>
        /// Signalled by Stop and Dispose; it ends the worker loop and cuts short backoff waits.
        /// </summary>
        private readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);
        /// <summary>
        /// Time of the first attempt in the current run of retries; used for the elapsed times in
        /// Connected and ConnectionPending.
        /// </summary>
        private DateTime _startupTime;
        /// <summary>
        /// Attempts since the last successful connect that ended with InvalidOperationException.
        /// </summary>
        private Int64 _offlineCounter;

        private readonly Object _syncRoot = new Object();
        private Thread _thread;
        private IPromise _startupOutcome;
        private IPromise _shutdownOutcome;

        /// <summary>
        /// Whether FayeReady has fired since the last channel request; it is cleared on each
        /// channel request and on each launch, so it fires again once the queues drain.
        /// </summary>
        private Boolean _isReadyToAcceptPushes;

        public FayeClient(String url, Boolean allowWebsocket = true)
        {
            _url = url;
            _allowWebsocket = allowWebsocket;

            // Dispatched at once so that Stop called before any Start returns a completed promise.
            _shutdownOutcome = new Promise();
            _shutdownOutcome.Dispatch();

            _offlineCounter = 0;

            // TimeoutStrategy reads and writes this same property, so this also sets the delay
            // between attempts.
            BackoffStrategy = new ExponentialEscalationStrategy(DefaultBackoffTimeout, DefaultClamp);
            RetryStrategy = new InfiniteRetriesStrategy();
        }

        /// <summary>
        /// Turns server advice into the watchdog period. The advised timeout is in milliseconds; it
        /// is doubled, converted to whole seconds and raised to at least MinTimeoutPeriod. For
        /// example, 45000 gives 90000 / 1000 = 90 seconds, while 10000 gives 20, which is raised to
        /// 30. Null advice restores the 180-second default, and advice without a timeout leaves the
        /// period unchanged.
        /// </summary>
        private void KeepAlive(IJSonObject advice)
        {
            if (advice == null)
            {
                _connectionTimeout = DefaultTimeout;
            }
            else
            {
                if (advice.Contains(TimeoutIdTag))
                {
                    _connectionTimeout = Math.Max(MinTimeoutPeriod, (advice[TimeoutIdTag].Int32Value << 1) / 1000);
                }
            }
        }

        /// <summary>
        /// Decides whether attempt number retry may start. It returns false when the retry strategy
        /// refuses, or when Stop is signalled during the backoff wait; otherwise it returns true
        /// after waiting the strategy's delay.
        /// </summary>
        private Boolean PrepareForLaunch(Int32 retry)
        {
            if (RetryStrategy != null && !RetryStrategy.ShouldRetry(retry))
            {
                return false;
            }

            if (TimeoutStrategy != null)
            {
                TimeSpan time = TimeoutStrategy.TimeForRetry(retry);
                if (_stopEvent.WaitOne(time))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Prepares a new connection for one attempt. Every known channel is queued again, because
        /// the new connection starts with no subscriptions. The watchdog gets the shorter handshake
        /// deadline, and the handlers are attached before Entry sends the handshake.
        /// </summary>
        private void Launch()
        {
            lock (_subscribers)
            {
                foreach (KeyValuePair<String, List<Action<IJSonObject>>> pair in _subscribers)
                {
                    _channelsSubscribeQueue.Enqueue(pair.Key);
                }
            }

            _isReadyToAcceptPushes = false;

            _watchdogTimeout = DateTime.UtcNow.AddSeconds(HandshakeTimeOut);

            SetStatus(FayeStatus.Connecting);
            _connection = new BayeuxConnection(_url, _allowWebsocket);
            _connection.ResponseReceived += OnBayeuxResponseReceived;
            _connection.Disconnected += OnBayeuxDisconnected;
            _connection.Connected += OnBayeuxConnected;
            _connection.DataReceived += OnBayeuxDataReceived;
            _connection.ConnectionFailed += OnBayeuxConnectionFailed;
        }

        /// <summary>
        /// Detaches the handlers before disposing, so the old connection can no longer change the
        /// counters or raise events. It then drops the reference, which IsRunning and IsWebSocket
        /// read as not running.
        /// </summary>
        private void GracefulExit()
        {
            _connection.ResponseReceived -= OnBayeuxResponseReceived;
            _connection.Disconnected -= OnBayeuxDisconnected;
            _connection.Connected -= OnBayeuxConnected;
            _connection.DataReceived -= OnBayeuxDataReceived;
            _connection.ConnectionFailed -= OnBayeuxConnectionFailed;

            SetStatus(FayeStatus.Disconnected);

            _connection.Dispose();
            _connection = null;
        }

        /// <summary>
        /// Each pass does at most one step, and unsubscribes go before subscribes. Every request
        /// sent adds one to _lockRequests, and its response handler removes it. When no request is
        /// sent, or the call throws, the count is taken back here so the loop cannot stall.
        /// The queues are written by Subscribe and Unsubscribe under the _subscribers lock. Only
        /// this thread dequeues, so a Count above zero still holds at the locked Dequeue.
        /// </summary>
        private void MainLoop(ref Int32 retry)
        {
            if (_channelsUnsubscribeQueue.Count > 0)
            {
                // Counted before sending, so the worker keeps waiting until the response handler
                // decrements it.
                Interlocked.Increment(ref _lockRequests);
                Interlocked.Exchange(ref _weakLock, 0);

                try
                {
                    String channel;
                    lock (_subscribers)
                    {
                        channel = _channelsUnsubscribeQueue.Dequeue();
                    }

                    // Makes FayeReady fire again after the queues drain.
                    _isReadyToAcceptPushes = false;
                    // Unsubscribe is sent only for a channel the connection holds. Otherwise the
                    // count is released at once, the next wait is zero and the next item is
                    // handled immediately.
                    if (_connection.Subscribed(channel))
                    {
                        SetStatus(FayeStatus.Unsubscribing);
                        _connection.Unsubscribe(channel);
                    }
                    else
                    {
                        Interlocked.Decrement(ref _lockRequests);
                    }
                }
                catch (Exception ex)
                {
                    Interlocked.Decrement(ref _lockRequests);
                    OnInternalError(ex);
                }
            }
            else if (_channelsSubscribeQueue.Count > 0)
            {
                Interlocked.Increment(ref _lockRequests);
                Interlocked.Exchange(ref _weakLock, 0);

                try
                {
                    String channel;
                    lock (_subscribers)
                    {
                        channel = _channelsSubscribeQueue.Dequeue();
                    }

                    _isReadyToAcceptPushes = false;
                    // A channel that is already subscribed is skipped without a request, for
                    // example one queued both by Launch and by Subscribe.
                    if (!_connection.Subscribed(channel))
                    {
                        SetStatus(FayeStatus.Subscribing);
                        _connection.Subscribe(channel);
                    }
                    else
                    {
                        Interlocked.Decrement(ref _lockRequests);
                    }
                }
                catch (Exception ex)
                {
                    Interlocked.Decrement(ref _lockRequests);
                    OnInternalError(ex);
                }
            }
            else if (_weakLock <= 0)
            {
                // Reaching the idle state counts as a healthy connection, so the next attempt
                // starts from retry 0, with the first backoff delay and a new startup time.
                retry = 0;

                if (!_isReadyToAcceptPushes)
                {
                    _isReadyToAcceptPushes = true;
                    OnFayeReady();
                }

                Interlocked.Exchange(ref _weakLock, 1);

                // Over WebSocket a connect is sent whenever the gate opens; over long polling,
                // only when no request is still in flight.
                if (IsWebSocket)
                {
                    SetStatus(FayeStatus.Waiting);
                    _connection.Connect();
                }
                else if (_connection.Request == null && _connection.LongPollingRequest == null) //  NOTE: no need if-check but it will avoid unnecessary messages
                {
                    SetStatus(FayeStatus.Waiting);
                    _connection.Connect();
                }
            }
        }

        /// <summary>
        /// Body of the worker thread. Each pass of the outer loop is one attempt: wait as the
        /// strategies say, launch, handshake, run the poll loop until stop or watchdog, send a
        /// disconnect, and tear down. The loop repeats until the stop event is set or
        /// PrepareForLaunch refuses, and then it completes the shutdown promise.
        /// </summary>
        private void Entry()
        {
            Int32 retry = 0;

            do
            {
                if (!PrepareForLaunch(retry))
                {
                    break;
                }

                if (retry == 0)
                {
                    _startupTime = DateTime.UtcNow;
                }

                retry++;
                // Discards the counters left from the previous connection.
                _lockRequests = 0;
                _weakLock = 0;

                try
                {
                    Launch();

                    // The handshake counts as a pending request; its response decrements the count
                    // and lets MainLoop run.
                    Interlocked.Increment(ref _lockRequests);
                    SetStatus(FayeStatus.Handshaking);
                    _connection.Handshake();

                    // Waits 0 ms when nothing is outstanding, so queued work goes on at once, and
                    // 100 ms otherwise; a set stop event ends the loop.
                    while (!_stopEvent.WaitOne(_lockRequests + _weakLock <= 0 ? 0 : WaitTimePeriod))
                    {
                        // No data arrived before the deadline. Breaking out leads to a disconnect
                        // and, unless stopped, a new attempt.
                        if (_watchdogTimeout < DateTime.UtcNow)
                        {
                            OnWatchdogTimeout();
                            break;
                        }

                        if (_lockRequests != 0)
                        {
                            continue;
                        }

                        MainLoop(ref retry);
                    }

                    // lockMark is the count before this disconnect is added. The wait below ends
                    // when the disconnect response or a Disconnected event brings the count back
                    // to lockMark or lower, or after about 6 seconds.
                    Int64 lockMark = Interlocked.Increment(ref _lockRequests) - 1;
                    if (_connection.State == BayeuxConnectionState.Connected)
                    {
                        _connection.Disconnect();

                        for (Int32 i = 0; i < MaxLoopsBeforeAbandonConnection && _lockRequests > lockMark; ++i)
                        {
                            Thread.Sleep(WaitTimePeriod);
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                    // An InvalidOperationException is counted, and every fifth one is reported,
                    // for example after 5, 10 and 15. The attempt then ends and the outer loop
                    // starts another.
                    _offlineCounter += 1;
                    if (_offlineCounter > 0 && _offlineCounter % DefaultReportingPeriod == 0)
                    {
                        SetStatus(FayeStatus.Connecting);
                        OnConnectionPending(DateTime.UtcNow - _startupTime, _offlineCounter);
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure is reported, the connection is abandoned if still
                    // connected, and the startup promise is failed. Exceptions from these steps
                    // are swallowed so that the worker keeps looping.
                    try
                    {
                        OnConnectionFailed(ex);
                        OnInternalError(ex);

                        if (_connection != null && _connection.State == BayeuxConnectionState.Connected)
                        {
                            _connection.AbandonConnection();
                        }

                        _startupOutcome.ReportFail(ex);
                    }
                    catch
                    {
                    }

                }

                // Runs after a normal exit and after either catch, so each attempt's connection is
                // released before the next one starts.
                if (_connection != null)
                {
                    GracefulExit();
                }
            }
            while (!_stopEvent.WaitOne(0));

            _shutdownOutcome.Dispatch();
        }

        /// <summary>
        /// The connection could not be made. It fails the startup promise and raises
        /// ConnectionFailed with no exception attached.
        /// </summary>
        private void OnBayeuxConnectionFailed(object sender, BayeuxConnectionEventArgs e)
        {
            _startupOutcome.ReportFail(new Exception(e.ToString()));
            OnConnectionFailed();
        }

        /// <summary>
        /// Incoming data shows the link is alive: it moves the watchdog deadline out and reopens
        /// the connect gate.
        /// </summary>
        private void OnBayeuxDataReceived(object sender, BayeuxConnectionEventArgs e)
        {
            Interlocked.Exchange(ref _weakLock, 0);
            _watchdogTimeout = DateTime.UtcNow.AddSeconds(_connectionTimeout);
        }

        /// <summary>
        /// Completes the startup promise, then raises Connected with the offline count as it was
        /// before the reset.
        /// </summary>
        private void OnBayeuxConnected(object sender, BayeuxConnectionEventArgs e)
        {
            _startupOutcome.Dispatch();

            OnConnected();
            _offlineCounter = 0;
        }

        /// <summary>
        /// Setting both counters to zero releases the disconnect wait in Entry and lets the poll
        /// loop go on.
        /// </summary>
        private void OnBayeuxDisconnected(object sender, BayeuxConnectionEventArgs e)
        {
            Interlocked.Exchange(ref _lockRequests, 0);
            Interlocked.Exchange(ref _weakLock, 0);

            OnDisconnected();
        }

        /// <summary>
        /// Routes each response by its channel. Handshake, subscribe, unsubscribe and disconnect
        /// replies each release one pending request. Connect replies only refresh the advice and
        /// raise LongPollResponse, because connects are tracked by _weakLock. Any other channel
        /// that carries data goes to its receivers, and messages without a channel are ignored.
        /// </summary>
        private void OnBayeuxResponseReceived(object sender, BayeuxConnectionEventArgs args)
        {
            IJSonObject response = args.Message;

            if (response.Contains(ChannelTag))
            {
                switch (response[ChannelTag].StringValue)
                {
                    case HandshakeTag:
                        {
                            KeepAlive(response.Contains(AdviceIdTag) ? response[AdviceIdTag] : null);
                            Interlocked.Decrement(ref _lockRequests);
                            break;
                        }
                    case ConnectTag:
                        {
                            KeepAlive(response.Contains(AdviceIdTag) ? response[AdviceIdTag] : null);
                            OnLongPollResponse(new JsonEventArg(response));
                            break;
                        }
                    case DisconnectTag:
                        {
                            Interlocked.Decrement(ref _lockRequests);
                            break;
                        }
                    case SubscribeTag:
                        {
                            Interlocked.Decrement(ref _lockRequests);
                            OnChannelSubscribed(new JsonEventArg(response));
                            break;
                        }
                    case UnsubscribeTag:
                        {
                            Interlocked.Decrement(ref _lockRequests);
                            OnChannelUnsubscribed(new JsonEventArg(response));
                            break;
                        }
                    default:
                        {
                            if (response.Contains("data"))
                            {
                                DeliverMessageToSubscribers(response[ChannelTag].StringValue, response["data"]);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Copies the receiver list under the lock and calls the copy outside it, so receivers may
        /// subscribe or unsubscribe from inside a callback. An exception from one receiver is
        /// reported and the rest still run. Data for a channel with no receivers is dropped.
        /// </summary>
        private void DeliverMessageToSubscribers(String channel, IJSonObject value)
        {
            SetStatus(FayeStatus.Processing);

            Action<IJSonObject>[] actions = null;
            lock (_subscribers)
            {
                if (_subscribers.ContainsKey(channel))
                {
                    actions = new Action<IJSonObject>[_subscribers[channel].Count];
                    _subscribers[channel].CopyTo(actions);
                }
            }
            if (actions != null)
            {
                foreach (Action<IJSonObject> action in actions)
                {
                    try
                    {
                        action(value);
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            OnInternalError(ex);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        //  Thread API

        private Boolean IsThreadAlive
        {
            get { return _thread != null && _thread.IsAlive; }
        }

        /// <summary>
        /// Alias of BackoffStrategy; both names refer to one strategy.
        /// </summary>
        public IEscalationStrategy TimeoutStrategy
        {
            get { return BackoffStrategy; }
            set { BackoffStrategy = value; }
        }

        public IEscalationStrategy BackoffStrategy { get; set; }

        public IRetryStrategy RetryStrategy { get; set; }

        /// <summary>
        /// Reads _connection once, so a concurrent GracefulExit that sets it to null cannot break
        /// the check.
        /// </summary>
        public Boolean IsRunning
        {
            get
            {
                BayeuxConnection connection = _connection;
                return connection != null ? connection.State == BayeuxConnectionState.Connected : false;
            }
        }

        //  IFayeClient interface

        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler<JsonEventArg> ChannelSubscribed;
        public event EventHandler<JsonEventArg> ChannelUnsubscribed;
        public event EventHandler<JsonEventArg> LongPollResponse;
        public event EventHandler ConnectionFailed;
        public event EventHandler WatchdogTimeout;
        public event Action<Exception> InternalError;
        public event Action<TimeSpan, Int64> ConnectionPending;
        public event Action FayeReady;

        /// <summary>
        /// Starts the worker unless it is already alive, in which case the pending startup promise
        /// is returned. The queues are cleared because Launch rebuilds the subscribe queue from
        /// _subscribers. The returned promise completes on the Connected event, or fails on a
        /// connection failure.
        /// </summary>
        public IPromise Start()
        {
            lock (_syncRoot)
            {
                if (IsThreadAlive)
                {
                    return _startupOutcome;
                }

                SetStatus(FayeStatus.Starting);
                _startupOutcome = new Promise();
                _shutdownOutcome = new Promise();
                _stopEvent.Reset();
                _channelsSubscribeQueue.Clear();
                _channelsUnsubscribeQueue.Clear();
                _thread = new Thread(Entry);
                _thread.Start();
                return _startupOutcome;
            }
        }

        /// <summary>
        /// Signals the worker to stop and returns the promise that completes when Entry exits.
        /// Offline attempts are reported first. With hardStop the connection is disposed, cutting
        /// off work in progress instead of letting it finish. When no worker runs, the last
        /// shutdown promise is returned.
        /// </summary>
        public IPromise Stop(Boolean hardStop = false)
        {
            SetStatus(FayeStatus.Stopping);

            if (_offlineCounter > 0)
            {
                OnConnectionPending(DateTime.UtcNow - _startupTime, _offlineCounter);
            }

            lock (_syncRoot)
            {
                if (!IsThreadAlive)
                {
                    return _shutdownOutcome;
                }

                if (hardStop && _connection != null)
                {
                    _connection.Dispose();
                }

                _stopEvent.Set();
                return _shutdownOutcome;
            }
        }

        /// <summary>
        /// Adds a receiver, ignoring a repeat of the same receiver on a channel. Only a new channel
        /// needs a subscribe request, and it is queued only while the worker lives, because
        /// otherwise Launch queues every channel when it starts.
        /// </summary>
        public void Subscribe(String channel, Action<IJSonObject> receiver)
        {
            lock (_subscribers)
            {
                if (!_subscribers.ContainsKey(channel))
                {
                    _subscribers.Add(channel, new List<Action<IJSonObject>>());

                    if (IsThreadAlive)
                    {
                        _channelsSubscribeQueue.Enqueue(channel);
                    }
                }
                else
                {
                    if (_subscribers[channel].Any(e => e == receiver))
                    {
                        return;
                    }
                }

                _subscribers[channel].Add(receiver);
            }
        }

        /// <summary>
        /// Removes a receiver. Once a channel has no receivers left, it is forgotten and, while the
        /// worker lives, an unsubscribe is queued. Unknown channels are ignored.
        /// </summary>
        public void Unsubscribe(String channel, Action<IJSonObject> receiver)
        {
            lock (_subscribers)
            {
                if (!_subscribers.ContainsKey(channel))
                {
                    return;
                }

                _subscribers[channel].Remove(receiver);
                if (_subscribers[channel].Count == 0)
                {
                    _subscribers.Remove(channel);

                    if (IsThreadAlive)
                    {
                        _channelsUnsubscribeQueue.Enqueue(channel);
                    }
                }
            }
        }

        public Boolean IsWebSocket
        {
            get
            {
                BayeuxConnection connection = _connection;
                return connection != null ? connection.DefaultConnectionType == BayeuxConnectionTypes.WebSocket : false;
            }
        }

        public FayeStatus Status { get; private set; }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                lock (_subscribers)
                {
                    if (_connection != null)
                    {
                        _connection.Dispose();
                    }
                }

                // As in a hard Stop, the worker ends instead of launching again.
                _stopEvent.Set();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(false) does nothing, so the finalizer releases nothing.
        /// </summary>
        ~FayeClient()
        {
            Dispose(false);
        }

        /// <summary>
        /// Status is written from the worker, from the connection's event handlers and from callers
        /// of Start and Stop.
        /// </summary>
        private void SetStatus(FayeStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// Each raiser below sets Status, invokes its handlers and passes any handler exception to
        /// OnInternalError, so a failing handler cannot stop the worker.
        /// </summary>
        protected virtual void OnConnected()
        {
            SetStatus(FayeStatus.WaitingDone);

            if (Connected != null)
            {
                try
                {
                    // Carries the time elapsed since the first attempt and the number of offline
                    // attempts before this connect.
                    Connected(this, new FayeConnectedEventArgs(DateTime.UtcNow - _startupTime, _offlineCounter));
                }
                catch (Exception ex)
                {
                    try
                    {
                        OnInternalError(ex);
                    }
                    catch
                    {
                    }
                }
            }
        }

        protected virtual void OnDisconnected()
        {
            SetStatus(FayeStatus.Disconnected);

            if (Disconnected != null)
            {
                try
                {
                    Disconnected(this, System.EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    try
                    {
                        OnInternalError(ex);
                    }
                    catch
                    {
                    }
                }
            }
        }

        protected virtual void OnChannelSubscribed(JsonEventArg e)
        {
            SetStatus(FayeStatus.Subscribed);

            if (ChannelSubscribed != null)
            {
                try
                {
                    ChannelSubscribed(this, e);
                }
                catch (Exception ex)
                {
                    try
                    {
                        OnInternalError(ex);
                    }
                    catch
                    {
                    }
                }
            }
        }

        protected virtual void OnChannelUnsubscribed(JsonEventArg e)
        {
            SetStatus(FayeStatus.Unsubscribed);

            if (ChannelUnsubscribed != null)
            {
                try
                {
                    ChannelUnsubscribed(this, e);
                }
                catch (Exception ex)
                {
                    try
                    {
                        OnInternalError(ex);
                    }
                    catch
                    {
                    }
                }
            }
        }

        protected virtual void OnLongPollResponse(JsonEventArg e)
        {
            if (LongPollResponse != null)
            {
                try
                {
                    LongPollResponse(this, e);
                }
                catch (Exception ex)
                {
                    try
                    {
                        OnInternalError(ex);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Handlers receive ExceptionEventArg when an error is given and EventArgs.Empty otherwise,
        /// so they must check the type.
        /// </summary>
        protected virtual void OnConnectionFailed(Exception error = null)
        {
            SetStatus(FayeStatus.ConnectionFailed);

            if (ConnectionFailed != null)
            {
                try
                {
                    if (error != null)
                    {
                        ConnectionFailed(this, new ExceptionEventArg(error));
                    }
                    else
                    {
                        ConnectionFailed(this, System.EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        OnInternalError(ex);
                    }
                    catch
                    {
                    }
                }
            }
        }

        protected virtual void OnWatchdogTimeout()
        {
            if (WatchdogTimeout != null)
            {
                try
                {
                    WatchdogTimeout(this, System.EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    try
                    {
                        OnInternalError(ex);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Last stop for handler exceptions: anything thrown by InternalError handlers is
        /// swallowed.
        /// </summary>
        protected virtual void OnInternalError(Exception error)
        {
            SetStatus(FayeStatus.InternalError);

            if (InternalError != null)
            {
                try
                {
                    InternalError(error);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Raised from MainLoop when the queues are empty after a launch or a channel request.
        /// </summary>
        protected virtual void OnFayeReady()
        {
            SetStatus(FayeStatus.Waiting);

            if (FayeReady != null)
            {
                try
                {
                    FayeReady();
                }
                catch (Exception ex)
                {
                    try
                    {
                        OnInternalError(ex);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other raisers, this one does not catch handler exceptions, so they reach the
        /// caller, Entry or Stop.
        /// </summary>
        protected virtual void OnConnectionPending(TimeSpan time, Int64 attempts)
        {
            SetStatus(FayeStatus.Connecting);

            if (ConnectionPending != null)
            {
                ConnectionPending(time, attempts);
            }
        }
    }
}
