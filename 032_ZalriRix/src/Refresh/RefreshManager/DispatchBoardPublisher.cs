using System;
using ZalriRix.RefreshManager;
using System.Threading;


namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// This class manages the sending of change notifications.
    /// </summary>
    public class DispatchBoardPublisher
    {
        private PublishManager _publishManager;
        /// <summary>
        /// Static, so one switch suppresses every dispatch board publisher.
        /// </summary>
        private static bool _suppressUpdates;
        private Type _observedType;

        /// <summary>
        /// This constructor initializes members.
        /// </summary>
        /// <param name="publishManager">Manager used to publish refresh events</param>
        /// <param name="targetType">Type of object being published</param>
        public DispatchBoardPublisher(PublishManager publishManager, Type targetType)
        {
            if (publishManager == null)
            {
                throw new ArgumentNullException("publishManager");
            }
            if (targetType == null)
            {
                throw new ArgumentNullException("targetType");
            }
            this.ObservedType = targetType;
            this.PublishManager = publishManager;
        }
        /// <summary>
        /// This property retrieves the manages the publication of refresh events with an event service.
        /// </summary>
        public PublishManager PublishManager
        {
            get { return _publishManager; }
            protected set { _publishManager = value; }
        }

        /// <summary>
        /// This static member allows the suppression of updates for testing purposes.
        /// </summary>
        public static bool SuppressUpdates
        {
            get { return _suppressUpdates; }
            set { _suppressUpdates = value; }
        }
        /// <summary>
        /// This member retrieves the type of object being published.
        /// </summary>
        public Type ObservedType
        {
            get { return _observedType; }
            protected set { _observedType = value; }
        }

        /// <summary>
        /// This function connects the observed type with an event in the event bus.
        /// </summary>
        public void Connect()
        {
            // Registers on a static event without ever removing the handler; calling Connect twice
            // doubles every broadcast.
            RefreshableObject.RefreshableObjectUpdateEvent += new EventHandler<RefreshableObjectUpdateEventArgs>(RefreshableObject_RefreshableObjectUpdateEvent);
            this.PublishManager.ConnectPublish();
        }

        /// <summary>
        /// This function broadcasts an event to the pubic.
        /// </summary>
        /// <param name="message"></param>
        public void BroadcastUpdate(string message)
        {
            this.PublishManager.SendObjectUpdated(ObservedType.ToString(), message);
        }

        /// <summary>
        /// This function is an event handler that is executed when the Refresh Monitor notifies subscribers.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RefreshableObject_RefreshableObjectUpdateEvent(object sender, RefreshableObjectUpdateEventArgs e)
        {
            // Uses an exact type match, so instances of a class derived from the monitor are not
            // broadcast.
            if (!SuppressUpdates && sender.GetType() == this.ObservedType)
            {
                // This stamps the sender's machine name onto e.Message before it is sent.
                string updateString = RefreshMessageManager.CreateWorkOrderActionString(e.Message);

                this.BroadcastUpdate(updateString);
            }
        }
    }
}
