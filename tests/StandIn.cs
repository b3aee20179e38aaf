/*
 * Runs a Python stub server as a child process and points every WebRequest at it by replacing the
 * default web proxy, so code under test reaches local fixtures instead of the network. The
 * constructor picks a port, starts the script, waits until the port accepts connections, then sets
 * the proxy, and Dispose stops the process. down instead points the proxy at a port where no stub
 * was started, and photo reads one row of the stub catalogue.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace WallChanger.Tests
{
    // Starts stubs/server.py on a free port and makes it the program's HTTP proxy, as the start command does.
    public class StandIn : IDisposable
    {
        /// <summary>
        /// Climbs four directories from the test build output to reach the stubs folder.
        /// </summary>
        public static string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
        Process server;

        public StandIn(string version)
        {
            int port = freePort();
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(stubs, "server.py") + "\" --port " + port + " --version " + version) { UseShellExecute = false });
            // Polls at most 100 times with 50 ms pauses, about 5 seconds; if the server never
            // listens, the proxy is set anyway and no error is raised.
            for (int i = 0; i < 100 && !listening(port); i++)
            {
                System.Threading.Thread.Sleep(50);
            }
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public static void down()
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + freePort());
        }

        public static string[] photo(string id)
        {
            // Matches on the first comma-separated field, and First throws if no row has that id.
            return File.ReadAllLines(Path.Combine(stubs, "catalogue.csv")).Select(l => l.Split(',')).First(f => f[0] == id);
        }

        static int freePort()
        {
            // Port 0 lets the OS choose a free port, which is released again before returning so
            // the server can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static bool listening(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            // Waiting for exit ensures the process has ended before the next test picks a port.
            server.Kill();
            server.WaitForExit();
        }
    }
}
