/*
 * Loads a payable invoice into the form, checks a subcontract number typed on it, and reads ledger
 * account settings. Dsp_Rcd first clears per-record state. It then asks Dbs_Dsp_Rcd to fill the
 * header and branches on the result: an existing record gets its lines, its status combo and its
 * menu and toolbar states set from that status; a new record gets empty history and custom fields;
 * any other result starts a new record. Is_Valid_Ctc looks up the subcontract in Text1[4] and
 * copies its vendor, job, phase, description, retention rate and open lines into the header fields
 * and Grid1. The methods share the Text1 control array, the Changes counter and the posted-record
 * fields, so which control index holds which value matters throughout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VBRuntime;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.UI;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.GUIControls;
using ZalriRix.MasterBuilder.IRManager;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using AppInit = ZalriRix.MasterBuilder.AppInit;
using Data = ZalriRix.MasterBuilder.Data;
using MBMessageBox = ZalriRix.Messaging.MBMessageBox;
using BL.ContractorClassic.BusinessLogic.Vendors;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Staff;
using ZalriRix.MasterBuilder.Forms.GL;
using Sage.Foundation.Common.Validation;
namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_2 : VbxForm
	{
        /// <summary>
        /// Displays record RcdNum. Dbs_Dsp_Rcd's return value picks the path: -1 loads an existing
        /// record in full, 0 takes the new-record path, and any other value clears Changes and
        /// calls New_Rcd.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
            string DirTot = string.Empty;
            // Clears everything tied to the previous record first. _payableInvoiceDisplayed is
            // only rebuilt further down, when editing posted transactions is enabled and Text1[0]
            // holds a value, so in every other case it stays null.
            _payableInvoiceDisplayed = null;
            _payableInvoiceToVoid = null;
            _userCanEditPostedRecord = false;
            _udfMan.EditedRecordToVoid = 0;
            _udfMan.APInvoiceVendor = 0;
            taxablePOLines.Clear();
            // Stays 0 unless the record is found, because the status is only read on the found
            // path.
            int tmpCode = 0;
            // For ProductEdition.S100Classic the full list of invoice types is loaded only when
            // the record already exists in ThsFle. When there is no record number, the standard
            // list is loaded near the end of this method instead.
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.S100Classic)
            {
                //Extract Accounts Payable invoice types

                bool exists = MiddleMan.RecordExists(connection, ThsFle, RcdNum.ToString(), "recnum");
                if (exists)
                {
                    LoadAllInvoiceTypes();
                }
            }
            int Rejected = -1;

            // PrvRcd, LstRcd, Changes and Rejected are passed by reference, so Dbs_Dsp_Rcd can
            // update the form's navigation and change state while it fills the header controls.
            int Result = Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, DirTot, ref Rejected);
            if (Result == -1)
            {
                // Points the drop manager at the parent values, taken from Text1[5], Text1[0] and
                // the trimmed Text1[1], before the custom fields are loaded for the same record.
                _dropMan.ClearAll();
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[5].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
                DisplayImportantNote("");
                _udfMan.ClearAll();
                _udfMan.Populate(ThsFle, RcdNum);
                _udfMan.ParentRecordExists = true;
                // The custom field screen only opens automatically when this is a bolted entry
                // screen and the record has custom field data.
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, true);
                }
            }

            decimal Ttl = 0;
            if (Result == -1)
            {
                // Puts the line number column in front of the column list kept in Grid1.Tag. The
                // Replace removes the empty entry that appears when Tag starts with a comma. For
                // example, a Tag of ",dscrpt,qty" gives "apivln.linnum,,dscrpt,qty", which becomes
                // "apivln.linnum,dscrpt,qty".
                string GrdSqf = "apivln.linnum," + (string)Grid1.Tag;
                GrdSqf = GrdSqf.Replace(",,", ",");
                // Ordering by linnum keeps the grid rows in stored line order.
                string ThsGrd = "Select " + GrdSqf + " from apivln where recnum = " + RcdNum + " order by apivln.linnum";
                bool oneLine = true;
                Ttl = Data.DBFunctions.ReadGrid(connection, ThsGrd, GrdSqf, Grid1, Text2, oneLine);

                // The freight variance fields (24/49 and 26/50) get the window color only when the
                // allow-freight-variance menu is checked, nothing has been paid (Text1[13] is
                // empty), the period is above 0 and the amount is zero. Otherwise they get the
                // form's back color. A field under security keeps the security color in every
                // case.
                if (Mnu_AllowFreightVar.Checked && Text1[13].Text.Length == 0 && MBString.Str_Num_Val(Text1[29].Text) > 0)
                {
                    if (Math.Abs(MBString.Str_Num_Val(Text1[24].Text)) == 0)
                    {
                        Text1[24].BackColor = Text1[24].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                        Text1[49].BackColor = Text1[49].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                    }
                    else
                    {
                        Text1[24].BackColor = Text1[24].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                        Text1[49].BackColor = Text1[49].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                    }
                    if (Math.Abs(MBString.Str_Num_Val(Text1[26].Text)) == 0)
                    {
                        Text1[26].BackColor = Text1[26].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                        Text1[50].BackColor = Text1[50].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                    }
                    else
                    {
                        Text1[26].BackColor = Text1[26].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                        Text1[50].BackColor = Text1[50].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                    }
                }
                else
                {
                    Text1[24].BackColor = Text1[24].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                    Text1[49].BackColor = Text1[49].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                    Text1[26].BackColor = Text1[26].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                    Text1[50].BackColor = Text1[50].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                }

                // Text1[37] holds the posting year and Text1[29] the period. They are turned into
                // the calendar month and year shown in Text1[35].
                int TmpInt = (int)MBString.Str_Num_Val(Text1[37].Text);
                int TmpAgn = (int)MBString.Str_Num_Val(Text1[29].Text);
                Text1[35].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, TmpInt, TmpAgn, true);
                // The status comes straight from acpinv for this record number. int.Parse throws
                // if the returned text is not a whole number.
                tmpCode = int.Parse(MiddleMan.GetField(connection, "acpinv", "status", MBString.Str_Num_Val(Text1[0].Text).ToString(), "RecNum"));
                // Statuses 1 to 3 can be edited, and the list index is the status minus one. For
                // example, status 3 selects index 2, "3 - Dispute". A status of 0 gives index -1,
                // which leaves nothing selected.
                if (tmpCode < 4)
                {
                    PayInvCmb[1].Items.Clear();
                    PayInvCmb[1].Items.Add("1 - Open");
                    PayInvCmb[1].Items.Add("2 - Review");
                    PayInvCmb[1].Items.Add("3 - Dispute");
                    PayInvCmb[1].SelectedIndex = tmpCode - 1;
                    // The payment history button and menu are enabled only if at least one acppmt
                    // row has this record number.
                    string SqlSels = "Select recnum From acppmt Where Recnum = " + MBString.Str_Num_Val(Text1[0].Text);
                    if (MiddleMan.Dbs_Qry_Cnt(connection, SqlSels) == 0)
                    {
                        Btn_View[2].Enabled = false;
                        Mnu_History.Enabled = false;
                    }
                    else
                    {
                        Btn_View[2].Enabled = true;
                        Mnu_History.Enabled = true;
                    }

                    // Delete is offered only when nothing is paid (Text1[13] is empty), Text1[55]
                    // is empty, and either the period is non-zero or the record is a holdback
                    // bill.
                    if (Text1[13].Text.Length == 0 && Text1[55].Text.Length == 0)
                    {
                        if (MBString.Str_Num_Val(Text1[29].Text) != 0 || IsRecordHoldbackBill)
                        {
                            Mnu_Delete.Enabled = true;
                            mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                        }
                        else
                        {
                            Mnu_Delete.Enabled = false;
                            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                        }
                    }
                    else
                    {
                        Mnu_Delete.Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                    }

                    // C100-80872: GLPro+ users can not delete invoices that contain job costs.
                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.S100Classic &&
                        (MBString.Str_Num_Val(Text1[43].Text) != 0))
                    {
                        Mnu_Delete.Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                    }
                }

                // A paid invoice has its status locked and cannot be deleted, but its payment
                // history stays available.
                if (tmpCode == 4)
                {
                    PayInvCmb[1].Items.Clear();
                    PayInvCmb[1].Items.Add("4 - Paid");
                    PayInvCmb[1].SelectedIndex = 0;
                    PayInvCmb[1].Enabled = false;
                    Mnu_Delete.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                    Btn_View[2].Enabled = true;
                    Mnu_History.Enabled = true;
                }

                // A void invoice has its status locked, and both delete and payment history are
                // turned off.
                if (tmpCode == 5)
                {
                    PayInvCmb[1].Items.Clear();
                    PayInvCmb[1].Items.Add("5 - Void");
                    PayInvCmb[1].SelectedIndex = 0;
                    PayInvCmb[1].Enabled = false;
                    Mnu_Delete.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                    Btn_View[2].Enabled = false;
                    Mnu_History.Enabled = false;
                }

                // These commands are turned off for every existing record, whatever its status.
                Mnu_Paste.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Period.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
                Mnu_AutoCost.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnSaveAutoCost", false);
                Mnu_Pay.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnSaveSetToPay", false);
                Mnu_Template.Enabled = false;




                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.S100Classic)
                {
                    //Disallow user to remodel a holdback bill into a standard, pay if or holdback release.
                    //Additionally hide the Sales Tax column for holdback bills since it is only for the release functionality.
                    if (IsRecordHoldbackBill)
                    {
                        PayInvCmb[2].Enabled = false;
                        SetHoldbackColumnVisible(false);
                        Mnu_SaveTmpl.Enabled = false;
                        Mnu_Copy.Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnCopy", false);
                    }
                    else
                    {
                        LoadStandardInvoiceTypes();
                        SetHoldbackColumnVisible(true);
                        Mnu_SaveTmpl.Enabled = true;
                        Mnu_Copy.Enabled = true;
                        mbToolBar1.SetCommandButtonEnablement("btnCopy", true);
                        // Text1[4] holds the subcontract number (see Is_Valid_Ctc). When it or
                        // Text1[3] has a value, the grid cell override display is turned off.
                        if (Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
                        {
                            DisplayGridCellOverride(false);
                        }
                    }
                    SetTaxAmountColumnsVisible(connection);
                }

                // Text1[31] is the ledger reference. Going to the transaction only makes sense
                // when it is filled.
                if (Text1[31].Text == "")
                {
                    Mnu_GoToTrans.Enabled = false;
                    Btn_View[3].Enabled = false;
                }
                else
                {
                    Mnu_GoToTrans.Enabled = true;
                    Btn_View[3].Enabled = true;
                }

                Comp.Enabled = false;

                // Variables are reset before the secondary payees are loaded. mstrOrgSecPay keeps
                // its own copy of the loaded SecPay value.
                Reset_Variables(false);
                SecPay = Load_Secondary_Payees(connection);
                mstrOrgSecPay = SecPay;
                GridManager.Grd_Set_Edt(Grid1, "apivln.prtdsc,apivln.usrdf1");
                // The enter-cell handler is called directly so that state depending on the current
                // cell matches the newly loaded grid.
                Grid1_EnterCell(Grid1, new System.EventArgs());

                GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
                RefreshGridFromPO.Enabled = false;
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();
                }

                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;

                // The status and total paid are kept in fields. The status is checked again below
                // before the period menu can be enabled.
                existingRecordStatus = tmpCode;
                existingRecordTotalPaid = MBString.Str_Num_Val(Text1[13].Text);
            }
            else if (Result == 0)
            {
                // A new record starts with empty field history lists.
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();
                ImportantNotes.Visible = false;
                //New record, so load empty sets of custom fields for display.
                RefreshCustomFields();
                _udfMan.ParentRecordExists = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, true);
                }
            }
            else
            {
                // Changes is cleared before New_Rcd so the form starts a new record without
                // pending edits.
                Changes = 0;
                New_Rcd(connection);
            }

            if (Text1[0].Text.Length > 0)
            {
                //Set the posting period button for things like the post to GL mode, SingleLedgerMode, etc.
                if (GlobalConstants.UsePeriodSetFromDate)
                {
                    mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
                }
                if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill)
                {
                    //A record could not be voided if a period has not been assigned to that invoice or credit memo
                    if (Text1[31].Text.Length > 0 && existingRecordStatus != 5 && MBString.Str_Num_Val(Text1[29].Text) > 0)
                    {
                        // C100-23656 Allow posting period to be changed w/o activating cash basis adjustment
                        if (Security.IsCurrentUserSupervisor || (FrmVoid == -1 && FrmSave == -1))
                        {
                            Mnu_Period.Enabled = true;
                            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
                        }
                    }

                    //Set the transaction object for the Posted Record Manager
                    _payableInvoiceDisplayed = new PayableInvoice();
                    // The posted-record object is built from the ledger reference (Text1[31]),
                    // period (Text1[29]) and posting year (Text1[37]), the same controls used
                    // above.
                    _payableInvoiceDisplayed.LedgerReference = MBString.Str_Num_Val(Text1[31].Text);
                    _payableInvoiceDisplayed.Period = (int)MBString.Str_Num_Val(Text1[29].Text);
                    _payableInvoiceDisplayed.PostingYear = (int)MBString.Str_Num_Val(Text1[37].Text);
                    _payableInvoiceDisplayed.InvoiceHasJobCostsFromTimeAndMaterialsBilling = InvoiceHasJobCostsFromTimeAndMaterialsBilling(connection, _payableInvoiceDisplayed.LedgerReference);
                }
            }
            //Load the standard invoices types & toggle the holdback column showing by default
            //This will cover the scenario where there's no ledger reference (and thus no doc pay linked)
            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.S100Classic)
            {
                LoadStandardInvoiceTypes();
            }
            // Cleared after every update made by this method, so that the values it wrote do not
            // leave the form marked as changed.
            Changes = 0;

            if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill)
            {
                //Enable the posted record button only if there's a transaction tied to the record
                Mnu_ViewRelatedRecords.Enabled = Text1[34].Text.Length > 0;

                // IsEditableRecord takes Mnu_Period.Enabled, so it must run after the period menu
                // state has been decided above.
                _userCanEditPostedRecord = LedgerProcessor.IsEditableRecord(Mnu_Period.Enabled, Text1[31].Text, FrmSave, FrmVoid);
            }
            // Lets queued window messages be processed so the form repaints before the caller
            // continues.
            Application.DoEvents();
        }

        /// <summary>
        /// Checks the subcontract number in Text1[4] and, if it is accepted, fills the invoice from
        /// the subcontract. The lookup only runs when the number is not blank and the invoice is
        /// new (Text1[0] is zero) or a voided invoice is being re-entered. Otherwise it returns
        /// true without touching the form. It returns false when the subcontract is not found, the
        /// user lacks job access, the vendor differs after payments, the status is 2, or the user
        /// declines the Bid/Closed reminder.
        /// </summary>
        private bool Is_Valid_Ctc()
		{
		    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                bool tmpBol = false;
                string SbcAut = string.Empty;
                string SbcJob = string.Empty;
                string SbcPhs = string.Empty;
                string SbcVnd = string.Empty;
                string SbcNme = string.Empty;
                string SbcDsp = string.Empty;
                string RetPct = string.Empty;
                int SbcRvs = 0;
                string SqlSel = string.Empty;
                string Sbcrec = string.Empty;
                string SbCtc = string.Empty;
                string SbcRec = string.Empty;
                // True while a voided invoice is being replaced (_payableInvoiceToVoid has a
                // record number above 0). In that case the check runs even though Text1[0] already
                // holds a number.
                bool BlnNew = _payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0;

                // See if contract number is valid

                SbCtc = Text1[4].Text.Trim().Substring(0, Math.Min(Text1[4].Text.Trim().Length, 20)).ToUpper();
                // The number is trimmed, cut to 20 characters, uppercased and padded back to 20
                // characters. For example, "ab-1" becomes "AB-1" followed by padding to width 20.
                SbCtc = MBString.Str_Pad_Wrd(SbCtc, 20, false);
                if (SbCtc.Trim().Length > 0 && (MBString.Str_Num_Val(Text1[0].Text) == 0 || BlnNew))
                {
                    // Compares against the uppercased stored number. Single quotes are doubled,
                    // and the literal adds one more space after the padded value.
                    string SqlSbc = "Select status,jobnum,phsnum,vndnum,dscrpt,rtnrte,recnum From subcon Where UCase$(ctcnum) = '" + SbCtc.Replace("'", "''") + " '";
                    string[] SbcAry = new string[8 + 1];
                    bool rowOnly = true;
                    RowData SbcRcd = MiddleMan_Extensions.ReadData(connection, SqlSbc, rowOnly);
                    List<string> SbcLns = SbcRcd.GetFieldData();
                    if (SbcLns.Count > 0)
                    {

                        // Only the first matching row is used. Its values are read from index 1:
                        // [1] status, [2] job, [3] phase, [4] vendor, [5] description, [6]
                        // retention rate, [7] record number.
                        SbcAry = MBString.ConvertToStringArray(SbcLns[0]);
                        decimal rec = MBString.Str_Num_Val(SbcAry[7]);
                        SbcRvs = (int)MBString.Str_Num_Val(SbcAry[1]);
                        if (GlobalConstants.UserSubjectToJobLevelSecurity && !JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(SbcAry[2])))
                        {
                            MBMessageBox.mbMsgBox("You don't have security access rights to the Job on this Subcontract.");
                            return false;
                        }

                        // If there's any payments on this invoice, then the vendor must be same as on the subcontract.
                        if (BlnNew && hasPayments && MBString.Str_Num_Val(SbcAry[4]) != MBString.Str_Num_Val(Text1[5].Text))
                        {
                            MBMessageBox.mbMsgBox("Unable to change to the selected Subcontract because it is for a different vendor. Changing vendors on an invoice is not allowed when payments have already been made.");
                            return false;
                        }

                        // Status 2 is rejected outright. Statuses 1 (Bid) and 6 (Closed) only ask
                        // the user whether to continue.
                        if (SbcRvs == 2)
                        {
                            MBMessageBox.mbMsgBox("This Subcontract has a Status of Refused and cannot be entered in an invoice.");
                            return false;
                        }
                        if ((SbcRvs == 1 || SbcRvs == 6))
                        {
                            string sbcStat = string.Empty;  // for msg box message
                            if (SbcRvs == 1)
                            {
                                sbcStat = "Bid";
                            }
                            else
                            {
                                sbcStat = "Closed";
                            }
                            // Reminder on agreement status: Bid or Closed
                            if (MBMessageBox.mbMsgBox("Reminder: This Subcontract has a Status of " + sbcStat + ".\n\nDo you want to continue entering this invoice?", MBMessageBox.MsgBoxType.MsgYesNo) == MBMessageBox.DialogResult.DialogNo)
                            {
                                return false;
                            }
                        }

                        // If it is valid, display information on control
                        tmpBol = true;
                        SbcJob = SbcAry[2];
                        SbcPhs = SbcAry[3];
                        SbcVnd = SbcAry[4];
                        Text1[7].Text = SbcAry[5];
                        // The retention rate is kept in RetRte. It drives the retention amount
                        // worked out for each subcontract line below.
                        RetRte = MBString.Str_Num_Val(SbcAry[6]);

                        // Text1[3] is emptied whenever a subcontract is accepted.
                        Text1[3].Text = string.Empty;
                        Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;

                        if (SbcVnd != "")
                        {
                            // Display vendor defaults
                            SbcNme = MiddleMan.GetField(connection, "actpay", "vndnme", SbcVnd, "recnum");
                            Text1[5].Text = SbcVnd + " - " + SbcNme;
                            Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                            // The vendor number is stored from the "number - name" text before
                            // GetVndDft runs.
                            mEntDtaVendorNum = MBString.Str_Num_Val(Text1[5].Text);
                            GetVndDft(connection);
                        }

                        // Display job information
                        if (SbcJob != "")
                        {
                            SbcDsp = MiddleMan.GetField(connection, "actrec", "jobnme", SbcJob, "recnum");
                            Text1[6].Text = SbcJob + " - " + SbcDsp;
                        }
                        Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;

                        // Job defaults are applied after Text1[6] is filled, and before the phase
                        // is looked up for the same job.
                        Get_Job_Defaults(connection);
                        if (SbcPhs != "")
                        {
                            // A phase name is keyed by both the phase number and the job record
                            // number.
                            Dictionary<string, string> conditionFieldsAndValues = new Dictionary<string, string>();
                            conditionFieldsAndValues.Add("phsnum", SbcPhs);
                            conditionFieldsAndValues.Add("recnum", SbcJob);
                            Sbcrec = MiddleMan.GetField(connection, "jobphs", "phsnme", conditionFieldsAndValues);
                            Text1[8].Text = SbcPhs.Trim() + " - " + Sbcrec;
                            Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                        }
                        else
                        {
                            Text1[8].Text = "";
                            Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                        }
                        // See if contract has more than one line
                        decimal CtcRec = MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "ctcrec", "", ""));
                        if (rec > CtcRec)
                        {
                            SbcDsp = string.Empty;
                            // Read with index 1 = dscrpt, 2 = remain, 5 = linref and 6 to 8 = the
                            // GST, PST and HST flags. Rows come back in line order.
                            SqlSbc = "Select dscrpt,remain,cstcde,csttyp,linref,gstsbj,pstsbj,hstsbj From sbcnln Where recnum = " + rec + " Order By sbcnln.linnum";
                            SbcAry = new string[8 + 1];

                            RowData SbcrVl = MiddleMan_Extensions.ReadData(connection, SqlSbc);
                            List<string> SbcPos = SbcrVl.GetFieldData();

                            foreach (string eachSbcPos in SbcPos)
                            {
                                SbcAry = MBString.ConvertToStringArray(eachSbcPos);
                                // Only lines whose linref is exactly 32 characters become grid
                                // rows. Other lines are skipped.
                                if (SbcAry[5].Length == 32)
                                {
                                    SbcDsp = SbcDsp + "\t";
                                    SbcDsp = SbcDsp + SbcAry[1] + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    // A negative remaining amount becomes quantity -1.0000, and
                                    // both money columns hold its positive size. For example,
                                    // remain -250 gives "-1.0000", 250.00 and 250.00.
                                    if (MBString.Str_Num_Val(SbcAry[2]) < 0)
                                    {
                                        SbcDsp = SbcDsp + "-1.0000" + "\t";
                                        SbcDsp = SbcDsp + MBString.Str_Fmt_Cur(MBString.Str_Num_Val(SbcAry[2]) * -1) + "\t";
                                        SbcDsp = SbcDsp + MBString.Str_Fmt_Cur(MBString.Str_Num_Val(SbcAry[2]) * -1) + "\t";
                                    }
                                    else
                                    {
                                        SbcDsp = SbcDsp + "1.0000" + "\t";
                                        SbcDsp = SbcDsp + MBString.Str_Fmt_Cur(MBString.Str_Num_Val(SbcAry[2])) + "\t";
                                        SbcDsp = SbcDsp + MBString.Str_Fmt_Cur(MBString.Str_Num_Val(SbcAry[2])) + "\t";
                                    }

                                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.S100Classic)
                                    {
                                        decimal subConTotalAmt = MBString.Str_Num_Val(SbcAry[2]);
                                        // Retention is rounded to cents, with halves rounded away
                                        // from zero. For example, 1234.50 at a RetRte of 10 gives
                                        // 123.45 retained and 1111.05 after retention. A negative
                                        // remain keeps its sign here, so both values come out
                                        // negative.
                                        decimal retPamt = System.Math.Round(((subConTotalAmt * RetRte) / 100m), 2, MidpointRounding.AwayFromZero);
                                        decimal pmtAmtAftRetPmt = (subConTotalAmt - retPamt);
                                        SbcDsp = SbcDsp + MBString.Str_Fmt_Cur(retPamt) + "\t";
                                        SbcDsp = SbcDsp + MBString.Str_Fmt_Cur(pmtAmtAftRetPmt) + "\t";
                                        SbcDsp = SbcDsp + Text1[60].Text + "\t";
                                        SbcDsp = SbcDsp + "\t"; //col 27 - GL Account filled in by lgrrap1
                                        SbcDsp = SbcDsp + "\t"; //col 28 - GL Sub Account filled in by lgrrap1
                                        SbcDsp = SbcDsp + "\t"; //col 29 - Rate filled in by lgrrap1
                                    }
                                    else
                                    {
                                        // Six empty columns stand in for the retention block
                                        // (three values plus three empty columns in the other
                                        // branch), so every later column stays in the same
                                        // position.
                                        SbcDsp = SbcDsp + "\t";
                                        SbcDsp = SbcDsp + "\t";
                                        SbcDsp = SbcDsp + "\t";
                                        SbcDsp = SbcDsp + "\t";
                                        SbcDsp = SbcDsp + "\t";
                                        SbcDsp = SbcDsp + "\t";
                                    }
                                    //Use the GL and Sub Account from the Company Vendor Defaults
                                    SbcDsp = SbcDsp + DftAcct + "\t";
                                    SbcDsp = SbcDsp + DftSubAcct + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    SbcDsp = SbcDsp + SbcAry[6] + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    SbcDsp = SbcDsp + SbcAry[7] + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    SbcDsp = SbcDsp + SbcAry[8] + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    SbcDsp = SbcDsp + "\t";
                                    // Columns are separated by tabs, and each row ends with a
                                    // carriage return, which is the layout handed to Grd_Put.
                                    SbcDsp = SbcDsp + SbcAry[5] + "\r";
                                }
                            }
                            // The built rows are written into Grid1. Then blnSkipSalesTax is
                            // cleared and Dsp_Ttl recalculates the totals from the new lines.
                            GridManager.Grd_Put(Grid1, 1, 0, 1, 0, SbcDsp);
                            blnSkipSalesTax = false;
                            Dsp_Ttl(connection);
                        }

                        // Displays a message if other payable invoices already exist for this same vendor and total dollar amount.
                        WarnedOnDuplicateInvoice(connection);

                        //Display a message if this is a 1099 vendor and its address and/or TIN is not filled in.
                        //Override check for credentials as outlined in C100-60237
                        ValidateVendor(connection);

                        // Check for expired vendor certificates
                        CheckForExpiredVendorCertificates(connection);

                        // With no phase on the subcontract, focus goes to the phase field. If that
                        // field's data property has UsrSkp set, focus goes to the description
                        // field Text1[7] instead.
                        if (SbcPhs.Length == 0)
                        {
                            string BlnSkp = Text1[8].DataField;
                            if (MiddleMan.Dbs_Get_Prp_New(BlnSkp).UsrSkp == 0)
                            {
                                FormManager.Frm_Set_Fcs(Text1[8]);
                            }
                            else
                            {
                                FormManager.Frm_Set_Fcs(Text1[7]);
                            }
                        }
                        else
                        {
                            FormManager.Frm_Set_Fcs(Text1[7]);
                        }

                        // Record not found
                    }
                    else
                    {
                        // No subcontract matched the padded number, so the invoice is left
                        // unchanged and false is returned.
                        tmpBol = false;
                        MBMessageBox.mbMsgBox("Subcontract record not found.");
                    }
                }
                else
                {
                    // A blank number, or an existing invoice that is not being re-entered, is
                    // accepted without a lookup.
                    tmpBol = true;
                }

                return tmpBol;
            }
        }

        /// <summary>
        /// Reads one lgrset row with six columns and splits it on tabs. Str_Nxt_Stx removes the
        /// next value from Lgrthe on each call, so the assignments must follow the column order in
        /// Lgrsqf: ap_cmp to CmpAct, fv_wip to WipAct, fv_dcs to DirAct, fv_dsb to DirSub, fv_ohc
        /// to OvrAct, fv_ohs to OvrSub. An empty result leaves all six fields unchanged.
        /// </summary>
        public void GetLgrActs(Connection connection)
		{
			string Lgrsqf = "ap_cmp,fv_wip,fv_dcs,fv_dsb,fv_ohc,fv_ohs";
			string Lgrthe = MiddleMan.GetField(connection, "lgrset", Lgrsqf, "", "");
			if (Lgrthe.Length > 0)
			{
					CmpAct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Lgrthe, "\t"));
					WipAct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Lgrthe, "\t"));
					DirAct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Lgrthe, "\t"));
					DirSub = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Lgrthe, "\t"));
					OvrAct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Lgrthe, "\t"));
					OvrSub = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Lgrthe, "\t"));
			}
		}
	}
}
