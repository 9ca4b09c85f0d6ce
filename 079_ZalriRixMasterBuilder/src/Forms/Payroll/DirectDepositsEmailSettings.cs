/*
 * Shows the current user's email method and sender address for payroll checks, vendor ACH payments
 * or statements; for payroll checks it also edits a stored direct-deposit email message and a
 * delayed-sending flag. IsVendorACH and IsStatement are public fields read in Load and in the
 * Email Settings click, so they must be set before the form loads. The chosen method goes to the
 * EmailSettings form and back through the shared GlobalConstants.DlgTxt string. The message and
 * the flag are stored in one MscDta value, with the yen separator between them. Changes tracks
 * unsaved edits, and FormClosing uses it to ask whether to save.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Sage.ExtensionMethods;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.ReportManager;
using static ZalriRix.ReportManager.EmailHandler;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    public partial class DirectDepositsEmailSettings : Form
    {
        /// <summary>
        /// The method last read or chosen. It sets which address is shown and whether delayed
        /// sending is enabled.
        /// </summary>
        private EmailMethod emailMethodSavedValue;
        private string formBasicCaption = string.Empty;
        public bool IsVendorACH;
        public bool IsStatement;
        /// <summary>
        /// Zero means nothing unsaved. Any text change sets it to -1. It is passed by ref to the
        /// FormManager helpers and read by FormClosing.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Separates the message text from the True/False delayed-sending flag in the stored value.
        /// </summary>
        private string yen = MBString.CHR165;

        public DirectDepositsEmailSettings()
        {
            InitializeComponent();
        }

        private void btnEmailSettings_Click(object sender, EventArgs e)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // If both flags are set, Statements wins here because it is assigned last.
                EmailSource usedBy = EmailSource.PayrollChecks;
                if (IsVendorACH) usedBy = EmailSource.ACHPayments;
                if (IsStatement) usedBy = EmailSource.Statements;
                // DlgTxt is preloaded with the current method. An empty or unchanged result after
                // the EmailSettings form returns writes nothing.
                GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(emailMethodSavedValue);
                FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, 1);
                if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(emailMethodSavedValue))
                {
                    emailMethodSavedValue = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);
                    EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, usedBy,
                        emailMethodSavedValue);
                }

                // Cleared so the shared global does not carry this method text to the next form
                // that reads it.
                GlobalConstants.DlgTxt = string.Empty;
                txtEmailAddress.Text =
                    EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, emailMethodSavedValue);
                // restrict delayed sending field to SMTP or Exchange
                chkDelayedSending.Enabled =
                    emailMethodSavedValue == EmailMethod.SMTP || emailMethodSavedValue == EmailMethod.Exchange;
            }
        }

        private void DirectDepositsEmailSettings_Load(object sender, EventArgs e)
        {
            var utilityType = EmailSource.PayrollChecks;
            if (IsVendorACH)
            {
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    Text = "EFT Payment Email Settings";
                else
                    Text = "ACH Payment Email Settings";
                utilityType = EmailSource.ACHPayments;
            }
            else
            {
                if (IsStatement)
                {
                    Text = "Statement Email Settings";
                    utilityType = EmailSource.Statements;
                }
            }

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                chkDelayedSending.Text = chkDelayedSending.Text.Replace(" check ", " cheque ");

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Only payroll checks have a message to save. For the others, the panel is hidden
                // and the form shrinks by the panel's height, which keeps the bottom-docked
                // buttons directly under the settings row.
                if (utilityType == EmailSource.PayrollChecks)
                {
                    PopulateEmailMessage(connection);
                }
                else // this setting is not available to ACH payments or statements
                {
                    pnlEmailMessage.Visible = false;
                    Height -= pnlEmailMessage.Height;
                    btnSave.Visible = false;
                }

                emailMethodSavedValue = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, utilityType);
                txtEmailAddress.Text =
                    EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, emailMethodSavedValue);

                // Form related
                formBasicCaption = Text;
                FormManager.Frm_Frm_Lod_Lite(this, true, false);
                // Right edges line up with the message box, which is positioned even when its
                // panel is hidden. For example, Right 518 (89+429) minus width 100, plus 1, gives
                // 419. The address width is then 419-89-4 = 326 at dpiFactor 1.
                btnEmailSettings.Left = txtEmailMessage.Right - btnEmailSettings.Width + 1;
                txtEmailAddress.Width = btnEmailSettings.Left - txtEmailAddress.Left -
                                        (int)(4 * GlobalConstants.dpiFactor);

                btnClose.Left = txtEmailMessage.Right - btnClose.Width + 1;
                // With Close at 518-80+1 = 439, Save lands at 439-80-4 = 355 when dpiFactor is 1.
                btnSave.Left = btnClose.Left - btnSave.Width - (int)(4 * GlobalConstants.dpiFactor);

                // restrict delayed sending field to SMTP or Exchange
                chkDelayedSending.Enabled = emailMethodSavedValue == EmailMethod.SMTP ||
                                            emailMethodSavedValue == EmailMethod.Exchange;
            }

            // Reset data change flag
            Changes = 0;
        }

        private void EmailSetup_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DirectDepositsEmailSettings_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        private void txtEmailMessage_PassBackKeyDownEvent(object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
        {
            FormManager.Frm_Key_Dwn_SpellChecker(txtEmailMessage, eventArgs.Key, ref Changes);
        }

        private void txtEmailMessage_PassBackKeyPressEvent(object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
        {
            // SendKeys sends Alt+F4 to close the form, which still runs FormClosing and its save
            // prompt.
            if (eventArgs.Key == System.Windows.Input.Key.Escape)
                SendKeys.Send("%{F4}");
        }

        private void txtEmailMessage_PassBackTextChangedEvent(object eventSender, EventArgs eventArgs)
        {
            // Any edit marks the form dirty, including text set by PopulateEmailMessage. Load
            // resets it to 0 afterwards.
            Changes = -1;
        }

        private void EmailMessage_Leave(object eventSender, EventArgs eventArgs)
        {
            var KeyAscii = 0;
            KeyAscii = FormManager.Frm_Txt_Lfc(txtEmailMessage);
        }

        private void EmailMessage_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Txt_Gfc_SpellChecker(ref Changes, txtEmailMessage);
        }

        private void PopulateEmailMessage(Connection connection)
        {
            // The key is padded to 150 characters and uppercased. btnSave_Click builds it the same
            // way, so both must stay in step.
            var itemName = "DirectDepositEmailMessage";
            itemName = MBString.Str_Pad_Wrd(itemName, 150, false).ToUpper();
            string dtaLin = MiddleMan.GetField(connection, "MscDta", "DtaLin", itemName, "dtanme");
            // When the lookup yields an empty string, an edition-specific default message is
            // shown. Editions other than US and Canada leave the text as it is.
            if (dtaLin == "")
            {
                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    txtEmailMessage.Text =
                        "The attached document is password protected. Enter the last four digits of your social security number in the password dialog when prompted.";
                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    txtEmailMessage.Text =
                        "The attached document is password protected. Enter the last three digits of your social insurance number in the password dialog when prompted.";

                chkDelayedSending.Checked = false;
            }
            else
            {
                // As used here, Str_Nxt_Stx returns the text before the separator and leaves the
                // rest in dtaLin. For example, "Hi|There¥True" gives two lines, "Hi" and "There",
                // and a checked box. The flag test ignores case.
                if (dtaLin.Contains(yen))
                {
                    string emailMessage = MBString.Str_Nxt_Stx(ref dtaLin, yen);
                    chkDelayedSending.Checked = dtaLin.ToUpper() == "TRUE";
                    txtEmailMessage.Text = emailMessage.Replace("|", GlobalConstants.CrtLnf);
                }
                else
                {
                    // A value with no separator is treated as message text only, and the checkbox
                    // keeps its designer default.
                    txtEmailMessage.Text = dtaLin.Replace("|", GlobalConstants.CrtLnf);
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            var itemName = "DirectDepositEmailMessage";
            itemName = MBString.Str_Pad_Wrd(itemName, 150, false).ToUpper();
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction trans = connection.BeginTransaction())
                    {
                        // add yen and delayed sending
                        string lineInfo = txtEmailMessage.Text + yen + chkDelayedSending.Checked;
                        // Writes the combined line to the dtalin column of the MscDta row found by
                        // the padded key.
                        MiddleMan.IsUpdatedRecord(trans, "MscDta", "dtalin", lineInfo, itemName, "dtanme");
                        trans.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }

                // Reset before Close so FormClosing sees no pending edits and does not prompt
                // again.
                Changes = 0;
                Close();
            }
        }

        private void DirectDepositsEmailSettings_FormClosing(object sender, FormClosingEventArgs eventArgs)
        {
            // Vendor ACH instances close without any unsaved-changes prompt.
            if (IsVendorACH) return;

            switch (eventArgs.CloseReason)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    // Only codes 2 and 6 are acted on. Any other result lets the close go ahead.
                    switch (FormManager.Frm_Ext_Msg(Changes))
                    {
                        case 2: // cancel
                            eventArgs.Cancel = true;
                            break;
                        case 6: // save
                            btnSave.PerformClick();
                            // A failed save leaves Changes non-zero, so the close is cancelled and
                            // the user can retry.
                            if (Changes != 0)
                                eventArgs.Cancel = true;
                            break;
                    }

                    break;
            }
        }
    }
}
