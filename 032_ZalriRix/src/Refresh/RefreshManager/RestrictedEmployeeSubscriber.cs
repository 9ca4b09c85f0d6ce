using System;
using System.Windows.Threading;
using PelraRo.HostingFramework.Proxy;
using ZalriRix.Refresh.RefreshManager;
using ZalriRix.Refresh.Services;
using ZalriRix.RefreshManager;


namespace ZalriRix.Refresh.RefreshManager
{
    public class RestrictedEmployeeRefreshConnectionStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Whether or not the subscriber is connected to the publisher.
        /// </summary>
        bool _connected;

        public RestrictedEmployeeRefreshConnectionStatusEventArgs(bool connected)
        {
            Connected = connected;
        }

        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }
    }

    public class RestrictedEmployeeSubscriber
    {
        public event EventHandler<RestrictedEmployeeRefreshableObjectUpdateEventArgs> MessageReceivedEvent;

        /// <summary>
        /// Fires whenever the publisher's connection status changes.
        /// </summary>
        public event EventHandler<RestrictedEmployeeRefreshConnectionStatusEventArgs> RefreshConnectionStatusUpdateEvent;

        /// <summary>
        /// Set locally on connect, disconnect and status changes; it is not read back from the
        /// managers.
        /// </summary>
        bool _isConnected = false;

        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                _isConnected = value;
            }
        }

        /// <summary>
        /// Dispatcher to use for callbacks from the publisher.
        /// </summary>
        Dispatcher _dispatcher;

        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
            set { _dispatcher = value; }
        }

        /// <summary>
        /// Priority to use for callbacks from the publisher.
        /// </summary>
        DispatcherPriority _dispatcherPriority = DispatcherPriority.Background;

        public DispatcherPriority DispatcherPriority
        {
            get { return _dispatcherPriority; }
        }

        /// <summary>
        /// Internal contructor.
        /// </summary>
        internal RestrictedEmployeeSubscriber(RestrictedEmployeeSubscriptionManager subscriptionManager, Dispatcher dispatcher)
        {
            // Both arguments are required, so a constructed subscriber always starts with a
            // manager and a dispatcher.
            if (subscriptionManager == null)
            {
                throw new ArgumentNullException("subscriptionManager");
            }
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            SubscriptionManager = subscriptionManager;
            Dispatcher = dispatcher;
        }

        ~RestrictedEmployeeSubscriber()
        {
            // Disconnect clears SubscriptionManager, so after it the finalizer makes no second
            // removal.
            if (SubscriptionManager != null)
            {
                SubscriptionManager.RemoveRestrictedEmployeeClient(this);
                SubscriptionManager = null;
            }
        }

        private void RefeshObjectInternal(object[] objs)
        {
            RestrictedEmployeeRefreshMessage Empmessage;
            // objs holds type name, key and message in that order; only index 1, the key, is
            // parsed into the message.
            if (MessageReceivedEvent != null && RestrictedEmployeeRefreshMessageManager.TryGetRestrictedEmployeeRefreshMessage(objs[1].ToString(), out Empmessage))
            {
                MessageReceivedEvent(this, new RestrictedEmployeeRefreshableObjectUpdateEventArgs(Empmessage));
            }
        }

        private delegate void RefreshObjectDelegate(object[] objs);

        private void RefreshOnIdleFaultInternal(bool isConnected)
        {
            try
            {
                if (RefreshConnectionStatusUpdateEvent != null)
                {
                    RefreshConnectionStatusUpdateEvent(this, new RestrictedEmployeeRefreshConnectionStatusEventArgs(isConnected));
                }
            }
            catch(Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }
        }

        private delegate void RefreshConnectionStatusChangedDelegate(bool isConnected);

        /// <summary>
        /// Called when an Object Changed event arrives from the publisher.
        /// </summary>
        internal void RestrictedEmployeeObjectChanged(string typeName, string key, string message)
        {
            // Messages arriving with no dispatcher are discarded rather than run on the calling
            // thread.
            if (Dispatcher == null)
            {
                return;
            }
            // Queued asynchronously so handlers run on the dispatcher's thread and the publisher
            // callback returns at once.
            Dispatcher.BeginInvoke(DispatcherPriority,
                                   new RefreshObjectDelegate(RefeshObjectInternal),
                                   new object[] { typeName, key, message });
        }//RestrictedEmployeeObjectChanged

        /// <summary>
        /// Called when an error occurs on the dispatcher thread.
        /// </summary>
        internal void DispatchError(Exception ex)
        {
        }//DispatchError

        /// <summary>
        /// Called to change the connection status of this object as well as to fire the status event if wanted.
        /// </summary>
        internal void RaiseConnectionStatusChanged(bool isConnected)
        {
            // Status is recorded even when nobody listens or no dispatcher is set.
            IsConnected = isConnected;
            if (Dispatcher != null && RefreshConnectionStatusUpdateEvent != null)
            {
                // Handler exceptions are caught and logged inside RefreshOnIdleFaultInternal so
                // they do not reach the dispatcher.
                Dispatcher.BeginInvoke(new RefreshConnectionStatusChangedDelegate(RefreshOnIdleFaultInternal),
                                       DispatcherPriority,
                                       new object[] { isConnected });
            }
        }

        /// <summary>
        /// Subscription manager to use for connecting and disconnecting this subscriber.
        /// </summary>
        public RestrictedEmployeeSubscriptionManager SubscriptionManager { get; protected set; }

        /// <summary>
        /// Connect the subscriber.
        /// </summary>
        public void Connect()
        {
            // Throws NullReferenceException after Disconnect, since Disconnect clears
            // SubscriptionManager.
            SubscriptionManager.ConnectSubscribe();
            // Marked connected once ConnectSubscribe returns without throwing.
            IsConnected = true;
        }

        /// <summary>
        /// Disconnect the subscriber.
        /// </summary>
        public void Disconnect()
        {
            if (SubscriptionManager != null)
            {
                // Removes this client and drops the manager, so the finalizer has nothing left to
                // remove.
                SubscriptionManager.RemoveRestrictedEmployeeClient(this);
                SubscriptionManager = null;
            }
            IsConnected = false;
        }
        /// <summary> Used by external objects to determine if its OK to simply try to connect and wait for it. If the result
        /// is false, you can't connect, if it is true, you can try to connect by calling WaitForSubscriber.
        /// The Reason for this is W3WP recycling.
        /// <see cref="WaitForSubscriber"/>
        /// </summary>
        public bool IsSubscribeReady()
        {
            bool isReady = false;
            // Ready only when the shared subscription manager is connected and has no recorded
            // exception.
            if (RestrictedEmployeeSubscriptionManager.Singleton.IsConnected && !RestrictedEmployeeSubscriptionManager.Singleton.HasExcpetion)
            {
                isReady = true;
            }
            return (isReady);
        }//IsSubscribeReady

        /// <summary> Used by external objects to determine if its OK to simply try to connect and wait for it. If the result
        /// is false, you can't connect, if it is true, you can try to connect by calling WaitForPublisher.
        /// The Reason for this is W3WP recycling.
        /// <see cref="WaitForPublisher"/>
        /// </summary>
        public bool IsPubishReady()
        {
            bool isReady = false;
            // Reads the shared publish manager singleton, not this subscriber's own manager.
            if (ZalriRix.Refresh.RefreshManager.RestrictedEmployeePublishManager.Singleton.IsConnected && !ZalriRix.Refresh.RefreshManager.RestrictedEmployeePublishManager.Singleton.HasException)
            {
                isReady = true;
            }
            return (isReady);
        }//IsPubishReady

        public bool IsSubscribeConnected()
        {
            return RestrictedEmployeeSubscriptionManager.Singleton.IsConnected;
        }//IsSubscribeConnected
        public bool IsSubscribeFaulted()
        {
            return RestrictedEmployeeSubscriptionManager.Singleton.HasExcpetion;
        }//IsSubscribeFaulted

        public bool IsPublishConnected()
        {
            return RestrictedEmployeePublishManager.Singleton.IsConnected;
        }//IsPublishConnected

        public bool IsPublishFaulted()
        {
            return RestrictedEmployeePublishManager.Singleton.HasException;
        }//IsPublishFaulted

        /// <summary> This method will wait a specified amount of time for the publisher connection to come about.
        /// If the returned IsConnected flag is false, you can re-call it to wait again, otherwise you will have to re-poll
        /// by checking the IsConnected
        /// <see cref="RestrictedEmployeePublishManager.IsConnected"/>
        /// </summary>
        public void WaitForPublisher()
        {
            RestrictedEmployeePublishManager.Singleton.WaitForConnect();
        }//WaitForPublisher

        /// <summary> This method will wait a specified amount of time for the subscriber connection to come about.
        /// If the returned IsConnected flag is false, you can re-call it to wait again, otherwise you will have to re-poll
        /// by checking the RestrictedEmployeeSubscriptionManager.Singleton.IsConnected flag.
        /// <see cref="RestrictedEmployeeSubscriptionManager.IsConnected"/>
        /// </summary>
        public void WaitForSubscriber()
        {
            RestrictedEmployeeSubscriptionManager.Singleton.WaitForConnect();
        }//WaitForSubscriber

        /// <summary> This method will wait a specified amount of time for the subscriber conneciton AND
        /// the publisher connection to come about.
        /// <see cref="WaitForPublisher"/>
        /// <see cref="WaitForSubscriber"/>
        /// </summary>
        public void WaitForSubscriberAndPublisher()
        {
            // The publisher is only awaited when the subscriber came up connected and without
            // fault; otherwise this returns after the first wait.
            WaitForSubscriber();
            if (IsSubscribeReady())
            {
                WaitForPublisher();
            }
        }//WaitForSubscriberAndPublisher

    } // RestrictedEmployeeSubscriber
} // ZalriRix.Refresh.RefreshManager
