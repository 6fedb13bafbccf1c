// Stand-in for the product's server: the console program and the host that tests start in-process.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Core.ClientService.Client;
using NetRpc;

namespace Server
{
    internal static class Program
    {
        /// <summary>
        /// Serves on the address given as the first argument, else on server.json's Address.
        /// </summary>
        private static void Main(string[] args)
        {
            var settings = ServerSettings.Load();
            using (var server = new StandInServer(settings, args.FirstOrDefault() ?? settings.Address))
            {
                Console.WriteLine($"Serving on {server.Address}; Ctrl+C stops.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }

    /// <summary>
    /// Serves the contract on a loopback address (a free port when none is given) until disposed.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly ServiceHost<IService> _host;

        public StandInServer(ServerSettings settings, string address = null)
        {
            Address = address ?? $"http://127.0.0.1:{FreePort()}/";
            var service = new Service(settings, Address);
            _host = new ServiceHost<IService>(service, Address, service.Page);
            _host.Start();
        }

        public string Address { get; }

        public void Dispose()
        {
            _host.Dispose();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
