// Replacement for the outside library CodeTitans (CodeTitans.Bayeux), which no registry serves.
// Written from this project's callers (the Faye client); only the members they use. A Bayeux 1.0
// client: JSON messages POSTed to the url (long-polling), or carried by a WebSocket on the same
// path when allowed and offered by the server's handshake.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using CodeTitans.JSon;

namespace CodeTitans.Bayeux
{
    /// <summary>
    /// One session with a Bayeux server. The handshake is answered on the caller's thread; later
    /// requests go out at once, and their replies and failures come back as events raised on the
    /// I/O threads. Nothing is raised after Dispose or AbandonConnection.
    /// </summary>
    public class BayeuxConnection : IDisposable
    {
        private readonly string _url;
        private readonly bool _allowWebsocket;
        // The default timeout (100 s) outlasts a /meta/connect held by the server (45 s on Faye).
        private readonly HttpClient _http = new HttpClient();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly HashSet<string> _subscriptions = new HashSet<string>();
        private readonly object _sync = new object();
        private ClientWebSocket _socket;
        private string _clientId;
        private long _lastId;
        private volatile bool _closed;

        public BayeuxConnection(string url, bool allowWebsocket)
        {
            _url = url;
            _allowWebsocket = allowWebsocket;
        }

        public event EventHandler<BayeuxConnectionEventArgs> Connected;
        public event EventHandler<BayeuxConnectionEventArgs> Disconnected;
        public event EventHandler<BayeuxConnectionEventArgs> ConnectionFailed;
        /// <summary>Raised once per reply body or WebSocket frame, after its messages.</summary>
        public event EventHandler<BayeuxConnectionEventArgs> DataReceived;
        /// <summary>Raised once per message received: meta replies and pushed data.</summary>
        public event EventHandler<BayeuxConnectionEventArgs> ResponseReceived;

        public BayeuxConnectionState State { get; private set; }

        public BayeuxConnectionTypes DefaultConnectionType { get; private set; }

        /// <summary>The handshake, subscribe, unsubscribe or disconnect in flight; null when none.</summary>
        public object Request { get; private set; }

        /// <summary>The /meta/connect in flight; null when none.</summary>
        public object LongPollingRequest { get; private set; }

        /// <summary>
        /// Sent and answered on the caller's thread. A server that cannot be reached throws an
        /// InvalidOperationException and raises nothing; one that refuses the handshake raises
        /// ConnectionFailed and Disconnected, then throws the same.
        /// </summary>
        public void Handshake()
        {
            State = BayeuxConnectionState.Connecting;
            string[] types = _allowWebsocket ? new[] { "websocket", "long-polling" } : new[] { "long-polling" };
            Dictionary<string, object> message = NewMessage("/meta/handshake", "supportedConnectionTypes", types);
            message["version"] = "1.0";
            Request = message;
            string reply;
            try
            {
                reply = PostAsync(Body(message)).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                State = BayeuxConnectionState.Disconnected;
                Request = null;
                throw new InvalidOperationException("The Bayeux server cannot be reached: " + ex.Message, ex);
            }
            ProcessAsync(reply).GetAwaiter().GetResult();
            if (State != BayeuxConnectionState.Connected)
            {
                throw new InvalidOperationException("The Bayeux server refused the handshake");
            }
        }

        /// <summary>
        /// Sends a /meta/connect unless one is already outstanding.
        /// </summary>
        public void Connect()
        {
            EnsureConnected();
            if (LongPollingRequest == null)
            {
                bool webSocket = DefaultConnectionType == BayeuxConnectionTypes.WebSocket;
                LongPollingRequest = NewMessage("/meta/connect", "connectionType", webSocket ? "websocket" : "long-polling");
                Send(LongPollingRequest);
            }
        }

        public void Subscribe(string channel)
        {
            EnsureConnected();
            Request = NewMessage("/meta/subscribe", "subscription", channel);
            Send(Request);
        }

        public void Unsubscribe(string channel)
        {
            EnsureConnected();
            Request = NewMessage("/meta/unsubscribe", "subscription", channel);
            Send(Request);
        }

        /// <summary>
        /// True once the server confirmed a subscribe to the channel, until it confirms the
        /// unsubscribe.
        /// </summary>
        public bool Subscribed(string channel)
        {
            lock (_sync)
            {
                return _subscriptions.Contains(channel);
            }
        }

        public void Disconnect()
        {
            EnsureConnected();
            Request = NewMessage("/meta/disconnect", null, null);
            Send(Request);
        }

        /// <summary>
        /// Drops the connection without telling the server; raises nothing.
        /// </summary>
        public void AbandonConnection()
        {
            _closed = true;
            State = BayeuxConnectionState.Disconnected;
            _cancel.Cancel();
            if (_socket != null)
            {
                _socket.Abort();
            }
        }

        public void Dispose()
        {
            AbandonConnection();
            _http.Dispose();
            if (_socket != null)
            {
                _socket.Dispose();
            }
        }

        private void EnsureConnected()
        {
            if (State != BayeuxConnectionState.Connected)
            {
                throw new InvalidOperationException("The Bayeux connection is not connected");
            }
        }

        private Dictionary<string, object> NewMessage(string channel, string name, object value)
        {
            var message = new Dictionary<string, object> { { "channel", channel }, { "id", Interlocked.Increment(ref _lastId).ToString() } };
            if (_clientId != null)
            {
                message["clientId"] = _clientId;
            }
            if (name != null)
            {
                message[name] = value;
            }
            return message;
        }

