using System;
using System.Net.Sockets;
using System.ServiceModel;

namespace Sage.ServiceModel
{
    public static class TcpHelper
    {
        /// <summary>
        /// Fails fast, before any WCF call, when nothing accepts a TCP connection on the uri's
        /// host and port within the timeout (milliseconds): throws EndpointNotFoundException.
        /// </summary>
        public static void TestConnect(Uri uri, int timeout)
        {
            int port = uri.IsDefaultPort || uri.Port < 0 ? (uri.Scheme == "https" ? 443 : 80) : uri.Port;
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    IAsyncResult result = client.BeginConnect(uri.Host, port, null, null);
                    if (result.AsyncWaitHandle.WaitOne(timeout) && client.Connected)
                    {
                        client.EndConnect(result);
                        return;
                    }
                }
                catch (SocketException ex)
                {
                    throw new EndpointNotFoundException(String.Format("No connection to {0}.", uri), ex);
                }
                throw new EndpointNotFoundException(String.Format("No connection to {0}.", uri));
            }
        }
    }
}
