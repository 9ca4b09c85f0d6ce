using ZalriRix.RefreshManager;
using ZalriRix.Refresh.RefreshManager;
using PelraRo.HostingFramework.Remoting;

namespace ZalriRix.Refresh.RefreshManager
{
    public class DispatchBoardRefreshMonitor : RefreshableObject
    {
        /// <summary>
        /// The type initializer makes sure the shared publisher is connected before the first
        /// instance raises updates.
        /// </summary>
        static DispatchBoardRefreshMonitor()
        {
            InitializePublisher();
        }

        static DispatchBoardPublisher _publisher;

        /// <summary>
        /// This function verifies that the publisher has been initialized.
        /// It initializes singleton pubisher if required.
        /// </summary>
        /// <returns>RefreshPublisher singleton</returns>
        protected static DispatchBoardPublisher InitializePublisher()
        {
            if (_publisher == null)
            {
                // Observes this exact type; the publisher only forwards updates whose sender is a
                // DispatchBoardRefreshMonitor.
                _publisher = PublishManager.CreatePublisher(typeof(DispatchBoardRefreshMonitor));
                _publisher.Connect();
            }
            return _publisher;
        }

        public DispatchBoardRefreshMonitor()
        {
        }

        /// <summary>
        /// This function uses the monitor (this object) to update other interested parties.
        /// </summary>
        /// <param name="message"></param>
        public void Update(ZalriRix.RefreshManager.RefreshMessage message)
        {
            this.UpdateObject(message);
        }

        public static bool IsSameDatabaseName(string databaseName1, string databaseName2)
        {
            // Database names match regardless of case; null equals only null.
            return string.Compare(databaseName1, databaseName2, true) == 0;
        }

        /// <summary>
        /// This function sends the event to the refresh bus.
        /// </summary>
        /// <param name="message"></param>
        protected override void UpdateObject(ZalriRix.RefreshManager.RefreshMessage message)
        {
            base.UpdateObject(message);
        }
    }
}
