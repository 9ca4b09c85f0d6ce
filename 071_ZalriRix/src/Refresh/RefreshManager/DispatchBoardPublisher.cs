/*
 * Connects the process-wide refresh event to a PublishManager. After Connect, every
 * RefreshableObject update whose sender is exactly the observed type is turned into XML and sent
 * out under that type's name. The static RefreshableObjectUpdateEvent is the shared source, and
 * the static SuppressUpdates flag mutes all publishers at once. Nothing is forwarded until Connect
 * has run, but BroadcastUpdate can also be called directly with a ready message.
 */
using System;
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    public class DispatchBoardPublisher
    {

        private PublishManager _publishManager;
        public PublishManager PublishManager
        {
            get { return _publishManager; }
            protected set { _publishManager = value; }
        }

        /// <summary>
        /// Static, so setting it through the class mutes every publisher instance until it is
        /// cleared.
        /// </summary>
        static bool _suppressUpdates;
        public static bool SuppressUpdates
        {
            get { return _suppressUpdates; }
            set { _suppressUpdates = value; }
        }

        private Type _observedType;
        public Type ObservedType
        {
            get { return _observedType; }
            protected set { _observedType = value; }
        }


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

            ObservedType = targetType;

            this.PublishManager = publishManager;

        }

        /// <summary>
        /// Each call adds another handler to the static event, so calling Connect twice broadcasts
        /// every matching update twice. The handler is hooked before ConnectPublish runs.
        /// </summary>
        public void Connect()
        {
            // add Refresh event handler
            RefreshableObject.RefreshableObjectUpdateEvent += new EventHandler<RefreshableObjectUpdateEventArgs>(RefreshableObject_RefreshableObjectUpdateEvent);

            PublishManager.ConnectPublish();
        }

        public void BroadcastUpdate(string message)
        {
            // ObservedType.ToString() gives the full type name, such as
            // ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor, and that name is the
            // first argument to SendObjectUpdated.
            PublishManager.SendObjectUpdated(ObservedType.ToString(), message);
        }

        protected void RefreshableObject_RefreshableObjectUpdateEvent(object sender, RefreshableObjectUpdateEventArgs e)
        {
            if (!SuppressUpdates)
            {
                // This is an exact type comparison, so an update raised by a subclass of
                // ObservedType is not forwarded.
                if (sender.GetType() == ObservedType)
                {
                    // Serializing also overwrites e.Message.MachineName with this machine's name,
                    // which changes the message object the event carries.
                    string messageString = RefreshMessageManager.CreateWorkOrderActionString(e.Message); 
                    BroadcastUpdate(messageString);
                }
            }
        }
    }
}
