using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Tree view that can ignore left-button double-clicks.
    /// </summary>
    public class VbxTreeView : TreeView
    {
        bool mSuppressDoubleClick = false;
        public VbxTreeView()
        {
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        protected override void WndProc(ref Message m)
        {
            // we are only interested in a couple of message and filter off event
            // that don't need to be processed.

            if (m.Msg == 0x0203)        // WM_LBUTTONDBLCLK
            {
                // Dropping WM_LBUTTONDBLCLK before the base handler stops the native expand or
                // collapse and the DoubleClick events.
                if (SuppressDoubleClick == true)
                {
                    return;
                }
            }

            base.WndProc(ref m);
        }

        public bool SuppressDoubleClick
        {
            get { return mSuppressDoubleClick; }
            set { mSuppressDoubleClick = value; }
        }
    }
}