        private static byte[] Body(object message)
        {
            return JsonSerializer.SerializeToUtf8Bytes(new[] { message });
        }

        private void Send(object message)
        {
            byte[] body = Body(message);
            ClientWebSocket socket = _socket;
            if (socket == null)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        await ProcessAsync(await PostAsync(body));
                    }
                    catch (Exception ex)
                    {
                        Fail(ex.Message);
                    }
                });
                return;
            }

            try
            {
                lock (socket)
                {
                    socket.SendAsync(body, WebSocketMessageType.Text, true, _cancel.Token).GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {
                Fail(ex.Message);
            }
        }

        /// <summary>POSTs the body and gives the reply text.</summary>
        private async Task<string> PostAsync(byte[] body)
        {
            using (var content = new ByteArrayContent(body))
            {
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                using (HttpResponseMessage response = await _http.PostAsync(_url, content, _cancel.Token))
                {
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync(_cancel.Token);
                }
            }
        }

        private async Task ReceiveAsync(ClientWebSocket socket)
        {
            var buffer = new byte[8192];
            var frame = new MemoryStream();
            try
            {
                while (true)
                {
                    ValueWebSocketReceiveResult result = await socket.ReceiveAsync(buffer.AsMemory(), _cancel.Token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        throw new WebSocketException("The server closed the WebSocket");
                    }
                    frame.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        await ProcessAsync(Encoding.UTF8.GetString(frame.GetBuffer(), 0, (int)frame.Length));
                        frame.SetLength(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Fail(ex.Message);
            }
        }

        /// <summary>
        /// The WebSocket carries every message after the handshake; when it cannot be opened the
        /// connection stays on long-polling.
        /// </summary>
        private async Task OpenWebSocketAsync()
        {
            var socket = new ClientWebSocket();
            try
            {
                await socket.ConnectAsync(new Uri("ws" + _url.Substring(4)), _cancel.Token);
            }
            catch (Exception)
            {
                socket.Dispose();
                return;
            }
            _socket = socket;
            DefaultConnectionType = BayeuxConnectionTypes.WebSocket;
            _ = ReceiveAsync(socket);
        }

        /// <summary>
        /// Takes a reply body or frame (an array of messages, or one message): first the state,
        /// then Connected, ResponseReceived per message, DataReceived, and the failure or the
        /// disconnect it brings.
        /// </summary>
        private async Task ProcessAsync(string text)
        {
            IJSonObject reply = new JSonReader().ReadAsJSonObject(text);
            IJSonObject[] messages = reply.IsArray ? reply.ArrayItems.ToArray() : new[] { reply };
            bool connected = false, disconnected = false, failed = false;

            foreach (IJSonObject message in messages)
            {
                bool successful = message.Contains("successful") && message["successful"].BooleanValue;
                switch (message.Contains("channel") ? message["channel"].StringValue : null)
                {
                    case "/meta/handshake":
                        failed |= !successful;
                        if (successful)
                        {
                            _clientId = message["clientId"].StringValue;
                            if (_allowWebsocket && message["supportedConnectionTypes"].ArrayItems.Any(t => t.StringValue == "websocket"))
                            {
                                await OpenWebSocketAsync();
                            }
                            connected = !_closed;
                            if (connected)
                            {
                                State = BayeuxConnectionState.Connected;
                            }
                        }
                        Request = null;
                        break;
                    case "/meta/connect":
                        failed |= !successful;
                        LongPollingRequest = null;
                        break;
                    case "/meta/subscribe":
                    case "/meta/unsubscribe":
                        if (successful)
                        {
                            lock (_sync)
                            {
                                string channel = message["subscription"].StringValue;
                                if (message["channel"].StringValue == "/meta/subscribe")
                                {
                                    _subscriptions.Add(channel);
                                }
                                else
                                {
                                    _subscriptions.Remove(channel);
                                }
                            }
                        }
                        Request = null;
                        break;
                    case "/meta/disconnect":
                        disconnected = true;
                        State = BayeuxConnectionState.Disconnected;
                        Request = null;
                        break;
                }

                if (message.Contains("advice") && message["advice"].Contains("reconnect"))
                {
                    string reconnect = message["advice"]["reconnect"].StringValue;
                    failed |= reconnect == "handshake" || reconnect == "none";
                }
            }

            if (connected)
            {
                Raise(Connected, reply);
            }
            foreach (IJSonObject message in messages)
            {
                Raise(ResponseReceived, message);
            }
            Raise(DataReceived, reply);

            if (failed)
            {
                Fail(reply.ToString());
            }
            else if (disconnected)
            {
                Raise(Disconnected, reply);
            }
        }

        /// <summary>
        /// Raises ConnectionFailed then Disconnected, once per connection.
        /// </summary>
        private void Fail(string error)
        {
            lock (_sync)
            {
                if (State == BayeuxConnectionState.Disconnected)
                {
                    return;
                }
                State = BayeuxConnectionState.Disconnected;
            }
            Request = null;
            LongPollingRequest = null;
            Raise(ConnectionFailed, null, error);
            Raise(Disconnected, null, error);
        }

        private void Raise(EventHandler<BayeuxConnectionEventArgs> handler, IJSonObject message, string error = null)
        {
            if (handler == null || _closed)
            {
                return;
            }
            try
            {
                handler(this, new BayeuxConnectionEventArgs(message, error));
            }
            catch (Exception)
            {
                // A listener's error stays with the listener; the I/O thread goes on.
            }
        }
    }
}
