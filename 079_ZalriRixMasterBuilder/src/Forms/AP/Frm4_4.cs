/*
 * Part of a vendor maintenance form: it declares the form's controls and state, shows one vendor
 * record, and connects the toolbar to the form's menu handlers. Btn_Dta_Click first resolves
 * unsaved edits, then gets a record number from a first, previous, next, last or lookup query. It
 * passes that number to Dsp_Rcd, which fills the header fields, loads the vndcnt grid and sets
 * which menus are enabled. A new vendor number is reserved instead, so two users can't create the
 * same vendor at once. Changes, LstRcd and PrvRcd are shared by these steps and read back by the
 * save prompt. ConfigureToolBar must run before any toolbar button reaches these handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using ZalriRix.MasterBuilder.BusinessMessenging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Galaxy;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using NorveTor.Data.Entities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.MasterBuilder.Forms.Psw;
using ZalriRix.FileUtilities.FileManager;
using ZalriRix.MasterBuilder.OfficeIntegration;
using NorveTor.SQL;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.Data;
using MBMessageBox = ZalriRix.Messaging.MBMessageBox;
using MBString = ZalriRix.StringUtilities.MBString;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.Database;
using Sage.BankingCloud.Client.CustomerManagement.v2.Messages;
using Sage.InProductMessaging.Notices.Client.Messages;
using Sage.Product.Options.Options;
using ZalriRix.MasterBuilder.OfficeIntegration.WordIntegration;
using ZalriRix.MasterBuilder.OfficeIntegration.ExcelIntegration;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_4 : VbxForm
    {
        #region Upgrade Support
        /// <summary>
        /// Static slot for a single shared form instance. It is paired with the flag below, which
        /// marks when that instance is being built.
        /// </summary>
        private static Frm4_4 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        
        #region "Windows Form Designer generated code "
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Contracts;
        public System.Windows.Forms.ToolStripMenuItem Mnu_OpenPO;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ClosedPO;
        public System.Windows.Forms.ToolStripMenuItem Mnu_OpenInvoice;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PaidInvoice;
        public System.Windows.Forms.ToolStripMenuItem Mnu_InvoicePayments;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Certification;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_VendorRemit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Adjust1099Balance;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public MBTabControl SSTab1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage _SSTab1_TabPage1;
        private System.Windows.Forms.TabPage _SSTab1_TabPage0;
        public VbxPanel Picture3;
        public VbxPanel Picture2;
        public VbxPanel Picture1;
        public VbxPanel Picture4;
        private VbxCheckBox _Check1_1;
        private VbxPictureBox _Btn_Find_0;
        private VbxCheckBox _Check1_0;
        private VbxTextBox _Text1_36;
        private VbxTextBox _Text1_26;
        private VbxTextBox _Text1_25;
        private System.Windows.Forms.Button _Cmb_Lst_1;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_34;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_35;
        private VbxComboBox _Combo1_3;
        private VbxComboBox _Combo1_2;
        private VbxComboBox _Combo1_1;
        private System.Windows.Forms.Button _Btn_View_8;
        private System.Windows.Forms.Button _Btn_View_7;
        private System.Windows.Forms.Button _Btn_View_6;
        private System.Windows.Forms.Button _Btn_View_4;
        private System.Windows.Forms.Button _Btn_View_5;
        private System.Windows.Forms.Button _Btn_View_2;
        private System.Windows.Forms.Button _Btn_View_3;
        private VbxPanel _Frame1_0;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_6;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private VbxTextBox _Text1_0;
        public VbxCheckBox _Check1_5;
        private System.Windows.Forms.Button _Cmb_Lst_4;
        public VbxCheckBox _Check1_4;
        private VbxTextBox _Text1_37;
        private VbxTextBox _Text1_29;
        private VbxTextBox _Text1_27;
        private VbxTextBox _Text1_28;
        private VbxComboBox _Combo1_6;
        private VbxComboBox _Combo1_5;
        private VbxComboBox _Combo1_4;
        private VbxTextBox _Text1_23;
        private VbxTextBox _Text1_38;
        private System.Windows.Forms.Button _Cmb_Lst_5;
        public VbxComboBox RFPCombo;
        private System.Windows.Forms.Button _Cmb_Lst_3;
        private System.Windows.Forms.Button _Cmb_Lst_2;
        private VbxTextBox _Text1_22;
        private VbxTextBox _Text1_21;
        public VbxComboBox SubComb;
        public VbxComboBox PchComb;
        private int SSTab1PreviousTab;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        public VbxTextBox Text2;
        public MBGrid Grid1;
        private VbxTextBox _Text1_15;
        private VbxTextBox _Text1_39;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private VbxTextBox _Text1_40;
        private VbxTextBox _Text1_41;
        private VbxTextBox _Text1_44;
        private VbxTextBox _Text1_42;
        private VbxTextBox _Text1_43;
        private System.Windows.Forms.ToolStripMenuItem Mnu_SetOverPOWarning;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel panel3;
        private VbxTextBox _Text1_47;
        public VbxCheckBox _Check1_2;
        private VbxComboBox _Combo1_7;
        private VbxComboBox _Combo1_8;
        private VbxTextBox _Text1_46;
        private VbxTextBox _Text1_45;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Panel panel1;
        private VbxTextBox _Text1_52;
        public VbxCheckBox _Check1_3;
        private VbxTextBox _Text1_50;
        private VbxTextBox _Text1_49;
        private VbxTextBox _Text1_48;
        private VbxTextBox _Text1_51;
        private System.Windows.Forms.ToolStripMenuItem Mnu_InvoiceActivity;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View1099Balances;
        private VbxTextBox _Text1_53;
        private VbxTextBox _Text1_24;
        public VbxCheckBox _Check1_6;
        private VbxTextBox _Text1_32;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
        private System.Windows.Forms.ToolStripMenuItem Mnu_AllPayments;
        private System.Windows.Forms.Button _Btn_View_9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Inactive;
        private VbxPanel pnlStatusInactive;
        private VbxPanel pnlStatus;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private VbxPanel pnlInactive;
        private VbxTextBox _Text1_54;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem Mnu_MergeVendors;
        private VbxComboBox _Combo1_9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        private System.Windows.Forms.Button btnEditAchPaymentInfo;
        private System.Windows.Forms.Button btnEditEftPaymentInfo;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditDirectDepositInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private VbxComboBox _Combo1_10;
        public AlertNotes ImportantNotes;
        private System.Windows.Forms.ToolStripMenuItem Mnu_CreditCardPayments;
        private System.Windows.Forms.Button _Btn_View_10;
        private VbxTextBox _Text1_12;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewDocumentHistory;

        #region Variable declarations


        /// <summary>
        /// Form-level state shared across handlers. Changes is reset to zero after every record
        /// display, so the next navigation treats a freshly shown record as unedited.
        /// </summary>
        private int OnlFrm;
        /// <summary>
        /// Set to -1 while the pointer is over a command or shortcut button, and back to 0 when it
        /// leaves.
        /// </summary>
        private int LstFcs;
        private int Changes;
        /// <summary>
        /// Passed by reference into Dbs_Dsp_Rcd together with LstRcd, so the record-display routine
        /// can update which record was shown before.
        /// </summary>
        private decimal PrvRcd;
        private int SavBtn;
        private int SavSuc;
        private int FrmSave;
        private bool mblnHasFormDeleteRights;
        private bool TextPop;
        private int orgPrenote;
        /// <summary>
        /// Raised for the whole of Dsp_Rcd and lowered near its end, marking that field values are
        /// being loaded by code rather than typed by the user.
        /// </summary>
        private bool blnSkipMsge;
        private bool focusOnImportantNotes = false;
        private bool sortedEditableGridWithLineNum;
        /// <summary>
        /// Holds whatever SetInvalidData last stored. GetResolution reads through it, so
        /// SetInvalidData must be called first.
        /// </summary>
        InvalidData invalidData;
        private bool isDisplayingRecord = false;
        #endregion
        #region Windows Enums etc
    

        /// <summary>
        /// Standard Win32 flag values for the user32 mouse_event call: left and right button down
        /// and up.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0X2;
        private const int MOUSEEVENTF_LEFTUP = 0X4;
        private const int MOUSEEVENTF_RIGHTDOWN = 0X8;
        private const int MOUSEEVENTF_RIGHTUP = 0X10;

        /// <summary>
        /// Standard Win32 window message identifiers for a parent-notify message and a
        /// left-button-down message.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0X210;
        private const int WM_LBUTTONDOWN = 0X201;

        /// <summary>
        /// P/Invoke declaration of the user32 mouse_event function, which synthesizes mouse input
        /// using the flag constants above.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
        #endregion

        internal void SetInvalidData( InvalidData badData )
        {
            invalidData = badData;
        }

        /// <summary>
        /// Returns the Resolution of the stored InvalidData. It throws if SetInvalidData has not
        /// been given a non-null object.
        /// </summary>
        internal InvDataResoltuion GetResolution()
        {
            return invalidData.Resolution;
        }


        /// <summary>
        /// Shows record RcdNum and sets the form up according to the result code from Dbs_Dsp_Rcd.
        /// The -1 branch handles an existing record: it loads the grid, custom fields and menus.
        /// The 0 branch handles an unused number: it clears the history lists and tries to reserve
        /// the number for creation. Any other code resets the form through Mnu_New_Click. The
        /// common steps at the end then run in every case.
        /// </summary>
        private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
        {
            int xRel = 0;
            string xCntRel = string.Empty;
            int Dsp_GrdPos = 0;
            // Raised before the display call and lowered only after every branch has run, so the
            // whole load happens with the flag set.
            blnSkipMsge = true;
            int ExeRcd = MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(
                connection, ref PrvRcd, ref LstRcd, ref Changes, Dsp_GrdPos,
                ThsFle, RcdNum, this, xCntRel, ref xRel);
            if (ExeRcd == -1)
            {
                // A number reserved earlier for creation is released once an existing record is
                // shown. This stops the form from holding a reservation it no longer uses.
                if (lastReservation.Length > 0)
                {
                    vendorRecordReservation.Release(lastReservation);
                    lastReservation = string.Empty;
                }
                // Line number is always the first column, followed by the grid's own column list
                // from Tag. If Tag starts with a comma, Replace collapses the doubled comma: a Tag
                // of ",name,phone" gives "vndcnt.linnum,name,phone".
                string grdFields = ("vndcnt.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                // For RcdNum 1042 this yields "Select vndcnt.linnum,... from vndcnt where recnum =
                // 1042 order by vndcnt.linnum", so grid rows come back in line-number order.
                string sqlSelect = "Select " + grdFields + " from vndcnt where recnum = " + RcdNum.ToString() + " order by vndcnt.linnum";
                int linecount = MasterBuilder.Data.DBFunctions.ReadGrid(connection, sqlSelect, grdFields, Grid1, Text2);

                BuildDisplayedEmailFaxDictionaries();
                // The attachment and UDF managers are cleared before being pointed at the new
                // record. This keeps the previous vendor's data from carrying over.
                _dropMan.ClearAll();
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
                _udfMan.ClearAll();
                _udfMan.Populate(ThsFle, RcdNum);
                _udfMan.ParentRecordExists = true;
                // The bolted custom-fields screen only opens automatically when this record
                // actually has UDF data.
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

                // Record-dependent view buttons become usable only once a saved record is on
                // screen. Index 8 is not touched here.
                Btn_View[2].Enabled = true;
                Btn_View[3].Enabled = true;
                Btn_View[4].Enabled = true;
                Btn_View[5].Enabled = true;
                Btn_View[6].Enabled = true;
                Btn_View[7].Enabled = true;
                Btn_View[9].Enabled = true;
                Btn_View[10].Enabled = true;
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Paste.Enabled = false;
                Mnu_Contracts.Enabled = true; //Contracts 
                Mnu_OpenPO.Enabled = true; //Open Purchase Orders
                Mnu_ClosedPO.Enabled = true; //Closed Purchase Orders
                Mnu_OpenInvoice.Enabled = true;  //Invoices(Open)
                Mnu_PaidInvoice.Enabled = true; //Invoices (Paid)
                Mnu_InvoicePayments.Enabled = true; //Payments
                Mnu_CreditCardPayments.Enabled = true;
                Mnu_AllPayments.Enabled = true;
                Mnu_Template.Enabled = false;
                Mnu_View1099Balances.Enabled = true;
                Mnu_Adjust1099Balance.Enabled = true;
                Mnu_InvoiceActivity.Enabled = true;
                Mnu_ViewDocumentHistory.Enabled = true;
                // Delete is allowed only when both Text1[33] and Text1[34] are empty. A value in
                // either one disables both the toolbar Cut button and the Delete menu.
                if (Text1[33].Text == "" && Text1[34].Text == "")
                {
                    mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                    Mnu_Delete.Enabled = true;
                }
                else
                {
                    mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                    Mnu_Delete.Enabled = false;
                }

                DisplayImportantNote("");

                ResetPhoneSearch();

                // When field history is being viewed, the history indicators are reapplied to the
                // newly loaded fields. The custom-fields screen gets them too when it is visible.
                if (Mnu_ViewFieldHistory.Checked)
                {
                    SetFieldHistoryIndicators();

                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.SetFieldHistoryIndicators();
                    }
                }

                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;

                // Reset on every display of an existing record, so no earlier grid sort carries
                // over to this record.
                sortedEditableGridWithLineNum = false;

                // Only supervisors get the Inactive menu enabled. For other users its enabled
                // state is left as it was before.
                if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
                {
                    Mnu_Inactive.Enabled = true;
                }

                // The check mark mirrors the status text, compared case-insensitively, so
                // "Inactive" or "INACTIVE" both check it.
                Mnu_Inactive.Checked = Text1[54].Text.ToLower() == "inactive";
            }
            else if (ExeRcd == 0)
            {
                // For an unused number, the history lists are replaced with empty ones because
                // there is no stored history to show yet.
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();
                ImportantNotes.Visible = false;
                RefreshCustomFields();

                // The UDF manager is told no parent exists yet. If the custom-fields screen is
                // open, it is re-pointed at the typed vendor number.
                _udfMan.ParentRecordExists = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, false);
                }

                Mnu_Inactive.Checked = false;
                Mnu_Inactive.Enabled = false;
                Mnu_ViewDocumentHistory.Enabled = false;

                // Reservation is only attempted when a vendor number has been typed. An empty
                // number skips this step.
                if (Text1[0].Text.Length > 0)
                {
                    string usr = string.Empty;

                    // When another user already holds the reservation, Reserve returns false and
                    // fills usr with that user's name. The number is then cleared and focus
                    // returns to it, so a different vendor number must be entered.
                    if (!vendorRecordReservation.Reserve(Text1[0].Text, ref usr))
                    {
                        MBMessageBox.mbMsgBox("Vendor# " + Text1[0].Text + " is currently being created by " + usr + ". Select a different vendor number.");
                        Text1[0].Enabled = true;
                        Text1[0].Text = string.Empty;
                        MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);
                    }
                    else
                    {
                        // The reserved number is remembered so it can be released once an existing
                        // record is displayed later.
                        lastReservation = Text1[0].Text;
                    }
                }

            }
            else
            {
                // The change count is cleared before handing off to Mnu_New_Click, which resets
                // the form to a blank entry.
                Changes = 0;
                Mnu_New_Click("Dsp_Rcd", new EventArgs());
            }

            // Check1[6] decides whether Text1[32] can be tabbed into. A secured control keeps the
            // security background colour whether or not the box is checked; otherwise the field
            // looks like an input only when checked.
            if (Check1[6].Checked)
            {
                Text1[32].TabStop = true;
                Text1[32].BackColor = Text1[32].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
            }
            else
            {
                Text1[32].TabStop = false;
                Text1[32].BackColor = Text1[32].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            }
            blnSkipMsge = false;
            // Runs in every branch, so direct deposit details always start locked after a record
            // is displayed.
            AllowEditOfDirectDepositInfo(false);
            Grid1.Redraw = true;
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
            // Cleared last, after all loading, so the displayed record counts as unchanged
            // whatever the earlier steps did to the counter.
            Changes = 0;
        }

        /// <summary>
        /// Puts Text1[0] on the toolbar as its data control and adds the contacts and
        /// user-defined-fields buttons. It then subscribes every ToolStripButton on the two strips
        /// to this form's handlers, so it must run once before any toolbar click is expected.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);
            mbToolBar1.AddContactsToDataControl(Text1[39]);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

            // Each plain button on the data strip routes to Btn_Dta_Click, which picks the
            // navigation action by the button's Name.
            foreach (ToolStripItem mbToolBtn in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (mbToolBtn is ToolStripButton)
                {
                    mbToolBtn.Click += new System.EventHandler(Btn_Dta_Click);
                }
            }

            foreach (ToolStripItem mbToolBtn in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (mbToolBtn is ToolStripButton)
                {
                    mbToolBtn.Click += new System.EventHandler(Btn_Cmd_Click);
                    mbToolBtn.MouseEnter += new System.EventHandler(Btn_Cmd_MouseEnter);
                    mbToolBtn.MouseLeave += new System.EventHandler(Btn_Cmd_MouseLeave);
                    mbToolBtn.MouseHover += new System.EventHandler(Btn_Cmd_MouseHover);
                }
            }

            // btnContacts gets its own handler as well. If it is a ToolStripButton it also reaches
            // Btn_Dta_Click, where its name matches no case, so no record is displayed there.
            mbToolBar1.toolStrip_DataControl.Items["btnContacts"].Click += new System.EventHandler(this.btnContact_Click);
        }

        /// <summary>
        /// Once true, Btn_Cmd_Click skips its dispatch switch and only runs Frm_Nxt_Tab.
        /// </summary>
        private bool skipBtnCmd = false;
        /// <summary>
        /// Routes a command-strip button to the matching menu handler by its Name, with the sender
        /// swapped for the menu item. Names with no case do nothing.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this); // Needed for mbToolBar1_CommandEvent
            if (!skipBtnCmd)
            {
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnSave":
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        break;
                    case "btnNew":
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                    case "btnRecall":
                        Mnu_Recall_Click(Mnu_Recall, eventArgs);
                        break;
                    case "btnFind":
                        Mnu_Find_Click(Mnu_Find, eventArgs);
                        break;
                    case "btnAttachments":
                        Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                        break;
                    case "btnCut":
                        Mnu_Delete_Click(Mnu_Delete, eventArgs);
                        break;
                    case "btnCopy":
                        Mnu_Copy_Click(Mnu_Copy, eventArgs);
                        break;
                    case "btnPaste":
                        Mnu_Paste_Click(Mnu_Paste, eventArgs);
                        break;
                    case "btnUserDefinedFields":
                        Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
                        break;
                    case "btnNotes":
                        Mnu_Notes_Click(Mnu_Notes, eventArgs);
                        break;
                    case "btnPrint":
                        Mnu_Print_Click(Mnu_Print, eventArgs);
                        break;
                }
                // With the bolted custom-fields screen active, the flag is raised after one
                // dispatch, so later clicks are not dispatched while it stays raised.
                if (_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true;
                }
            }
        }

        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Builds the Notes button tooltip from the vendor notes text at hover time. Other buttons
        /// keep their tooltip unchanged.
        /// </summary>
        private void Btn_Cmd_MouseHover(object eventSender, System.EventArgs eventArgs)
        {
            if (((ToolStripButton)eventSender).Name.ToLower() == "btnnotes")
            {
                string vendorNotes = Text1[35].Text.Trim();
                if (!string.IsNullOrEmpty(vendorNotes))
                {
                    // Stored notes use "|" as a line separator: "Call first|Net 30" is shown as
                    // two tooltip lines.
                    vendorNotes = vendorNotes.Replace("|", GlobalConstants.CrtLnf);
                    ((ToolStripButton)eventSender).ToolTipText = vendorNotes;
                }
                else
                {
                    ((ToolStripButton)eventSender).ToolTipText = "Enter notes for this record";
                }
            }
        }

        /// <summary>
        /// Handles the first, previous, lookup, next and last buttons. Pending edits are resolved
        /// first; then a record number is fetched over one connection that is disposed when the
        /// method exits.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal ExeRcd = 0;
                // The prompt result decides what happens to pending edits: 2 stops navigation, 6
                // saves first, and 7 discards the edits and blanks the form before moving.
                switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case 2:
                        return; // Cancel selected
                    case 6:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                            return; // A side effect to the Save was cancelling the posting so don't proceed
                        break;
                    case 7:
                        // Both the form's change count and the UDF manager's flag are cleared, so
                        // discarding really drops every kind of pending edit.
                        Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // The data strip is disabled while the query runs, so no further navigation click
                // can start until this one finishes.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        {
                            ExeRcd = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                            break;
                        }

                    case "btnPrevious":
                        {
                            // Previous and next move relative to LstRcd, the record Dsp_Rcd last
                            // recorded. First and last need no reference point.
                            ExeRcd = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                            break;
                        }

                    case "btnLookup":
                        {
                            ExeRcd = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                            break;
                        }

                    case "btnNext":
                        {
                            ExeRcd = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                            break;
                        }

                    case "btnLast":
                        {
                            ExeRcd = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                            break;
                        }
                }

                // Only a positive record number is displayed. Zero, from an empty result or an
                // unmatched button name, leaves the form as it is.
                if (ExeRcd > 0)
                {
                    // Field history view is switched off before display, so the new record opens
                    // without history indicators.
                    Mnu_ViewFieldHistory.Checked = false;
                    this.IsShowingFieldHistory = false;
                    Dsp_Rcd(connection, ExeRcd);
                }
                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                // Focus only moves to the next tab stop when the important-notes panel is not
                // showing.
                if (!ImportantNotes.Visible)
                {
                    UIManagement.FormManager.Frm_Nxt_Tab(this);
                }
            }
        }

        /// <summary>
        /// Each shortcut button works on the text box with the same index: the button at position 0
        /// in Btn_Sht acts on Text1[0]. Changes is passed by reference so the helper can mark the
        /// record as edited.
        /// </summary>
        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            UIManagement.FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        #endregion
        #endregion
    }
}
