/*
 * A process-wide singleton created by its static field initializer. Callers fill Messages, and
 * each Mark method finds a message by Id and sets one flag on it.
 */
using System.Collections.Generic;

namespace Sage.InProductMessaging
{
    /// <summary>
    /// Holds the messages received for this user and their read, dismissed and deleted marks.
    /// </summary>
    public class InProductMessageManager
    {
        static readonly InProductMessageManager m_instance = new InProductMessageManager();

        public static InProductMessageManager Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// The list itself is exposed, so callers add and remove messages directly, with no locking
        /// here.
        /// </summary>
        public List<InProductMessage> Messages { get; private set; }

        private InProductMessageManager()
        {
            Messages = new List<InProductMessage>();
        }

        public void MarkAsRead(int id)
        {
            InProductMessage message = Find(id);
            // An unknown id is ignored. When ids repeat, List.Find returns only the first match,
            // so only that message is marked.
            if (message != null) message.Read = true;
        }

        public void MarkAsDismissed(int id)
        {
            InProductMessage message = Find(id);
            if (message != null) message.Dismissed = true;
        }

        public void MarkAsDeleted(int id)
        {
            InProductMessage message = Find(id);
            if (message != null) message.Deleted = true;
        }

        private InProductMessage Find(int id)
        {
            return Messages.Find(x => x.Id == id);
        }
    }
}
