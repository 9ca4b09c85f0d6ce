/*
 * Turns a serialized refresh message into an update event: Update parses SerializedMessage and, on
 * success, hands the message to the base class, which raises the shared static update event if
 * anyone listens. The publisher is created and connected once, at type initialization.
 */
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Base class for Du/Dispatch Board objects to provide refresh functionality.
    /// </summary>
    public class DispatchBoardRefreshableObject : RefreshableObject
    {
        /// <summary>
        /// The field is still null while this initializer runs, so creation and Connect happen
        /// here.
        /// </summary>
        private static DispatchBoardPublisher _publisher = InitializePublisher();
        private string _serializedMessage;

        protected static DispatchBoardPublisher InitializePublisher()
        {
            if (_publisher == null)
            {
                _publisher = PublishManager.CreatePublisher(typeof(DispatchBoardRefreshableObject));
                _publisher.Connect();
            }
            return _publisher;
        }

        public string SerializedMessage
        {
            set { _serializedMessage = value; }
            get { return _serializedMessage; }
        }

        public void Update()
        {
            RefreshMessage message;
            // A string that can't be parsed raises nothing.
            if (RefreshMessageManager.TryGetRefreshMessage(SerializedMessage, out message))
            {
                UpdateObject(message);
            }
        }

        protected override void UpdateObject(RefreshMessage message)
        {
            base.UpdateObject(message);
        }//UpdateObject
    } // DispatchBoardRefreshableObject
} // ZalriRix.Refresh.RefreshManager
