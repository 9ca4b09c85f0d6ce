/*
 * Gives the dispatch board a RefreshableObject whose updates leave the process. The static
 * constructor creates and connects one publisher for this exact type, so Update raises the shared
 * event and that publisher broadcasts it. The class also compares data paths while ignoring their
 * root and letter case.
 */
using System.IO;
using ZalriRix.RefreshManager;



namespace ZalriRix.Refresh.RefreshManager
{
    public class DispatchBoardRefreshMonitor:RefreshableObject
    {
        
       
        private static DispatchBoardPublisher _publisher;

        /// <summary>
        /// Runs once, before the type is first used, so the publisher is connected before any
        /// Update can raise the event.
        /// </summary>
        static DispatchBoardRefreshMonitor()
        {
            InitializePublisher();
        }


        protected static DispatchBoardPublisher InitializePublisher()
        {
            if (_publisher == null)
            {
                _publisher = PublishManager.CreatePublisher(typeof(DispatchBoardRefreshMonitor));
                _publisher.Connect();

            }

            return _publisher;
        }

        public void Update(RefreshMessage message)
        {
            UpdateObject(message);
        }
        

        /// <summary>
        /// For example, "C:\Data\Co" and "d:\data\co" reduce to "Data\Co" and "data\co", which
        /// compare equal because the comparison ignores case.
        /// </summary>
        public static bool IsSameDataPath(string dataPath1, string dataPath2)
        {
            return (string.Compare(StripRoot(dataPath1), StripRoot(dataPath2), true) == 0);
        }

        private static string StripRoot(string dataPath)
        {
            string newString = string.Empty;

            try
            {

                string root = Path.GetPathRoot(dataPath);


                if (!string.IsNullOrEmpty(root))
                {
                    // Drops the root and any separators that follow it. For example,
                    // "\\srv\share\Data" loses "\\srv\share" and then the "\", leaving "Data".
                    dataPath = dataPath.Remove(0, root.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                }

                newString = dataPath;
            }
            catch
            {
                // If stripping throws, the path is compared exactly as it was given.
                newString = dataPath;
            }

            return newString;
        }

        protected override void UpdateObject(RefreshMessage message)
        {
            base.UpdateObject(message);
        }
    }
}
