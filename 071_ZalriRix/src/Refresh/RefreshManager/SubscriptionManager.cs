/*
 * Process-wide receiver of change notifications from a refresh service, fanning each one out to
 * registered subscribers. ConnectSubscribe creates the proxy on a background delegate, passing
 * this instance as the callback, then connects and subscribes. Receive forwards each message to a
 * snapshot of the client list and resets an idle timer. The first silent expiry sends a ping
 * through PublishManager, and the second marks the connection idle-faulted, which notifies
 * subscribers. Errors and faults share one flag, so clients get one failure notice until a
 * recovery is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.ConstrainedExecution;

using ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy;
using ZalriRix.Refresh.RefreshServiceInterfaces;
using PelraRo.HostingFramework.Proxy.Advanced;

namespace ZalriRix.Refresh.RefreshManager
{
    public class SubscriptionManager : CriticalFinalizerObject, IRefreshCallback, IDisposable
    {
        private RefreshSubscriptionServiceProxy _subscriptionServiceProxy;
        private IAsyncResult _iarProxy;
        private WaitCallback _work;
        private static SubscriptionManager _singletonSubscriptionManager;
        private bool _isConnected;
        private List<Exception> _exceptionLog = new List<Exception>();
        /// <summary>
        /// Locked on itself, since callbacks read it from other threads while subscribers are added
        /// or removed.
        /// </summary>
        private List<SMB.Refresh.RefreshManager.DispatchBoardSubscriber> _clients = new List<DispatchBoardSubscriber>();
        private bool _disposed;
        private bool _isConnectRequested;
        private bool _isIdleFaulted;

        // used to detect a comm fail on the refresh server & the subscriber
        private System.Threading.Timer _idleFailTimer;    
        /// <summary>
        /// Counts timer expiries since the last received message. Reset to zero by Receive.
        /// </summary>
        private int _idleFailFaultCount;
        /// <summary>
        /// Chosen once at construction, between 30 and 89 seconds.
        /// </summary>
        private TimeSpan _baseTimeout;
        /// <summary>
        /// Set when an error or disconnected status has reached clients, and cleared when a
        /// connected status is raised.
        /// </summary>
        private bool _connectFaultedRaised;
        private object _connectFaultSyncRoot = new object();

        /// <summary>
        /// The timer is created disarmed and is only armed after a successful connect.
        /// </summary>
        private SubscriptionManager()
        {
            CreateIdleFailTimer();
        }

        ~SubscriptionManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Binds the subscriber to the Dispatcher of the calling thread.
        /// </summary>
        public static DispatchBoardSubscriber CreateSubscriber()
        {
            DispatchBoardSubscriber subscriber = new DispatchBoardSubscriber(Singleton, System.Windows.Threading.Dispatcher.CurrentDispatcher);
            // Adds to _clients under a lock, since callbacks iterate it on other threads.
            lock (Singleton._clients)
            {
                Singleton._clients.Add(subscriber);
            }
            return subscriber;
        }

        public static SubscriptionManager Singleton
        {
            get
            {
                return _singletonSubscriptionManager;
            }
        }

        static SubscriptionManager()
        {
            _singletonSubscriptionManager = new SubscriptionManager();
        }

        /// <summary>
        /// Status is raised only on a real change, with connected equal to the negated flag.
        /// Setting true while false raises RaiseConnectionStatusChanged(false).
        /// </summary>
        public bool IsIdleFaulted
        {
            get
            {
                return _isIdleFaulted;
            }
            set
            {
                bool isChanged = (value != _isIdleFaulted);
                _isIdleFaulted = value;

                if (isChanged)
                {
                    RaiseConnectionStatusChangedForAllSubscribers(!value);
                }
            }
        }

        /// <summary>
        /// Reading this blocks through WaitForConnect until a pending background connect finishes.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                this.WaitForConnect();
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
        /// Reading IsConnected here can block on a pending connect. Any error while unsubscribing,
        /// disconnecting or closing is swallowed, and AbortSubscribeProxy then closes whatever
        /// proxy is left.
        /// </summary>
        public void ExitSubscribeSession()
        {
            try
            {
                if (IsConnected)
                {
                    this._subscriptionServiceProxy.Unsubscribe(null);
                    this._subscriptionServiceProxy.Disconnect();
                    this._subscriptionServiceProxy.Close();
                    this._subscriptionServiceProxy = null;
                }
            }
            catch
            {
            }
            finally
            {
                this.AbortSubscribeProxy();
            }

            IsConnected = false;
        }
        
        /// <summary>
        /// Only the first call starts a connection; the flag is never reset, so later calls do
        /// nothing even after a failure.
        /// </summary>
        public void ConnectSubscribe()
        {
            if (!_isConnectRequested)
            {
                _isConnectRequested = true;
                try
                {
                    _work = new WaitCallback(CreateProxyViaThreadPool);
                    _iarProxy = _work.BeginInvoke(this, null, null);
                }
                catch (Exception ex)
                {
                    _exceptionLog.Add(ex);
                }
            }
        }
        
        /// <summary>
        /// Blocks only while the background delegate is still running. Once it has completed,
        /// EndInvoke is not called.
        /// </summary>
        public void WaitForConnect()
        {
            try
            {
                if (_iarProxy != null && !_iarProxy.IsCompleted)
                {
                    _work.EndInvoke(_iarProxy);
                }
            }
            catch (Exception ex)
            {
                _exceptionLog.Add(ex);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (this.IsConnected)
                {
                    try
                    {
                        this.ExitSubscribeSession();
                    }
                    catch
                    {
                    }
                }

                this._disposed = true;
            }
        }

        /// <summary>
        /// The state argument is this manager, handed to the proxy factory as the callback target.
        /// IsConnected depends only on the proxy having been created, so a logged failure in
        /// Connect or Subscribe still sets it and arms the timer.
        /// </summary>
        private void CreateProxyViaThreadPool(object state)
        {
            try
            {
                _subscriptionServiceProxy = CatalogedServiceProxyFactory<
                                       NotifyChanged.ObjectChangedProxy.RefreshSubscriptionServiceProxy,
                                       RefreshSubscriptionServiceProxyFactoryParams>
                                .CreateFromCatalog(ZalriRix.RefreshManager.LicensingInfo.GetSelectedServerName(), ZalriRix.RefreshManager.LicensingInfo.GetSelectedPortNumber(), state);
                
                _subscriptionServiceProxy.Connect();
                _subscriptionServiceProxy.Subscribe("");
            }
            catch (Exception ex)
            {
                _exceptionLog.Add(ex);
            }

            if (_subscriptionServiceProxy != null)
            {
                IsConnected = true;

                //  keep an eye that we are still talking to the refresh server
                StartIdleFailTimer();
            } 
        }

        private void AbortSubscribeProxy()
        {
            if (_subscriptionServiceProxy != null)
            {
                try
                {
                    _subscriptionServiceProxy.Close();
                }
                catch
                {
                    // don't report the error
                }
                _subscriptionServiceProxy = null;
            }
        }
        
        internal void RemoveClient(DispatchBoardSubscriber client)
        {
            lock (_clients)
            {
                _clients.Remove(client);
            }
        }

        /// <summary>
        /// Callbacks iterate a copy, so client code runs without the lock and adds or removes
        /// during dispatch do not disturb the loop.
        /// </summary>
        private List<DispatchBoardSubscriber> GetClientsSnapshot()
        {
            lock (_clients)
            {
                return new List<DispatchBoardSubscriber>(_clients);
            }
        }

        #region IRefreshCallback Members
        /// <summary>
        /// senderName and database are not used. The id is passed on as the update text.
        /// </summary>
        public void Receive(string senderName, string type, string database, string id, string message)
        {
            //  clear this first
            this.RestartIdleFailTimerAndClearFaultData();
            
            this.PushObjectChangedCore(type, id, message);
        }

        internal void PushObjectChangedCore(string typeName, string updateText, string message)
        {
            GetClientsSnapshot().ForEach(delegate(DispatchBoardSubscriber client)
            {
                client.DispatchObjectChanged(typeName, updateText, message);
            });
        }

        /// <summary>
        /// Double-checked lock, so clients see at most one error. The same flag also blocks a later
        /// faulted status event.
        /// </summary>
        internal void PushOnError(Exception ex)
        {
            if (!this._connectFaultedRaised)
            {
                lock (_connectFaultSyncRoot)
                {
                    if (!this._connectFaultedRaised)
                    {
                        // The timer is stopped first so no ping or idle fault follows the error
                        // notice.
                        this.DisableIdleFailTimer();

                        GetClientsSnapshot().ForEach(delegate(DispatchBoardSubscriber client)
                        {
                            client.DispatchError(ex);
                        });
                        _connectFaultedRaised = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shares _connectFaultedRaised with PushOnError, so only the first fault is delivered.
        /// A recovery is always reported and clears the flag.
        /// </summary>
        internal void RaiseConnectionStatusChangedForAllSubscribers(bool isConnected)
        {
            if (isConnected || !this._connectFaultedRaised)
            {
                GetClientsSnapshot().ForEach(delegate(DispatchBoardSubscriber client)
                {
                    client.RaiseConnectionStatusChanged(isConnected);
                });
                // A false status sets the flag, so a later PushOnError or fault status is
                // suppressed until a true status clears it.
                _connectFaultedRaised = !isConnected;
            }
        }

        /// <summary>
        /// Callback members with no action here.
        /// </summary>
        public void UserEnter(string name)
        {

        }

        public void UserLeave(string name)
        {

        }
        #endregion

        private static void RecivedPingMessage()
        {
        }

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
            get
            {
                return _baseTimeout;
            }
            set
            {
                _baseTimeout = value;
            }
        }

        /// <summary>
        /// The count decides the response to each expiry. With a 45 s timeout, 45 s of silence
        /// sends a ping and rearms. Another 45 s without a message gives a count of 2, which faults
        /// and stops the timer. Any Receive resets the count to 0.
        /// </summary>
        private void IdleFailTimerEvent(object info)
        {
            _idleFailFaultCount++;

            switch (_idleFailFaultCount)
            {
                case 1:
                    SubscriptionManager.SendPingMessage();
                    RestartIdleFailTimer();
                    break;
                case 2:
                default:
                    FatalIdleFail();
                    break;
            }
        }

        /// <summary>
        /// random.Next(60) returns 0 to 59, so the timeout is 30 to 89 seconds. The -1 due time and
        /// period create the timer disarmed.
        /// </summary>
        private void CreateIdleFailTimer()
        {
            System.Random random = new Random();
            int seconds = 30 + random.Next(60);
            this.BaseTimeout = new TimeSpan(0, 0, seconds);
            TimerCallback callBack = new TimerCallback(IdleFailTimerEvent);
            _idleFailTimer = new Timer(callBack, null, -1, -1);
        }

        private void StartIdleFailTimer()
        {
            this.RestartIdleFailTimer();
        }

        /// <summary>
        /// One-shot rearm with period -1. Clearing IsIdleFaulted raises a connected status if the
        /// connection had been faulted.
        /// </summary>
        private void RestartIdleFailTimerAndClearFaultData()
        {
            this._idleFailFaultCount = 0;
            this.IsIdleFaulted = false;
            _idleFailTimer.Change((long)BaseTimeout.TotalMilliseconds, -1);
        }

        /// <summary>
        /// Does not rearm while faulted; only a received message restarts the timer then.
        /// </summary>
        private void RestartIdleFailTimer()
        {
            if (!this.IsIdleFaulted)
            {
                _idleFailTimer.Change((long)BaseTimeout.TotalMilliseconds, -1);
            }
        }

        private void DisableIdleFailTimer()
        {
            _idleFailTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}
