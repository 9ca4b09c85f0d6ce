/*
 * Checks whether a license is installed by asking a WCF license service for the installed licenses
 * of one fixed product and matching a license id from resources. The first time the endpoint is
 * needed, its address is read from configuration, with a localhost default. A raw TCP connect with
 * a three-second limit must succeed before that address is cached, and a failure throws
 * InvalidOperationException. The proxy is created lazily from that address, replaced when it is
 * Faulted, and closed or aborted on Dispose. The proxy and address fields are shared across calls
 * without locking.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using PelraRo.Licensing.Interfaces;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Infrastructure.Licensing;
using NorveTor.WebApi.Infrastructure.Properties;

namespace NorveTor.WebApi.Infrastructure.Services
{
    [ExcludeFromCodeCoverage]
    public class LicensingService : ILicensingService, IDisposable
    {
        private bool _disposed;
        /// <summary>
        /// Milliseconds handed to WaitOne, so a connect test waits at most three seconds.
        /// </summary>
        private const int CheckTimeout = 3000;

        /// <summary>
        /// Set only after TestConnection returns, so a failed test leaves it null and the next
        /// access tests again.
        /// </summary>
        private EndpointAddress _endpointAddress;
        private ILicenseService _proxy;
        private readonly IConfiguration _configuration;
        public LicensingService(IConfiguration configuration)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }
        
        private ILicenseService Proxy
        {
            get
            {
                if (_proxy == null)
                {
                    // Reading EndpointAddress may run the connection test, so creating the proxy
                    // can throw before any service call.
                    _proxy = LicenseServiceClient.Create(EndpointAddress);
                }

                // maintain proxy state
                var proxy = _proxy as ICommunicationObject;
                // A faulted channel cannot be reused, so it is aborted and a fresh client is
                // built.
                if (proxy?.State == CommunicationState.Faulted)
                {
                    DestroyRawProxy();
                    _proxy = LicenseServiceClient.Create(EndpointAddress);
                }

                return _proxy;
            }
        }
        private EndpointAddress EndpointAddress
        {
            get
            {
                if (_endpointAddress == null)
                {
                    var uri = new Uri(_configuration.Get("LicenseServiceEndpoint") ?? "net.tcp://localhost:48762/LicenseService");
                    // test connection first, quickly
                    TestConnection(uri);
                    _endpointAddress = new EndpointAddress(uri);
                }
                return _endpointAddress;
            }
        }

        public bool IsLicensed()
        {
            // Returns true if any installed license for product "SMB" 1.0 has the resource license
            // id, and false for an empty list; service errors propagate to the caller.
            return Proxy.GetInstalledLicenseInfo(new Product("SMB", new Version(1, 0)))
                .Any(l => l.License.LicenseId
                .Equals(Strings.LicenseId));
        }

        private sealed class ConnectAsyncState
        {
            // Socket that is connecting
            public Socket Socket { get; set; }
            // On an error, the error.
            public Exception Error { get; set; }
            // Event used to wait for the connection to complete
            public ManualResetEvent Event { get; set; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // The first call with disposing true closes the proxy; later calls do nothing because
            // _disposed is already set.
            if (!_disposed && disposing)
            {
                // Dispose managed resources.
                Close();
            }
            _disposed = true;
        }
        private void Close()
        {
            if (_proxy != null)
            {
                try
                {
                    var proxy = _proxy as ICommunicationObject;
                    if (proxy != null)
                    {
                        // A faulted channel must be aborted, because Close on it would throw.
                        if (proxy.State == CommunicationState.Faulted)
                        {
                            proxy.Abort();
                            _proxy = null;
                        }
                        else if (proxy.State != CommunicationState.Closed)
                        {
                            proxy.Close();
                            _proxy = null;
                        }
                    }
                }
                // ReSharper disable once EmptyGeneralCatchClause
                catch
                {
                }
                finally
                {
                    // Reached with _proxy still set when the channel was already Closed, was not a
                    // communication object, or Close threw; the proxy is then aborted and cleared.
                    if (_proxy != null)
                    {
                        DestroyRawProxy();
                    }
                }
            }
        }
        /// <summary>
        /// Abort errors are swallowed, and _proxy is cleared even when Abort throws.
        /// </summary>
        private void DestroyRawProxy()
        {
            try
            {
                (_proxy as ICommunicationObject)?.Abort();
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch
            {
            }
            finally
            {
                _proxy = null;
            }
        }

        private static void TestConnection(Uri uri)
        {
            // Create the socket and the state that we want to track during connect
            var timeout = CheckTimeout;
            // The socket is only a reachability probe; it is closed in every case and never used
            // by the WCF client.
            var m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            var state = new ConnectAsyncState { Socket = m_Socket, Event = new ManualResetEvent(false) };
            try
            {
                // Start the connect call
                m_Socket.BeginConnect(uri.Host, uri.Port, ConnectCallback, state);

                // Wait for the callback to set the event, then return
                if (!state.Event.WaitOne(timeout))
                {
                    // The connect did not finish within the timeout, so the endpoint is treated as
                    // unreachable.
                    throw new InvalidOperationException(string.Format(Strings.FailLicenseServiceConnection, uri.ToString()));
                }
            }
            finally
            {
                m_Socket.Close();
                // Error is set by ConnectCallback when EndConnect failed, for example on a refused
                // connection, so a fast failure is reported the same way as a timeout.
                if (state.Error != null)
                {
                    throw new InvalidOperationException(string.Format(Strings.FailLicenseServiceConnection, uri.ToString()));
                }
            }
        }
        /// <summary>
        /// The event is set in the finally block on success and on failure, so the thread waiting
        /// in TestConnection is always woken once the connect attempt completes.
        /// </summary>
        private static void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                var state = (ConnectAsyncState)ar.AsyncState;

                // done pending on the connection, lets complete it
                state.Socket.EndConnect(ar);
            }
            catch (Exception e)
            {
                var state = (ConnectAsyncState)ar.AsyncState;

                // store the error for reporting
                state.Error = e;
            }
            finally
            {
                var state = (ConnectAsyncState)ar.AsyncState;
                // Wake up the thread to signal completion
                state.Event.Set();
            }
        }
    }
}
