/*
 * Lets a posted service invoice be edited by voiding it and re-entering it as a new record, and
 * supports that flow with void-chain viewing, header/footer tax field syncing and per-row Canadian
 * sales tax. UnlockPostedTransaction copies the posted record's header and Grid2 lines into
 * _serviceInvoiceToVoid and then resets the form to a new, unposted record. IsVoidableRecord and
 * VoidedOriginalRecord both read that snapshot, so UnlockPostedTransaction has to run before
 * either of them. VerifyInventoryQuantityIncludingRecordToVoid also uses the snapshot, netting the
 * voided quantities out of the stock check. The double-click handler only starts an edit while no
 * snapshot is pending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Linq.Expressions;


using MLPrint.PrintManager;

using NorveTor.SQL;

using Sage.Utilities;

using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.AccountUse;
using ZalriRix.BusinessLogic.UDF;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Triggers.Service.ServiceInvoice;

using ZalriRix.DatabasePRC;

using MBMESSAGE = ZalriRix.Messaging;
using _MBMESSAGEBOX = ZalriRix.Messaging.MBMessageBox;
using Sage.Diagnostics;
using ZalriRix.BankingCloud.Support;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    using GL = ZalriRix.BusinessLogic.GL;
    internal partial class Frm11_2 : VbxForm
    {
        /// <summary>
        /// Unlock the posting to an open transaction and clears the original record from memory
        /// </summary>
        private void UnlockPostedTransaction(NorveTor.SQL.Connection connection)
        {
            // Lst_Set_Itm takes its value by ref, so the status code is passed through this local
            // rather than as a literal.
            string strtmp;
            //Clear the fields that track this as a posted record to edit
            mstrRecNum = "";
            // Clearing mstrRecNum and mintLstStat stops the form from treating the screen contents
            // as the loaded posted record; a save then creates a new record.
            mintLstStat = 0;
            //Change status and enable
            ServInvComb[1].Enabled = true;
            // Selects the status entry whose value is "5" in the enabled status list. The original
            // invoice is given the same code by VoidedOriginalRecord, and IsVoidableRecord refuses
            // any invoice already holding it.
            strtmp = "5";
            ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref strtmp);
            blnDisplayingRcdNewRcd = false;

            //Enable as needed for paste
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            // Commands that act on an existing saved record are turned off until the re-entered
            // invoice is saved. Paste, period and calculate stay on so the copy can still be
            // changed.
            Mnu_Delete.Enabled = false; //Disable deleting parts around
            Mnu_DeleteRec.Enabled = false; //Disable delete invoice trans
            Mnu_GoTrans.Enabled = false; //Disable go to associated trans
            Mnu_ExptCopy.Enabled = false; //Disable export copy feature
            Mnu_NewWkOrd.Enabled = false;//Disable new work order
            Mnu_PstRec.Enabled = false;//Disable post record
            Mnu_WrkOrder.Enabled = false; //Disable go to work order
            Mnu_PayHist.Enabled = false; //Disable pay history
            Mnu_ViewEmailHistory.Enabled = false;//Disable view email history
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true; //Enable paste from contract
            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            Mnu_Period.Enabled = true; //Enable period entry
            mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
            Mnu_Calculate.Enabled = true; //Enable invoice totals form

            //Clear the fields that are tracking old values since this is editing a posted record
            LstLoc = 0; //Clear inventory location
            // These per-record caches describe the old record. They are blanked here and then
            // refilled from the client and type defaults below.
            LstSts = 0; //Clear status
            SrvCon = 0; //Service contract record #
            ClnDsc = 0; //Contract discount #
            ClnBas = 0; //Allow contract pasting when not blank
            EmpLoc = "";//Employee inventory location
            LstEmp = "";//Last entered employee
            DftEqp = "";//Default equipment number for client
            DscTerm = "";//Default standard terms discount for client
            DueTerm = "";//Default standard terms # of days due for client
            ClnSrs = "";//Last Client service date
            GlobalConstants.ClnLoc = ""; //Default inventory location for client
            MkupTbl = "";//Client Markup values
            pblnCreatedFromTakeoff = false;
            EntDta = ""; //Value extracted from database for change tracking dates
            LckEdt = 0; //Form is not locked

            // The template menu is available again because the form now holds an unsaved record.
            Mnu_Template.Enabled = true;
            Text1[86].TabStop = false; //Inventory location entry is not possible
            Text1[89].TabStop = false; //Tax classification settings
            chkOverride_NonTax.TabStop = false;
            chkOverride_Taxable.TabStop = false;
            Enable_Markup(true);
            ignorePriorityChange = false;

            // The record number has to be read here, before Text1[0] is cleared below; afterwards
            // the only copy of it is recNum.
            decimal recNum = MBString.Str_Num_Val(Text1[0].Text);
            //Save the record number to void
            Text1[0].ReadOnly = false;

            //Clear for next record number
            Text1[0].Text = string.Empty;

            //Remove Guids from lines in Grid2 so they are not added twice in the transaction.
            this.ClearLineGuids();

            //Allow editting of exception fields
            List<Control> allControls = new List<Control>();
            // Collects every control on the form, including those inside containers, so
            // UnlockHeaderField can reopen each one that _exceptionFields allows.
            ControlArrays.GetNestedChildControls(this, allControls);
            foreach (Control item in allControls)
            {
                FormManager.UnlockHeaderField(item, _exceptionFields);
            }

            // Str_Num_Val turns the client field into a number, and ToString of that number is
            // passed on. Client defaults, inventory location and type defaults are reloaded as
            // they would be for a new record.
            this.Get_Cln_Dft(connection, MBString.Str_Num_Val(Text1[4].Text).ToString());
            Get_Inv_Loc();
            this.Get_Typ_Dft(0);

            // Only the Professional edition recalculates tax rates and sets the Canadian tax
            // column visibility for an edited posted record.
            if (GateKeeper.GetProductEdition() == ProductEdition.Professional)
            {
                SetSalesTaxRatesForEditingPostedRecord();
                SetCanadaSalesTaxColumnVisibility(connection, false);
            }

            // The snapshot is built from the on-screen values while they still show the posted
            // record. Text1[60] (the ledger link) is blanked further down, so LedgerReference has
            // to be read first.
            _serviceInvoiceToVoid = new ServiceInvoice();
            _serviceInvoiceToVoid.RecordNumber = recNum;
            // The invoice number comes from the srvinv row for recNum, not from the screen.
            _serviceInvoiceToVoid.InvoiceNumber = MiddleMan.GetField(connection, "srvinv", "invnum", recNum.ToString(), "recnum");
            _serviceInvoiceToVoid.LedgerReference = MBString.Str_Num_Val(Text1[60].Text);
            _serviceInvoiceToVoid.Period = (int)MBString.Str_Num_Val(Text1[47].Text);
            _serviceInvoiceToVoid.PostingYear = (int)MBString.Str_Num_Val(Text1[95].Text);
            // The UDF manager is told which record is being replaced, using the same number as the
            // snapshot.
            _udfMan.EditedRecordToVoid = _serviceInvoiceToVoid.RecordNumber;
            _serviceInvoiceToVoid.InvoiceLines = new List<ServiceInvoice.InvoiceLine>();

            //Copy the lines of Grid2 to the record to void
            int I = 0;

            // Grid rows start at 1 because row 0 is the header labelled "Row" below. Fnd_Lst gives
            // the last used row, and if it returns 0 the snapshot has no lines.
            for (I = 1; I <= GridManager.Fnd_Lst(Grid2); I++)
            {
                ZalriRix.BusinessObjects.Service.ServiceInvoice.InvoiceLine invoiceLine = default(ZalriRix.BusinessObjects.Service.ServiceInvoice.InvoiceLine);

                invoiceLine.RecordNumber = _serviceInvoiceToVoid.RecordNumber;
                // LineNumber is the grid row index, so snapshot lines are numbered 1 to n in
                // screen order, whatever their stored numbers were.
                invoiceLine.LineNumber = I;
                invoiceLine.AssemblyNumber = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.asmnum", I, Grid2));
                invoiceLine.AssemblyCheck = GridManager.GetGridFieldValueOnRow("srvlin.asmchk", I, Grid2);
                invoiceLine.PartNumber = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.prtnum", I, Grid2));
                invoiceLine.Description = GridManager.GetGridFieldValueOnRow("srvlin.dscrpt", I, Grid2);
                invoiceLine.AlphaPartNumber = GridManager.GetGridFieldValueOnRow("srvlin.alpnum", I, Grid2);
                invoiceLine.Unit = GridManager.GetGridFieldValueOnRow("srvlin.untdsc", I, Grid2);

                // ExtendedQuantity is the figure IsVoidableRecord and
                // VerifyInventoryQuantityIncludingRecordToVoid use for inventory, and they match
                // lines on PartNumber and InventoryLocation.
                invoiceLine.Quantity = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.prtqty", I, Grid2));
                invoiceLine.Price = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.prtprc", I, Grid2));
                invoiceLine.ExtendedQuantity = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.extqty", I, Grid2));
                invoiceLine.ExtendedPrice = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.extprc", I, Grid2));

                invoiceLine.TicketNumber = GridManager.GetGridFieldValueOnRow("srvlin.tktnum", I, Grid2);
                invoiceLine.Account = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.actnum", I, Grid2));
                invoiceLine.Subaccount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.subact", I, Grid2));
                invoiceLine.InventoryLocation = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.invloc", I, Grid2));

                invoiceLine.SerialNumber = GridManager.GetGridFieldValueOnRow("srvlin.sernum", I, Grid2);

                invoiceLine.SiteLocation = GridManager.GetGridFieldValueOnRow("srvlin.sitloc", I, Grid2);

                invoiceLine.Equipment = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("srvlin.eqpnum", I, Grid2));
                invoiceLine.UserDefined1 = GridManager.GetGridFieldValueOnRow("srvlin.usrdf1", I, Grid2);

                invoiceLine.ShopNotes = GridManager.GetGridFieldValueOnRow("srvlin.shpnte", I, Grid2);
                invoiceLine.OwnerNotes = GridManager.GetGridFieldValueOnRow("srvlin.ntetxt", I, Grid2);

                _serviceInvoiceToVoid.InvoiceLines.Add(invoiceLine);
            }

            //Reset entry fields text arrays
            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);
            Grid2.CellBackColor = Grid2.BackColor;
            Grid2.CellForeColor = Grid2.ForeColor;
            Grid2.set_TextMatrix(0, 0, "Row");
            Text3.Enabled = true;

            //Reset materials field text array
            Grid1.set_TextMatrix(0, 0, "Row");
            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
            Grid1.CellBackColor = Grid1.BackColor;
            Grid1.CellForeColor = Grid1.ForeColor;
            Grid1.set_TextMatrix(0, 0, "Row");
            Text2.Enabled = true;

            // Changes = -1 marks the form as changed, so the re-entered invoice is handled as
            // unsaved.
            Changes = -1; //Initialize changes values

            //Change the last changed information on the onscreen fields
            Text1[60].Text = string.Empty; //Link #
            Text1[114].Text = Text1[60].Text; //Link # HEADER

            //Set the created and changed values
            Text1[51].Text = MBDate.CurDte(); //Creation date
            Text1[103].Text = Text1[51].Text; // Creation date HEADER
            
            Text1[59].Text = GlobalConstants.CurUsr; //Current user id
            Text1[107].Text = Text1[59].Text; //Current user id HEADER

            // Text1[93] links the new record to the original it voids. Mnu_ViewRelatedRecords
            // follows this link through srvinv.vodrec to list earlier versions.
            Text1[93].Text = recNum.ToString(); //Void record number for the original posted record
            Text1[115].Text = Text1[93].Text; //Void record number for the original posted record HEADER
            Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
            Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;

            // The period and year shown on the toolbar are stored in _lastPeriodSet and
            // _lastPostingYearSet before the button is changed to the original invoice's period
            // and year.
            mbToolBar1.GetPeriodAndYearFromButton(out _lastPeriodSet, out _lastPostingYearSet);
            mbToolBar1.SetPostingPeriodOnButton(_serviceInvoiceToVoid.Period, _serviceInvoiceToVoid.PostingYear);
        }

        /// <summary>
        /// Returns true only when the snapshot in _serviceInvoiceToVoid passes four checks in
        /// order: still open and unpaid, unique ledger link, open period, and enough inventory to
        /// reverse its lines. It opens its own connection and returns false at the first failure.
        /// </summary>
        private bool IsVoidableRecord()
        {
            int metNum = 0;
            bool Ivu = false;
            ZalriRix.BusinessLogic.InventoryProcessor.InvPartQtyTotal[] PrtLst;
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                #region See if record status is active
                // The two columns come back as one tab-separated string, and Str_Nxt_Stx takes
                // them off in order: status first, then amount paid.
                string tmp = MiddleMan.GetField(connection, "srvinv", "status,ttlpad", _serviceInvoiceToVoid.RecordNumber.ToString(), "recnum");
                int status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref tmp, "\t")); //Status
                decimal amountPaid = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref tmp, "\t")); //Total amount paid
                // Status 4 or 5, or any non-zero payment, means another user has already paid or
                // voided the invoice since it was loaded.
                if (status == 4
                    || status == 5
                    || amountPaid != decimal.Zero)
                {
                    MBMessageBox.mbMsgBox("Unable to edit invoice. A void is required for the edit, but another user has already paid or voided the invoice.", 0x40, "");
                    return false;
                }
                #endregion
                #region See if record is already voided
                // A ledger reference used by more than one ledger entry makes the void ambiguous,
                // so the edit is refused.
                if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.HasDuplicateLedgerRef(connection, _serviceInvoiceToVoid.LedgerReference, true))
                {
                    MBMessageBox.mbMsgBox("Unable to edit this invoice. A void is required for the edit, but the record to void has a Link# field that is duplicated in the database.\n\nContact Technical Support to fix this error.", 0);
                    return false;
                }
                #endregion
                #region See if period is closed

                if (PeriodHelper.Is_Period_Locked(connection, _serviceInvoiceToVoid.Period, _serviceInvoiceToVoid.PostingYear))
                {
                    MBMessageBox.mbMsgBox("Unable to edit invoice. The accounting period has been closed for the transaction.");
                    return false;
                }

                #endregion

                #region Verify inventory is present for each part
                // The inventory method is looked up once and passed to every Vfy_Ivt call below.
                metNum = GL.Lgr_Inv_Method(connection);

                PrtLst = new InventoryProcessor.InvPartQtyTotal[1];
                // Only lines with a part number above zero and a positive inventory location
                // affect stock; labour and text lines are skipped.
                var gridLines = _serviceInvoiceToVoid.InvoiceLines.Where(invoiceLine => invoiceLine.PartNumber > decimal.Zero && invoiceLine.InventoryLocation > 0);
                foreach (ServiceInvoice.InvoiceLine gridLine in gridLines)
                {
                    decimal qtyOrg = gridLine.ExtendedQuantity;

                    // Voiding reverses the sale, so the quantity is negated: an ExtendedQuantity
                    // of 3 becomes -3 and is checked as stock going back in. Zero-quantity lines
                    // are skipped.
                    decimal qty = qtyOrg * -1;  //has to be a negative report back for void to verify inventory tracking is as positive since the invoice was voided.
                    if (qty != decimal.Zero)
                    {
                        // Consolidate_Part_Qty adds this quantity into PrtLst and may set Ivu,
                        // which decides whether the combined total check below runs.
                        InventoryProcessor.Consolidate_Part_Qty(gridLine.PartNumber, (double)qty, ref Ivu, ref PrtLst);
                        string tmpcat = string.Empty;
                        // A non-zero result from Vfy_Ivt for any single line rejects the whole
                        // void.
                        if (InventoryProcessor.Vfy_Ivt(connection, false, out tmpcat, qty, gridLine.PartNumber, gridLine.InventoryLocation, false, metNum, _serviceInvoiceToVoid.LedgerReference) != 0)
                        {
                            return false;
                        }
                    }
                }

                // After the per-line checks, the totals gathered in PrtLst are checked across
                // lines; when Ivu is set and Vfy_Total_Qty returns true, the record is rejected.
                if (Ivu && InventoryProcessor.Vfy_Total_Qty(connection, false, PrtLst))
                {
                    return false;
                }
                #endregion
            }
            return true;
        }

        /// <summary>
        /// Reverses the original posting inside the caller's transaction, so commit or rollback
        /// belongs to the caller. If Lgr_Vod_Rcd returns 0, it returns false before the job-cost
        /// void, status change or history reversal run.
        /// </summary>
        private bool VoidedOriginalRecord(NorveTor.SQL.Transaction transaction)
        {
            //Void Ledger record
            if (GL.Lgr_Vod_Rcd(transaction, LedgerProps.LgrDed, 0, _serviceInvoiceToVoid.LedgerReference, _serviceInvoiceToVoid.Period, _serviceInvoiceToVoid.PostingYear, GateKeeper.GetProductEdition()) == 0)
            {
                return false;
            }

            // The results of the job-cost void and of the status update below are not checked;
            // only the ledger void can make this method return false.
            GL.Lgr_Vod_Jbc(transaction, 1, _serviceInvoiceToVoid.LedgerReference);

            //Mark invoice to show it is void
            MiddleMan.IsUpdatedField(transaction, "srvinv", "status", "5", _serviceInvoiceToVoid.RecordNumber.ToString(), "recnum", false);

            //Clear history Fields
            InventoryProcessor.Rev_Hst(transaction, _serviceInvoiceToVoid.LedgerReference, 22, MBDate.CurDte(), _serviceInvoiceToVoid.Period);

            // Inventory history for the ledger reference is reversed under code 22, dated today,
            // in the original invoice's period.
            return true;
        }

        /// <summary>
        /// Lists the chain of earlier invoices that the current record replaced through edits of
        /// posted records. The list starts at the record named in Text1[93], so the current record
        /// itself is not shown.
        /// </summary>
        private void Mnu_ViewRelatedRecords_Click(object sender, System.EventArgs e)
        {
            // A menu tag that FormManager reports as security-restricted stops the handler before
            // any database access.
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString())) { return; }
            decimal recordNumber = MBString.Str_Num_Val(Text1[93].Text); //Look at previous parent invoices
            string grdDta = "";
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Each step reads srvinv.vodrec of the current link. For example, if Text1[93] is
                // 120, record 120 has vodrec 98 and record 98 has vodrec 0, the result is rows 120
                // and 98.
                while (recordNumber > 0)
                {
                    string tmp = MiddleMan.GetField(connection, "srvinv", "invnum,dscrpt,invdte", recordNumber.ToString(), "recnum");

                    // Each row is the record number, invoice number, description and date,
                    // separated by tabs and ended with a carriage return, matching DlgTag and
                    // DlgFmt below.
                    grdDta += recordNumber + "\t" +
                        MBString.Str_Nxt_Stx(ref tmp, "\t") + "\t" +
                        MBString.Str_Nxt_Stx(ref tmp, "\t") + "\t" +
                        MBString.Str_Nxt_Stx(ref tmp, "\t") + "\r";

                    recordNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, "srvinv", "vodrec", recordNumber.ToString(), "recnum"));
                }
            }

            //Display the information in a grid
            GlobalConstants.DlgDta = grdDta;
            // The dialog reads its data and settings from these globals, so they must all be set
            // before Frm_Shw_Frm is called.
            GlobalConstants.DlgTag = "srvinv.recnum,srvinv.invnum,srvinv.dscrpt,srvinv.invdte";//Row Tag
            GlobalConstants.DlgTxt = "";//Message text
            GlobalConstants.DlgTtl = "Related Edited Records";//Dialog Title
            GlobalConstants.DlgEdt = 0;//Can edit grid cells
            GlobalConstants.DlgFmt="Row   |>Related Invoice Record# |<Invoice#     |<Description                    |<Invoice Date ";//Default format string
            GlobalConstants.QGrdDrill = 1;//Can drill down
            FormManager.Frm_Shw_Frm(null, (int)FormManager.ModalValues.Show, FormManager.FormNames.GridForm);
        }

        /// <summary>
        /// Starts an edit of a posted record when a header field is double-clicked. It only does so
        /// if posted editing is enabled, no void is already pending and a record number is loaded.
        /// </summary>
        private void Text1_DoubleClick(Object eventSender, System.EventArgs eventArgs)
        {
            int records = 0;
            if (GlobalConstants.EditingPostedTransactionsEnabled)
            {
                // A snapshot with a non-zero record number means the form is already unlocked for
                // an edit, so a second double-click does nothing.
                if (_serviceInvoiceToVoid == null || _serviceInvoiceToVoid.RecordNumber == decimal.Zero)
                {
                    //See if we have a record number
                    if (Text1[0].Text.Length > 0)
                    {
                        //Don't let the user double click and go back into edit mode for
                        //the Repeat field, which is the last field on this form that has a double click
                        var fieldIndex = Array.IndexOf(Text1, eventSender);

                        // Field 41 is excluded so a double-click on it never starts the edit; the
                        // comment above calls it the Repeat field.
                        if (fieldIndex != 41)
                        {
                            // The checks and the user prompt are done by LedgerProcessor. The zero
                            // record count and empty string are passed as they stand, together
                            // with the form's edit permission and exception field list.
                            if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.IsEditingVoidableRecord(eventSender, true, records, 0, string.Empty, _userCanEditPostedRecord, _exceptionFields))
                            {
                                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    MessagedAndUnlockedForEdit(connection);
                                    // After unlocking, focus returns to the field that was
                                    // double-clicked.
                                    FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks each part and location in inventoryGrid against stock on hand, after subtracting
        /// what the invoice being voided already took. Each shortfall is added to
        /// locationQtyInsufficient with keys counting up from 0.
        /// </summary>
        private void VerifyInventoryQuantityIncludingRecordToVoid(NorveTor.SQL.Transaction transaction,
            string inventoryGrid,
            ref System.Collections.Generic.Dictionary<int, string> locationQtyInsufficient,
            ZalriRix.BusinessObjects.Service.ServiceInvoice serviceInvoiceToVoid)
        {
            decimal PrtNum, LocNum;
            decimal qto, qty;
            string tmp = string.Empty;
            decimal orgQty;
            string checkIcv = string.Empty;
            PrtNum = 0;
            LocNum = 0;
            int lgNum = 0;
            // inventoryGrid is consumed row by row, with rows separated by carriage returns and
            // fields by tabs, until the string is empty.
            while (inventoryGrid.Length > 0)
            {
                tmp = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref inventoryGrid, "\r");
                PrtNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref tmp, "\t"));
                LocNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref tmp, "\t"));
                // The required quantity is read from a later tab field of the row, after the part
                // number and location have already been taken off.
                orgQty = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref tmp, "\t"));

                decimal qtyToRemove = 0;
                // Stock already taken by the voided invoice comes back when it is voided. For
                // example, needing 10 at a location where the voided invoice used 4 leaves 6 to
                // check.
                if (serviceInvoiceToVoid != null && serviceInvoiceToVoid.RecordNumber > 0)
                {
                    var matchesToVoid = serviceInvoiceToVoid.InvoiceLines.Where(invoiceLine => invoiceLine.PartNumber == PrtNum
                        && invoiceLine.ExtendedQuantity != 0
                        && invoiceLine.InventoryLocation == LocNum);

                    foreach (var match in matchesToVoid)
                    {
                        qtyToRemove += match.ExtendedQuantity;
                    }
                    orgQty -= qtyToRemove;
                }
                // Rows with no part, no location, or no quantity left after the subtraction are
                // not checked.
                if (PrtNum > 0 && orgQty > 0 && LocNum > 0)
                {
                    qto = 0;
                    qty = 0;

                    string selectFields = "qtyohn,qtyavl";
                    // The part and location numbers are put into the SQL text as decimal strings.
                    checkIcv = "Select " + selectFields + " From invqty where prtnum = " + PrtNum.ToString() + " And locnum = " + LocNum.ToString();
                    string[] arr = new string[3];
                    ZalriRix.DataAccess.RowData rowData = MiddleMan.ReadData(transaction, checkIcv);
                    List<string> sl = rowData.GetFieldData();
                    // If invqty has no row for this part and location, qty and qto stay 0, so any
                    // positive requirement is recorded as a shortfall.
                    if (sl.Count > 0)
                    {
                        arr = MBString.ConvertToStringArray(sl[0]);
                        qty = MBString.Str_Num_Val(arr[1]);//Quantity available at this location
                        qto = MBString.Str_Num_Val(arr[2]);//Total quantity in inventory
                    }
                    string line = string.Empty;
                    // A shortfall against either figure is recorded. The line holds part,
                    // location, the two stock figures and the required quantity, in that order.
                    if (orgQty > qty || orgQty > qto) //Record the problem
                    {
                        line = PrtNum.ToString() + "\t" + LocNum.ToString() + "\t" + qty.ToString() + "\t" + qto.ToString() + "\t" + orgQty.ToString();
                        locationQtyInsufficient.Add(lgNum, line);
                        lgNum++;
                    }
                }
            }
        }

        //Sync the header and footer text values manually due to these fields being part of different sessions which are committed at
        //completely different times and therefore we are never sure which needs updating first.  This method will be called in events
        //of TextChanged for both the header and footer USA and Canada tax fields.
        private void SyncFooterFields(SyncDirection syncDirection)
        {
            // The USA/Canada footer pairs are 39/101, 44/102, 41/100 and 45/106, and all four are
            // copied together in the chosen direction.
            if (syncDirection == SyncDirection.UsaToCanada)
            {
                Text1[101].Text = Text1[39].Text;
                Text1[102].Text = Text1[44].Text;
                Text1[100].Text = Text1[41].Text;
                Text1[106].Text = Text1[45].Text;
            }
            else if (syncDirection == SyncDirection.CanadaToUsa)
            {
                Text1[39].Text = Text1[101].Text;
                Text1[44].Text = Text1[102].Text;
                Text1[41].Text = Text1[100].Text;
                Text1[45].Text = Text1[106].Text;
            }
        }

        /// <summary>
        /// Editing any field of a pair copies the whole set to the other side. The target side's
        /// TextChanged then copies the same values back, which leaves both sides equal.
        /// </summary>
        private void Text1_TextChanged(Object eventSender, System.EventArgs eventArgs)
        {
            var index = Array.IndexOf(Text1, eventSender);

            // Other fields fall through the switch and are not synced.
            switch (index)
            {
                case 39:
                case 41:
                case 44:
                case 45:
                    this.SyncFooterFields(SyncDirection.UsaToCanada);
                    break;
                case 100:
                case 101:
                case 102:
                case 106:
                    this.SyncFooterFields(SyncDirection.CanadaToUsa);
                    break;
            }
        }

        /// <summary>
        /// Toggles client-location quick add, applies it through GlobalConstants right away, and
        /// saves it in MscDta under the name padded to 150 characters.
        /// </summary>
        private void Mnu_CreateLocationsUseQuickAdd_Click(Object eventSender,
            System.EventArgs eventArgs)
        {
            string strcce = string.Empty;
            Mnu_CreateLocationsUseQuickAdd.Checked = !Mnu_CreateLocationsUseQuickAdd.Checked;

            GlobalConstants.UseClientLocationQuickAdd = Mnu_CreateLocationsUseQuickAdd.Checked;
            strcce = "M11M2UseLocationQuickAdd";
            strcce = MBString.Str_Pad_Wrd(strcce, 150, false);
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The stored value is bool.ToString, so "True" or "False".
                        MiddleMan.IsUpdatedRecord(transaction, "MscDta", "dtalin", Mnu_CreateLocationsUseQuickAdd.Checked.ToString(), strcce, "dtanme");
                        transaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException sqlException)
                {
                    // If the save fails, the error is logged and shown, but the menu check and
                    // global setting keep the new value.
                    Log.Exception(sqlException);
                    MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                }
            }
        }

        private void Mnu_OverrideSalesTaxRates_Click(Object sender,
            System.EventArgs e)
        {
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString())) { return; }
            // Text1[56] holds the province from the Location tab. It must be non-empty and a
            // Canadian code before the rate dialog opens.
            if (Text1[56].Text.Length > 0)
            {
                string stateCode = Text1[56].Text;

                if (MBString.IsCanadaAddress(stateCode))
                {
                    using (OverrideCanadaTaxRates form = new OverrideCanadaTaxRates())
                    {
                        form.ProvinceCode = stateCode.ToUpper();
                        form.GstTaxRate = this.gstRate;
                        form.PstTaxRate = this.pstRate;
                        form.HstTaxRate = this.hstRate;

                        form.ShowDialog();

                        // Only OK applies the dialog's rates; any other result leaves the current
                        // rates and grid unchanged.
                        if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                this.gstRate = form.GstTaxRate;
                                this.pstRate = form.PstTaxRate;
                                this.hstRate = form.HstTaxRate;

                                // The Canadian columns are shown first, and then the calculate
                                // command is run so totals use the new rates.
                                this.SetCanadaSalesTaxColumnVisibility(connection, true);

                                Mnu_Calculate.PerformClick();

                                // The rates and the compounding flag ("1" or "0") are written to
                                // Text1[120] to Text1[123], and Changes = -1 marks the invoice as
                                // changed.
                                Text1[120].Text = this.gstRate.ToString();
                                Text1[121].Text = this.pstRate.ToString();
                                Text1[122].Text = this.hstRate.ToString();

                                if (isPstCompounded) Text1[123].Text = "1"; else Text1[123].Text = "0";

                                Changes = -1;
                            }
                        }
                    }
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to override sales tax rates. The province entered on the Location tab is not a Canadian province.");
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("You need to first enter a province on the Location tab.");
            }
        }

        //Grid2 columns: 16 = srvlin.taxabl, 17 = srvlin.gsttax, 18 = srvlin.pcstax, 19 = srvlin.pstaxa, 20 = srvlin.hcstax, 21 = srvlin.hstaxa
        private void CalculateCanadaSalesTaxForGridRow(int row, decimal amountSubjectToTax)
        {
            // A zero amount clears all six tax columns for the row, both the flags and the
            // amounts.
            if (amountSubjectToTax != Decimal.Zero)
            {
                decimal gstTax = 0;
                decimal pstTax = 0;
                decimal hstTax = 0;

                // A blank flag is filled with "Yes" only when that tax's rate is above zero. Flags
                // already set, including ones the user entered, are kept.
                if (Grid2.get_TextMatrix(row, 16).Length == 0)
                {
                    Grid2.set_TextMatrix(row, 16, gstRate > 0 ? "Yes" : "");
                }

                if (Grid2.get_TextMatrix(row, 18).Length == 0)
                {
                    Grid2.set_TextMatrix(row, 18, pstRate > 0 ? "Yes" : "");
                }

                if (Grid2.get_TextMatrix(row, 20).Length == 0)
                {
                    Grid2.set_TextMatrix(row, 20, hstRate > 0 ? "Yes" : "");
                }

                // When Canadian tax entry is allowed, the tax amounts in columns 17, 19 and 21 are
                // not recalculated. Only the flags above are defaulted.
                if (!this.allowCanadaSalesTaxEntry)
                {
                    // A flag counts as taxable when its text starts with "Y".
                    bool isTaxableGst = Grid2.get_TextMatrix(row, 16).StartsWith("Y");
                    bool isTaxablePst = Grid2.get_TextMatrix(row, 18).StartsWith("Y");
                    bool isTaxableHst = Grid2.get_TextMatrix(row, 20).StartsWith("Y");

                    if (isTaxableGst)
                        gstTax = amountSubjectToTax * gstRate / 100;

                    // With compounding, PST is charged on the amount plus GST. For example, 100 at
                    // GST 5 and PST 7 gives GST 5 and PST 7.35 compounded, or PST 7 otherwise.
                    if (isTaxablePst)
                        if (isPstCompounded)
                            pstTax = (amountSubjectToTax + gstTax) * pstRate / 100;
                        else
                            pstTax = amountSubjectToTax * pstRate / 100;

                    if (isTaxableHst)
                        hstTax = amountSubjectToTax * hstRate / 100;

                    // The amounts are written with Str_Fmt_Num using 4 as its numeric argument,
                    // and a tax whose flag is off is written as 0.
                    Grid2.set_TextMatrix(row, 17, MBString.Str_Fmt_Num(gstTax, 4));
                    Grid2.set_TextMatrix(row, 19, MBString.Str_Fmt_Num(pstTax, 4));
                    Grid2.set_TextMatrix(row, 21, MBString.Str_Fmt_Num(hstTax, 4));
                }
            }
            else
            {
                Grid2.set_TextMatrix(row, 16, "");
                Grid2.set_TextMatrix(row, 17, "");
                Grid2.set_TextMatrix(row, 18, "");
                Grid2.set_TextMatrix(row, 19, "");
                Grid2.set_TextMatrix(row, 20, "");
                Grid2.set_TextMatrix(row, 21, "");
            }
        }
    }
}
