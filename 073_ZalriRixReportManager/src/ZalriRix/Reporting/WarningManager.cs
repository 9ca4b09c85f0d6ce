/*
 * Sends warning text either to a list or straight to a MessageBox, depending on a flag set through
 * SetIsSARAFlag. Instance() creates one shared object on its first call. The list and flag are
 * static, so every instance shares them, and GetMessages returns the list itself rather than a
 * copy.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public class WarningManager
    {
        private static WarningManager instance;
        private static List<string> _messages = new List<string>();
        private static bool _isSARA = false;

        protected WarningManager() { }

        public static WarningManager Instance()
        {
            if (instance == null)
            {
                instance = new WarningManager();
            }

            return instance;
        }

        public void SetIsSARAFlag(bool flagValue)
        {
            _isSARA = flagValue;
        }

        public void Clear()
        {
            _messages.Clear();
        }

        /// <summary>
        /// Messages are kept in the list only while the flag is true; otherwise each one is shown
        /// immediately.
        /// </summary>
        public void Add(string message)
        {
            if (_isSARA)
            {
                _messages.Add(message);
            }
            else
            {
                MessageBox.Show(message);
            }
        }

        public List<string> GetMessages()
        {
            return _messages;
        }
    }
}
