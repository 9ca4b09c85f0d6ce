// Stand-in, continued (see Program.cs): the port sharing that WCF's TCP transport gives the real
// host on Windows, where the services of one process all listen on StartingPort, each under its
// name. Mono's net.tcp listener takes a whole port for one service address, so here each service
// listens on a loopback port of its own, and one listener on the shared port hands each connection
// on to the service that its net.tcp preamble's via (the address the client dialled) names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;

namespace PelraRo.HostingFramework.Service
{
    internal sealed class PortSharing
    {
        private static readonly Dictionary<int, PortSharing> Shared = new Dictionary<int, PortSharing>();

        private readonly int _port;
        private readonly TcpListener _listener;
        private readonly Dictionary<string, int> _services = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        private PortSharing(int port)
        {
            _port = port;
            _listener = new TcpListener(IPAddress.Any, port);
            _listener.Start();
            Accept();
        }

        /// <summary>
        /// Serves the contract at net.tcp://localhost:port/name on the shared port; the host
        /// itself listens on a loopback port of its own.
        /// </summary>
        public static void AddEndpoint(ServiceHost host, Type contract, int port, string name)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int ownPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            PortSharing sharing;
            lock (Shared)
            {
                if (!Shared.TryGetValue(port, out sharing))
                    Shared[port] = sharing = new PortSharing(port);
                sharing._services[name] = ownPort;
            }
            host.AddServiceEndpoint(contract, new NetTcpBinding(SecurityMode.None, true) { MaxReceivedMessageSize = int.MaxValue },
                new UriBuilder(Uri.UriSchemeNetTcp, "localhost", port, name).Uri,
                new UriBuilder(Uri.UriSchemeNetTcp, IPAddress.Loopback.ToString(), ownPort, name).Uri);
            EventHandler release = (sender, e) => sharing.Release(name);
            host.Closed += release;
            host.Faulted += release;
        }

        private void Release(string name)
        {
            lock (Shared)
            {
                if (_services.Remove(name) && _services.Count == 0)
                {
                    Shared.Remove(_port);
                    _listener.Stop();
                }
            }
        }

        private async void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception ex) when (ex is ObjectDisposedException || ex is SocketException || ex is InvalidOperationException)
                {
                    return;
                }
                HandOn(client);
            }
        }

        /// <summary>
        /// Reads the preamble up to its via record (version 0, mode 1, via 2 with its length as a
        /// 7-bit encoded number) and joins the connection to the service the via names.
        /// </summary>
        private async void HandOn(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    MemoryStream preamble = new MemoryStream();
                    string via = null;
                    while (via == null)
                    {
                        int record = (await Read(stream, preamble, 1))[0];
                        if (record == 0)
                            await Read(stream, preamble, 2);
                        else if (record == 1)
                            await Read(stream, preamble, 1);
                        else if (record == 2)
                        {
                            int length = 0;
                            for (int shift = 0, part = 0x80; (part & 0x80) != 0; shift += 7)
                            {
                                part = (await Read(stream, preamble, 1))[0];
                                length |= (part & 0x7F) << shift;
                            }
                            via = Encoding.UTF8.GetString(await Read(stream, preamble, length));
                        }
                        else
                            return;
                    }
                    int ownPort;
                    lock (Shared)
                    {
                        if (!_services.TryGetValue(new Uri(via).AbsolutePath.Trim('/'), out ownPort))
                            return;
                    }
                    using (TcpClient service = new TcpClient())
                    {
                        await service.ConnectAsync(IPAddress.Loopback, ownPort);
                        NetworkStream serviceStream = service.GetStream();
                        await serviceStream.WriteAsync(preamble.ToArray(), 0, (int)preamble.Length);
                        await Task.WhenAny(stream.CopyToAsync(serviceStream), serviceStream.CopyToAsync(stream));
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException || ex is UriFormatException)
                {
                }
            }
        }

        private static async Task<byte[]> Read(Stream stream, MemoryStream copy, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int got = await stream.ReadAsync(buffer, read, count - read);
                if (got == 0)
                    throw new EndOfStreamException();
                read += got;
            }
            copy.Write(buffer, 0, count);
            return buffer;
        }
    }
}
