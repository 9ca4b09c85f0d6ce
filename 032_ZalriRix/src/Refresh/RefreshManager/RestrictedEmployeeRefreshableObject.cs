using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Base class for EVA Restricted Employee object to provide refresh functionality.
    /// </summary>
    public class RestrictedEmployeeRefreshableObject : RestrictedEmpRefreshableObject
    {
        /// <summary>
        /// On class initialization, the publisher of this object type is created and subscribed to the publish manager.
        /// </summary>
        private static RestrictedEmployeePublisher _publisher = InitializePublisher();
        private string _serializedMessage;

        protected static RestrictedEmployeePublisher InitializePublisher()
        {
            if (_publisher == null)
            {
                // Created once per type; the null check keeps a repeat call from connecting a
                // second publisher.
                _publisher = RestrictedEmployeePublishManager.CreateRestrictedEmployeePublisher(typeof(RestrictedEmployeeRefreshableObject));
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
            RestrictedEmployeeRefreshMessage Empmessage;
            // Only a successfully parsed message reaches handlers; a null or unparsable
            // SerializedMessage does nothing.
            if (RestrictedEmployeeRefreshMessageManager.TryGetRestrictedEmployeeRefreshMessage(SerializedMessage, out Empmessage))
            {
                UpdateObject(Empmessage);
            }
        }//Update

        protected override void UpdateObject(RestrictedEmployeeRefreshMessage message)
        {
            base.UpdateObject(message);
        }//UpdateObject
    }//RestrictedEmployeeRefreshableObject
}//ZalriRix.Refresh.RefreshManager
