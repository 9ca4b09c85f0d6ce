#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.ConstrainedExecution;
using ZalriRix.RefreshManager;
using ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy;
using PelraRo.HostingFramework.Proxy.Advanced;

#endregion

namespace ZalriRix.Refresh.RefreshManager
{
    //============================================================
    // Holds the singleton connection
    // Provides SendObjectUpdated, SendObjectAdded, SendObjectDeleted, SendFullRefresh
    //============================================================

    /// <summary>
    /// This singleton provides all the functionality of sending messages.
    /// </summary>
    public class RestrictedEmployeePublishManager : CriticalFinalizerObject, IDisposable
    {
        #region Members

        // active sending proxy
        RefreshServiceProxy _refreshServiceProxy;

        // keep track of the name of this program
        string _name;

        /// <summary>
        /// This list only grows. Entry 0 is the exception that gets reported to the subscription
        /// manager.
        /// </summary>
        private List<Exception> _exceptionLog = new List<Exception>();
 
        /// <summary>
        /// Minimum amount of time to wait before connecting.
        /// </summary>
        private TimeSpan _minBootTime = new TimeSpan(0, 0, 4);  //  4 seconds by default

        // internal que
        Queue<RestrictedEmployeeMessageToSend> _sendQue = null;

        // sync roots
        private readonly object _queSyncRoot = new object();
        private readonly object _connectSyncRoot = new object();
        private readonly object _initalConnectSyncRoot = new object();

        // did connectPublish get called - only needs to be called once
        bool _connectPublishCalled = false;

        // singleton static property
        static private RestrictedEmployeePublishManager _singletonPublishManager = new RestrictedEmployeePublishManager();

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Constructor - protected because no one can create, but this one.
        /// </summary>
        protected RestrictedEmployeePublishManager()
        {
            _sendQue = new Queue<RestrictedEmployeeMessageToSend>();
        }

        public static RestrictedEmployeePublishManager Singleton
        {
            get { return _singletonPublishManager; }
        }

        /// <summary>
        /// Every publisher created here shares the one singleton manager and its connection.
        /// </summary>
        public static RestrictedEmployeePublisher CreateRestrictedEmployeePublisher(Type targetType)
        {
            RestrictedEmployeePublisher obj = new RestrictedEmployeePublisher(_singletonPublishManager, targetType);
            return obj;
        }

        /// <summary>
        /// Destructor - should never be called
        /// </summary>
        ~RestrictedEmployeePublishManager()
        {
            // Dispose(false) takes the same path as Dispose(true): it leaves the session if still
            // connected.
            Dispose(false);
        }                 

        #endregion

        #region IDisposable Members

        /// <summary>
        /// This method will never be called because of critical finalization, but the function
        /// had to be implemented because the class can be used.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;
        /// <summary>
        /// This dispose should never be called, but must implement.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Leaving the session here is guarded by IsConnected, so an instance that never
                // joined does no network calls.
                if (IsConnected)
                    ExitPublishSession();

