/*
 * Holds one serialized change message and, when Update is called, parses it with
 * RefreshMessageManager and applies it through the base UpdateObject only if parsing succeeds. All
 * instances share one publisher, which is created and connected the first time the type is used.
 */
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    public class DispatchBoardRefreshableObject : RefreshableObject
    {
        
        private string _serializedMessage;

        /// <summary>
        /// Filled from InitializePublisher during static initialization, so the publisher is
        /// created and connected once for the type.
        /// </summary>
        private static DispatchBoardPublisher _publisher = InitializePublisher();

        /// <summary>
        /// The null check makes the first call create and connect the publisher. Any later call
        /// returns that same instance without reconnecting.
        /// </summary>
        protected static DispatchBoardPublisher InitializePublisher()
        {
            if (_publisher == null)
            {
                _publisher = PublishManager.CreatePublisher(typeof(DispatchBoardRefreshableObject));
                _publisher.Connect();
            }
            return _publisher;
        }
        
        public DispatchBoardRefreshableObject()
        {

        }

        public string SerializedMessage
        {
            get
            {
                return _serializedMessage;
            }
            set
            {
                _serializedMessage = value;
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base Update rather than overriding it. A call through
        /// a RefreshableObject reference runs the base version instead.
        /// </summary>
        public new void Update()
        {
            RefreshMessage refreshMessage;
            if (RefreshMessageManager.TryGetRefreshMessage(this.SerializedMessage, out refreshMessage))
            {
                UpdateObject(refreshMessage);
            }
        }

        protected override void UpdateObject(RefreshMessage message)
        {
            base.UpdateObject(message);
        }
    }
}
