using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    /// <summary>
    /// Holds the program's shared open and save file dialogs, so each keeps the folder and filter
    /// it was last used with. FileIO sets them up, shows one, and closes this holder afterwards;
    /// the next DefInstance makes a fresh holder.
    /// </summary>
    public class CommonDialog : Form
    {
        private static CommonDialog m_DefInstance;

        public readonly OpenFileDialog CommonDialog1Open = new OpenFileDialog();
        public readonly SaveFileDialog CommonDialog1Save = new SaveFileDialog();

        public static CommonDialog DefInstance
        {
            get
            {
                if (m_DefInstance == null || m_DefInstance.IsDisposed)
                {
                    m_DefInstance = new CommonDialog();
                }
                return m_DefInstance;
            }
            set { m_DefInstance = value; }
        }

        public CommonDialog()
        {
            Name = "CommonDialog";
            ShowInTaskbar = false;
            Text = "Common Dialog";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CommonDialog1Open.Dispose();
                CommonDialog1Save.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
