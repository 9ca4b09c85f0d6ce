using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZalriRix.Refresh.RefreshServiceInterfaces;
using System.Threading;
using System.Windows.Threading;
using PelraRo.HostingFramework.Proxy.Advanced;
using System.Runtime.ConstrainedExecution;
using Sage.Diagnostics;
using ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy;
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Defines a wrapper class for WCF calls to the IRefreshSubscriptionService
    /// </summary>
    public class SubscriptionManager : CriticalFinalizerObject, IRefreshCallback, IDisposable
    {
        private RefreshSubscriptionServiceProxy _subscriptionServiceProxy;
        private IAsyncResult _iarProxy;
        private WaitCallback _work;
        private static SubscriptionManager _singletonSubscriptionManager;
        private bool _isConnected;
        
        private List<Exception> _exceptionLog = new List<Exception>();
        private List<DispatchBoardSubscriber> _clients = new List<DispatchBoardSubscriber>();
        private bool _disposed;
        private bool _isConnectRequested;
        private bool _isIdleFaulted;
        private Timer _idleFailTimer;
        private int _idleFailFaultCount;
        private TimeSpan _baseTimeout;
        
        private bool _connectFaultedRaised;
        private object _connectFaultSyncRoot = new object();

        #region Singleton

        /// <summary>
        /// The timer is created unarmed; it starts only after a proxy is obtained.
        /// </summary>
        private SubscriptionManager()
        {
            CreateIdleFailTimer();
            
        }

        ~SubscriptionManager()
        {
            Dispose(false);
        }

        public static DispatchBoardSubscriber CreateSubscriber()
        {
            // Captures the calling thread's dispatcher, so call this from the thread that should
            // receive notifications.
            var subscriber = new DispatchBoardSubscriber(_singletonSubscriptionManager, Dispatcher.CurrentDispatcher);
            lock (_singletonSubscriptionManager._clients)
            {
                _singletonSubscriptionManager._clients.Add(subscriber);
            }
            return subscriber;
        }

        public static SubscriptionManager Singleton 
        {
            get { return _singletonSubscriptionManager; }
        }
        
        /// <summary>
        /// Builds the single instance before Singleton or CreateSubscriber can be used.
        /// </summary>
        static SubscriptionManager()
        {
            _singletonSubscriptionManager = new SubscriptionManager();
        }

        #endregion Singleton

        #region Available Properties
        public bool IsIdleFaulted
        {
            get
            {
                return _isIdleFaulted;
            }
            set
            {
                // Subscribers hear only real changes; they get the inverse, so faulted means not
                // connected.
                var status = (value != _isIdleFaulted);
                _isIdleFaulted = value;
                if (status)
                {
                    RaiseConnectionStatusChangedForAllSubscribers(!value);
                }
            }
        }

        /// <summary>
        /// Indicates if ServiceHost is connected to its proxy on AppServer!
        /// </summary>
        public bool IsConnected
        {
            get 
            {
                // Blocks until any pending background connect finishes, so the value reflects that
                // attempt.
                WaitForConnect();
                return _isConnected;
            }
            private set { _isConnected = value; }
        }

        /// <summary>
        /// Indicates if ServiceHost has any exception which is not handled!
        /// </summary>
        public bool HasExcpetion
        {
            get { return _exceptionLog.Count() > 0; }
        }

        #endregion Available Properties

        #region Public Methods

        /// <summary>
        /// Always call this method and ConnectSubscribe() in pair, the connection will not be
        /// killed after a new subscriber is created!
        /// </summary>
        public void ExitSubscribeSession()
        {
            try
            {
                // Teardown runs in order: unsubscribe, disconnect, close. If any step throws, the
                // finally block still closes and drops the proxy.
                if (IsConnected)
                {
                    _subscriptionServiceProxy.Unsubscribe(null);
                    _subscriptionServiceProxy.Disconnect();
                    _subscriptionServiceProxy.Close();
                    _subscriptionServiceProxy = null;
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            finally
            {
                AbortSubscribeProxy();
            }

            // Reported as disconnected whether or not teardown succeeded.
            DisableIdleFailTimer();
            IsConnected = false;
            _isConnectRequested = false;
        }

        /// <summary>
        /// Connects SubscriptionService in another thread!
        /// </summary>
        public void ConnectSubscribe()
        {
            // This flag is reset by ExitSubscribeSession, so only the first call per session starts a connect.
            if (!_isConnectRequested)
            {
                _isConnectRequested = true;

                try
                {
                    // The delegate's BeginInvoke runs CreateProxyViaThreadPool on a thread-pool
                    // thread, with this instance as the state.
                    _work = CreateProxyViaThreadPool;
                    //Get a proxy to Refresh Service via synchorinous call on another thread,
                    // since ServiceHost doesn't have nessesary licensing information to work
                    // on a server-servie-load case!
                    _iarProxy = _work.BeginInvoke(this, null, null);
                    
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    _exceptionLog.Add(ex);
                }
            }
        }

        public void WaitForConnect()
        {
            try
            {
                // EndInvoke blocks until the worker returns. It is skipped once the work has
                // completed or when no connect was started.
                if (_iarProxy != null && !_iarProxy.IsCompleted)
                    _work.EndInvoke(_iarProxy);
            }
            catch(Exception ex)
            {
                Log.Exception(ex);
                _exceptionLog.Add(ex);
            }
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls, or the finalizer after Dispose, do nothing.
            if (!_disposed)
            {
                if (IsConnected)
                {
                    try
                    {
                        ExitSubscribeSession();
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
                
                _disposed = true;
            }
        }
        #endregion IDisposable Implementation

        #endregion Public Methods

        #region Proxy Helpers

        /// <param name="state">This param is passed in as "this"!</param>
        private void CreateProxyViaThreadPool(object state)
        {
            try
            {
                _subscriptionServiceProxy = CatalogedServiceProxyFactory<RefreshSubscriptionServiceProxy,
                                                                         RefreshSubscriptionServiceProxyFactoryParams>
                    .CreateFromCatalog(LicensingInfo.GetSelectedServerName(),LicensingInfo.GetSelectedPortNumber(),state );

                _subscriptionServiceProxy.Connect();
                _subscriptionServiceProxy.Subscribe(string.Empty);
                
            }
            catch(Exception ex)
            {
                Log.Exception(ex);
                _exceptionLog.Add(ex);
            }

            // Connected state and the idle timer depend only on a proxy having been created.
            // Connect or Subscribe may still have thrown and been logged.
            if (_subscriptionServiceProxy != null)
            {
                IsConnected = true;
                StartIdleFailTimer();
            }
        }

        private void AbortSubscribeProxy()
        {
            if(_subscriptionServiceProxy != null)
            {
                try
                {
                    _subscriptionServiceProxy.Close();
                }
                catch(Exception ex)
                {
                    Log.Exception(ex);
                }
                _subscriptionServiceProxy = null;
            }
        }

        #endregion Proxy Helpers

        #region SubscriptionClient-Manager communication
        
        internal void RemoveClient(DispatchBoardSubscriber client)
        {
            lock (_clients)
            {
                _clients.Remove(client);
            }
        }

        // Server callbacks run on worker threads, so they walk a copy taken under the lock.
        private List<DispatchBoardSubscriber> GetClientsSnapshot()
        {
            lock (_clients)
            {
                return new List<DispatchBoardSubscriber>(_clients);
            }
        }

        #endregion SubscriptionClient-Manager communication

        #region Customized Service/Client Operations

        //NOTE: this method must match its contracted method singature AFAP like Receive()
        /// <summary>
        /// Gets requested notification from Refresh Service on the AppServer!
        /// </summary>
        /// <param name="senderName">The notification sender (not used at this point)</param>
        /// <param name="type">The type of object that was changed/added/deleted</param>
        /// <param name="id">The key of object that was changed/added/deleted in the form of comma-separated list of GUID strings.</param>
        /// <param name="message">Notification message</param>
        public void Receive(string senderName, string type, string database, string id, string message)
        {
            // Any incoming message, including a reply to the ping, counts as activity and resets
            // the watchdog.
            RestartIdleFailTimerAndClearFaultData();
            PushObjectChangedCore(type, id, message);
        }

        internal void PushObjectChangedCore(string typeName, string updateText, string message)
        {
            // The database argument is dropped, and id reaches subscribers as updateText.
            GetClientsSnapshot().ForEach(client =>
            {
                client.DispatchObjectChanged(typeName, updateText, message);
            });
        }
        internal void PushOnError(Exception ex)
        {
            // Double-checked lock: only the first error reaches subscribers and stops the timer.
            if(!_connectFaultedRaised)
            {
                lock (_connectFaultSyncRoot)
                {
                    if (!_connectFaultedRaised)
                    {
                        DisableIdleFailTimer();
                        GetClientsSnapshot().ForEach(client =>
                        {
                            client.DispatchError(ex);
                        });
                        // This flag is shared with RaiseConnectionStatusChangedForAllSubscribers.
                        // Once either method has set it, neither notifies again until the connection is reported back.
                        _connectFaultedRaised = true;
                    }
                }
            }
        }

        internal void RaiseConnectionStatusChangedForAllSubscribers(bool isConnected)
        {
            // Checked without the lock that PushOnError takes.
            if (!_connectFaultedRaised || isConnected)
            {
                GetClientsSnapshot().ForEach(client =>
                {
                    client.RaiseConnectionStatusChanged(isConnected);
                });
                _connectFaultedRaised = !isConnected;
            }
        }

        //NOTE: this method must match its contracted method singature AFAP like Receive()
        /// <summary>
        /// Not Used!
        /// </summary>
        /// <param name="name">The name of the user joining the service</param>
        public void UserEnter(string name)
        {
            
        }

        //NOTE: this method must match its contracted method singature AFAP like Receive()
        /// <summary>
        /// Not Used!
        /// </summary>
        /// <param name="name">The name of the user leaving the service</param>
        public void UserLeave(string name)
        {
            
        }

        #endregion Customized Service/Client Operations

        #region IdleFailMonitor

        private static void RecivedPingMessage() { }
        private static void SendPingMessage()
        {
            PublishManager.Singleton.SendPing();
        }
        private void FatalIdleFail()
        {
            IsIdleFaulted = true;
            DisableIdleFailTimer();
        }
        private TimeSpan BaseTimeout
        {
            get { return _baseTimeout; }
            set { _baseTimeout = value; }
        }
        /// <summary>
        /// The timer is one-shot, so each expiry must rearm it explicitly. The count returns to
        /// zero only when a message arrives.
        /// </summary>
        private void IdleFailTimerEvent(object info)
        {
            _idleFailFaultCount += 1;

            switch(_idleFailFaultCount)
            {
                // First silent period: ping the server and wait one more period.
                case 1:
                    SendPingMessage();
                    RestartIdleFailTimer();
                    break;
                case 2:
                // Second silent period, or any later one: mark the connection faulted and stop
                // watching.
                default:
                    FatalIdleFail();
                    break;
            }

        }
        private void CreateIdleFailTimer()
        {
            var random = new Random();
            // The value is used as seconds. Random.Next(60) gives 0 to 59, so the timeout is 30 to
            // 89 seconds; for example, 15 gives 45 seconds.
            var addMinute = 30 + random.Next(60);
            BaseTimeout = new TimeSpan(0, 0, addMinute);
            TimerCallback tc = IdleFailTimerEvent;
            // Infinite due time and period: the timer never fires until Change arms it.
            _idleFailTimer = new Timer(tc, null, Timeout.Infinite, Timeout.Infinite);
        }
        private void StartIdleFailTimer()
        {
            RestartIdleFailTimer();
        }
        private void RestartIdleFailTimerAndClearFaultData()
        {
            // The fault count is cleared before the flag, so a later expiry starts counting from
            // one.
            _idleFailFaultCount = 0;
            IsIdleFaulted = false;
            _idleFailTimer.Change((long)BaseTimeout.TotalMilliseconds, Timeout.Infinite);
        }
        private void RestartIdleFailTimer()
        {
            // Once faulted, the timer stays off until a message arrives and clears the fault.
            if (!IsIdleFaulted)
            _idleFailTimer.Change((long)BaseTimeout.TotalMilliseconds, Timeout.Infinite);
        }
        private void DisableIdleFailTimer()
        {
            _idleFailTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        #endregion IdleFailMonitor
    }
}
