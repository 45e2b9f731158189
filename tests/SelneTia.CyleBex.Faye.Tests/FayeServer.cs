/*
 * Runs a real Faye server as a node child process on a loopback port and lets a test publish to it
 * over HTTP. Start launches node from the repository root given by assembly metadata, then treats
 * the first line the script writes to stdout as the sign that it is ready. Publish posts a
 * one-message JSON array to the /faye URL on a shared HttpClient and throws unless the reply
 * reports success. Stop kills the whole process tree and clears the handle, so Dispose does
 * nothing after an explicit Stop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace SelneTia.CyleBex.Faye.Tests
{
    /// <summary>
    /// A real Faye server (stubs/faye-server/server.js under node) on 127.0.0.1, run by one test.
    /// </summary>
    internal sealed class FayeServer : IDisposable
    {
        /// <summary>
        /// One static client is shared by every server instance and every Publish call.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        private Process _process;

        /// <summary>
        /// Passing start as false lets a test hold the port and call Start later.
        /// </summary>
        public FayeServer(int port, bool start = true)
        {
            Port = port;
            if (start)
            {
                Start();
            }
        }

        public FayeServer() : this(FreePort())
        {
        }

        public int Port { get; private set; }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/faye"; }
        }

        public static int FreePort()
        {
            // Port 0 makes the OS pick an unused loopback port; the listener is stopped right away
            // so node can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Start()
        {
            // First throws if the test assembly carries no RepoRoot metadata entry.
            string root = typeof(FayeServer).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value;
            var info = new ProcessStartInfo("node") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = root };
            // ArgumentList passes the script path and port as separate arguments, so no quoting is
            // needed.
            info.ArgumentList.Add(Path.Combine("stubs", "faye-server", "server.js"));
            info.ArgumentList.Add(Port.ToString());
            _process = Process.Start(info);

            // The first stdout line is the readiness signal; a null result means stdout closed,
            // for example because node exited.
            Task<string> line = _process.StandardOutput.ReadLineAsync();
            if (!line.Wait(TimeSpan.FromSeconds(15)) || line.Result == null)
            {
                // The half-started process is killed before throwing, so no node process outlives
                // a failed start.
                Stop();
                throw new InvalidOperationException("The faye server did not start (run npm ci in stubs/faye-server)");
            }
        }

        public void Stop()
        {
            // Passing true kills node's child processes as well, and WaitForExit makes sure the
            // port is released before returning.
            _process.Kill(true);
            _process.WaitForExit();
            _process.Dispose();
            _process = null;
        }

        /// <summary>
        /// Publishes a message to the channel the way any HTTP publisher does.
        /// </summary>
        public void Publish(string channel, string dataJson)
        {
            // The channel goes in unescaped and dataJson must already be valid JSON: channel "/a"
            // with data {"x":1} gives [{"channel":"/a","data":{"x":1}}].
            string body = "[{\"channel\":\"" + channel + "\",\"data\":" + dataJson + "}]";
            using (HttpResponseMessage response = Http.PostAsync(Url, new StringContent(body, Encoding.UTF8, "application/json")).Result)
            {
                string reply = response.Content.ReadAsStringAsync().Result;
                // A plain substring test on the raw reply, so any message in the reply reporting
                // "successful":true passes.
                if (!reply.Contains("\"successful\":true"))
                {
                    throw new InvalidOperationException("Publish refused: " + reply);
                }
            }
        }

        public void Dispose()
        {
            if (_process != null)
            {
                Stop();
            }
        }
    }
}
