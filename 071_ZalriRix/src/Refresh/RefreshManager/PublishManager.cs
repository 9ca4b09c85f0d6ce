/*
 * Process-wide sender of change notifications to a refresh service. ConnectPublish starts a
 * background delegate that builds the proxy and joins under the machine user name. After that,
 * each Say call queues a message plus one thread-pool work item that dequeues and sends it once
 * WaitForConnect allows. Exceptions go into a log, and once it holds any, later sends are dropped
 * and the first exception is pushed to SubscriptionManager's subscribers. The first queued message
 * waits out a boot interval measured from ConnectPublish, and WaitForThreadsToFinish drains the
 * queue before shutdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelraRo.HostingFramework.Proxy.Advanced;
using ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy;
using System.Runtime.ConstrainedExecution;

namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Deriving from CriticalFinalizerObject makes the runtime run the finalizer, which still
    /// leaves the session if it is connected.
    /// </summary>
    public class PublishManager : CriticalFinalizerObject, IDisposable
    {
        private RefreshServiceProxy _refreshServiceProxy;
        private string _name;
        /// <summary>
        /// Guarded by _queSyncRoot. Each entry is matched by exactly one thread-pool work item
        /// queued in QueMessage.
        /// </summary>
        private Queue<MessageToSend> _sendQue;
        private bool _connectPublishCalled;
        private readonly object _queSyncRoot = new object();
        /// <summary>
        /// Serializes the EndInvoke calls in WaitForConnect, which run on any sending thread.
        /// </summary>
        private readonly object _connectSyncRoot = new object();
        /// <summary>
        /// Lock for the double-checked test in ConnectPublish, so the connection is started at most
        /// once.
        /// </summary>
        private readonly object _initalConnectSyncRoot = new object();
        /// <summary>
        /// Appended to but never cleared here, so once any exception is logged the instance stays
        /// in the error state.
        /// </summary>
        private List<Exception> _exceptionLog = new List<Exception>();
        private static PublishManager _singletonPublishManager;
        private bool disposed;
        private bool _isConnectionAlreadyInThreadPoolQueue;
        /// <summary>
        /// _work and _iarProxy together form the pending background connection. Both are cleared
        /// once its EndInvoke has been collected.
        /// </summary>
        IAsyncResult _iarProxy;
        WaitCallback _work;

        private DateTime _connectPublishStartTime;

        /// <summary>
        /// Four seconds measured from ConnectPublish, applied only to the first queued message.
        /// </summary>
        private TimeSpan _minBootTime = new TimeSpan(0, 0, 4);

        private bool _isPublishConnected;
        private bool _bootTimeFinished;
        /// <summary>
        /// Incremented for each queued message and decremented only when RawSay reaches the proxy
        /// send. A message skipped because the manager is not connected or already faulted stays
        /// counted.
        /// </summary>
        private int _messagesQuedToSendCount;

        static PublishManager()
        {
            _singletonPublishManager = new PublishManager();
        }

        protected PublishManager()
        {
            _sendQue = new Queue<MessageToSend>();
        }

        public static PublishManager Singleton
        {
            get
            {
                return _singletonPublishManager;
            }
        }

        /// <summary>
        /// Each call returns a new publisher, all bound to the one singleton manager.
        /// </summary>
        public static DispatchBoardPublisher CreatePublisher(Type targetType)
        {
            DispatchBoardPublisher publisher = new DispatchBoardPublisher(Singleton, targetType);
            return publisher;
        }

        ~PublishManager()
        {
            this.Dispose(false);
        }

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// The disposing flag does not change behavior: both the finalizer and Dispose leave a
        /// connected session. The disposed flag turns repeat calls into no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (this.IsConnected)
                {
                    this.ExitPublishSession();
                }

                this.disposed = true;
            }
        }

        public bool HasException
        {
            get
            {
                return _exceptionLog.Count() > 0;
            }
        }

        private void LogException(Exception ex)
        {
            _exceptionLog.Add(ex);
        }

        public bool IsSubscribeFaulted
        {
            get { return SubscriptionManager.Singleton.IsIdleFaulted; }
        }

        /// <summary>
        /// Only the first call starts a connection; later calls return at once, even after a failed
        /// attempt. _connectPublishCalled is set before the delegate starts so Say and
        /// WaitForConnect stop throwing. A failure to start the delegate is logged and leaves the
        /// queued flag false.
        /// </summary>
        public void ConnectPublish()
        {
            if (!_isConnectionAlreadyInThreadPoolQueue)
            {
                lock (_initalConnectSyncRoot)
                {
                    if (!_isConnectionAlreadyInThreadPoolQueue)
                    {
                        try
                        {
                            _connectPublishCalled = true;
                            _work = new WaitCallback(CreateProxyViaThreadPool);
                            _iarProxy = _work.BeginInvoke(null, null, null);
                            _isConnectionAlreadyInThreadPoolQueue = true;
                            // Start point for _minBootTime in QueMessage.
                            _connectPublishStartTime = DateTime.UtcNow;
                        }
                        catch (Exception ex)
                        {
                            this.LogException(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It creates the proxy from the catalog using the selected
        /// server name and port, then calls Join synchronously. If creating the proxy throws, the
        /// proxy stays null, Join is skipped and IsConnected stays false. If Join throws, the
        /// session is torn down.
        /// </summary>
        private void CreateProxyViaThreadPool(object state)
        {
            try
            {
                _refreshServiceProxy = CatalogedServiceProxyFactory<NotifyChanged.ObjectChangedProxy.RefreshServiceProxy, NotifyChanged.ObjectChangedProxy.RefreshServiceProxyFactoryParams>.CreateFromCatalog(
                    ZalriRix.RefreshManager.LicensingInfo.GetSelectedServerName(),
                    ZalriRix.RefreshManager.LicensingInfo.GetSelectedPortNumber());

                _name = NotifyManager.MachineUser;
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }

            if (_refreshServiceProxy != null)
            {
                try
                {
                    string[] list = _refreshServiceProxy.Join(_name);
                    HandleEndJoin(list);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    HandleEndJoinError();
                }
            }
        }

        /// <summary>
        /// The list returned by Join is ignored. Only the connected flag changes.
        /// </summary>
        private void HandleEndJoin(string[] list)
        {
            IsConnected = true;
        }

        private void HandleEndJoinError()
        {
            this.ExitPublishSession();
        }

        /// <summary>
        /// Leave and Close are sent only while connected, and any error there is swallowed. The
        /// finally block still closes and drops a proxy left behind, for example after a failed
        /// Join that never set IsConnected.
        /// </summary>
        public void ExitPublishSession()
        {
            try
            {
                if (IsConnected)
                {
                    this._refreshServiceProxy.Leave(_name);
                    this._refreshServiceProxy.Close();
                    this._refreshServiceProxy = null;
                }
            }
            catch
            {
            }
            finally
            {
                this.AbortPublishProxy();
            }

            IsConnected = false;
        }

        private void AbortPublishProxy()
        {
            if (_refreshServiceProxy != null)
            {
                try
                {
                    _refreshServiceProxy.Close();
                }
                catch
                {
                    // don't report the error
                }
                _refreshServiceProxy = null;
            }
        }

        public bool IsConnected
        {
            get
            {
                return _isPublishConnected;
            }
            private set
            {
                _isPublishConnected = value;
            }
        }

        /// <summary>
        /// Throws if ConnectPublish was never called. When connected and the delegate is done,
        /// EndInvoke just releases it. When not connected and the delegate is still running,
        /// EndInvoke blocks until the Join attempt finishes. When not connected and already
        /// completed, nothing happens.
        /// </summary>
        public void WaitForConnect()
        {
            if (!_connectPublishCalled)
            {
                throw new System.InvalidOperationException("ConnectPublish must be called first");
            }

            bool hasExceptions = false;
            try
            {
                if (this.IsConnected)
                {
                    if (_iarProxy != null)
                    {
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
                LogException(ex);
                hasExceptions = true;
            }

            // A failure here was just logged, so the first logged exception, not necessarily this
            // one, is pushed to subscribers.
            if (hasExceptions)
            {
                if (HasException)
                {
                    SubscriptionManager.Singleton.PushOnError(_exceptionLog[0]);
                }
            }
        }

        /// <summary>
        /// For UPDATE the message text travels in the id slot. For example, SendObjectUpdated("T",
        /// "x") queues DataType "T", DataId "x", MsgType "UPDATE".
        /// </summary>
        public void SendObjectUpdated(string typeName, string message)
        {
            this.Say(typeName, message, "UPDATE");
        }

        /// <summary>
        /// The key is sent as its decimal text. SendObjectAdded("T", 42) gives DataId "42" with
        /// MsgType "ADD".
        /// </summary>
        public void SendObjectAdded(string typeName, int key)
        {
            this.Say(typeName, key.ToString(), "ADD");
        }

        public void SendObjectDeleted(string typeName, int key)
        {
            this.Say(typeName, key.ToString(), "DELETE");
        }

        /// <summary>
        /// ALL and PING carry an empty type and id.
        /// </summary>
        public void SendFullRefresh()
        {
            this.Say("", "", "ALL");
        }

        public void SendPing()
        {
            this.Say("", "", "PING");
        }

        /// <summary>
        /// Throws before ConnectPublish and silently drops the message once any exception is
        /// logged. _name is filled here because the background connect may not have set it yet.
        /// </summary>
        private void Say(string type, string id, string msg)
        {
            if (!_connectPublishCalled)
            {
                throw new System.InvalidOperationException("ConnectPublish must be called first");
            }

            if (!this.HasException)
            {
                if (_name == null)
                {
                    _name = NotifyManager.MachineUser;
                }

                var queMsg = new MessageToSend()
                {
                    SenderName = _name,
                    DataType = type,
                    DataId = id,
                    MsgType = msg
                };

                this.QueMessage(queMsg);
            }
        }

        /// <summary>
        /// The first message sleeps while holding the lock, so concurrent callers also wait out the
        /// boot interval. For example, a first message 1.5 s after ConnectPublish leaves 2.5 s,
        /// giving ms = 2*1000 + 500 = 2500. The sleep uses only the Seconds and Milliseconds parts,
        /// which covers any gap under four seconds.
        /// </summary>
        private void QueMessage(MessageToSend msg)
        {
            lock (_queSyncRoot)
            {
                if (!_bootTimeFinished)
                {
                    DateTime now = DateTime.UtcNow;
                    TimeSpan span = now - _connectPublishStartTime;
                    if (span < _minBootTime)
                    {
                        TimeSpan remainingToSleep = _minBootTime - span;
                        int ms = (remainingToSleep.Seconds * 1000) + remainingToSleep.Milliseconds;
                        Thread.Sleep(ms);
                    }

                    _bootTimeFinished = true;
                }

                _sendQue.Enqueue(msg);
                // One work item per message. Each item dequeues whatever is at the head, so items
                // leave in queue order, but the sends themselves run concurrently.
                var work = new WaitCallback(this.SendQueuedMessage);
                Interlocked.Increment(ref _messagesQuedToSendCount);
                ThreadPool.QueueUserWorkItem(work);
            }
        }

        /// <summary>
        /// The empty check guards a work item that finds nothing left to dequeue.
        /// </summary>
        private void SendQueuedMessage(object obj)
        {
            MessageToSend msg = null;
            lock (_queSyncRoot)
            {
                if (_sendQue.Count > 0)
                {
                    msg = _sendQue.Dequeue();
                }
            }

            if (msg != null)
            {
                // dequeued so can send outside of lock
                RawSay(msg.SenderName, msg.DataType, string.Empty, msg.DataId, msg.MsgType);
            }
        }

        /// <summary>
        /// WaitForConnect may block here until the background Join finishes. Sending needs a
        /// connection and a clean log. While subscriptions are idle-faulted only a PING passes,
        /// matched case-insensitively.
        /// </summary>
        private void RawSay(string name, string type, string database, string id, string msg)
        {
            WaitForConnect();

            if (IsConnected && !HasException)
            {
                if (!IsSubscribeFaulted || string.Compare(msg, "PING", true) == 0)
                {
                    try
                    {
                        _refreshServiceProxy.Say(name, type, database, id, msg);
                    }
                    catch (Exception ex)
                    {
                        this.LogException(ex);
                    }
                    finally
                    {
                        Interlocked.Decrement(ref _messagesQuedToSendCount);
                    }

                    if (HasException)
                    {
                        SubscriptionManager.Singleton.PushOnError(_exceptionLog[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Polls once a second under a shared 20-second deadline. It first waits for the queue to
        /// empty, then for the in-flight counter to reach zero, and adds one more second on
        /// success. The deadline is checked before each sleep, so the wait can run about a second
        /// past 20. It returns false on timeout.
        /// </summary>
        public bool WaitForThreadsToFinish()
        {
            int secToWait = 20;
            DateTime finished = DateTime.UtcNow.AddSeconds(secToWait);
            int ms = 1000;
            bool threadsFinished = false;
            bool hasTimedOut = false;
            while (!threadsFinished && !hasTimedOut)
            {
                lock (_queSyncRoot)
                {
                    if (_sendQue.Count == 0)
                    {
                        threadsFinished = true;
                    }
                }
                if (!threadsFinished)
                {
                    if (finished < DateTime.UtcNow)
                    {
                        hasTimedOut = true;
                    }
                    Thread.Sleep(ms);
                }
            }

            threadsFinished = false;
            while (!threadsFinished && !hasTimedOut)
            {
                if (_messagesQuedToSendCount.Equals(0))
                {
                    threadsFinished = true;
                }
                if (!threadsFinished)
                {
                    if (finished < DateTime.UtcNow)
                    {
                        hasTimedOut = true;
                    }
                    Thread.Sleep(ms);
                }
            }

            if (!hasTimedOut) // wait one more time for messages to actually get to the refresh server
            {
                Thread.Sleep(ms);
            }
            return !hasTimedOut;
        }
    }

    /// <summary>
    /// Plain field holder for one queued send. The database argument is always sent as an empty
    /// string.
    /// </summary>
    internal class MessageToSend
    {
        public string SenderName;
        public string DataType;
        public string DataId;
        public string MsgType;
    }
}