                disposed = true;
            }
        }
        #endregion

        #region Exception Handling

        public bool HasException
        {
            get { return _exceptionLog.Count() > 0; }
        }

        private void LogException(Exception ex)
        {
            _exceptionLog.Add(ex);
        }

        // since this class acts as a Singleton, I only need to lookup the status once, since it is recorded in one place   
        public bool IsSubscribeFaulted
        {
            // The fault state is owned by the subscription singleton. It is read there rather than
            // tracked here.
            get { return(RestrictedEmployeeSubscriptionManager.Singleton.IsIdleFaulted); }
        }

        #endregion

        #region Connect Calls

        // has one connection been made to the service?
        bool _isConnectionAlreadyInThreadPoolQueue = false;

        /// <summary>
        /// Calls the service asychonously - called from DBSetupStep to setup all the singleton in parallel
        /// </summary>
        public void ConnectPublish()
        {
            // This is an unlocked fast path. The same test is repeated under the lock, so only one
            // connect attempt is ever queued.
            if (_isConnectionAlreadyInThreadPoolQueue == false)
            {
                lock (_initalConnectSyncRoot)
                {
                    // this check within the lock should never be needed - 
                    // but just to be safe in case the lock fails for some reason - 
                    // say because of a multi-thread declaration error
                    if (_isConnectionAlreadyInThreadPoolQueue == false)
                    {
                        try
                        {
                            // This is set before the async start, so Say and WaitForConnect stop
                            // throwing even if BeginInvoke itself fails.
                            _connectPublishCalled = true;
                            _work = new WaitCallback(CreateProxyViaThreadPool);
                            // Delegate BeginInvoke runs CreateProxyViaThreadPool on a thread-pool
                            // thread. The IAsyncResult is kept so WaitForConnect can call
                            // EndInvoke on it.
                            _iarProxy = _work.BeginInvoke(null, null, null);
                            _isConnectionAlreadyInThreadPoolQueue = true;
                            // This is the reference time for the boot delay in QueMessage.
                            _connectPublishStartTime = DateTime.UtcNow;
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                            LogException(ex);
                        }
                    }
                }
            }
        }

        IAsyncResult _iarProxy = null;

        WaitCallback _work = null;

        private void CreateProxyViaThreadPool(object state)
        {
            try
            {
                // If the catalog lookup throws, the proxy stays null and the join below is
                // skipped. IsConnected then stays false.
                _refreshServiceProxy = CatalogedServiceProxyFactory<RefreshServiceProxy, RefreshServiceProxyFactoryParams>.CreateFromCatalog
                    (LicensingInfo.GetSelectedServerName(), LicensingInfo.GetSelectedPortNumber());

                _name = NotifyManager.MachineUser;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                LogException(ex);
            }

            // if refresh serice object not created - the catalog did not open - service may not be running - just exit, no error
            if (_refreshServiceProxy != null)
            {
                try
                {
                    string[] list = _refreshServiceProxy.Join(_name);
                    HandleEndJoin(list);
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    LogException(ex);
                    // A failed Join tears down the proxy that was created, so IsConnected remains
                    // false.
                    HandleEndJoinError();
                }
            }
        }

        /// <summary>
        /// Completes the join function - Join 
        /// </summary>
        /// <param name="list"></param>
        private void HandleEndJoin(string[] list)
        {
            // publish connect done - we are now sending messages
            IsConnected = true;
        }

        private void HandleEndJoinError()
        {
            ExitPublishSession();
        }

        #endregion

        #region Exit Session

        public void ExitPublishSession()
        {
            try
            {
                // Leave is only sent after a successful Join. A proxy that was created but never
                // joined is closed by AbortPublishProxy in the finally block.
                if (IsConnected)
                {
                    _refreshServiceProxy.Leave(_name);
                    _refreshServiceProxy.Close();
                    _refreshServiceProxy = null;
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
            finally
            {
                AbortPublishProxy();
            }

            // This is cleared even when Leave or Close threw.
            IsConnected = false;
        }

        private void AbortPublishProxy()
        {
            // abort any connect that may be waiting
            if (_refreshServiceProxy != null)
            {
                try
                {
                    _refreshServiceProxy.Close();
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
                _refreshServiceProxy = null;
            }
        }

        private bool _isPublishConnected = false;
        public bool IsConnected { get { return (_isPublishConnected); } private set { _isPublishConnected = value; } }

        #endregion

        #region WaitForConnect

        DateTime _connectPublishStartTime;
        bool _bootTimeFinished = false;

        /// <summary>
        /// Called by the Say methods to make sure the semi-asynchronous connect function has 
        /// completed before sending a message.
        /// </summary>
        public void WaitForConnect()
        {
            if (_connectPublishCalled == false)
                throw new InvalidOperationException("ConnectPublish must be called first");

            bool WasException = false;
            try
            {
                if (IsConnected)
                {
                    // When connected, EndInvoke is only called once the call has completed, so
                    // this path never blocks.
                    if (_iarProxy != null)
                    {
                        lock (_connectSyncRoot)
                        {
                            // check again in case the first check was overridden by the lock below
                            if (_iarProxy != null)
                            {
                                if (_iarProxy.IsCompleted)
                                {
                                    _work.EndInvoke(_iarProxy);
                                    _iarProxy = null;
                                    _work = null;
                                }
                            }
                        }
                    }
                }
                else // not connected
                {
                    if (_iarProxy != null)
                    {
                        lock (_connectSyncRoot)
                        {
                            // check again in case the first check was overridden by the lock below
                            if (_iarProxy != null)
                            {
                                // When not connected and the connect call is still running,
                                // EndInvoke blocks until the attempt finishes. If it has already
                                // completed without connecting, _iarProxy is left as it is.
                                if (!_iarProxy.IsCompleted)
                                {
                                    _work.EndInvoke(_iarProxy);
                                    _iarProxy = null;
                                    _work = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                LogException(ex);
                WasException = true;
            }

            // if there was a refresh exception - throw it up to the main app
            if ((WasException) && (HasException))
                RestrictedEmployeeSubscriptionManager.Singleton.PushOnError(_exceptionLog[0]);   
        }


        #endregion

        #region Send Methods

        /// <summary>
        /// Send an update message
        /// </summary>
        /// <param name="typeName">type name of the business object</param>
        /// <param name="message">string, of business object id</param>
        public void SendObjectUpdated(string typeName, string message)
        {
            Say(typeName, message, "UPDATE");

        }

        /// <summary>
        /// Send an add message
        /// </summary>
        /// <param name="typeName">type name of the business object</param>
        /// <param name="key">string, of business object id</param>
        public void SendObjectAdded(string typeName, int key)
        {
            Say(typeName, key.ToString(), "ADD");
        }

        /// <summary>
        /// Send a delete message
        /// </summary>
        /// <param name="typeName">type name of the business object</param>
        /// <param name="key">string, of business object id</param>
        public void SendObjectDeleted(string typeName, int key)
        {
            Say(typeName, key.ToString(), "DELETE");
        }

        /// <summary>
        /// Send a message to refresh everything
        /// </summary>
        public void SendFullRefresh()
        {
            // Full refresh and ping carry an empty type and id. The message type alone identifies
            // them.
            Say("", "", "ALL");
        }

        /// <summary>
        /// Send a message to server to validat eif refresh services are still good
        /// </summary>
        public void SendPing()
        {
            Say("","","PING");
        }

        #endregion

        #region Say



        private void Say(string type, string id, string msg)
        {
            if (_connectPublishCalled == false)
                throw new InvalidOperationException("ConnectPublish must be called first");

            // Nothing in this class clears the exception log. Once one exception is recorded,
            // every later message is dropped without being queued.
            if (HasException)
                return;

            // _name is normally set by the connect thread. It is filled here when that has not
            // happened yet, so queued messages still carry a sender.
            if (_name == null)
                _name = NotifyManager.MachineUser;

            RestrictedEmployeeMessageToSend message = new RestrictedEmployeeMessageToSend();
            message.SenderName = _name;
            message.DataType = type;       
            message.DataId = id;
            message.MsgType = msg;
            QueMessage(message);
        }

        private void QueMessage(RestrictedEmployeeMessageToSend msg)
        {
            lock (_queSyncRoot)
            {
                // The start-up delay is applied once, while holding the queue lock. Every caller
                // that queues during that window blocks until 4 s after ConnectPublish. The flag
                // is set even when no sleep was needed.
                if (!_bootTimeFinished)
                {
                    DateTime utc = DateTime.UtcNow;
                    TimeSpan sinceConnectPublish = utc - _connectPublishStartTime;
                    if (sinceConnectPublish < _minBootTime)
                    {
                        TimeSpan waitTime = _minBootTime - sinceConnectPublish;
                        // Only the Seconds and Milliseconds parts are used, which covers any wait
                        // under one minute. With the 4 s minimum, the wait is always under 4 s.
                        // Example: 1.25 s after ConnectPublish, waitTime is 2.75 s, so the sleep
                        // is 2*1000 + 750 = 2750 ms.
                        int waitInterval = (waitTime.Seconds*1000) + waitTime.Milliseconds;
                        System.Threading.Thread.Sleep(waitInterval);
                    }
                    _bootTimeFinished = true;
                }

                _sendQue.Enqueue(msg);
                // One work item is queued per message, but each work item takes whatever is at the
                // head of the queue. Work items can run in parallel, so sends may reach the proxy
                // in a different order than they were queued.
                WaitCallback work = new WaitCallback(SendQueuedMessage);
                // This count is decremented in RawSay once the message is sent or dropped.
                // WaitForThreadsToFinish polls it.
                Interlocked.Increment(ref _messagesQuedToSendCount);
                System.Threading.ThreadPool.QueueUserWorkItem(work);
            }
        }

        private void SendQueuedMessage(object obj)
        {
            RestrictedEmployeeMessageToSend msg = null;

            lock (_queSyncRoot)
            {
                if (_sendQue.Count > 0)
                    msg = _sendQue.Dequeue();
            }

            if (msg != null)
                RawSay(msg.SenderName, msg.DataType, String.Empty, msg.DataId, msg.MsgType);
        }

        private void RawSay(string name, string type, string database, string id, string msg)
        {
            WaitForConnect();

            if (IsConnected && !HasException)
            {
                // if the subscribe thread faulted and disconnected us - don't call server
                // unless we are testing refresh services via ping
                if (!IsSubscribeFaulted || string.Compare(msg, "PING", true) == 0)
                {
                    try
                    {
                        _refreshServiceProxy.Say(name, type, database, id, msg);
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        LogException(ex);
                    }
                    finally
                    {
                        Interlocked.Decrement(ref _messagesQuedToSendCount);
                    }

                    // if refresh exception - notify whom ever
                    if (HasException)
                        RestrictedEmployeeSubscriptionManager.Singleton.PushOnError(_exceptionLog[0]);
                }
                else
                    Interlocked.Decrement(ref _messagesQuedToSendCount);
            }
            else
                Interlocked.Decrement(ref _messagesQuedToSendCount);
        }
        
        #endregion
      
        #region WaitForThreadsToFinish

        // track how many messages are waiting to be sent out on threads
        private int _messagesQuedToSendCount = 0;

        /// <summary>
        /// Called before ExitPublishSession
        /// Wait only so many seconds for the the threads to finsih.
        /// 
        /// </summary>
        public bool WaitForThreadsToFinish()
        {
            // The 20 s budget is shared by both loops below. Each loop polls once per second, so
            // the total is at most about 21 s, plus the final 1 s sleep.
            int maxTimeToWaitSeconds = 20;
            DateTime maxWait = DateTime.UtcNow.AddSeconds(maxTimeToWaitSeconds);

            int msToWait = 1000;

            bool hasEmptiedQue = false;
            bool hasExcedeedTimeAllowed = false;

            while ((hasEmptiedQue==false)&&(hasExcedeedTimeAllowed==false))
            {
                lock(_queSyncRoot)
                {
                    // An empty queue only means every message was taken by a worker. The second
                    // loop waits for the sends themselves.
                    if (_sendQue.Count == 0)
                        hasEmptiedQue = true;
                }               

                if (hasEmptiedQue == false)
                {
                    if (maxWait < DateTime.UtcNow)
                        hasExcedeedTimeAllowed = true;

                    System.Threading.Thread.Sleep(msToWait);
                }

            }

            hasEmptiedQue = false;

            // wait until all messages have been sent
            while ((hasEmptiedQue==false) && (hasExcedeedTimeAllowed==false))
            {
                // The counter is read without Interlocked. Object.Equals compares the boxed int
                // value with 0.
                if (Object.Equals(_messagesQuedToSendCount, 0))
                    hasEmptiedQue = true;

                if (hasEmptiedQue == false)
                {
                    if (maxWait < DateTime.UtcNow)
                        hasExcedeedTimeAllowed = true;

                    System.Threading.Thread.Sleep(msToWait);
                }
            }

            // The extra 1 s settle time is added only when both waits finished within the budget.
            if (hasExcedeedTimeAllowed == false)
                System.Threading.Thread.Sleep(msToWait);  // do one last wait so the messages can clear

            // Returns true only if the queue emptied and the counter reached zero before the
            // deadline.
            return !hasExcedeedTimeAllowed;
        }

        #endregion

    }
}
