/*
 * Publishes refresh notifications (update, add, delete, full refresh, ping) to a refresh service
 * through one process-wide instance. ConnectPublish starts proxy creation and Join on an
 * asynchronous delegate call. Each Send method queues a message and schedules one thread-pool work
 * item for it, and each item waits for the connect call to finish before calling the proxy. The
 * first message is held back until four seconds after ConnectPublish started. Logged exceptions
 * stop further queuing, and when a connect wait or send fails, the first one is pushed to
 * SubscriptionManager subscribers. WaitForThreadsToFinish lets shutdown code wait for pending
 * sends, and Dispose or ExitPublishSession leaves the session and closes the proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy;
using ZalriRix.Refresh.RefreshManager.NotifyChanged;
using ZalriRix.RefreshManager;
using PelraRo.Core;
using System.Threading;
using PelraRo.HostingFramework.Proxy.Advanced;
using System.Security.Principal;

namespace ZalriRix.Refresh.RefreshManager
{
    public class PublishManager : System.Runtime.ConstrainedExecution.CriticalFinalizerObject, IDisposable
    {
        RefreshServiceProxy _refreshServiceProxy;
        string _name;
        /// <summary>
        /// Messages waiting for their thread-pool work item; guarded by _queSyncRoot, which
        /// QueMessage also holds during the boot delay.
        /// </summary>
        Queue<MessageToSend> _sendQue;
        readonly object _queSyncRoot = new object();
        readonly object _connectSyncRoot = new object();
        readonly object _initalConnectSyncRoot = new object();
        /// <summary>
        /// Set by ConnectPublish; WaitForConnect and Say throw InvalidOperationException while it
        /// is false.
        /// </summary>
        bool _connectPublishCalled;
        static PublishManager _singletonPublishManager;
        bool disposed;
        bool _isConnectionAlreadyInThreadPoolQueue;
        /// <summary>
        /// Nothing in this class clears the log, so once an exception is recorded HasException
        /// stays true and Say queues nothing more; _exceptionLog[0] is the exception pushed to
        /// subscribers.
        /// </summary>
        List<Exception> _exceptionLog = new List<Exception>();

        /// <summary>
        /// Handle of the asynchronous connect call; WaitForConnect ends it and clears it together
        /// with _work under _connectSyncRoot.
        /// </summary>
        IAsyncResult _iarProxy;
        WaitCallback _work;

        /// <summary>
        /// Minimum time between ConnectPublish and the first queued message; see QueMessage.
        /// </summary>
        TimeSpan _minBootTime = new TimeSpan(0, 0, 4);
        DateTime _connectPublishStartTime;
        bool _isPublishConnected;
        bool _bootTimeFinished;
        int _messagesQuedToSendCount;

        /// <summary>
        /// Protected, so the instance built by the static constructor is the one normally used,
        /// though derived classes can still construct others.
        /// </summary>
        protected PublishManager() { _sendQue = new Queue<MessageToSend>(); }
        static PublishManager()
        {
            _singletonPublishManager = new PublishManager();
        }

        /// <summary>
        /// Singleton:
        /// Return reference to singleton PublishManager object.
        /// </summary>
        /// <value>PublishManager reference.</value>
        public static PublishManager Singleton
        {
            get
            {
                return _singletonPublishManager;
            }
        }
        /// <summary>
        /// Every publisher created here is given the singleton instance, not a new manager.
        /// </summary>
        public static DispatchBoardPublisher CreatePublisher(Type targetType)
        {
            DispatchBoardPublisher _dbPublisher = new DispatchBoardPublisher(_singletonPublishManager, targetType);

            return _dbPublisher;
        }


        ~PublishManager()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer and Dispose take the same path, and disposing is not consulted. Only an
        /// open session is exited, and disposed makes later calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (this.IsConnected)
                {
                    //so that we don't have to wait for timeout to happen.

                    ExitPublishSession();
                }

                disposed = true;
            }
        }

        public bool HasException
        {
            get
            {
                return _exceptionLog.Count() > 0;
            }
        }

        void LogException(Exception ex)
        {
            _exceptionLog.Add(ex);
        }

        /// <summary>
        /// Reads the idle-fault flag of SubscriptionManager's singleton; RawSay uses it to hold
        /// back non-PING messages.
        /// </summary>
        public bool IsSubscribeFaulted
        {
            get { return SubscriptionManager.Singleton.IsIdleFaulted; }
        }

        /// <summary>
        /// Start connecting without waiting for connection to finish.
        /// </summary>
        public void ConnectPublish()
        {
            // The unlocked check lets repeated calls skip the lock, and the check inside it keeps
            // two racing callers from starting two connects. If BeginInvoke throws, the flag stays
            // false and a later call tries again, though the logged exception already stops Say.
            if (!_isConnectionAlreadyInThreadPoolQueue)
            {
                //avoid multiple connects.
                lock (_initalConnectSyncRoot)
                {
                    if (!_isConnectionAlreadyInThreadPoolQueue)
                    {
                        try
                        {
                            // Set before the worker starts, so Say and WaitForConnect accept calls
                            // while the connection is still in progress.
                            _connectPublishCalled = true;
                            _work = new WaitCallback(CreateProxyViaThreadPool);
                            // Runs CreateProxyViaThreadPool asynchronously through the delegate;
                            // the handle is kept so WaitForConnect can wait on it with EndInvoke.
                            _iarProxy = _work.BeginInvoke(null, null, null);
                            _isConnectionAlreadyInThreadPoolQueue = true;
                            // Start point of the boot delay measured in QueMessage.
                            _connectPublishStartTime = DateTime.UtcNow;
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex,
                                                           string.Empty,
                                                           string.Empty);
                            this.LogException(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the proxy from the catalog for the licensed server and port, then joins under the
        /// machine-user name. Only a successful Join marks the manager connected. A failed Join
        /// goes through ExitPublishSession, which, because the manager is not connected, only
        /// closes and clears the proxy.
        /// </summary>
        void CreateProxyViaThreadPool(object state)
        {
            try
            {
                _refreshServiceProxy = CatalogedServiceProxyFactory<RefreshServiceProxy, RefreshServiceProxyFactoryParams>.CreateFromCatalog(LicensingInfo.GetSelectedServerName(), LicensingInfo.GetSelectedPortNumber());
                _name = NotifyManager.MachineUser;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex,
                                               string.Empty,
                                               string.Empty);
                LogException(ex);
            }
            // If proxy creation failed above, no Join is tried and IsConnected stays false.
            if (_refreshServiceProxy != null)
            {
                try
                {
                    string[] names = _refreshServiceProxy.Join(_name);
                    HandleEndJoin(names);
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex,
                                                   string.Empty,
                                                   string.Empty);
                    LogException(ex);
                    HandleEndJoinError();
                }

            }

        }

        /// <summary>
        /// The names returned by Join are not used; only the connected flag changes.
        /// </summary>
        void HandleEndJoin(object state)
        {
            IsConnected = true;
        }

        void HandleEndJoinError()
        {
            ExitPublishSession();
        }

        /// <summary>
        /// PublishManager is responsible for exiting session. Shutdown gracefully if possible and then unconditionally shutdown if needed.
        /// </summary>
        public void ExitPublishSession()
        {
            // The graceful path runs only when connected: Leave, Close, then clear the proxy. If
            // any of those throws, the proxy is still set and AbortPublishProxy in finally closes
            // and clears it. Exceptions here go only to the diagnostics log, not to the exception
            // log.
            try
            {
                if (IsConnected)
                {
                    _refreshServiceProxy.Leave(_name);
                    _refreshServiceProxy.Close();  //this line closes the proxy
                    _refreshServiceProxy = null;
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
                AbortPublishProxy();
            }

            // Cleared after the proxy is gone, whichever path was taken.
            IsConnected = false;
        }

        /// <summary>
        /// Does nothing when the graceful path has already cleared the proxy.
        /// </summary>
        void AbortPublishProxy()
        {
            if (_refreshServiceProxy != null)
            {

                try
                {
                    _refreshServiceProxy.Close();
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex,
                                                   string.Empty,
                                                   string.Empty);
                }
                _refreshServiceProxy = null;
            }

        }

        public bool IsConnected
        {
            get { return _isPublishConnected; }
            private set
            {
                _isPublishConnected = value;
            }
        }

        /// <summary>
        /// Blocks until connection has been established.
        /// 
        /// Advise:
        /// Avoid calling in main window UI thread in startup window or preload first window.
        /// </summary>
        public void WaitForConnect()
        {
            if (!_connectPublishCalled)
            {
                throw new InvalidOperationException("ConnectPublish needs to be called first");
            }

            bool throwEncounteredDuringConnect = false;

            try
            {
                // When connected, the worker has finished its Join, so EndInvoke only collects the
                // completed call. When not connected, EndInvoke blocks until the worker finishes.
                // When the call is already complete and not connected, nothing is waited on.
                if (IsConnected)
                {
                    if (_iarProxy != null)
                    {
                        // The lock and the repeated null check keep two waiting threads from
                        // calling EndInvoke on the same handle.
                        lock (_connectSyncRoot)
                        {
                            if (_iarProxy != null && _iarProxy.IsCompleted)
                            {
                                _work.EndInvoke(_iarProxy);
                                _iarProxy = null;
                                _work = null;
                            }
                        }

                    }
                }
                else
                {
                    if (_iarProxy != null)
                    {
                        lock (_connectSyncRoot)
                        {
                            if (_iarProxy != null && !_iarProxy.IsCompleted)
                            {
                                _work.EndInvoke(_iarProxy);
                                _iarProxy = null;
                                _work = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                {
                    Sage.Diagnostics.Log.Exception(ex,
                                                   string.Empty,
                                                   string.Empty);
                    LogException(ex);
                }
                throwEncounteredDuringConnect = true;
            }

            // Only a failure inside the try above reaches here. The exception sent is the first
            // one logged, not necessarily this one.
            if (throwEncounteredDuringConnect == true)
            {
                if (HasException == true)
                {
                    // send the error to subscribes.                    
                    SubscriptionManager.Singleton.PushOnError(_exceptionLog[0]);
                }
            }
        }

        /// <summary>
        /// Send to all that we've updated a object.
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="message"></param>
        public void SendObjectUpdated(string typeName, string message)
        {
            Say(typeName, message, "UPDATE");
        }

        /// <summary>
        /// Send to all that we've added a object.
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="key"></param>
        public void SendObjectAdded(string typeName, int key)
        {
            Say(typeName, key.ToString(), "ADD");
        }

        /// <summary>
        /// Send to all a deletion message.
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="key"></param>
        public void SendObjectDeleted(string typeName, int key)
        {
            Say(typeName, key.ToString(), "DELETE");
        }

        /// <summary>
        /// Send to all a request/command to refresh all of your data.
        /// </summary>
        public void SendFullRefresh()
        {
            Say(String.Empty, String.Empty, "ALL");
        }

        public void SendPing()
        {
            Say(String.Empty, String.Empty, "PING");
        }

        /// <summary>
        /// Shared by all Send methods; messages are silently dropped once any exception has been
        /// logged. _name is filled here when the connect worker has not set it yet, using the same
        /// machine-user name the worker would use.
        /// </summary>
        void Say(string type, string id, string msg)
        {
            if (!_connectPublishCalled)
            {
                throw new InvalidOperationException("ConnectPublish needs to be called first");
            }

            if (!HasException)
            {
                if (_name == null)
                {
                    _name = NotifyManager.MachineUser;
                }
                MessageToSend _messageToSend = new MessageToSend() { SenderName = _name, DataType = type, DataId = id, MsgType = msg };
                QueMessage(_messageToSend);
            }
        }

        void QueMessage(MessageToSend msg)
        {
            lock (_queSyncRoot)
            {
                // Example: a message queued 1.5 s after ConnectPublish sleeps for 2500 ms (2 s *
                // 1000 + 500 ms), and one queued after 4 s does not sleep. The sleep happens
                // inside the lock, so other senders and queued work items wait too. It runs only
                // for the first message.
                if (!_bootTimeFinished)
                {
                    DateTime _now = DateTime.UtcNow;
                    TimeSpan _timeOfConnectToPublishMesaage = _now - _connectPublishStartTime;
                    if (_timeOfConnectToPublishMesaage < _minBootTime)
                    {
                        TimeSpan _eatThisMuchArtificalBootTime = _minBootTime - _timeOfConnectToPublishMesaage;
                        int _eatThisMuchBootTimeInMilisenconds = _eatThisMuchArtificalBootTime.Seconds * 1000 + _eatThisMuchArtificalBootTime.Milliseconds;
                        System.Threading.Thread.Sleep(_eatThisMuchBootTimeInMilisenconds);
                    }
                    this._bootTimeFinished = true;
                }

                _sendQue.Enqueue(msg);

                // One work item is scheduled per message. Whichever item runs takes the head of
                // the queue, so concurrently running items may reach the proxy in a different
                // order than the messages were queued.
                var work = new WaitCallback(SendQueuedMessage);
                // Counts messages whose send has not finished. SendQueuedMessage decrements it after
                // each send attempt, and WaitForThreadsToFinish waits for it to reach zero.
                Interlocked.Increment(ref _messagesQuedToSendCount);
                ThreadPool.QueueUserWorkItem(work); //send, but don't worry about server seeing the message
            }
        }

        /// <summary>
        /// Dequeues under the lock but sends outside it, so a slow send does not block queuing.
        /// </summary>
        void SendQueuedMessage(object obj)
        {
            MessageToSend _messageToSend = null;

            lock (_queSyncRoot)
            {
                if (_sendQue.Count > 0)
                {
                    _messageToSend = _sendQue.Dequeue();
                }
            }

            if (_messageToSend != null)
            {
                try
                {
                    // The database argument is always sent as an empty string.
                    RawSay(_messageToSend.SenderName, _messageToSend.DataType, string.Empty, _messageToSend.DataId, _messageToSend.MsgType);
                }
                finally
                {
                    // Decremented in finally, so a skipped or failed send still counts as finished.
                    Interlocked.Decrement(ref _messagesQuedToSendCount);
                }
            }
        }

        /// <summary>
        /// Blocks in WaitForConnect until the connect worker finishes, so the first sends wait for
        /// the Join. Nothing is sent when not connected or when an exception is already logged.
        /// </summary>
        void RawSay(string name, string type, string database, string id, string msg)
        {
            WaitForConnect();

            if (IsConnected && !HasException)
            {
                //we keep on recieving ping messages long after we've exhausted our patience on sucessfull communicataion, so just drop the ping messages.
                if ((!this.IsSubscribeFaulted) || String.Compare(msg, "PING", true) == 0)
                {
                    try
                    {
                        _refreshServiceProxy.Say(name, type, database, id, msg);
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex,
                                                                string.Empty,
                                                                string.Empty);
                        LogException(ex);
                    }
                    // Reached only if HasException was false on entry, so this forwards the first
                    // exception logged by this send or by another thread in the meantime.
                    if (HasException)
                    {
                        // send the error to subscribes.                            
                        SubscriptionManager.Singleton.PushOnError(_exceptionLog[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Two phases share one 20-second deadline. The first waits until the queue is empty,
        /// meaning every message has been taken by a work item. The second waits until the
        /// pending-send counter is zero, meaning every send attempt has finished. Each phase polls
        /// once per second.
        /// </summary>
        public bool WaitForThreadsToFinish()
        {
            int secondsToWait = 20;
            DateTime _stopWaitingAt = DateTime.UtcNow.AddSeconds(secondsToWait);
            int millisondsToWait = 1000;
            bool bAllMessagesWerentSent = false;
            bool bWaitIsTimedOut = false;
            while (bAllMessagesWerentSent == false && bWaitIsTimedOut == false)
            {
                lock (_queSyncRoot)
                {
                    if (_sendQue.Count == 0)
                    {
                        bAllMessagesWerentSent = true;
                    }
                }

                if (bAllMessagesWerentSent == false)
                {
                    // The deadline is checked before the sleep, so a timed-out phase still sleeps
                    // one more second before its loop ends.
                    if (_stopWaitingAt < DateTime.UtcNow)
                    {
                        bWaitIsTimedOut = true;
                    }

                    System.Threading.Thread.Sleep(millisondsToWait);
                }
            }

            // Reset so the second phase starts unsatisfied. bWaitIsTimedOut carries over, so after
            // a timeout in the first phase the second loop does not run.
            bAllMessagesWerentSent = false;

            while (bAllMessagesWerentSent == false && bWaitIsTimedOut == false)
            {
                if (_messagesQuedToSendCount.Equals(0))
                {
                    bAllMessagesWerentSent = true;
                }

                if (bAllMessagesWerentSent == false)
                {
                    if (_stopWaitingAt < DateTime.UtcNow)
                    {
                        bWaitIsTimedOut = true;
                    }

                    System.Threading.Thread.Sleep(millisondsToWait);
                }
            }

            if (!bWaitIsTimedOut)
            {
                //This extra delay fixes strange error message when sending "full refresh ALL' to service host when application is about to exit. 
                //Exception has been thrown by the target of an invocation.
                //{PelraRo.HostingFramework.Proxy.HostedServiceNotAvailableException}
                //    {"Exception has been thrown by the target of an invocation."}
                //Also have seen exception 
                //ServerTooBusyException
                System.Threading.Thread.Sleep(millisondsToWait);
            }

            // True when both phases finished before the deadline; in that case one extra second of
            // sleep comes first.
            return (!bWaitIsTimedOut);
        }
    }
}
