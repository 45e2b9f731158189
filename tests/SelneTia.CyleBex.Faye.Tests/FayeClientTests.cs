/*
 * Runs the Faye push client against a local FayeServer, both with and without WebSocket allowed.
 * Each client callback is turned into a string in a blocking queue, so the tests can wait for
 * events by name within a deadline. WithClient owns the server and client for a test and stops and
 * disposes the client in a finally block. The tests cover delivery and parsing of published JSON,
 * unsubscribing, disposing while started, a server that is not up yet, a server that drops each
 * connection, and a server restart.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CodeTitans.JSon;
using SelneTia.CyleBex.Infrastructure.Faye2;
using SelneTia.CyleBex.Infrastructure.Reconnect;
using Xunit;

namespace SelneTia.CyleBex.Faye.Tests
{
    /// <summary>
    /// Job 15: the push client against a real Faye server that each test starts on a free port.
    /// </summary>
    public class FayeClientTests
    {
        /// <summary>
        /// Filled from the client's callbacks and drained by Await and TryTake on the test thread.
        /// </summary>
        private readonly BlockingCollection<string> _events = new BlockingCollection<string>();
        private readonly ConcurrentQueue<IJSonObject> _pushed = new ConcurrentQueue<IJSonObject>();
        /// <summary>
        /// Stays -1 until Connected stores its attempt count. It is written with
        /// Interlocked.Exchange and read with Interlocked.Read.
        /// </summary>
        private long _attempts = -1;

        private void OnTest(IJSonObject data)
        {
            _pushed.Enqueue(data);
            _events.Add("test");
        }

        private void OnProbe(IJSonObject data)
        {
            _events.Add("probe");
        }

        /// <summary>
        /// A client whose events land in _events, retrying every 100 ms instead of the default 20 s.
        /// </summary>
        private IFayeClient NewClient(string url, bool allowWebsocket)
        {
            IFayeClient client = Factory.Create(url, allowWebsocket);
            client.BackoffStrategy = new UniformEscalationStrategy(TimeSpan.FromMilliseconds(100));
            client.Connected += (s, e) =>
            {
                Interlocked.Exchange(ref _attempts, ((FayeConnectedEventArgs)e).NumberOfAttempts);
                _events.Add("connected");
            };
            client.ConnectionFailed += (s, e) => _events.Add("failed");
            client.ConnectionPending += (time, attempts) => _events.Add("pending");
            // The channel name is part of the event, so Await can tell a /test subscription from a
            // /probe one.
            client.ChannelSubscribed += (s, e) => _events.Add("subscribed " + e.Value["subscription"].StringValue);
            client.ChannelUnsubscribed += (s, e) => _events.Add("unsubscribed " + e.Value["subscription"].StringValue);
            // Subscribed before Start, so the subscription is sent once the client connects.
            client.Subscribe("/test", OnTest);
            return client;
        }

        /// <summary>
        /// Waits until every wanted event came (in any order); returns all events seen meanwhile.
        /// </summary>
        private List<string> Await(params string[] wanted)
        {
            var seen = new List<string>();
            var missing = new HashSet<string>(wanted);
            // One deadline covers the whole wait, not each item taken.
            DateTime deadline = DateTime.UtcNow.AddSeconds(20);
            while (missing.Count > 0)
            {
                string item;
                // The remaining time is clamped at 0, because TryTake waits forever on -1 and
                // rejects other negative timeouts.
                int left = (int)Math.Max(0, (deadline - DateTime.UtcNow).TotalMilliseconds);
                Assert.True(_events.TryTake(out item, left), "Waiting for " + string.Join(", ", missing) + "; seen " + string.Join(", ", seen));
                seen.Add(item);
                // Events that were not wanted stay in seen without counting, and a wanted event is
                // ticked off only once.
                missing.Remove(item);
            }
            return seen;
        }

        private void StartAndAwaitSubscribed(IFayeClient client)
        {
            // The started event comes from Start's promise, separately from the Connected
            // callback.
            client.Start().Then(() => _events.Add("started"));
            Await("started", "connected", "subscribed /test");
        }

        /// <summary>
        /// Runs the test body on a new client of the server, then stops the client: Stop's promise
        /// is dispatched and the client no longer runs.
        /// </summary>
        private void WithClient(FayeServer server, bool allowWebsocket, Action<IFayeClient> body)
        {
            using (server)
            {
                IFayeClient client = NewClient(server.Url, allowWebsocket);
                try
                {
                    body(client);
                }
                finally
                {
                    // Waits up to 15 s for Stop's promise before checking that the client no
                    // longer runs.
                    var stopped = new ManualResetEventSlim();
                    client.Stop().Then(stopped.Set);
                    Assert.True(stopped.Wait(TimeSpan.FromSeconds(15)), "Stop's promise was not dispatched");
                    Assert.False(client.IsRunning);
                    client.Dispose();
                }
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PublishedMessage_ReachesSubscriber_UntilUnsubscribed(bool allowWebsocket)
        {
            var server = new FayeServer();
            WithClient(server, allowWebsocket, client =>
            {
                client.Subscribe("/probe", OnProbe);
                StartAndAwaitSubscribed(client);
                Await("subscribed /probe");
                Assert.True(client.IsRunning);
                // The local server supports both transports, so WebSocket is used exactly when it
                // is allowed.
                Assert.Equal(allowWebsocket, client.IsWebSocket);

                // The payload mixes a unicode escape, escaped quotes, an integer, a double, an
                // array and a nested null, to check the parsed values below.
                server.Publish("/test", "{\"text\":\"h\\u00e9llo \\\"q\\\"\",\"n\":42,\"x\":1.5,\"list\":[1,2,3],\"inner\":{\"ok\":true,\"none\":null}}");
                Await("test");
                IJSonObject data = _pushed.Single();
                Assert.Equal("h\u00e9llo \"q\"", data["text"].StringValue);
                Assert.Equal(42, data["n"].Int32Value);
                Assert.Equal(1.5, data["x"].DoubleValue);
                Assert.Equal(new[] { 1, 2, 3 }, data["list"].ArrayItems.Select(i => i.Int32Value));
                Assert.True(data["inner"]["ok"].BooleanValue);
                Assert.True(data["inner"]["none"].IsNull);

                // The server keeps the order of publishes: once the probe arrived, a /test
                // message published before it would have come too.
                client.Unsubscribe("/test", OnTest);
                Await("unsubscribed /test");
                server.Publish("/test", "{\"n\":2}");
                server.Publish("/probe", "{}");
                // Await returns every event seen while waiting for the probe, and test must not be
                // among them.
                Assert.DoesNotContain("test", Await("probe"));
                Assert.Single(_pushed);
            });
        }

        [Fact]
        public void DisposedWhileStarted_EndsTheWorker()
        {
            var server = new FayeServer();
            WithClient(server, false, client =>
            {
                StartAndAwaitSubscribed(client);

                // The worker ends with its connection down, and connects no more.
                client.Dispose();
                // Polls every 50 ms for up to 5 s until the status reaches Disconnected.
                DateTime deadline = DateTime.UtcNow.AddSeconds(5);
                while (client.Status != FayeStatus.Disconnected && DateTime.UtcNow < deadline)
                {
                    Thread.Sleep(50);
                }
                string late;
                // Any event within a further second would mean the worker was still connecting
                // after Dispose.
                Assert.False(_events.TryTake(out late, 1000), "After Dispose: " + late);
                Assert.Equal(FayeStatus.Disconnected, client.Status);
            });
        }

        [Fact]
        public void NoServer_StaysQuietWithoutConnected_ThenConnectsAndSubscribesWhenItComes()
        {
            // The server gets a free port but is not started, so every launch fails.
            var server = new FayeServer(FayeServer.FreePort(), false);
            WithClient(server, false, client =>
            {
                client.Start().Then(() => _events.Add("started"));
                // A launch that reaches no server only counts; every fifth is reported.
                Assert.Equal(new[] { "pending" }, Await("pending"));
                Assert.False(client.IsRunning);

                server.Start();
                Await("started", "connected", "subscribed /test");
                // The first pending came after five failed launches, so the later connect reports
                // at least five attempts.
                Assert.True(Interlocked.Read(ref _attempts) >= 5, "NumberOfAttempts " + _attempts);
                server.Publish("/test", "{\"n\":1}");
                Await("test");
            });
        }

        [Fact]
        public void ServerDroppingEachConnection_CountsOfflineLaunches_UntilTheRetryLimit()
        {
            // Port 0 lets the system pick a free port. Each accepted connection is closed at once,
            // so the client never completes a handshake.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int accepted = 0;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // AcceptTcpClient throws SocketException once the listener stops in the
                        // finally block, which ends this background thread.
                        listener.AcceptTcpClient().Close();
                        Interlocked.Increment(ref accepted);
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
            IFayeClient client = Factory.Create("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/faye", true);
            client.BackoffStrategy = new UniformEscalationStrategy(TimeSpan.FromMilliseconds(250));
            // Allows retries 0 to 5 with 250 ms between launches.
            client.RetryStrategy = new MaxRetriesStrategy(5);
            var pending = TimeSpan.Zero;
            client.ConnectionPending += (time, attempts) => { pending = time; _events.Add("pending " + attempts); };
            client.FayeReady += () => _events.Add("ready");
            client.Connected += (s, e) => _events.Add("connected");
            try
            {
                client.Start().Then(() => _events.Add("started"));

                Assert.Equal(new[] { "pending 5" }, Await("pending 5"));
                // The time reported with the fifth pending is expected to be at least one second
                // with launches 250 ms apart.
                Assert.True(pending >= TimeSpan.FromSeconds(1), "pending for " + pending);
                // Retries 0 to 5 are allowed: six launches, then the client gives up.
                Thread.Sleep(1000);
                Assert.Equal(6, Volatile.Read(ref accepted));
                // No ready, connected or started event may come from a server that never completes
                // a connection.
                Assert.Empty(_events);
            }
            finally
            {
                // Stopping the listener also ends the accept thread.
                client.Stop();
                listener.Stop();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ServerRestarted_ConnectsAgain_AndRestoresSubscription(bool allowWebsocket)
        {
            var server = new FayeServer();
            WithClient(server, allowWebsocket, client =>
            {
                StartAndAwaitSubscribed(client);

                server.Stop();
                // Stopping the server must raise ConnectionFailed without a connected event in
                // between.
                Assert.DoesNotContain("connected", Await("failed"));
                server.Start();
                // After the restart, the client reconnects and sends /test's subscription again
                // without a new Subscribe call.
                Await("connected", "subscribed /test");
                Assert.Equal(allowWebsocket, client.IsWebSocket);
                server.Publish("/test", "{\"n\":3}");
                Await("test");
                // Only the message published after the restart arrived.
                Assert.Equal(3, _pushed.Single()["n"].Int32Value);
            });
        }
    }
}
