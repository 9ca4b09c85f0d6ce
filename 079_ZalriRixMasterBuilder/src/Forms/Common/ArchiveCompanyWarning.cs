/*
 * A reminder dialog for working in a company archive. Its OK button closes the form and, when the
 * checkbox is ticked and the user answers Yes to a confirmation box, sets
 * GlobalConstants.DontShowArchiveWarning. Load saves the designer caption, and Shown then builds
 * the window title from it. Enter clicks OK through Btn_Cmd[2] and Escape closes the form. The
 * link opens help, and hovering over it turns its text bold.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.RegistryManagement;
using ZalriRix.MasterBuilder.CodePort.CompilerMirage;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppOutput;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal partial class ArchiveCompanyWarning : CodePort.Controls.VbxForm
    {
        #region Private Fields

        private string formBasicCaption = string.Empty;

        #endregion

        #region Public Properties

        /// <summary>
        /// Only index 2 is ever filled, by InitializeBtn_Cmd, so the other slots stay null.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[3];
        public CodePort.Controls.VbxTextBox[] Text1 = new CodePort.Controls.VbxTextBox[2];

        #endregion

        #region Constructor

        public ArchiveCompanyWarning()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it copies _Btn_Cmd_2, which only exists
            // once that call has run; the KeyPress handler relies on Btn_Cmd[2].
            InitializeBtn_Cmd();
        }

        #endregion

        #region Public Methods

        private void Btn_Cmd_2_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // The && means the confirmation box appears only when the checkbox is ticked. The
            // box's default button is Button2 (No), so pressing Enter there keeps the reminders.
            // The flag is set only on Yes, and the form closes in every case.
            if (chkDontShowAgain.Checked && ZalriRix.Messaging.MBMessageBox.mbMsgBox("These reminders are an important safeguard to help prevent unintended changes in a company archive.\n\nDo you want to discontinue these reminders?", (int)MessageBoxButtons.YesNo | (int)MessageBoxDefaultButton.Button2) == (int)DialogResult.Yes)
            {
                GlobalConstants.DontShowArchiveWarning = true;
            }

            Close();
        }

        #endregion

        #region Dispose

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        #endregion

        #region Events

        private void ArchiveCompanyWarning_Load(Object eventSender, System.EventArgs eventArgs)
        {
            // Saved here so that Shown can pass the designer caption to GetDynamicWindowTitle.
            formBasicCaption = Text;
            FormManager.Frm_Frm_Lod_Lite(this);
        }

        private void lblArchiveLink_MouseEnter(object sender, EventArgs e)
        {
            // Keeps the font family and size and changes only the style; MouseLeave sets it back
            // to Regular.
            lblArchiveLink.Font = new Font(lblArchiveLink.Font.FontFamily, lblArchiveLink.Font.Size, FontStyle.Bold);
        }

        private void lblArchiveLink_MouseLeave(object sender, EventArgs e)
        {
            lblArchiveLink.Font = new Font(lblArchiveLink.Font.FontFamily, lblArchiveLink.Font.Size, FontStyle.Regular);
        }

        #endregion

        #region Key Events

        private void ArchiveCompanyWarning_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Escape closes without asking, while Return goes through the OK handler, so a ticked
            // checkbox still takes effect.
            if (KeyAscii == (int)Keys.Escape) Close();
            if (KeyAscii == (int)Keys.Return) Btn_Cmd[2].PerformClick();
            if (KeyAscii == 0) eventArgs.Handled = true;
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void lblArchiveLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The using block disposes the HelpManager once ShowHelp returns.
            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(8033);
            }
        }

        #endregion

        private void ArchiveCompanyWarning_Shown(object sender, EventArgs e)
        {
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }
    }
}
