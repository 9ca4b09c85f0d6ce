using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy;
using ZalriRix.Refresh.RefreshManager.NotifyChanged;
using ZalriRix.Refresh.RefreshServiceInterfaces;
using ZalriRix.RefreshManager;
using ZalriRix.RefreshManager.Interfaces;
using PelraRo.Core;
using System.Threading;
using PelraRo.HostingFramework.Proxy.Advanced;


namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Process-wide subscriber that receives change callbacks and forwards them to every registered
    /// RestrictedEmployeeSubscriber. An idle timer expects traffic; silence triggers a ping, and
    /// continued silence reports a fault.
    /// </summary>
    public class RestrictedEmployeeSubscriptionManager : System.Runtime.ConstrainedExecution.CriticalFinalizerObject, IRefreshCallback, IDisposable
    {
        RefreshSubscriptionServiceProxy _subscriptionServiceProxy;

        IAsyncResult _iarProxy;
        WaitCallback _work;

        static RestrictedEmployeeSubscriptionManager _singletonSubscriptionManager;

        bool _isConnected;

        bool _disposed;

        List<Exception> _exceptionLog = new List<Exception>();

        List<RestrictedEmployeeSubscriber> _restrictedEmployeeClients = new List<RestrictedEmployeeSubscriber>();

        /// <summary>
        /// Initilize Restricted Employee Subscription Mangaer.
        /// </summary>
        RestrictedEmployeeSubscriptionManager()
        {
            // The timer is only created here, disarmed; it starts after a connect.
            CreateIdleFailTimer();
        }

        static RestrictedEmployeeSubscriptionManager()
        {
            _singletonSubscriptionManager = new RestrictedEmployeeSubscriptionManager();
        }

        ~RestrictedEmployeeSubscriptionManager()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
            Dispose(false);
        }

        /// <summary>
        /// Creates a Restricted Employee Subscriber  object for you.
        /// </summary>
        /// <returns></returns>
        public static RestrictedEmployeeSubscriber CreateRestrictedEmployeeSubscriber()
        {
            // Takes the calling thread's WPF dispatcher, creating one if that thread has none. So
            // the thread that calls this decides which dispatcher the subscriber gets.
            RestrictedEmployeeSubscriber _subscriberClient = new RestrictedEmployeeSubscriber(_singletonSubscriptionManager, System.Windows.Threading.Dispatcher.CurrentDispatcher);
            // Each subscriber stays in the list until RemoveRestrictedEmployeeClient is called.
            lock (_singletonSubscriptionManager._restrictedEmployeeClients)
            {
                _singletonSubscriptionManager._restrictedEmployeeClients.Add(_subscriberClient);
            }
            return _subscriberClient;
        }

        /// <summary>
        /// Singleton:
        /// Return reference to singleton SubscriptionManager object.
        /// </summary>
        /// <value>Singleton SubscriptionManager reference.</value>
        public static RestrictedEmployeeSubscriptionManager Singleton
        {
            get
            {
                return _singletonSubscriptionManager;
            }
        }

        /// <summary>
        /// Track whether fatal failure in idle times, we're none the less not sure whether publish failing, or local subscribing thread.
        /// Cache this information until view controler get connected to proper object, to display the information.
        /// </summary>
        public bool IsIdleFaulted
        {
            get
            {
                return _isIdleFaulted;
            }
            set
            {

                //fix problem that pinging data by publisher is never done becuase widgets never get reconnected to publishers (in ConnectionStatusManager)
                bool IsChange = (value != _isIdleFaulted);
                this._isIdleFaulted = value;

                //get widgets to connect again.
                if (IsChange == true)
                {
                    // Raised only on a real change, with isConnected as the opposite of the fault
                    // flag. Once this method or PushOnError has set _connectFaultedRaised, only the
                    // connection coming back is reported, and that clears it.
                    RaiseConnectionStatusChangedForAllSubscribers(!value);
                }
            }
        }

        /// <summary>
        /// Determines whether subscriber has been connected via ConnectSubscribe.
        /// Until ConnectSubscribe is called, this always returns false. 
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // Blocks until the connect work item ends. Reading IsConnected, and so
                // ExitSubscribeSession or Dispose, can wait on the network.
                WaitForConnect();
                return _isConnected;
            }

            private set
            {
                _isConnected = value;
            }

        }

        public bool HasExcpetion
        {
            get
            {
                return _exceptionLog.Count() > 0;
            }
        }

        /// <summary>
        /// Tell connection manager to cleanly end subscribe session. Delay returning from this call until complete. May be called externally, and duplicating call internally.
        /// </summary>
        public void ExitSubscribeSession()
        {
            try
            {
                if (IsConnected)
                {
                    // Unsubscribe and Disconnect go out before Close. If any step throws, the
                    // finally block still closes and drops the proxy.
                    _subscriptionServiceProxy.Unsubscribe(null);
                    _subscriptionServiceProxy.Disconnect();
                    _subscriptionServiceProxy.Close(); // close proxy when done
                    _subscriptionServiceProxy = null;
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex,
                                               string.Empty,
                                               string.Empty);
            }
            finally
            {

                AbortSubscribeProxy();
            }

            DisableIdleFailTimer();
            IsConnected = false;
            _isConnectRequested = false;
        }

        /// <summary>
        /// Start connecting without waiting for connection to finish.
        /// </summary>
        public void ConnectSubscribe()
        {
            // The flag is set before BeginInvoke and cleared only by ExitSubscribeSession, so a
            // failed start is logged and not retried before then.
            if (!_isConnectRequested)
            {
                _isConnectRequested = true;
                try
                {
                    _work = new WaitCallback(CreateProxyViaThreadPool);
                    // This instance, as the IRefreshCallback, is the state passed to
                    // CreateProxyViaThreadPool and on to the proxy factory.
                    _iarProxy = _work.BeginInvoke(this, null, null);
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex,
                 string.Empty,
                 string.Empty);
                    _exceptionLog.Add(ex);
                }
            }
        }

        /// <summary>
        /// Blocks until connection has been established.
        /// </summary>
        public void WaitForConnect()
        {
            try
            {
                // EndInvoke waits only while the work item is running. _iarProxy is kept, so later
                // calls find it completed.
                if ((_iarProxy != null) && (!(_iarProxy.IsCompleted)))
                {
                    _work.EndInvoke(_iarProxy);
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex,
                                               string.Empty,
                                               string.Empty);
                _exceptionLog.Add(ex);
            }
        }

        /// <summary>
        /// IDisposable Implementation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// If you Implement IDisposble
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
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
                        Sage.Diagnostics.Log.Exception(ex,
                                                       string.Empty,
                                                       string.Empty);
                    }
                }

                _disposed = true;
            }
        }

        #region internal methods

        /// <summary>
        /// Connect to the subscription manager.
        /// </summary>
        void CreateProxyViaThreadPool(object state)
        {
            //We have to have a license to connect to the server. Without it, license manager
            //keeps asking for a license from us until infinity. We're not going to let that
            //happen, period.
            try
            {
                _subscriptionServiceProxy = CatalogedServiceProxyFactory<RefreshSubscriptionServiceProxy, RefreshSubscriptionServiceProxyFactoryParams>.CreateFromCatalog(LicensingInfo.GetSelectedServerName(), LicensingInfo.GetSelectedPortNumber(), state);
                _subscriptionServiceProxy.Connect();

                _subscriptionServiceProxy.Subscribe(String.Empty);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex,
                                               string.Empty,
                                               string.Empty);
                _exceptionLog.Add(ex);
                AbortSubscribeProxy();
            }

            if (_subscriptionServiceProxy != null)
            {
                IsConnected = true;
                // The idle timer starts only after connecting.
                StartIdleFailTimer();
            }
        }

        void AbortSubscribeProxy()
        {
            if (_subscriptionServiceProxy != null)
            {

                try
                {
                    _subscriptionServiceProxy.Close();
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex,
                                                   string.Empty,
                                                   string.Empty);
                }
                _subscriptionServiceProxy = null;
            }
        }

        /// <summary>
        /// Removes a client from the subscriber list.
        /// </summary>
        /// <param name="client"></param>
        internal void RemoveRestrictedEmployeeClient(RestrictedEmployeeSubscriber client)
        {
            lock (this._restrictedEmployeeClients)
            {
                this._restrictedEmployeeClients.Remove(client);
            }
        }

        // Server callbacks run on worker threads, so they walk a copy taken under the lock.
        private List<RestrictedEmployeeSubscriber> GetClientsSnapshot()
        {
            lock (this._restrictedEmployeeClients)
            {
                return new List<RestrictedEmployeeSubscriber>(this._restrictedEmployeeClients);
            }
        }

        #endregion


        #region IRefreshCallback Members

        public void Receive(string senderName, string type, string database, string id, string message)
        {
            // Any incoming message, not only a ping, clears the fault count and flag and restarts
            // the full timeout. Clearing a set fault raises a status change.
            this.RestartIdleFailTimerAndClearFaultData();
            PushObjectChangedCore(type, id, message);
        }

        internal void PushObjectChangedCore(string typeName, string updateText, string message)
        {
            // The id arrives as updateText; the sender and database are not forwarded.
            GetClientsSnapshot().ForEach(client => client.RestrictedEmployeeObjectChanged(typeName, updateText, message));
        }

        object _connectFaultSyncRoot = new object();

        internal void PushOnError(Exception ex)
        {

            if (_connectFaultedRaised == false)
            {
                lock (_connectFaultSyncRoot)
                {
                    if (_connectFaultedRaised == false)
                    {
                        // The timer is stopped first so no further ping or fault fires. The double
                        // check under the lock lets only the first error be dispatched.
                        DisableIdleFailTimer();
                        foreach (RestrictedEmployeeSubscriber obj in GetClientsSnapshot())
                        {
                            obj.DispatchError(ex);
                        }

                        _connectFaultedRaised = true;
                    }
                }
            }
        }

        internal void RaiseConnectionStatusChangedForAllSubscribers(bool isConnected)
        {

            //if there was an error, we don't need to report it more than once. Once is enough to shutdown the subscribers
            if (_connectFaultedRaised == false || isConnected)
            {
                foreach (RestrictedEmployeeSubscriber obj in GetClientsSnapshot())
                {
                    obj.RaiseConnectionStatusChanged(isConnected);
                }

                _connectFaultedRaised = !isConnected;
            }
        }

        /// <summary>
        /// These IRefreshCallback presence callbacks do nothing here.
        /// </summary>
        public void UserEnter(string name)
        {

        }

        public void UserLeave(string name)
        {

        }

        #endregion

        #region ping timER
        static void RecivedPingMessage()
        {
        }

        static void SendPingMessage()
        {
            RestrictedEmployeePublishManager.Singleton.SendPing();
        }

        void FatalIdleFail()
        {
            // Setting the fault first raises the status change to subscribers before the timer
            // stops.
            IsIdleFaulted = true;
            DisableIdleFailTimer();
        }

        TimeSpan BaseTimeout
        {
            get
            {
                return _baseTimeout;
            }
            set
            {
                _baseTimeout = value;
            }
        }

        TimeSpan _baseTimeout;

        bool _connectFaultedRaised = false;

        bool _isConnectRequested;
        bool _isIdleFaulted;

        System.Threading.Timer _idleFailTimer;

        int _idleFailFaultCount;

        /// <summary>
        /// This is a one-shot timer. The first timeout sends a ping and rearms. A second timeout
        /// with no Receive in between is fatal. Receive resets the count to zero.
        /// </summary>
        void IdleFailTimerEvent(object info)
        {
            _idleFailFaultCount++;
            switch (_idleFailFaultCount)
            {
                case 1:
                    SendPingMessage();
                    RestartIdleFailTimer();
                    //f1 could just be missed messages, try again.
                    break;
                default:
                    // shutdown timer
                    //this is fatal f2, notify app to shut down.
                    FatalIdleFail();
                    break;
            }
        }

        void CreateIdleFailTimer()
        {
            //Randomize to avoid hundreds of users trying to connect within same second.
            Random _generator = new Random();

            //choose a durration between 30 and 90 seconds to time out
            int durration = 30 + (_generator.Next(60));
            BaseTimeout = new TimeSpan(0, 0, durration);

            TimerCallback callBack = new TimerCallback(IdleFailTimerEvent);
            // A due time and period of -1 create the timer disarmed. Every Change below uses
            // period -1, so each arming fires only once.
            _idleFailTimer = new System.Threading.Timer(callBack, null, -1, -1);
        }

        void StartIdleFailTimer()
        {
            RestartIdleFailTimer();
        }

        void RestartIdleFailTimerAndClearFaultData()
        {
            _idleFailFaultCount = 0;
            IsIdleFaulted = false;
            // Rearms without checking, unlike RestartIdleFailTimer, because the fault has just
            // been cleared.
            _idleFailTimer.Change(((long)(BaseTimeout.TotalMilliseconds)), -1);
        }

        void RestartIdleFailTimer()
        {
            //don't restart after fatal error.
            if (!IsIdleFaulted)
            {
                // After FatalIdleFail, only Receive can rearm the timer.
                _idleFailTimer.Change(((long)(BaseTimeout.TotalMilliseconds)), -1);
            }

        }

        /// <summary>
        /// This stops the timer without disposing it, so Receive can rearm the same timer later.
        /// </summary>
        void DisableIdleFailTimer()
        {
            // Surely not proper, but we want to cease failing.
            _idleFailTimer.Change(-1, -1);
        }

        #endregion
    }
}
