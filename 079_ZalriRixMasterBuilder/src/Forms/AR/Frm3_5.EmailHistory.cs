/*
 * Code for one job entry form: it lists invoice and document distribution history for the job
 * number in Text1[0], switches a security-viewing mode on and off, and blocks typing while
 * security or field-history view is active. It also keeps the user-defined field manager in sync
 * with the main record, hides the important-notes panel on Return or Escape, and passes toolbar
 * and menu clicks on when the custom-fields child form is visible and this form is not active. The
 * menu F7 handlers and the default-instance constructor are here too. Most methods share Text1[0]
 * as the record number, the IsShowingSecurity and IsShowingFieldHistory flags, _udfMan and
 * customFields. The history viewer hands its data to the grid form through GlobalConstants, which
 * must be filled before that form is opened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using static ZalriRix.StringUtilities.MBString;
using System.ServiceModel;
using System.Linq;
#region VB_TO_CSHARP UPORT generated code

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {

        #region "DeclareVars"
        //variables referenced  below to retain their original case
        private string LstRcd = string.Empty;
        /// <summary>
        /// Table name passed to the record-exists check when unsaved changes are discarded, and to
        /// the custom-field manager's Populate.
        /// </summary>
        private string ThsFle = string.Empty;
        private string CpyTxt = string.Empty;
        private string QryFil = string.Empty;
        private string Zip = string.Empty;
        private string City = string.Empty;
        private string Address1 = string.Empty;
        private string Address2 = string.Empty;
        private string State = string.Empty;
        private string DscTrm = string.Empty;
        private string TaxD = string.Empty;
        private string DueDte = string.Empty;
        private string SalesEmp = string.Empty;
        /// <summary>
        /// Built when the form is constructed, so the database singleton must already exist at that
        /// point; reservations are keyed by "actrec.recnum".
        /// </summary>
        private NorveTor.Database.ReservationHost<string> jobRecordReservation = new ReservationHost<string>(DatabaseConnection.singleton.Database, "actrec.recnum");
        private string lastReservation = string.Empty;

        private DropManager _dropMan = new DropManager();
        private System.Windows.Forms.ContextMenuStrip popup = new System.Windows.Forms.ContextMenuStrip();
        private string formBasicCaption = string.Empty;
        //Preserve the form caption so that it can be restored after switching to and from history mode 
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<ZalriRix.MasterBuilder.UIManagement.FieldChange> gridHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();

        /// <summary>
        /// Holds the custom-field data for the current record; its Changes flag counts toward
        /// IsRecordChanged, and its bolted-entry flag decides whether customFields is involved in
        /// security view and click routing.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        /// <summary>
        /// Child custom-fields form; security indicators and WndProc click routing only touch it
        /// while it is visible on a bolted entry screen.
        /// </summary>
        private UserDefinedFields customFields = new UserDefinedFields();

        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[13];
        public Button[] Btn_Wnd = new Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[8];
        public Button[] Cmb_Lst = new Button[3];
        public VbxPanel[] Frame1 = new VbxPanel[2];
        public VbxComboBox[] Job_Cmb = new VbxComboBox[3];
        public Label[] Label1 = new Label[48];
        public Label[] Shape3 = new Label[2];
        public Label[] Shape4 = new Label[2];
        /// <summary>
        /// Text1[0] holds the record number used as the job number throughout this code; it is the
        /// one field still editable in security and field-history modes.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[91];
        #endregion

        #region Custom Code

        /// <summary>
        /// Collects invoice history rows and job document rows for the current job into one list,
        /// sorts them newest first, writes them as tab-delimited text and opens the grid form to
        /// show them.
        /// </summary>
        private void Mnu_ViewStatementEmailHistory_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A menu item whose Tag names a restricted action shows nothing; items without a Tag
            // skip the check.
            if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(Convert.ToString(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag))) { return; }

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                StringBuilder builder = new StringBuilder();

                builder.Append("");
                List<JobDocumentDistribution> histories = new List<JobDocumentDistribution>();

                string sql = string.Empty;

                //Invoices
                sql = "Select acrhst.recnum,acrhst.lstdte,acrhst.method,acrhst.sntfrm,acrhst.sentto,acrhst.sentcc,acrhst.sntbcc,acrhst.status," +
                    "acrinv.invnum" +
                    " From  acrhst,acrinv,acrhst Inner Join acrinv on acrhst.recnum = acrinv.recnum" +
                    " Where acrinv.jobnum = " + (Str_Num_Val(Text1[0].Text)).ToString() + " Order By acrhst.lstdte DESC";
                string[] datastr = new string[10];
                // The job number is read from Text1[0] through Str_Num_Val and joined into the
                // WHERE clause as a number; each returned row is a single string split below.
                RowData rows = conn.ReadData(sql);
                var src = rows.GetFieldData();
                foreach (string str in src)
                {
                    // The code reads this query's columns at indexes 1 to 9 in select-list order:
                    // 1 record number, 2 last date, 3 method, 4 to 7 email addresses, 8 status, 9
                    // invoice number.
                    datastr = str.ConvertToStringArray();

                    // Status codes 1 to 5 get a labelled text such as "4 - Paid"; any other value
                    // leaves the status empty.
                    int Check2 = (int)Str_Num_Val(datastr[8]);
                    string status = string.Empty;

                    switch (Check2)
                    {
                        case 1:
                            status = "1 - Open";
                            break;
                        case 2:
                            status = "2 - Review";
                            break;
                        case 3:
                            status = "3 - Dispute";
                            break;
                        case 4:
                            status = "4 - Paid";
                            break;
                        case 5:
                            status = "5 - Void";
                            break;
                    }

                    string method = string.Empty;
                    // Method code 1 shows as Email and 2 as Print; any other code leaves the
                    // method blank.
                    if (Str_Num_Val(datastr[3]) == 1)
                    {
                        method = "Email";
                    }
                    else if (Str_Num_Val(datastr[3]) == 2)
                    {
                        method = "Print";
                    }

                    JobDocumentDistribution j = new JobDocumentDistribution();
                    // Phase, statement date and vendor stay empty on invoice rows, so every row
                    // still fills all 13 output columns.
                    j.DocumentType = "Invoice";
                    j.InvoiceRecord = datastr[1];
                    j.Phase = string.Empty;
                    j.InvoiceAndApplicationNumber = datastr[9];
                    j.StatementDate = string.Empty;
                    j.ProcessedDate = MBDate.Parse(datastr[2]);
                    j.DistributionMethod = method;
                    j.Vendor = string.Empty;
                    j.EmailFrom = datastr[4];
                    j.EmailTo = datastr[5];
                    j.EmailCC = datastr[6];
                    j.EmailBCC = datastr[7];
                    j.InvoiceStatus = status;
                    histories.Add(j);
                }

                //Documents
                sql = "Select jobdoc.doctyp,jobdoc.stmdte,jobdoc.lstdte,jobdoc.method,jobdoc.sntfrm,jobdoc.sentto,jobdoc.sentcc,jobdoc.sntbcc,jobdoc.vndnum,actpay.vndnme," +
                    "jobdoc.invapp,jobdoc.phsnum" +
                    " From jobdoc,actpay,jobdoc inner join actpay on jobdoc.vndnum = actpay.recnum" +
                    " Where jobdoc.Recnum = " + (Str_Num_Val(Text1[0].Text)).ToString() + " Order By jobdoc.lstdte DESC";
                datastr = new string[13];
                // Same job number, here matched against jobdoc.Recnum; columns run from index 1 in
                // select-list order, with doctyp at 1 and phsnum at 12.
                rows = conn.ReadData(sql);
                src = rows.GetFieldData();
                foreach (string str in src)
                {
                    datastr = str.ConvertToStringArray();
                    string docType = string.Empty;
                    // Document type codes 1 to 7 map to names; an unknown code leaves the type
                    // empty.
                    switch (Str_Num_Val(datastr[1]))
                    {
                        case 1:
                            docType = "Reminder";
                            break;
                        case 2:
                            docType = "Statement";
                            break;
                        case 3:
                            docType = "Lien Waiver";
                            break;
                        case 4:
                            docType = "T&M Invoice";
                            break;
                        case 5:
                            docType = "Progress Billing";
                            break;
                        case 6:
                            docType = "Purchase Order";
                            break;
                        case 7:
                            docType = "Subcontract";
                            break;
                    }

                    string method = string.Empty;
                    // In this query the method sits at index 4, one place later than in the
                    // invoice query, because doctyp comes first.
                    if (Str_Num_Val(datastr[4]) == 1)
                    {
                        method = "Email";

                    }
                    else if (Str_Num_Val(datastr[4]) == 2)
                    {
                        method = "Print";
                    }

                    JobDocumentDistribution j = new JobDocumentDistribution();
                    j.DocumentType = docType;
                    j.InvoiceRecord = string.Empty;
                    j.Phase = string.Empty;
                    // Phase text is looked up only for a positive phase number, by phase number
                    // and job number; for phase 3 with name "Framing" it becomes "3 - Framing",
                    // and an empty name leaves Phase blank.
                    if (Str_Num_Val(datastr[12]) > 0)
                    {
                        Dictionary<string, string> searchFields = new Dictionary<string, string>();
                        searchFields.Add("phsnum", datastr[12]);
                        searchFields.Add("recnum", Str_Num_Val(Text1[0].Text).ToString());
                        string phase = MiddleMan.GetField(conn, "jobphs", "phsnme", searchFields);
                        if (phase.Length > 0)
                        {
                            j.Phase = datastr[12] + " - " + phase;
                        }
                    }
                    j.InvoiceAndApplicationNumber = datastr[11];
                    j.StatementDate = datastr[2];
                    j.ProcessedDate = MBDate.Parse(datastr[3]);
                    j.DistributionMethod = method;
                    j.Vendor = string.Empty;
                    // A positive vendor number gives "vndnum - vndnme", for example "120 - name";
                    // zero leaves Vendor empty.
                    if (Str_Num_Val(datastr[9]) > 0)
                    {
                        j.Vendor = datastr[9] + " - " + datastr[10];
                    }
                    j.EmailFrom = datastr[5];
                    j.EmailTo = datastr[6];
                    j.EmailCC = datastr[7];
                    j.EmailBCC = datastr[8];
                    j.InvoiceStatus = string.Empty;
                    histories.Add(j);
                }

                //Sorted descending by the processed date
                histories = histories.OrderByDescending(x => x.ProcessedDate).ToList();
                // Both lists were merged, so this ordering decides the display; OrderByDescending
                // is a stable sort, so rows with equal processed dates keep invoices ahead of
                // documents.
                foreach (JobDocumentDistribution j in histories)
                {
                    // Each row is 13 tab-separated fields ending in "\r"; DlgFmt below has a
                    // leading Row column and then 13 headings in the same order.
                    builder.Append(j.DocumentType + "\t"
                        + j.InvoiceRecord + "\t"
                        + j.Phase + "\t"
                        + j.InvoiceAndApplicationNumber + "\t"
                        + j.StatementDate + "\t"
                        + MBDate.FormatDate(j.ProcessedDate) + "\t"
                        + j.DistributionMethod + "\t"
                        + j.Vendor + "\t"
                        + j.EmailFrom + "\t"
                        + j.EmailTo + "\t"
                        + j.EmailCC + "\t"
                        + j.EmailBCC + "\t"
                        + j.InvoiceStatus
                        + "\r");
                }

                // The grid form reads these globals, so all of them are set before Frm_Shw_Frm is
                // called.
                GlobalConstants.DlgTtl = "Document Distribution History for Job# " + (Str_Num_Val(Text1[0].Text)).ToString();
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgDta = builder.ToString();
                GlobalConstants.DlgTag = "jobdoc.doctyp,acrhst.recnum,jobdoc.invapp,jobdoc.stmdte,acrhst.lstdte,acrhst.method,jobdoc.vndnum,acrhst.sntfrm,acrhst.sentto,acrhst.sentcc,acrhst.sntbcc,acrhst.status";
                GlobalConstants.DlgFmt = "Row   |<Document Type|>Invoice Record#|<Phase  |<Invoice#/App#/PO#/Subcontract#|<Statement Date|<Processed Date|<Distribution Method|<Vendor  |<Email From|<Email To|<Email CC|<Email BCC|<Invoice Status";
                GlobalConstants.DlgTxt = "";

                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgSav = 0;
                GlobalConstants.QGrdDrill = 1;
                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }

        /// <summary>
        /// The menu's Checked state selects the branch: checked enters security view, unchecked
        /// leaves it and restores normal entry.
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                // Security view and field-history view are not kept on together, so field history
                // is turned off first through its own menu item.
                if (this.IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (IsRecordChanged() != 0)
                {
                    decimal RecNum = Str_Num_Val(this.Text1[0].Text);
                    char[] messageArray = Convert.ToChar(8226).ToString().ToCharArray();
                    string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   " + messageArray[0] + " Click Yes to save your changes.\n   " + messageArray[0] + " Click No to discard your changes.\n   " + messageArray[0] + " Click Cancel to return to the record without viewing security.";
                    // Style 3 gives Yes, No and Cancel; any answer other than Yes or No is treated
                    // as Cancel.
                    DialogResult msgAnswer = (DialogResult)MBMessageBox.mbMsgBox(message, 3);
                    if (msgAnswer == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        // If changes are still pending after the save, it is treated as not done:
                        // the menu is unchecked and security view is not entered.
                        if (IsRecordChanged() != 0) { Mnu_ViewSecurity.Checked = false; return; }
                        using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // The saved record is reloaded so the form shows what is stored.
                            Dsp_Rcd(conn, RecNum); //Display the record if it is already in there.
                        }
                    }
                    else if (msgAnswer == DialogResult.No)
                    {
                        using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Discarding reloads the stored record if it exists in ThsFle; for a
                            // record never saved, Changes is cleared and New resets the form.
                            if (MiddleMan.RecordExists(conn, this.ThsFle, RecNum.ToString(), "recnum"))
                            {
                                Dsp_Rcd(conn, RecNum);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick(); //If it is a new record then cancel it as we are exiting.
                            }
                        }

                    }
                    else
                    {
                        // Cancel leaves the record as it is and unchecks the menu so the mode does
                        // not switch.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                // The flag is set on the form, the UDF manager and, when bolted and visible, the
                // custom-fields form, each with its indicators.
                this.IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
                this._udfMan.IsShowingSecurity = true;
                if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
                {
                    this.customFields.IsShowingSecurity = true;
                    this.customFields.SetSecurityIndicators();
                }
            }
            else
            {
                // Leaving security mirrors the entry steps, clearing indicators on the same three
                // targets.
                this.IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);
                this._udfMan.IsShowingSecurity = false;
                if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
                {
                    this.customFields.IsShowingSecurity = false;
                    this.customFields.ClearSecurityIndicators();
                }
                // An enabled record-number box leads to New; otherwise the current record is
                // reloaded by its number to restore normal display.
                if (this.Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(conn, Str_Num_Val(this.Text1[0].Text));
                    }
                }
            }


        }

        /// <summary>
        /// Field history is checked before security, so if both flags were set the history reminder
        /// wins. With showMessage false the key is still blocked but no prompt appears; answering
        /// Yes leaves the mode yet still blocks this one key.
        /// </summary>
        private bool BlockKeyEntry(System.Object sender, int KeyAscii, bool showMessage)
        {
            //This function blocks key entries that change data in fields while in security or field history. 
            //Return true if data entry is blocked. 

            if (this.IsShowingFieldHistory && ActiveControl != this.Text1[0] && KeyAscii != 123) //Make the return key available to view detailed tooltips.
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == MBMessageBox.mbYes)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            if (this.IsShowingSecurity && ActiveControl != this.Text1[0] && KeyAscii != 118) //Key "V" is used to view security (ALT+V) and therefore is not being blocked.
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refreshes the displayed custom fields based on the main record.
        /// This is to be used whenever a record gets added, deleted, or modified in order to keep the two displays in sync.
        /// </summary>
        private void RefreshCustomFields()
        {
            // Data is loaded only when the set is empty. The second check is not an else, so
            // freshly loaded data is updated at once. If it is still empty, nothing happens.
            if (this._udfMan.UDFData.Count == 0)
            {
                this._udfMan.Populate(this.ThsFle, Str_Num_Val(this.Text1[0].Text));
            }
            if (this._udfMan.UDFData.Count > 0)
            {
                this._udfMan.UpdateParentRecord(Str_Num_Val(this.Text1[0].Text));
            }
        }
        /// <summary>
        /// Returns 0 only when neither the form's Changes counter nor the UDF manager reports
        /// changes, and -1 otherwise; callers test against 0.
        /// </summary>
        int IsRecordChanged()
        {
            if (Changes == 0 && !_udfMan.Changes)
            {
                return 0;
            }

            return -1;
        }


        //This method is only called when a key is pressed.  If a shortcut key is actually used,
        //it will return true.  ProcessKeyPreview is called before this method, so ProcessKeyPreview
        //need only enforce the rules concerning non-shortcut key presses.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Whether the important-notes control had focus is recorded on every command key,
            // before any other handling.
            focusOnImportantNotes = this.ActiveControl == ImportantNotes;

            if (ImportantNotes.Visible)
            {
                // While the notes panel is visible, Return or Escape hides it and the key is
                // consumed; all other keys go to the base handling.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }

            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Acts only when a bolted custom-fields form is visible, this form is not active and a
        /// left-button parent notification arrives. A click over a toolbar button or top-level menu
        /// item is then handled here and the message is not passed on.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            /**
             * The following code is added as a temperory hack !!!!
             * conversion of UserDefinedFields form has resulted in a strange problem where user clicks on toolstrip buttons or menus 
             * located on the parent form (when child form is visible) even though it is supposed to work without problems.
             * This hack checks for some conditions and blocks them from executing on the parent form.
             */

            if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible && m.Msg == WM_PARENTNOTIFY)
            {
                /**
                 * If one the validation checks fail then send Lbutton click to child form
                 * Valiations -
                 * 1. If this form is not Active
                 * 2. If Mouse/LButton click is sent and child form is on top
                 * 3. If Mouse/LButton click is sent on buttons on this form..unfortunately when we do this we cannot 
                 *    set the focus on the child form.
                 * */
                if (m.WParam.ToInt32() == WM_LBUTTONDOWN && Form.ActiveForm != this)
                {
                    // The screen cursor position is turned into client coordinates to find which
                    // direct child control lies under the click.
                    System.Drawing.Point pt = System.Windows.Forms.Cursor.Position;
                    System.Drawing.Point clt = this.PointToClient(pt);

                    System.Windows.Forms.Control ctrl = this.GetChildAtPoint(clt);
                    if (ctrl is MBToolBar)
                    {
                        MBToolBar toolbar = ctrl as MBToolBar;

                        clt = toolbar.PointToClient(pt);

                        //Check other toolbar buttons
                        foreach (object tItem in toolbar.toolStrip_CommandButtons.Items)
                        {
                            if (tItem is ToolStripButton)
                            {
                                ToolStripButton tsi = tItem as ToolStripButton;
                                // Command button bounds are relative to their strip, so X is
                                // shifted by the strip's Left before testing against the
                                // toolbar-relative point; Y is used unchanged.
                                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(tsi.Bounds.X + toolbar.toolStrip_CommandButtons.Left,
                                                                                             tsi.Bounds.Y,
                                                                                             tsi.Bounds.Width,
                                                                                             tsi.Bounds.Height);
                                if (tsi != null && rect.Contains(clt))
                                {
                                    // mouse_event is called with the client point, then the method
                                    // returns, skipping base.WndProc and the skipBtnCmd reset.
                                    mouse_event(6u, (uint)clt.X, (uint)clt.Y, 0, 0);
                                    return;
                                }
                            }
                        }

                        //check command buttons
                        foreach (object tItem in toolbar.toolStrip_DataControl.Items)
                        {
                            if (tItem is ToolStripButton)
                            {
                                ToolStripButton tsi = tItem as ToolStripButton;
                                var sourceRect = tsi.Bounds;
                                // Data-control button bounds are tested unshifted against the same
                                // toolbar-relative point.
                                if (sourceRect.Contains(clt))
                                {
                                    mouse_event(6u, (uint)clt.X, (uint)clt.Y, 0, 0);
                                    return;
                                }

                            }
                        }


                    }
                    else if (ctrl is MenuStrip)
                    {
                        MenuStrip ms = ctrl as MenuStrip;

                        // Only top-level menu items are tested, in menu-strip coordinates.
                        clt = ms.PointToClient(pt);
                        //// Condition to validate if it is main menu item.
                        foreach (object mItem in ms.Items)
                        {
                            if (mItem is ToolStripMenuItem)
                            {
                                ToolStripMenuItem tsi = mItem as ToolStripMenuItem;
                                var mainMenuRect = tsi.Bounds;
                                if (mainMenuRect.Contains(clt))
                                {
                                    // An item with a submenu opens it; a leaf item runs its click
                                    // directly.
                                    if (tsi.HasDropDownItems)
                                    {
                                        tsi.ShowDropDown();
                                        return;
                                    }
                                    else
                                    {
                                        tsi.PerformClick();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every message not handled above reaches the base handler, and skipBtnCmd is cleared
            // after it.
            base.WndProc(ref m);
            skipBtnCmd = false;
        }

        /// <summary>
        /// Walks submenus recursively and attaches the F7 key handler to each dropdown that has a
        /// tagged leaf item. The handler is attached once, however many tagged items the dropdown
        /// has. RemoveMenuItemHandlers follows the same path to detach it.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int idx = 0; idx < menuItem.DropDownItems.Count; idx++)
            {
                if (!(menuItem.DropDownItems[idx] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[idx] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)(menuItem.DropDownItems[idx])).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)(menuItem.DropDownItems[idx]));
                        }
                        else if (menuItem.DropDownItems[idx].Tag != null)
                        {
                            // Removing before adding keeps a single subscription per dropdown,
                            // even when the method runs again on the same menu.
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same recursion as AddMenuItemHandlers. Removing a handler that was never
        /// attached does nothing, so it is harmless on menus that were not set up.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int idx = 0; idx < menuItem.DropDownItems.Count; idx++)
            {
                if (!(menuItem.DropDownItems[idx] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[idx] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)(menuItem.DropDownItems[idx])).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)(menuItem.DropDownItems[idx]));
                        }
                        else if (menuItem.DropDownItems[idx].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// F7 inside a dropdown menu sets option security for that dropdown. The indicator is
        /// refreshed only while security view is showing.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F7)
            {
                ToolStripDropDownMenu senderComponent = (ToolStripDropDownMenu)sender;
                FormManager.SetOptionSecurity(senderComponent);
                if (this.IsShowingSecurity)
                {
                    //Set the form to Disable and apply the Red Square indicator
                    FormManager.UpdateSecurityIndicatorForMenuItem(this, senderComponent);
                }
            }
        }
        #endregion Custom Code

        #region Upgrade Support
        /// <summary>
        /// Lazily creates the default instance, and creates a new one after the previous instance
        /// has been disposed; the setter replaces it directly.
        /// </summary>
        public static Frm3_5 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag is raised around construction so the constructor adopts the new
                    // object as the default instance.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm3_5();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set { m_vb6FormDefInstance = value; }
        }

        /// <summary>
        /// Picks the default instance if none exists yet, then runs designer set-up followed by the
        /// control-array initializers.
        /// </summary>
        public Frm3_5()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Outside DefInstance, a form becomes the default only when its type declares
                    // the assembly entry point; any exception from this check is logged and no
                    // default is set.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            // isInitializingComponent is true only while InitializeComponent runs.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            // The control-array initializers run only after InitializeComponent has returned.
            InitializeJob_Cmb();
            InitializeCmb_Lst();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Sht();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeFrame1();
            InitializeText1();
            InitializeMnu_Pop();
            InitializeBtn_Gtx();
        }

        #endregion
        #region Windows Form Designer generated code
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Designer components are disposed only on an explicit Dispose call, before the base
            // class releases its own resources.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];

        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        #endregion

    }
}
#endregion
