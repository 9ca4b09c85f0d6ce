using ZalriRix.RefreshManager;
using ZalriRix.Refresh.RefreshManager;
using PelraRo.HostingFramework.Remoting;

namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Plain field holder; the code shown here never reads or writes it.
    /// </summary>
    internal class RestrictedEmployeeMessageToSend
    {
        public string SenderName;
        public string DataType;
        public string DataId;
        public string MsgType;
    }

    /// <summary>
    /// The static constructor creates and connects the shared publisher on first use of this type,
    /// before any Update can raise the event.
    /// </summary>
    public class RestrictedEmployeeRefreshMonitor : RestrictedEmpRefreshableObject
    {
        static RestrictedEmployeeRefreshMonitor()
        {
            InitializePublisher();
        }

        static RestrictedEmployeePublisher _publisher;

        /// <summary>
        /// This function verifies that the publisher has been initialized.
        /// It initializes singleton pubisher if required.
        /// </summary>
        /// <returns>RefreshPublisher singleton</returns>
        protected static RestrictedEmployeePublisher InitializePublisher()
        {
            // Not locked; the static constructor runs once, but a direct call from another thread
            // could create a second publisher.
            if (_publisher == null)
            {
                _publisher = RestrictedEmployeePublishManager.CreateRestrictedEmployeePublisher(typeof(RestrictedEmployeeRefreshMonitor));
                // Connect subscribes the publisher to the static update event, so instances raise
                // that event and the publisher sends it to the bus.
                _publisher.Connect();
            }
            return _publisher;
        }

        /// <summary>
        /// This function uses the monitor (this object) to update other interested parties.
        /// </summary>
        /// <param name="message"></param>
        public void Update(ZalriRix.RefreshManager.RestrictedEmployeeRefreshMessage message)
        {
            this.UpdateObject(message);
        }

        public static bool IsSameDatabaseName(string databaseName1, string databaseName2)
        {
            // Case-insensitive comparison; two nulls count as equal and null never equals a
            // non-null name.
            return string.Compare(databaseName1, databaseName2, true) == 0;
        }

        /// <summary>
        /// This function sends the event to the refresh bus.
        /// </summary>
        /// <param name="message"></param>
        protected override void UpdateObject(ZalriRix.RefreshManager.RestrictedEmployeeRefreshMessage message)
        {
            base.UpdateObject(message);
        }
    }
}
