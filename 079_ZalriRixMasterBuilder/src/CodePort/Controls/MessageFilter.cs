/*
 * A Windows Forms message filter that keeps a form reference and returns false for every message,
 * so each message continues to normal dispatch.
 */
using System.Windows.Forms;


namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    class MessageFilter : IMessageFilter
    {
        private Form parent;

        public MessageFilter(Form parent)
        {
            this.parent = parent;
        }
        public bool PreFilterMessage(ref Message objMessage)
        {
            return false;
        }
    }
}
