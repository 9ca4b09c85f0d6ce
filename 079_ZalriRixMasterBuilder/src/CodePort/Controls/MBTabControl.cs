/*
 * Swallows Ctrl+Tab when the message targets an MBGrid, so the tab control never acts on it; every
 * other key takes the normal path.
 */
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class MBTabControl : TabControl
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Back (8) | LButton (1) is 9, which is Keys.Tab, so this matches Ctrl+Tab.
            if (keyData == (Keys.Control | Keys.Back | Keys.LButton))
            {
                Control control = Control.FromHandle(msg.HWnd);
            
                if(control is MBGrid)
                {
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
