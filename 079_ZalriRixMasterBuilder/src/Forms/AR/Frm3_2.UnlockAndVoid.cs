/*
 * Manages the receivable invoice entry form's grid editing, window lifecycle, attachments and
 * custom fields, and the flow that turns a displayed posted invoice into an editable copy that
 * voids the original. MessagedAndUnlockedForEdit screens out invoices that cannot be edited: those
 * from unitary or progress billing, those in a locked period, and those tied to time-and-materials
 * billing. Otherwise it asks the user and calls UnlockPostedTransaction. That method records the
 * original's record, link, period and year in _receivableInvoiceToVoid, clears the record number
 * and unlocks the header. VoidedOriginalRecord later voids the original's ledger and job costs
 * inside the caller's transaction. State is shared through form fields such as Changes,
 * _receivableInvoiceDisplayed and _receivableInvoiceToVoid, and through GlobalConstants values
 * that pass requests between screens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.BusinessObjects.AR;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    partial class Frm3_2
    {

        /// <summary>
        /// Runs the grid's leave-cell handlers only when this form is the active window, compared
        /// by title text, so they are skipped when focus moved to another window. The floating cell
        /// editor is then repositioned and hidden either way.
        /// </summary>
        private void Text2_Leave(Object eventSender, EventArgs eventArgs)
        {
            int row = 0;
            if (System.Windows.Forms.Form.ActiveForm != null && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
            {
                Grid1_LeaveCellSpecial(Grid1, eventArgs);
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            row = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        /// <summary>
        /// In picklist mode, opens the Lookup dialog over the tkfprt table and passes the chosen
        /// text from GlobalConstants.DlgTxt to GridManager.Pck_Prt to fill the current grid row.
        /// The shared global settings are set before the dialog is shown.
        /// </summary>
        private void Pck_Lst(RENBEREN.SQL.Connection connection)
        {
            int adam = 0;
            int baker = 0;
            int charlie = 0;
            int echo = 0;
            int fox = 0;
            string temp = String.Empty;
            int mfgDetail = 0;
            string headerAndWidths = String.Empty;

            if (Grid1.Picklist == true)
            {
                GlobalConstants.WndSql = "";
                // The string alternates a number and a field name, giving eight pairs: 2 prtnme, 3
                // alpnum, 4 prtunt, 6 price, 8 taxble, 18 lgract, 19 subact, 20 cstcde.
                headerAndWidths = "2,prtnme,3,alpnum,";
                headerAndWidths = headerAndWidths + "4,prtunt,6,price,";
                headerAndWidths = headerAndWidths + "8,taxble,18,lgract,";
                headerAndWidths = headerAndWidths + "19,subact,20,cstcde";
                // Flags in this code use -1 for true and 0 for false, so a checked
                // manufacturing-details menu passes -1.
                mfgDetail = Mnu_ManfactDetails.Checked ? -1 : 0;
                // Text1[9] is passed as its parsed numeric value converted back to text, not as
                // the raw typed text.
                temp = MBString.Str_Num_Val(Text1[9].Text).ToString();
                GlobalConstants.WndTbl = "tkfprt";
                
                GlobalConstants.PckLst = -1;
                // The dialog is modal and is disposed as soon as it closes. Its result is read
                // afterwards from GlobalConstants.DlgTxt.
                using (var form = new ZalriRix.MasterBuilder.Forms.Common.Lookup()) { form.ShowDialog(this); }
                // Only fox is set to 1; echo, charlie, baker and adam are passed as 0.
                fox = 1;
                GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1, headerAndWidths,
                  echo, DftAcct, DftAcct, DftSubAcct, DftSubAcct, temp, charlie,
                  baker, adam, fox, BilBas, ClnDsc, mfgDetail, ref Changes);
                // Puts the floating editor back over the grid's current cell after the picked row
                // has been filled.
                GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
            }
        }

        private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
        {
            // MouseButtons.Left, Right and Middle are 0x100000, 0x200000 and 0x400000, so the
            // division turns them into 1, 2 and 4 for Grt_Mse_Dwn.
            int adam = (Int32)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(adam, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
        }
        /// <summary>
        /// Sets the title, opens bolted custom fields and background-loads the job cost and
        /// equipment cost subforms with this form's handle and name. It then honours a pending
        /// drill-down or new-record request and loads attachments for whatever record is now shown.
        /// </summary>
        private void Frm3_2_Shown(Object eventSender, EventArgs eventArgs)
        {
            CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            _udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

            FormManager.Frm_Tmp_Mnu(this, "M3M2");
            RecCst.mlngParentHandle = Handle.ToInt32();
            RecCst.mstrParentName = Name;
            RecCst.BackgroundLoad();
            RecCst.Text = "Receivable Invoices Job Costs";
            RecEqp.mlngParentHandle = Handle.ToInt32();
            RecEqp.mstrParentName = Name;
            RecEqp.BackgroundLoad();
            RecEqp.Text = "Receivable Invoices Equipment Costs";
            // GlobalConstants.DlgDrl carries a record number requested by another screen; for
            // example "1234" displays record 1234. It is cleared right after, so the request is
            // used once, and only a positive value triggers it.
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
            }
            // One-shot flag from another screen asking for a blank new record; it is reset before
            // New_Rcd runs.
            if (GlobalConstants.GblnDlgDrlNew)
            {
                GlobalConstants.GblnDlgDrlNew = false;
                New_Rcd();
            }
            // Runs last so the attachment keys come from the record displayed after any drill-down
            // or new record.
            _dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[3].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim(), "AR Invoices");
        }

        private void Frm3_2_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate of -1 suppresses the next activation's work once, and is reset to 0.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
            }
            else
            {
                if (WindowState != FormWindowState.Maximized)
                {
                    if (_udfMan.UDFData.Count > 0)
                    {
                        // The redisplay request is consumed here and honoured only when the window
                        // isn't maximized and custom fields exist. Passing false lets the custom
                        // fields screen take focus.
                        if (_udfMan.RedisplayCustomFieldEntry)
                        {
                            _udfMan.RedisplayCustomFieldEntry = false;

                            ShowCustomFieldsScreen(false, true);
                        }
                    }
                }
            }
        }

        private void Frm3_2_DragDrop(Object sender, DragEventArgs e)
        {
            if (_dropMan.StoreFiles(e))
            {
                // Marks the record as changed so the dropped files are saved with it, and shows
                // the attachment button as holding files.
                Changes = -1;
                FormManager.Frm_Load_Attachment_Button(true, this);
            }
        }

        private void Frm3_2_DragEnter(Object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Mnu_Attachments_Click(Object sender, EventArgs e)
        {
            bool unDeleted = false;
            // Owner keys are refreshed first so the attachments screen works against the currently
            // displayed record.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
            Common.Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);
            // Both results are read after Frm_Shw_Frm returns. Attachment changes mark the record
            // dirty, and the button reflects whether any attachments remain.
            if (_dropMan.Changes)
            {
                Changes = -1;
            }
            if (_dropMan.HasUndeletedItems())
            {
                unDeleted = true;
            }
            FormManager.Frm_Load_Attachment_Button(unDeleted, this);
        }

        private void Frm3_2_KeyDown(Object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
            {
                // Only the space key goes through BlockKeyEntry. The hotkey processor runs only
                // for keys that were not handled, and it may update isDisplayingRecord through the
                // ref argument.
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }

            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        private void Mnu_UserDefinedFields_Click(Object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// skipCustomFieldsEntryFocus stops the custom fields screen from focusing its first
        /// control. forceRedisplay rebuilds a bolted screen even when one is already visible.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (_udfMan.UDFData.Count == 0)
            {
                // mitigating unexpected save on first add of the custom field
                _udfMan.Populate(this.ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            // Still empty after populating means no custom fields are defined. Only a supervisor
            // may then define one; other users get the security message.
            if (_udfMan.UDFData.Count == 0)
            {
                // No UDFs defined yet
                if (SMB.BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(Common.UserDefinedFieldProperties.DefInstance, 1);
                    // Defining a new field is not an edit of this record, so the manager's change
                    // flag is reset after the properties screen returns.
                    _udfMan.Changes = false;
                }
                else
                    SMB.Messaging.MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
            }
            else
            {
                // UDFs defined, so show screen for data entry
                _udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
                // The invoice's display state is copied to the manager before any custom fields
                // screen is built from it.
                _udfMan.IsShowingSecurity = this.IsShowingSecurity;
                _udfMan.IsParentModal = this.Modal;

                if (_udfMan.IsBoltedEntryScreen)
                {
                    // A bolted screen is a separate form owned by this one. A visible screen is
                    // refreshed in place unless forceRedisplay asks for a rebuild.
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                        // UDF data screen is already visible, so just reload values
                        customFields.PopulateEntries();
                    else
                    {
                        // Any previous instance is closed before a new one is created, so only one
                        // bolted screen exists per invoice form.
                        if (customFields != null)
                            customFields.Close();

                        customFields = null;
                        customFields = new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }

                    // Returns focus to the invoice form after the bolted screen is shown or
                    // refreshed.
                    this.Focus();
                }
                else
                {
                    // Non-bolted mode uses the shared default instance instead of a per-form
                    // screen.
                    Common.UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(Common.UserDefinedFields.DefInstance, 1);
                }
            }
        }

        /// <summary>
        /// Returns true only when the user confirms standard message 33 and the invoice is
        /// unlocked. The checks run in a fixed order and the first match returns false: unitary
        /// billing, progress billing, locked period, job costs on time-and-materials invoices, then
        /// invoices created by time-and-materials billing. _isMessagingToUnlock stays set while any
        /// message is shown and is cleared on every return path.
        /// </summary>
        private bool MessagedAndUnlockedForEdit(RENBEREN.SQL.Connection connection)
        {
            _isMessagingToUnlock = true;

            if (_receivableInvoiceDisplayed.UnitaryBillingRecordNumber > 0)
            {
                if (SMB.Messaging.MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction that can only be voided from screen 3-9 Unitary Billing.\n\nDo you want to go to that record now?", MBMessageBox.EMsgBoxBtn.vbYesNo) == MBMessageBox.EMsgBoxType.vbYes)
                {
                    // For example, unitary billing record 57 opens the untbll screen with DlgDrl
                    // set to "57", which that screen reads as a one-time drill-down request. The
                    // method returns false whatever the answer.
                    GlobalConstants.DlgDrl = _receivableInvoiceDisplayed.UnitaryBillingRecordNumber.ToString();
                    FormManager.Frm_Shw_Tbl("untbll");
                }
                _isMessagingToUnlock = false;
                return false;
            }
            else if (_receivableInvoiceDisplayed.ProgressBillingRecordNumber > 0)
            {
                if (SMB.Messaging.MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction that can only be voided from screen 3-7 Progress Billing.\n\nDo you want to go to that record now?", MBMessageBox.EMsgBoxBtn.vbYesNo) == MBMessageBox.EMsgBoxType.vbYes)
                {
                    GlobalConstants.DlgDrl = _receivableInvoiceDisplayed.ProgressBillingRecordNumber.ToString();
                    FormManager.Frm_Shw_Tbl("aiafrm");
                }
                _isMessagingToUnlock = false;
                return false;
            }
            else if (BusinessLogic.PeriodHelper.Is_Period_Locked(connection, _receivableInvoiceDisplayed.Period, _receivableInvoiceDisplayed.PostingYear))
            {
                SMB.Messaging.MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction, but the accounting period has been closed for the transaction.");
                _isMessagingToUnlock = false;
                return false;
            }
            else if (_receivableInvoiceDisplayed.InvoiceHasJobCostsFromTimeAndMaterialsBilling)
            {
                SMB.Messaging.MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction, but this record has job costs on posted T&M invoices and cannot be voided.");
                _isMessagingToUnlock = false;
                return false;
            }
            else if (_receivableInvoiceDisplayed.InvoiceCreatedFromTimeAndMaterialsBilling == true)
            {
                if (SMB.Messaging.MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction from Time and Materials Billing. This transaction can only be voided.\n\nDo you want to void it now?", MBMessageBox.EMsgBoxBtn.vbYesNo) == MBMessageBox.EMsgBoxType.vbYes)
                {
                    VoidTimeAndMaterialsBilling();
                }
                _isMessagingToUnlock = false;
                return false;
            }
            // Std_Msg writes the user's answer into unlock.
            int unlock = 0;
            SMB.MasterBuilder.UserMessages.MessageStrings.Std_Msg(33, ref unlock, "");
            if (unlock == MBMessageBox.EMsgBoxType.vbYes)
            {
                // Called with false for both costing-source flags because this path starts from
                // the invoice header.
                UnlockPostedTransaction(connection, false, false);
                _isMessagingToUnlock = false;
                return true;
            }

            _isMessagingToUnlock = false;
            return false;
        }

        /// <summary>
        /// Converts the displayed posted invoice into an unsaved editable copy. It switches menus
        /// to edit mode, clears cached defaults and records the original's identifiers before
        /// blanking them. It then unlocks header controls, builds _receivableInvoiceToVoid, reloads
        /// the costing grids from the original's ledger reference and sets the toolbar to the
        /// original's posting period.
        /// </summary>
        public void UnlockPostedTransaction(RENBEREN.SQL.Connection connection, bool fromJobCost, bool fromEquipmentCost)
        {
            // Items that act on a saved record, such as delete, cut, payment and email history and
            // go-to-transaction, are disabled. Editing items like paste, calculate and period are
            // enabled.
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Btn_View[1].Enabled = false;
            Mnu_PayHistory.Enabled = false;
            Mnu_ViewEmailHistory.Enabled = false;
            Btn_View[2].Enabled = true;
            Mnu_ContractSummry.Enabled = true;
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Calculate.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
            Mnu_Period.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            
            if (AppInit.GateKeeper.GetProductEdition() == SMB.BusinessLogic.ProductEdition.CommercialOrBond)
            {
                Mnu_TaxDtl.Enabled = true;
                Btn_View[3].Enabled = true;
            }
            else if (AppInit.GateKeeper.GetProductEdition() == SMB.BusinessLogic.ProductEdition.CanadaResidential)
            {
                Mnu_OverrideSalesTaxRates.Enabled = true;
                Mnu_OverrideSalesTaxAmount.Enabled = true;
            }

            Mnu_GoTrans.Enabled = false;
            Btn_View[4].Enabled = false;
            Mnu_Template.Enabled = true;
            // These cached defaults are reset here; Get_Job_Defaults is called later in this
            // method.
            BilBas = 0;
            ClnDsc = 0;
            TmpPthDta = "";
            RefRcd = 0;
            DftAcct = "";
            DftSubAcct = "";
            DftTxDst = "";
            PchNum = "";
            DueTerm = "";
            DscTerm = "";
            EntDta = "";
            StsMsg = 0;
            InvMsg = 0;
            CstMsg = 0;
            ConTyp[1].Enabled = true;

            // The original's record number, link number, year and period must be read before
            // Text1[0] and Text1[31] are cleared below. For example, record 812 with link 4410 in
            // period 6 is stored in the void object rather than lost.
            decimal recordToVoid = Convert.ToDecimal(MBString.Str_Num_Val(Text1[0].Text));
            decimal ledgerRefToVoid = Convert.ToDecimal(MBString.Str_Num_Val(Text1[31].Text));
            int yearToVoid = (int)MBString.Str_Num_Val(Text1[39].Text);
            int periodToVoid = (int)MBString.Str_Num_Val(Text1[29].Text);

            Text1[0].ReadOnly = false;
            // A blank, writable record number detaches the edited copy from the original record.
            Text1[0].Text = string.Empty;
            ClearLineGuids();

            // Every nested control is unlocked. The only exception is the acrinv.jobnum field in
            // the Canada residential edition.
            List<Control> controls = new List<Control>();
            ControlArrays.GetNestedChildControls(this, controls);
            foreach (Control control in controls)
            {
                bool skip = false;

                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.CanadaResidential)
                {
                    // Don't unlock Job Number on posted records in Canada/AB
                    // so we can edit/void the job costs on the posted invoice and replace with new ones
                    string fieldName = TypeResolver.GetControlDataField(control);
                    if (fieldName.ToLower() == "acrinv.jobnum")
                        skip = true;
                }

                if (!skip)
                    FormManager.UnlockHeaderField(control);
            }

            // After this, _receivableInvoiceToVoid is non-null. Text1_DoubleClick relies on that
            // to avoid starting a second unlock on the same form.
            _receivableInvoiceToVoid = new ReceivableInvoice();
            _receivableInvoiceToVoid.RecordNumber = recordToVoid;
            _receivableInvoiceToVoid.InvoiceNumber = MiddleMan.GetField(connection, "acrinv", "invnum", recordToVoid.ToString(), "recnum");
            _receivableInvoiceToVoid.LedgerReference = ledgerRefToVoid;
            _receivableInvoiceToVoid.Period = periodToVoid;
            _receivableInvoiceToVoid.PostingYear = yearToVoid;

            // Tells the custom fields manager which record the edit will void.
            _udfMan.EditedRecordToVoid = _receivableInvoiceToVoid.RecordNumber;

            Get_Job_Defaults();

            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.CanadaResidential)
            {
                SetHoldbackRateForEditingPostedRecord();
                SetSalesTaxRatesForEditingPostedRecord();
                SetCanadaSalesTaxColumnVisibility(connection);
                SetHoldbackColumnsVisible(true, false);
            }

            // The grid header and properties are reset, and the current cell is given the grid's
            // own colors.
            Grid1.set_TextMatrix(0, 0, "Row");
            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
            Grid1.CellBackColor = Grid1.BackColor;
            Grid1.CellForeColor = Grid1.ForeColor;
            Text2.Enabled = true;
            // Marks the copy as changed so it must be saved or discarded.
            Changes = -1;
            // Costing grids are filled from the original's ledger reference. A snapshot of the job
            // cost grid is kept on the void object.
            LedgerProcessor.PopulateCostingGrids(RecCst, RecEqp, _receivableInvoiceToVoid.LedgerReference, fromJobCost, fromEquipmentCost, ref Changes, ref modblnPostingDateWarningDisplayed, false);
            _receivableInvoiceToVoid.JobCostGrid = GridManager.Grd_Get(FormManager.GetMBGridFromForm(RecCst), 1, 0, 1, 0);

            // The copy gets no link number, today's entry date and the current user. Text1[34]
            // keeps the original record number, which Mnu_ViewRelatedRecords_Click starts from.
            Text1[31].Text = string.Empty;
            Text1[28].Text = DateUtilities.MBDate.CurDte();
            Text1[30].Text = GlobalConstants.CurUsr;
            Text1[34].Text = _receivableInvoiceToVoid.RecordNumber.ToString();

            // The toolbar's current period and year are saved into _lastPeriodSet and
            // _lastPostingYearSet before the toolbar is switched to the original's period.
            mbToolBar1.GetPeriodAndYearFromButton(out _lastPeriodSet, out _lastPostingYearSet);
            mbToolBar1.SetPostingPeriodOnButton(_receivableInvoiceToVoid.Period, _receivableInvoiceToVoid.PostingYear);
        }

        /// <summary>
        /// Rereads the invoice from the database to confirm it can still be voided. Checks run in
        /// order and the first failure returns false: the status or paid amount changed, a
        /// duplicated link number, a locked period, then Vfy_Cst_Vod. The last check returns false
        /// without a message of its own.
        /// </summary>
        private bool IsVoidableRecord(RENBEREN.SQL.Connection connection)
        {
            var voidIsPossible = true;
            string invoiceNumber = string.Empty;
            string jobNumber = string.Empty;
            string fieldDataInvoiceRecord = string.Empty;
            string invoiceRecord = string.Empty;
            invoiceRecord = Text1[0].Text.Trim();

            // GetField returns the requested fields tab-separated in order. Str_Nxt_Stx consumes
            // them from the front, so "2\t0.00" gives status 2 and paid 0, and the check passes.
            fieldDataInvoiceRecord = MiddleMan.GetField(connection,
                "acrinv",
                "status,ttlpad", _receivableInvoiceDisplayed.RecordNumber.ToString(),
                "recnum");
            int invoiceStatus = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fieldDataInvoiceRecord, "\t"));
            decimal invoiceAmountPaid = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fieldDataInvoiceRecord, "\t"));

            // A status above 3 or any nonzero payment blocks the void. VoidedOriginalRecord sets
            // status 5, so an invoice already voided there fails here.
            if (invoiceStatus > 3 || invoiceAmountPaid != 0)
            {
                SMB.Messaging.MBMessageBox.mbMsgBox("Unable to edit invoice. A void is required for the edit, but another user has already paid " +
                    "or voided the invoice.", 64, "");
                voidIsPossible = false;
            }
            else if (LedgerProcessor.HasDuplicateLedgerRef(connection, _receivableInvoiceDisplayed.LedgerReference, true))
            {
                SMB.Messaging.MBMessageBox.mbMsgBox("Unable to edit this invoice. A void is required for the edit, but the record to void has a Link# field that is duplicated in the " +
                    "database.\n\nContact Technical Support to fix this error.", 0);
                voidIsPossible = false;
            }
            else if (BusinessLogic.PeriodHelper.Is_Period_Locked(connection, _receivableInvoiceDisplayed.Period, _receivableInvoiceDisplayed.PostingYear))
            {
                SMB.Messaging.MBMessageBox.mbMsgBox("Unable to edit invoice. The accounting period has been closed for the transaction.");
                voidIsPossible = false;
            }
            else if (SMB.BusinessLogic.GL.Vfy_Cst_Vod(connection, _receivableInvoiceDisplayed.LedgerReference) != 0)
            {
                voidIsPossible = false;
            }

            return voidIsPossible;
        }

        /// <summary>
        /// Looks up the aiafrm record whose lgrrec matches the ledger reference. A zero reference
        /// returns 0 without querying.
        /// </summary>
        private decimal InvoiceCreatedFromProgressBillingRecordNumber(
            RENBEREN.SQL.Connection connection,
            decimal ledgerReference)
        {
            decimal progressBillingRecordNumber = 0;

            if (ledgerReference != 0)
            {
                progressBillingRecordNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, "aiafrm", "recnum", ledgerReference.ToString(), "lgrrec"));
            }

            return progressBillingRecordNumber;
        }

        /// <summary>
        /// Same lookup as the progress billing one, against the untbll table.
        /// </summary>
        private decimal InvoiceCreatedFromUnitaryBillingRecordNumber(
            RENBEREN.SQL.Connection connection,
            decimal ledgerReference)
        {
            decimal unitaryBillingRecordNumber = 0;

            if (ledgerReference != 0)
            {
                unitaryBillingRecordNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, "untbll", "recnum", ledgerReference.ToString(), "lgrrec"));
            }

            return unitaryBillingRecordNumber;
        }

        private bool InvoiceCreatedFromTimeAndMaterialsBilling(RENBEREN.SQL.Connection connection, decimal invoiceRecord)
        {
            // This job cost is associated with an invoice generated from tm billing, but
            // not a void generated from tm billing.
            decimal invoiceNumberGeneratedFromTimeAndMaterialsBilling = MBString.Str_Num_Val(MiddleMan.GetField(connection, "jobcst", "recnum", invoiceRecord.ToString(), "acrinv"));
            // True when a jobcst row has this invoice record in its acrinv column.
            return invoiceNumberGeneratedFromTimeAndMaterialsBilling > 0;
        }

        /// <summary>
        /// Counts job cost rows on this ledger reference that also carry a nonzero acrinv. A zero
        /// reference returns false without querying.
        /// </summary>
        private bool InvoiceHasJobCostsFromTimeAndMaterialsBilling(
            RENBEREN.SQL.Connection connection,
            decimal ledgerReference)
        {
            if (ledgerReference == 0)
                return false;

            string jcSql = "Select jobcst.jobnum from jobcst where lgrrec = " + ledgerReference.ToString() + 
                " and acrinv <> 0";
            int jobCostCount = MiddleMan.Dbs_Qry_Cnt(connection, jcSql);

            return jobCostCount > 0;
        }

        /// <summary>
        /// Voids the original invoice inside the caller's transaction; the caller owns the commit
        /// or rollback. Requires UnlockPostedTransaction to have set _receivableInvoiceToVoid.
        /// Returns false before touching job costs if the ledger void returns 0. The period and
        /// year come from the displayed invoice.
        /// </summary>
        private bool VoidedOriginalRecord(RENBEREN.SQL.Transaction transaction)
        {
            int period = 0;
            int year = 0;

            period = _receivableInvoiceDisplayed.Period;
            year = _receivableInvoiceDisplayed.PostingYear;

            if (ZalriRix.BusinessLogic.GL.Lgr_Vod_Rcd(transaction, ZalriRix.BusinessLogic.LedgerProps.LgrDed, 
                0, _receivableInvoiceToVoid.LedgerReference, period, year, 
                SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition()) == 0)
                return false;

            Vod_Jbc(transaction, _receivableInvoiceToVoid.LedgerReference, true);
            ZalriRix.BusinessLogic.GL.Lgr_Vod_Jbc(transaction, 1, _receivableInvoiceToVoid.LedgerReference);

            // Status 5 marks the original as voided and hotlst is reset to 0, both in the same
            // transaction as the ledger void.
            MiddleMan.IsUpdatedField(transaction, "acrinv", "status\thotlst", "5\t0", _receivableInvoiceToVoid.RecordNumber.ToString(), "recnum", false);

            return true;
        }

        /// <summary>
        /// Voids an invoice created by time-and-materials billing directly, without building an
        /// edited copy. It stops early on unsaved changes (message 29), a failed period check, a
        /// failed cost-void check or a duplicate link number. Job costs are voided only for open
        /// billing, and the ledger void and status change share one transaction. Only a successful
        /// commit reaches Mnu_New, which clears the form.
        /// </summary>
        private void VoidTimeAndMaterialsBilling()
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (IsRecordChanged() != 0)
                {
                    int messageConstant = 0;
                    SMB.MasterBuilder.UserMessages.MessageStrings.Std_Msg(29, ref messageConstant, "");
                    return;
                }

                int displayedPeriod = 0;
                int displayedPostingYear = 0;
                mbToolBar1.GetPeriodAndYearFromButton(out displayedPeriod, out displayedPostingYear);

                int invoicePeriod = (int)MBString.Str_Num_Val(Text1[29].Text);
                int invoicePostingYear = (int)MBString.Str_Num_Val(Text1[39].Text);

                // Compares the invoice's own period and year with those currently on the toolbar.
                if (!LedgerProcessor.VerifyVoid(connection, invoicePeriod, invoicePostingYear, displayedPeriod, displayedPostingYear))
                    return;

                CpyTxt = FormManager.Frm_Cpy_Txt(this);

                if (BusinessLogic.GL.Vfy_Cst_Vod(connection, _receivableInvoiceDisplayed.LedgerReference) != 0)
                    return;
                if (LedgerProcessor.HasDuplicateLedgerRef(connection, _receivableInvoiceDisplayed.LedgerReference, false))
                    return;

                // The open-billing check runs before the transaction begins, so its work is not
                // part of the rollback below.
                var isOpenBilling = VerifiedSetOpenBillingStatus(connection, _receivableInvoiceDisplayed.LedgerReference);

                try
                {
                    using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
                    {

                        if (isOpenBilling)
                            Vod_Jbc(transaction, _receivableInvoiceDisplayed.LedgerReference, false);

                        if (SMB.BusinessLogic.GL.Lgr_Vod_Rcd(transaction, SMB.BusinessLogic.LedgerProps.LgrDed, 0,
                           _receivableInvoiceDisplayed.LedgerReference, invoicePeriod, invoicePostingYear,
                           SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition()) == 0)
                        {
                            // A zero result from the ledger void rolls back everything in the
                            // transaction, including any job cost void, before the warning is
                            // shown.
                            transaction.Rollback();
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
                            return;
                        }
                        else
                        {
                            ZalriRix.BusinessLogic.GL.Lgr_Vod_Jbc(transaction, 1, _receivableInvoiceDisplayed.LedgerReference);
                            MiddleMan.IsUpdatedField(transaction, "acrinv", "status", "5", _receivableInvoiceDisplayed.RecordNumber.ToString(), "recnum", false);
                        }
                        transaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    // SQL errors are logged and shown, and the method returns without clearing the
                    // form.
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    SMB.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }

                this.Mnu_New.PerformClick();
            }
        }

        /// <summary>
        /// Lists the chain of edited records, starting from the record in Text1[34] and following
        /// each record's vodrec until it is not positive. For example, 812 with vodrec 790, and 790
        /// with vodrec 0, gives two rows. Each row is record number, invoice number, description
        /// and invoice date, tab-separated and ending in a carriage return.
        /// </summary>
        private void Mnu_ViewRelatedRecords_Click(Object sender, EventArgs e)
        {
            // A menu Tag, when present, names a security action that may block the command.
            if (((ToolStripMenuItem)sender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
                    return;
            }
            decimal adam = 0;
            decimal baker = 0;

            adam = Convert.ToDecimal(MBString.Str_Num_Val(Text1[34].Text));

            StringBuilder sb = new StringBuilder();
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                while (adam > 0)
                {
                    String temp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "acrinv", "invnum,dscrpt,invdte", Convert.ToString(adam), "recnum");
                    sb.Append(
                                Convert.ToString(adam) + "\t" + 
                                MBString.Str_Nxt_Stx(ref temp, "\t") + "\t" + 
                                MBString.Str_Nxt_Stx(ref temp, "\t") + "\t" + 
                                MBString.Str_Nxt_Stx(ref temp, "\t") + Convert.ToChar(13)
                            );
                    adam = Convert.ToDecimal(MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(
                                connection, "acrinv", "vodrec", Convert.ToString(adam), "recnum")));
                }
            }

            // The rows, field tags, title and column format are handed through globals to the
            // generic GridForm. DlgEdt 0 and QGrdDrill 1 are read by that form.
            GlobalConstants.DlgDta = sb.ToString();
            GlobalConstants.DlgTag = "acrinv.recnum,acrinv.invnum,acrinv.dscrpt,acrinv.invdte";
            GlobalConstants.DlgTxt = "";
            GlobalConstants.DlgTtl = "Related Edited Records";
            GlobalConstants.DlgEdt = 0;
            GlobalConstants.DlgFmt = "Row   |>Related Invoice Record# |<Invoice#     |<Description                    |<Invoice Date ";
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }

        private void Text1_DoubleClick(Object eventSender, EventArgs eventArgs)
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int warningMessageConstant = 0;
                // Starts the edit flow only when editing posted transactions is enabled, the
                // record isn't a holdback bill, no edit is already in progress, a record number is
                // shown and the field check passes.
                if (GlobalConstants.EditingPostedTransactionsEnabled &&
                    !IsRecordHoldbackBill &&
                    _receivableInvoiceToVoid == null &&
                    Text1[0].Text.Length > 0 &&
                    LedgerProcessor.IsEditingVoidableRecord(eventSender, true, warningMessageConstant, 0, string.Empty, _userCanEditPostedRecord))
                {
                    MessagedAndUnlockedForEdit(connection);
                    // Focus returns to the exact Text1 element that was double-clicked, found by
                    // its index in the array.
                    FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
                }
            }
        }

        /// <summary>
        /// Blanks the last grid column on rows 1 through Fnd_Lst(Grid1); row 0 is the header row.
        /// </summary>
        private void ClearLineGuids()
        {
            for (int i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
            {
                Grid1.set_TextMatrix(i, Grid1.Cols - 1, String.Empty);
            }
        }

        /// <summary>
        /// Computes one row's Canada holdback from column 7 (total), column 9 (rate percent),
        /// column 10 (holdback amount) and column 11 (net). Normally the rate drives the amount.
        /// When blnHoldbackManuallyEntered is set, the amount drives the rate instead.
        /// </summary>
        private void CalculateCanadaHoldbackForGridRow(int row)
        {
            decimal holdbackRate;
            holdbackRate = 0;
            decimal holdbackAmount;
            holdbackAmount = 0;
            decimal netAmount;
            netAmount = 0;

            var totalAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 7));

            if (totalAmount != 0)
            {
                if (!blnHoldbackManuallyEntered)
                {
                    // if holdback rate is empty, populate it with the header holdback rate percent
                    if (Grid1.get_TextMatrix(row, 9).Length == 0 && !blnPostedInvoiceBeingEditedHasNoHoldback)
                        Grid1.set_TextMatrix(row, 9, MBString.Str_Fmt_Cur(this.holdbackRate));

                    holdbackRate = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 9));
                    // For example, a total of 1000 with a 10 percent rate gives 100.00 holdback
                    // and 900.00 net. Amounts are rounded to two places; the rate is not.
                    holdbackAmount = System.Math.Round(totalAmount * holdbackRate / 100, 2);
                }
                else
                {
                    // blnHoldbackManuallyEntered is true, so use holdback amount and calculate holdback rate
                    holdbackAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 10));

                    // For example, a manual 50 on a total of 1000 gives a rate of 5. The division
                    // is safe because a zero total takes the other branch. A zero amount leaves
                    // the rate at 0.
                    if (holdbackAmount != 0)
                        holdbackRate = holdbackAmount / totalAmount * 100;

                    Grid1.set_TextMatrix(row, 9, MBString.Str_Fmt_Cur(holdbackRate));
                }

                // Calc net amount
                netAmount = totalAmount - holdbackAmount;

                // populate Holdback #/$ & Net amount cells
                Grid1.set_TextMatrix(row, 10, MBString.Str_Fmt_Cur(holdbackAmount));
                Grid1.set_TextMatrix(row, 11, MBString.Str_Fmt_Cur(netAmount));
            }
            else
            {
                // total amt empty, clear out all holdback cells on the line row
                Grid1.set_TextMatrix(row, 9, String.Empty);
                Grid1.set_TextMatrix(row, 10, String.Empty);
                // Net is written as "0.00" rather than left blank.
                Grid1.set_TextMatrix(row, 11, "0.00");
            }
        }
    }
}
