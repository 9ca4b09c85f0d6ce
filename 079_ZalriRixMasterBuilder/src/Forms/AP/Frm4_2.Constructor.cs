using PelraRo.Core;
using PelraRo.HostingFramework;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.IxteDex.Common.Models.Returns;
using ZalriRix.BankingCloud.ACHService;
using ZalriRix.BankingCloud.BankingCloudAPI.ResponseClasses;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.AR;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.PR;
using ZalriRix.BusinessObjects.PR.TimecardService;
using ZalriRix.CommonServerBusinessObjects;
using ZalriRix.CommonServerBusinessObjects.Common;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Controls.MaskedTextBoxProvider;
using ZalriRix.MasterBuilder.DataSources.AP;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.WinCommon;
using ZalriRix.MasterBuilder.Forms.WinCommon.UndoManager;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.Reporting;
using ZalriRix.SageID.Identity;
using ZalriRix.SageID.Identity.SignIn.Utilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_2 : VbxForm
    {
        /// <summary>
        /// Returns true when a keystroke must be swallowed because the form is in field-history or
        /// security review mode. Text1[0] stays usable so the user can still move between records.
        /// F12 passes in history mode and F7 in security mode. With showMessage false the key is
        /// blocked silently.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // History mode is tested first, so if both flags are set only the history reminder
            // appears.
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != (int)Keys.F12)
            {
                if (showMessage)
                {
                    if ((DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == DialogResult.Yes)
                    {
                        // Answering Yes leaves the mode through the menu item's own handler. The
                        // current key is still blocked either way.
                        Mnu_ViewFieldHistory.PerformClick();
                    }
                }
                return true;
            }
            else if (IsShowingSecurity && this.ActiveControl != this.Text1[0] && KeyAscii != (int)Keys.F7)
            {
                if (showMessage)
                {
                    if ((DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == DialogResult.Yes)
                    {
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Custom field data is loaded only while the set is empty, using the record number in
        /// Text1[0]. After that, only the parent record number is updated. If Populate leaves the
        /// set empty, nothing further happens.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, Text1[0].Text.Str_Num_Val());
            }

            if (_udfMan.UDFData.Count > 0)
            { 
                _udfMan.UpdateParentRecord(Text1[0].Text.Str_Num_Val());
            }
        }

        /// <summary>
        /// Returns -1 when either the header or the custom fields have changes, and 0 otherwise.
        /// Callers test against 0.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0 || _udfMan.Changes)
            {
                return -1;
            }

            return 0;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Captured before the key is handled so that ImportantNotes_VisibleChanged knows
            // whether the notes panel had focus when it closed.
            focusOnImportantNotes = this.ActiveControl == ImportantNotes;
            if (ImportantNotes.Visible)
            {
                // Return and Escape close the notes and are consumed, so they do not reach the
                // form's own key handling.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A click on this form's toolbar or menu while another form is active, such as the bolted
        /// custom field form, is caught here. The parent is told of child clicks through
        /// WM_PARENTNOTIFY carrying WM_LBUTTONDOWN.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
            {
                // Intercept clicks on the toolbar and toolstrip when the UDF form is visible
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN && Form.ActiveForm != this)
                    {
                        Point cursorLocation = Cursor.Position;
                        Point loc = this.PointToClient(cursorLocation);

                        Control ctl = this.GetChildAtPoint(loc);

                        if (ctl is MBToolBar)
                        {
                            MBToolBar tb = ctl as MBToolBar;

                            loc = tb.PointToClient(cursorLocation);

                            foreach (object item in tb.toolStrip_CommandButtons.Items)
                            {
                                if (item is ToolStripButton)
                                {
                                    ToolStripButton btn = item as ToolStripButton;

                                    // Command buttons are shifted by the strip's Left because loc
                                    // is relative to the toolbar. The data-control strip below is
                                    // tested with its item bounds unshifted.
                                    Rectangle rect = new Rectangle(btn.Bounds.X + tb.toolStrip_CommandButtons.Left, btn.Bounds.Y, btn.Bounds.Width, btn.Bounds.Height);

                                    if (btn != null && rect.Contains(loc))
                                    {
                                        mouse_event(0x0002 | 0x0004, (uint)loc.X, (uint)loc.Y, 0, 0);
                                        return;
                                    }
                                }
                            }

                            foreach (object item in tb.toolStrip_DataControl.Items)
                            {
                                if (item is ToolStripButton)
                                {
                                    ToolStripButton btn = item as ToolStripButton;

                                    if (btn.Bounds.Contains(loc))
                                    {
                                        mouse_event(0x0002 | 0x0004, (uint)loc.X, (uint)loc.Y, 0, 0);
                                        return;
                                    }
                                }
                            }
                        }
                        else if (ctl is MenuStrip)
                        {
                            MenuStrip ms = ctl as MenuStrip;

                            loc = ms.PointToClient(cursorLocation);

                            foreach (object item in ms.Items)
                            {
                                if (item is ToolStripMenuItem)
                                {
                                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                                    if (menuItem.Bounds.Contains(loc))
                                    {
                                        // Items with sub-items open their drop-down instead of
                                        // being clicked. In both cases the message does not reach
                                        // base processing.
                                        if (menuItem.HasDropDownItems)
                                        {
                                            menuItem.ShowDropDown();
                                        }
                                        else
                                        {
                                            menuItem.PerformClick();
                                        }

                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // skipBtnCmd is reset only for messages that reach base processing. Intercepted clicks
            // return before this point and leave it unchanged.
            base.WndProc(ref m);
            skipBtnCmd = false;
        }

        /// <summary>
        /// Subscribes the owning drop-down's KeyDown once, however many tagged leaf items it holds,
        /// recursing into sub-menus. RemoveMenuItemHandlers walks the tree the same way to remove
        /// it.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int ix = 0; ix < menuItem.DropDownItems.Count; ix++)
            {
                if (menuItem.DropDownItems[ix] is ToolStripSeparator)
                {
                    continue;
                }

                if (menuItem.DropDownItems[ix] is ToolStripMenuItem toolItem)
                {
                    if (toolItem.DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers(toolItem);
                    }
                    else if (menuItem.DropDownItems[ix].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int ix = 0; ix < menuItem.DropDownItems.Count; ix++)
            {
                if (menuItem.DropDownItems[ix] is ToolStripSeparator)
                {
                    continue;
                }

                if (menuItem.DropDownItems[ix] is ToolStripMenuItem toolItem)
                {
                    if (toolItem.DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers(toolItem);
                    }
                    else if (menuItem.DropDownItems[ix].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                    }
                }
            }
        }

        /// <summary>
        /// Only F7 acts. The sender is cast to ToolStripDropDownMenu, so this handler must be
        /// attached only to drop-down menus.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
            {
                return;
            }

            var menu = (ToolStripDropDownMenu)sender;

            FormManager.SetOptionSecurity(menu);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
            }
        }

        /// <summary>
        /// Checked is read as the requested state. Field history is switched off first so that only
        /// one review mode is active at a time.
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (IsRecordChanged() != 0)
                {
                    // The record number is captured before saving so that the same record can be
                    // redisplayed afterwards.
                    decimal recnum = Text1[0].Text.Str_Num_Val();
                    char bullet = Convert.ToChar(8226);

                    string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n"
                                         + "   " + bullet + " Click Yes to save your changes.\n"
                                         + "   " + bullet + " Click No to discard your changes.\n"
                                         + "   " + bullet + " Click Cancel to return to the record without viewing security.";

                    var result = (DialogResult)MBMessageBox.mbMsgBox(message, 3);

                    if (result == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();

                        // A record that is still changed after Save means the save did not go
                        // through. The menu is unchecked and security mode is not entered.
                        if (IsRecordChanged() != 0)
                        {   // record was changed but save was not successful, exit
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(connection, recnum);
                            }
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Discarding redisplays the stored record. If the record was never
                            // stored, Changes is cleared before the form is reset with New.
                            if (MiddleMan.RecordExists(connection, ThsFle, recnum.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, recnum);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            } 
                        }
                    }
                    else
                    {
                        // Cancel unchecks the item so the menu matches IsShowingSecurity, which
                        // stays false.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                IsShowingSecurity = true;

                FormManager.SetSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = true;
                // Only a visible custom field form is updated directly. _udfMan carries the flag
                // in either case.
                if (_udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
                {
                    this.customFields.IsShowingSecurity = true;
                    this.customFields.SetSecurityIndicators();
                }
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = false;
                if (_udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
                {
                    this.customFields.IsShowingSecurity = false;
                    this.customFields.ClearSecurityIndicators();
                }

                // The enabled state of Text1[0] decides whether leaving the mode starts a new
                // record or redisplays the current one.
                if (Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, Text1[0].Text.Str_Num_Val());
                    }
                }
            }
        }

        /// <summary>
        /// Warns about a duplicate invoice number only when all of these hold: the bill is new
        /// (Text1[0] is zero), the vendor does not allow duplicates, and a vendor number has been
        /// entered. It returns true only when the warning has just been shown. A repeat call for
        /// the same vendor and invoice returns false, so callers can continue past the warning.
        /// </summary>
        private bool WarnedOnDuplicateInvoice(Connection connection)
        {
            if (Text1[0].Text.Str_Num_Val() == decimal.Zero && VendorAllowDuplicateInvoice == 0 && Text1[5].Text.Str_Num_Val() > decimal.Zero)
            {
                if (!DuplicateInvoiceAlreadyWarned())
                {
                    // The invoice number is compared in its Str_Pad_Wrd(20) form, with single
                    // quotes doubled. Only existing rows with Status below 5 count as duplicates.
                    string fetchClause = "Select recnum From AcpInv Where UCase$(InvNum) = '" + Text1[1].Text.Str_Pad_Wrd(20).Replace("'", "''") + " ' and VndNum = " + Text1[5].Text.Str_Num_Val() + " And Status < 5";

                    if (_payableInvoiceToVoid != null)
                    {
                        if (_payableInvoiceToVoid.RecordNumber > 0)
                        {
                            // When a bill is being voided and re-entered, its own record is
                            // excluded so it is not reported as a duplicate of itself.
                            fetchClause += " And recnum <> " + _payableInvoiceToVoid.RecordNumber;
                        }
                    }

                    string[] strTempAry = new string[2];

                    RowData rd = connection.ReadData(fetchClause);

                    List<string> ExistingInvoicesAry = rd.GetFieldData();

                    if (ExistingInvoicesAry.Count > 0)
                    {
                        // Only the first matching row is reported. Element 1 of that row's field
                        // data is shown as the record number.
                        strTempAry = ExistingInvoicesAry[0].ConvertToStringArray();
                        MBMessageBox.mbMsgBox("This Vendor already has an invoice record (Record# " + strTempAry[1] + ") with Invoice# " + Text1[1].Text + ".", 48);
                        // Remembers the vendor and invoice pair. For example, vendor 1042 with
                        // invoice A-17 stores "1042|" followed by the Str_Pad_Wrd(20) form of
                        // Changing either value makes the key differ, so the warning can
                        // appear again.
                        VendorDuplicateInvoiceWarned = Text1[5].Text.Str_Num_Val() + "|" + Text1[1].Text.Str_Pad_Wrd(20);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An empty key means no warning has been shown yet on this form.
        /// </summary>
        private bool DuplicateInvoiceAlreadyWarned()
        {
            if (VendorDuplicateInvoiceWarned.Length > 0)
            {
                if (VendorDuplicateInvoiceWarned == Text1[5].Text.Str_Num_Val() + "|" + Text1[1].Text.Str_Pad_Wrd(20))
                {
                    return true;
                }
            }
            return false;
        }

        private void SetPeriodFromDate(Connection connection)
        {
            // Posting period info fields are refreshed only when the date in Text1[2] actually
            // moved the period.
            bool periodChanged = FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);

            if (periodChanged)
            {
                FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[29], Text1[37], Text1[35]);
            }
        }

        private void SetPeriodToCompanyDefault(Connection connection)
        {
            // Resets to the company default period in the current fiscal year, and only when
            // UsePeriodSetFromDate is on.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
                FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[29], Text1[37], Text1[35]);
            }
        }

        /// <summary>
        /// Moves focus on only when the hidden notes panel held it, so focus is not left on an
        /// invisible control.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// An empty Text1[33] or an empty result from GetImportantNotes hides the panel. When there
        /// is text, only SetText is called and visibility is not changed here.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            string notesText = MBString.GetImportantNotes(Text1[33].Text, existingNotes);

            if (!string.IsNullOrEmpty(notesText))
            {
                ImportantNotes.SetText(notesText);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Design sizes are scaled once per instance. For example, at a dpiFactor of 1.5, 965
        /// becomes 1447, because the cast truncates 1447.5.
        /// </summary>
        private int formDesignWidth = (int)(965 * GlobalConstants.dpiFactor);
        private int formDesignMinimumWidth = (int)(824 * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        private int textBoxThirdColDesignWidth = (int)(175 * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(125 * GlobalConstants.dpiFactor);
        private int specialTextBoxDesignWidth = (int)(110 * GlobalConstants.dpiFactor);
        private int footerFieldMininumSize = (int)(67 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(170 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(110 * GlobalConstants.dpiFactor);
        private int spaceBetweenFooterColumns = (int)(84 * GlobalConstants.dpiFactor);
        private int spaceBeforeLastFooterColumn = (int)(104 * GlobalConstants.dpiFactor);
        private int maximumLabelExpansionAmount = (int)(36 * GlobalConstants.dpiFactor);

        private string ThsFle = string.Empty, DptNum = string.Empty, LstRcd = string.Empty, QryFil = string.Empty, CpyTxt = string.Empty;
        private JobCosts PayCst = new JobCosts();
        private EquipmentCosts PayEqp = new EquipmentCosts();
        private string DftAcct = string.Empty, DftSubAcct = string.Empty, DueTerm = string.Empty, DscTerm = string.Empty;
        private string VendorDuplicateInvoiceWarned = string.Empty;
        private string TmpPthDta = string.Empty, SecPay = string.Empty, Stock = string.Empty, Part = string.Empty, PartLoc = string.Empty, EntDta = string.Empty;
        private string VndCdeDft = string.Empty, VndTypDft = string.Empty;
        private string formBasicCaption = string.Empty;
        private string mstrOrgSecPay = string.Empty;
        private string mEntDtaOrder = string.Empty;
        private string mEntDtaContract = string.Empty;
        private string originalVendor = string.Empty;
        private string _EntDtaJob = string.Empty;

        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        private Dictionary<GridColumn, int> hiddenColumnsAndWidths = new Dictionary<GridColumn, int>();
        private Dictionary<decimal, string> holdbackBillUserSpecifiedDebitAccounts = new Dictionary<decimal, string>();

        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        private ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields customFields = new UserDefinedFields();

        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];

        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[5];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public VbxComboBox[] PayInvCmb = new VbxComboBox[3];
        public VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[4];
        public VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[64];
        public Label[] Label1 = new Label[17];

        private static Frm4_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private bool isInitializingComponent;
        private bool isDisplayingRecord;

        private bool TextPop;
        private int LstFcs;
        private int Changes;
        private decimal PrvRcd;
        private decimal RefRcd;
        private int StsMsg, InvMsg, CstMsg, EqpMsg;
        private int FrmSave, FrmVoid, FrmPrd;
        private int SecPayChg;
        private bool mblnHasCheckedForSecondaryPayees;
        private int VendorAllowDuplicateInvoice;
        private int DftTyp, DftStat;
        private int Internal;
        private decimal DftCde;
        private decimal DscRte, RetRte;
        private decimal BtcNum;
        private decimal CmpAct, WipAct, DirAct, DirSub, OvrAct, OvrSub;
        private decimal PORec, POBal, TaxDist;
        private decimal adjustedPORemaining;
        private decimal mEntDtaVendorNum;
        private int mEntDtaTaxCode;
        private int existingRecordStatus;
        private decimal existingRecordTotalPaid;
        private int lastPossiblePeriodDueToPayments, lastPossibleYearDueToPayments;
        private int _lastPeriodSet, _lastPostingYearSet;
        private bool hasPayments;
        private bool focusOnImportantNotes;
        private bool modblnPostingDateWarningDisplayed;
        private bool hasElectedToSaveNewRecordWithVoidStatus;
        private bool skipBtnCmd;
        private bool _isMessagingToUnlock;
        private bool _userCanEditPostedRecord;
        private PayableInvoice _payableInvoiceToVoid;
        private PayableInvoice _payableInvoiceDisplayed;

        private decimal gstRate, pstRate, hstRate, ritcRate;
        private bool isPstCompounded;
        private int lastTaxCode;
        private bool supressRecalcTaxMessage;
        private bool skipTaxCodePopulate;
        private bool blnSkipSalesTax;
        private bool taxSetupHasQSTPaidAccount;
        private bool taxSetupHasRecaptureRate;
        private bool isAutoCostingPO;
        private decimal lastCalculatedRetentionAmount;
        private bool userOverrodeRetentionAmount;
        private decimal invoiceTotalAtLastPOWarningMessageIgrnored;
        private decimal invoiceTotalAtLastSubcontractWarningMessageIgrnored;
        private decimal invoiceTotalAtLastUseTaxWarningMessageIgrnored;

        private const int WM_PARENTNOTIFY = 0x0210;
        private const int WM_LBUTTONDOWN = 0x0201;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        /// <summary>Invoice type 3 (the PayInvCmb[2] entry "3 - Holdback") marks a holdback bill.</summary>
        private bool IsRecordHoldbackBill
        {
            get { return MBString.Str_Num_Val(PayInvCmb[2].Text) == 3; }
        }

        /// <summary>The job's department (actrec.dptmnt) becomes the default subaccount; no job clears it.</summary>
        private void Get_Job_Defaults(Connection connection)
        {
            if (Text1[6].Text.Length > 0)
            {
                string buf = MiddleMan.GetField(connection, "actrec", "dptmnt", MBString.Str_Num_Val(Text1[6].Text).ToString(), "recnum");
                DptNum = MBString.Str_Nxt_Stx(ref buf, "\t");
            }
            else
            {
                DptNum = "";
            }
        }

        private void Get_Job_Defaults(Transaction transaction)
        {
            if (Text1[6].Text.Length > 0)
            {
                string buf = MiddleMan.GetField(transaction, "actrec", "dptmnt", MBString.Str_Num_Val(Text1[6].Text).ToString(), "recnum");
                DptNum = MBString.Str_Nxt_Stx(ref buf, "\t");
            }
            else
            {
                DptNum = "";
            }
        }

        /// <summary>
        /// Clears the working values kept for one invoice. When a posted invoice is unlocked for
        /// editing, the retention values are cleared too, since the unlock reads them again.
        /// </summary>
        private void Reset_Variables(bool isUnlockingPostedRecord)
        {
            TmpPthDta = "";
            POBal = 0;
            PORec = 0;
            adjustedPORemaining = 0;
            VndCdeDft = "";
            VndTypDft = "";
            StsMsg = 0;
            InvMsg = 0;
            CstMsg = 0;
            EqpMsg = 0;
            invoiceTotalAtLastPOWarningMessageIgrnored = 0;
            invoiceTotalAtLastSubcontractWarningMessageIgrnored = 0;
            invoiceTotalAtLastUseTaxWarningMessageIgrnored = 0;
            DftAcct = "";
            DftCde = 0;
            DftTyp = 0;
            VendorAllowDuplicateInvoice = 0;
            Part = "";
            Stock = "";
            PartLoc = "";
            EntDta = "";
            TaxDist = 0;
            blnSkipSalesTax = false;
            mEntDtaOrder = string.Empty;
            mEntDtaContract = string.Empty;
            mEntDtaVendorNum = 0;
            gstRate = 0;
            pstRate = 0;
            hstRate = 0;
            ritcRate = 0;
            isPstCompounded = false;
            lastTaxCode = 0;
            if (isUnlockingPostedRecord)
            {
                RetRte = 0;
                lastCalculatedRetentionAmount = 0;
                userOverrodeRetentionAmount = false;
            }
        }

        private void New_Rcd(Connection connection)
        {
            // 2 stops the new record; 6 saves first and goes on only if the save left no changes.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            ImportantNotes.Visible = false;
            _dropMan.ClearAll();
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            taxablePOLines.Clear();
            Grid1.Redraw = true;
            if (PayCst != null)
            {
                PayCst.Tag = "";
                FormManager.Frm_Clr_Frm(PayCst, ref Changes);
                PayCst.Visible = false;
                PayCst.hasRetrievedDefaults = false;
                PayCst.SubcontractNumber = string.Empty;
                PayCst.PurchaseOrderNumber = string.Empty;
            }
            if (PayEqp != null)
            {
                PayEqp.Tag = "";
                FormManager.Frm_Clr_Frm(PayEqp, ref Changes);
                PayEqp.Visible = false;
                PayEqp.hasRetrievedDefaults = false;
            }
            _payableInvoiceDisplayed = null;
            _payableInvoiceToVoid = null;
            _userCanEditPostedRecord = false;
            headerHistories = new List<FieldChange>();
            gridHistories = new List<FieldChange>();

            // What Dsp_Rcd turns off for a saved invoice is turned on again for a new one.
            PayInvCmb[1].Enabled = true;
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Period.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            Mnu_AutoCost.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnSaveAutoCost", true);
            Mnu_Pay.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnSaveSetToPay", true);
            Mnu_Template.Enabled = true;
            Comp.Enabled = true;
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.S100Classic)
            {
                LoadStandardInvoiceTypes();
                SetHoldbackColumnVisible(true);
                Mnu_SaveTmpl.Enabled = true;
                Mnu_Copy.Enabled = true;
                mbToolBar1.SetCommandButtonEnablement("btnCopy", true);
            }

            Reset_Variables(false);
            SecPay = "";
            mstrOrgSecPay = "";
            SecPayChg = 0;
            mblnHasCheckedForSecondaryPayees = false;

            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                DisplayGridCellOverride(true);
                SetTaxAmountColumnsVisible(connection);
            }

            if (Text1[2].Text.Length > 0)
            {
                SetPeriodFromDate(connection);
            }
            else
            {
                SetPeriodToCompanyDefault(connection);
            }

            Changes = 0;
            modblnPostingDateWarningDisplayed = false;
            hasElectedToSaveNewRecordWithVoidStatus = false;
            isAutoCostingPO = false;
        }

        /// <summary>
        /// The invoice's secondary payees as grid text: payee, amount, paid, balance, to pay and
        /// line id, tab-separated, one row per line ending in a carriage return.
        /// </summary>
        private string Load_Secondary_Payees(Connection connection)
        {
            var secondaryPayees = new System.Text.StringBuilder();
            string strSQL = "Select scdpay.paynme,scdpay.amount,scdpay.amtpad,scdpay.balnce,scdpay.setpay,scdpay._idnum From scdpay Where scdpay.recnum = " +
                            MBString.Str_Num_Val(Text1[0].Text).ToString() + " Order By scdpay.linnum";
            foreach (string fields in MiddleMan.ReadData(connection, strSQL).GetFieldData())
            {
                string[] payee = MBString.ConvertToStringArray(fields);
                secondaryPayees.Append(payee[1] + MBString.CHR9 + payee[2] + MBString.CHR9 + payee[3] + MBString.CHR9 +
                                       payee[4] + MBString.CHR9 + payee[5] + MBString.CHR9 + payee[6] + "\r");
            }
            return secondaryPayees.ToString();
        }

        /// <summary>
        /// Sums the secondary payee rows held in SecPay: their amounts, their balances and what
        /// they are set to be paid.
        /// </summary>
        private void Secondary_Payees_Totals(ref decimal amountTotal, ref decimal balanceTotal, ref decimal setToPayTotal)
        {
            amountTotal = 0;
            balanceTotal = 0;
            setToPayTotal = 0;
            string rows = SecPay;
            while (rows.Length > 0)
            {
                string row = MBString.Str_Nxt_Str(1, ref rows, "\r");
                MBString.Str_Nxt_Str(1, ref row, "\t");
                amountTotal += MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref row, "\t"));
                MBString.Str_Nxt_Str(1, ref row, "\t");
                balanceTotal += MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref row, "\t"));
                setToPayTotal += MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref row, "\t"));
            }
        }
        #region Default Instance

        private List<int> taxablePOLines = new List<int>();

        /// <summary>
        /// Recreates the default instance when it is null or disposed. m_InitializingDefInstance
        /// makes the constructor register the new form as the default. The setter replaces the
        /// reference without disposing the old form.
        /// </summary>
        public static Frm4_2 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm4_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }
        #endregion
        /// <summary>
        /// With no default instance yet, this form becomes the default when it is built through
        /// DefInstance or when its type declares the entry point. EntryPoint is null for a library
        /// assembly, and the resulting exception is logged and ignored.
        /// </summary>
        public Frm4_2()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is expected
                        //to be the default instance.

                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Exception(e, "", "");
                    }
                }
            }
            
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;

            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializePayInvCmb();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeText1();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing == true)
            {
                if (components != null) components.Dispose();
            }

            base.Dispose(Disposing);
        }
    }
}
