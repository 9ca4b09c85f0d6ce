using System;
using System.Windows.Threading;
using PelraRo.HostingFramework.Remoting;

namespace ZalriRix.Refresh.RefreshManager
{
    public class RefreshConnectionStatusEventArgs : EventArgs
    {
        private bool _connected;

        public RefreshConnectionStatusEventArgs(bool connected)
        {
            Connected = connected;
        }
        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

    }

    /// <summary>
    /// Receives bus notifications and raises its events on the given Dispatcher, so handlers can
    /// touch WPF objects directly.
    /// </summary>
    public class DispatchBoardSubscriber
    {
        public event EventHandler<RefreshableObjectUpdateEventArgs> MessageReceivedEvent;
        public event EventHandler<RefreshConnectionStatusEventArgs> RefreshConnectionStatusUpdateEvent;

        private bool _isConnected;
        private System.Windows.Threading.Dispatcher _dispatcher;
        /// <summary>
        /// Background priority runs notifications after input and rendering, so a burst of
        /// refreshes does not freeze the UI.
        /// </summary>
        private System.Windows.Threading.DispatcherPriority _dispatcherPriority = DispatcherPriority.Background;

        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }
        /// <summary>
        /// This member retrieves the dispatcher used to dispatch change notifications.
        /// </summary>
        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get { return _dispatcher; }
            set { _dispatcher = value; }
        }

        public System.Windows.Threading.DispatcherPriority DispatcherPriority
        {
            get { return _dispatcherPriority; }
        }

        internal DispatchBoardSubscriber(SubscriptionManager subscriptionManager, Dispatcher dispatcher)
        {
            if (subscriptionManager == null)
            {
                throw new ArgumentNullException("subscriptionManager");
            }
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }
            this.SubscriptionManager = subscriptionManager;
            this.Dispatcher = dispatcher;
        }

        /// <summary>
        /// Runs on the finalizer thread; it still deregisters if Disconnect was never called.
        /// </summary>
        ~DispatchBoardSubscriber()
        {
            if (this.SubscriptionManager != null)
            {
                this.SubscriptionManager.RemoveClient(this);
                this.SubscriptionManager = null;
            }
        }

        /// <summary>
        /// This method is used to send an update request to all interested parties.
        /// This method is a delegate that is executed on the main thread.
        /// Thus, all UI responses are correctly executed (because they are on the main thread).
        /// </summary>
        /// <param name="objs"></param>
        private void RefeshObjectInternal(object[] objs)
        {
            ZalriRix.RefreshManager.RefreshMessage refreshMessage;
            // objs is { typeName, key, message }: the key at index 1 is the serialized message
            // (PublishManager.SendObjectUpdated sends it as the id), the message the action word.
            if (MessageReceivedEvent != null && 
                ZalriRix.RefreshManager.RefreshMessageManager.TryGetRefreshMessage(objs[1].ToString(), out refreshMessage))
            {
                //raise an event so that the owner of the subscriber object actually get's the update event.
                this.MessageReceivedEvent(this, new RefreshableObjectUpdateEventArgs(refreshMessage));
            }
        }

        /// <summary>
        /// This method notifies interested parties that the status of the connection has changed.
        /// </summary>
        /// <param name="isConnected"></param>
        private void RefreshOnIdleFaultInternal(bool isConnected)
        {
            try
            {
                if (this.RefreshConnectionStatusUpdateEvent != null)
                {
                    this.RefreshConnectionStatusUpdateEvent(this, new RefreshConnectionStatusEventArgs(isConnected));
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// This message is used to raise an event for interested parties to the underlying
        /// change notification service.  The client event being notified is
        /// marshaled to the main thread.
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="key"></param>
        /// <param name="message"></param>
        internal void DispatchObjectChanged(string typeName, string key, string message)
        {
            // Only the constructor and the public setter assign Dispatcher; if it is set to null,
            // notifications are dropped silently.
            if (Dispatcher == null)
            {
                return;
            }

            // Queued asynchronously, so the bus thread is never blocked by UI handlers.
            this.Dispatcher.BeginInvoke(this.DispatcherPriority, new RefreshObjectDelegate(this.RefeshObjectInternal), new object[] { typeName, key, message });
        }
        private delegate void RefreshObjectDelegate(object[] objs);

        internal void DispatchError(Exception ex)
        {

        }

        /// <summary>
        /// This function notifies interested parties that the connection status has changed.
        /// </summary>
        /// <param name="isConnected"></param>
        internal void RaiseConnectionStatusChanged(bool isConnected)
        {
            // The flag changes at once, but the event arrives later on the dispatcher thread.
            IsConnected = isConnected;
            if (Dispatcher == null || RefreshConnectionStatusUpdateEvent == null)
            {
                return;
            }
            // Uses the priority-after-arguments overload; the object[] becomes the delegate's only
            // argument, a bool that is not an array, so this may fail when the call runs.
            this.Dispatcher.BeginInvoke(new RefreshConnectionStatusChangedDelegate(this.RefreshOnIdleFaultInternal), this.DispatcherPriority, new object[] { isConnected });
        }
        private delegate void RefreshConnectionStatusChangedDelegate(bool isConnected);

        /// <summary>
        /// This member retrieves the subscription manager used by Dispatch Boards.
        /// </summary>
        public SubscriptionManager SubscriptionManager { get; protected set; }

        /// <summary>
        /// This function knicks off the subscription process if it has not been initiated.
        /// </summary>
        public void Connect()
        {
            // Throws NullReferenceException after Disconnect, because Disconnect sets
            // SubscriptionManager to null.
            this.SubscriptionManager.ConnectSubscribe();
            this.IsConnected = true;
        }

        /// <summary>
        /// This function ends the subscription and releases the subscription manager.
        /// </summary>
        public void Disconnect()
        {
            if (this.SubscriptionManager != null)
            {
                this.SubscriptionManager.RemoveClient(this);
                this.SubscriptionManager = null;
            }
            IsConnected = false;
        }

        /// <summary>
        /// This function queries the singleton used to connect and receive update notifications 
        /// </summary>
        /// <returns>True if ready for refresh, False otherwise</returns>
        public bool IsSubscribeReady()
        {
            bool result = false;
            // Checks the shared singleton, not this subscriber's own manager.
            if (SubscriptionManager.Singleton.IsConnected && !SubscriptionManager.Singleton.HasExcpetion)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// This function queries the singleton to determine if services are running
        /// and a connection is established.  It's purpose is to determine if the
        /// refresh manager should make any calls to publish any refresh messages.
        /// </summary>
        /// <returns>True if refresh is running, false otherwise</returns>
        public bool IsPubishReady()
        {
            bool result = false;
            if (PublishManager.Singleton.IsConnected && !PublishManager.Singleton.HasException)
            {
                result = true;
            }
            return result;
        }

        public bool IsSubscribeConnected()
        {
            return SubscriptionManager.Singleton.IsConnected;
        }

        public bool IsSubscribeFaulted()
        {
            return SubscriptionManager.Singleton.HasExcpetion;
        }

        public bool IsPublishConnected()
        {
            return PublishManager.Singleton.IsConnected;
        }

        public bool IsPublishFaulted()
        {
            return PublishManager.Singleton.HasException;
        }

        public void WaitForPublisher()
        {
            PublishManager.Singleton.WaitForConnect();
        }

        public void WaitForSubscriber()
        {
            SubscriptionManager.Singleton.WaitForConnect();
        }

        public void WaitForSubscriberAndPublisher()
        {
            WaitForSubscriber();
            // The publisher is waited for only when the subscriber connected without a fault.
            if (IsSubscribeReady())
            {
                WaitForPublisher();
            }
        }
    }
}
