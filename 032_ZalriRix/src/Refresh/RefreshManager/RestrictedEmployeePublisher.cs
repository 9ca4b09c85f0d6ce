using System;
using ZalriRix.RefreshManager;
using System.Threading;


namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// This class manages the sending of change notifications.
    /// </summary>
    public class RestrictedEmployeePublisher
    {
        private RestrictedEmployeePublishManager _publishManager;
        /// <summary>
        /// Static, so setting it silences every instance at once.
        /// </summary>
        private static bool _suppressUpdates;
        private Type _observedType;

        /// <summary>
        /// This constructor initializes members.
        /// </summary>
        /// <param name="publishManager">Manager used to publish refresh events</param>
        /// <param name="targetType">Type of object being published</param>
        public RestrictedEmployeePublisher(RestrictedEmployeePublishManager publishManager, Type targetType)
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
        public RestrictedEmployeePublishManager PublishManager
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
            // Subscribes to a static event and never unsubscribes, so this publisher stays alive
            // for the life of the process.
            RestrictedEmpRefreshableObject.RestrictedEmployeeRefreshableObjectUpdateEvent += new EventHandler<RestrictedEmployeeRefreshableObjectUpdateEventArgs>(RefreshableObject_RefreshableObjectUpdateEvent);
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
        protected void RefreshableObject_RefreshableObjectUpdateEvent(object sender, RestrictedEmployeeRefreshableObjectUpdateEventArgs e)
        {
            // Only messages raised by an instance of exactly the observed type are sent;
            // subclasses fail this test. A null sender throws here.
            if (!SuppressUpdates && sender.GetType() == this.ObservedType)
            {
                // Serializing also writes the local machine name into e.EmployeeMessage.
                string updateString = RestrictedEmployeeRefreshMessageManager.CreateRestrictedEmployeeActionString(e.EmployeeMessage);

                this.BroadcastUpdate(updateString);
            }
        }
    }
}
