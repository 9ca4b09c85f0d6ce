// Stand-in for the in-product messaging client: the part that fetches the product's messages
// from the messaging service and opens the message windows of Sage.InProductMessaging.UI (051).
// The service cannot be reached from here, so a refresh fetches nothing and says so in the log;
// the messages already held by InProductMessageManager are what the windows and GetMessages show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sage.InProductMessaging.Interface;
using Sage.InProductMessaging.UI;

namespace Sage.InProductMessaging.Interface
{
    /// <summary>Where the client writes what it does.</summary>
    public interface IErrorLog
    {
        void WriteInfo(string info);
        void WriteError(string error);
    }
}

namespace Sage.InProductMessaging
{
    /// <summary>Which messaging service the client talks to.</summary>
    public enum ServerConfig
    {
        Production = 0,
        Staging = 1,
        QA = 2,
        Dev = 3
    }

    public class InProductMessageController
    {
        private readonly IErrorLog errorLog;

        public InProductMessageController(IErrorLog errorLog)
        {
            this.errorLog = errorLog;
        }

        /// <summary>Asks the service for the messages of this product and customer; the service is not reachable here.</summary>
        public Task RefreshMessages(string productLine, string customerId, string product, Version productVersion,
            bool hasPayroll, bool isCloudEntitled, bool isTrialVersion)
        {
            errorLog?.WriteInfo("The messaging service is not available; no messages were fetched for " + productLine + " " + productVersion + ".");
            return Task.FromResult(0);
        }

        /// <summary>The messages held that are not deleted, in their start-date order.</summary>
        public List<InProductMessage> GetMessages(string language)
        {
            return InProductMessageManager.Instance.Messages.Where(m => !m.Deleted).OrderBy(m => m).ToList();
        }

        public void DisplayMessageCarosel(bool show, string language)
        {
            if (show)
            {
                InProductMessageBox.Instance.Show();
            }
        }

        public void DisplayMessagingCenter(bool show, string language)
        {
            if (show)
            {
                InProductMessagingCenter center = InProductMessagingCenter.Instance;
                center.UpdateMessages();
                center.Show();
            }
        }
    }
}
