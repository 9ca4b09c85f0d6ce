using System;
using System.Windows.Threading;
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Receives notices for one client and raises its events on the given Dispatcher, so handlers
    /// run on the interface thread.
    /// </summary>
    public class DispatchBoardSubscriber
    {
        private delegate void RefreshObjectDelegate(object[] objs);
        private delegate void RefreshConnectionStatusChangedDelegate(bool isConnected);

        public event EventHandler<RefreshableObjectUpdateEventArgs> MessageReceivedEvent;
        public event EventHandler<RefreshConnectionStatusEventArgs> RefreshConnectionStatusUpdateEvent;
        private bool _isConnected;
        private Dispatcher _dispatcher;
        /// <summary>
        /// Background priority runs queued refreshes only after input and rendering, which keeps
        /// the screen responsive.
        /// </summary>
        private DispatcherPriority _dispatcherPriority = DispatcherPriority.Background;


        public SubscriptionManager SubscriptionManager { get; protected set; }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }
        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
            set { _dispatcher = value; }
        }

        public DispatcherPriority DispatcherPriority
        {
            get { return _dispatcherPriority; }
        }

        /// <summary>
        /// MainWindow hosts instance of this class
        /// and creates a DispatcherPriority as needed since not all areas of 
        /// the application need it and some areas may need it be different priority depending on its usage
        /// 
        /// DisptacherPriority is used to keep UI responsive at all times
        /// 
        /// Create / Register subscribers as needed
        /// Resuse full for those UI controls that need the ability to refresh from UI changes
        /// </summary>
        /// <param name="subscriptionManager"></param>
        /// <param name="dispatcher"></param>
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
            Dispatcher = dispatcher;
        }

        /// <summary>
        /// Without an explicit Disconnect, the client is only removed from the SubscriptionManager
        /// when the finalizer runs.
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
        /// objs keeps the order {typeName, key, message} from DispatchObjectChanged; index 1 is the
        /// key, and that is what gets deserialized.
        /// </summary>
        private void RefeshObjectInternal(object[] objs)
        {
            RefreshMessage message;

            // If the text cannot be deserialized, the notice is dropped without raising anything.
            if (MessageReceivedEvent != null && 
                RefreshMessageManager.TryGetRefreshMessage(objs[1].ToString(),out message) == true)
            {
                MessageReceivedEvent((this), 
                    new RefreshableObjectUpdateEventArgs(message));
            }
        }

        private void RefreshOnIdleFaultInternal(bool isConnected)
        {
            // A handler exception is swallowed so that a status change never throws from the
            // dispatcher queue.
            try
            {
                if (RefreshConnectionStatusUpdateEvent != null)
                {
                    RefreshConnectionStatusUpdateEvent((this), new RefreshConnectionStatusEventArgs(isConnected));
                }
            }
            catch
            {
            }
        }

        internal void DispatchObjectChanged(string typeName, string key, string message)
        {
            if (Dispatcher == null)
            {
                //no need to special case this, the repaint will happen when the user hits F5(refresh)
                //or navigates back to the unit.
                return;
            }



            RefreshObjectDelegate attentionRequestedDelegate =
                new RefreshObjectDelegate(this.RefeshObjectInternal);


            // Asynchronous, so the service callback thread never waits on the interface thread.
            Dispatcher.BeginInvoke(DispatcherPriority, attentionRequestedDelegate, new object[] { typeName, key, message });
        }

        internal void DispatchError(Exception ex)
        {
        }

        internal void RaiseConnectionStatusChanged(bool isConnected)
        {
            // The flag is set even without a dispatcher, so IsConnected still tracks the latest
            // status.
            IsConnected = isConnected;

            if (Dispatcher == null)
            {
                //no need to special case this, the repaint will happen when the user hits F5(refresh)
                //or navigates back to the unit.
                return;
            }
            
            if (RefreshConnectionStatusUpdateEvent != null)
            {
                //Avoid TargetInvocationException error, do not treat as fatal - fails silently
                //Fire and forget type events using delegates to guarantee supportability with WCF polling operations.

                Dispatcher.BeginInvoke(new RefreshConnectionStatusChangedDelegate(this.RefreshOnIdleFaultInternal),
                    DispatcherPriority, new object[] { isConnected });
            }
        }

        #region Connection Methods
        /// <summary>
        /// IsConnected is set only after ConnectSubscribe returns; if that throws, the flag keeps
        /// its old value.
        /// </summary>
        public void Connect()
        {
            this.SubscriptionManager.ConnectSubscribe();
            IsConnected = true;
            
        }

        /// <summary>
        /// After this, SubscriptionManager is null and Connect would throw until a new subscriber
        /// is made.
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
        /// These checks use the process-wide singletons, not this instance's SubscriptionManager.
        /// </summary>
        public bool IsSubscribeReady()
        {
            bool isSubReady = false;
            if (SubscriptionManager.Singleton.IsConnected && !SubscriptionManager.Singleton.HasExcpetion)
            {
                isSubReady = true;
            }
            return isSubReady;
        }

        public bool IsPubishReady()
        {
            bool isPubReady = false;
            if (PublishManager.Singleton.IsConnected && !PublishManager.Singleton.HasException)
            {
                isPubReady = true;
            }
            return isPubReady;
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


        /// <summary>
        /// The wait for the publisher happens only when the subscriber connected without a fault,
        /// so a failed subscribe returns early.
        /// </summary>
        public void WaitForSubscriberAndPublisher()
        {
            WaitForSubscriber();
            //check for faults and return if needed
            if (IsSubscribeReady())
            {
                WaitForPublisher();
            }
        }
        #endregion
    }
}
