/*
 * Posts a receipt entered against two grids of open invoices, contract invoices in Grid1 and
 * service invoices in Grid2, to the general ledger and to each invoice record in one database
 * transaction. Mnu_Save_Click first checks the form, the bank account and every grid row against
 * the stored invoices and ledger setup, and stops at the first problem with a message and a jump
 * to Exit_Control or Err_Control, which refocus the grid the problem came from. When the applied
 * amounts are large enough, it builds a tab-delimited lgrtrn header and journal lines, updates
 * each invoice's paid, discount, balance and status fields, creates the ledger entry, and then
 * writes one payment record per applied invoice linked to that entry. Locals such as rtnbal,
 * rtnchg, dscbal, arrInv and strUpdrcd are shared between the validation pass and the posting
 * pass, so their meaning changes from one phase to the next. After a successful commit the change
 * counters are cleared and the form is reset for the next receipt.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.DataPortability;
using ZalriRix.MasterBuilder.PreTrans;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.SystemIO;
using ZalriRix.SystemIO.Enumerations;
using ZalriRix.SystemIO.InitializationFiles;
using ZalriRix.Timers;
using ZalriRix.VersionIndependent.EnumsInterfacesDelegates;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    
    
    internal partial class Frm3_3 : VbxForm
    {
        
        /// <summary>
        /// Handles the Save command. All reads during validation go through the connection opened
        /// below, while every write goes through a transaction begun only after both grids, the
        /// credits and the amount threshold have passed, so a failed check never leaves a partial
        /// posting.
        /// </summary>
        public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
        {
            
            // Without a btnSave button on the toolbar the save does nothing.
            if (!mbToolBar1.toolStrip_CommandButtons.Items.ContainsKey("btnSave"))
                return;
            // The connection is disposed on every way out of the method, including the early
            // returns and both labels, because the labels sit inside this using block.
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                // Set only by Dbs_Lgr_Rcd inside the transaction; it is passed to Dbs_Lgr_Grd and
                // becomes the program alert's RecordNumber.
                decimal entryaccnt;
                string msg = string.Empty;
                int stdmsg = 0;
                string rectmp = string.Empty;
                // Overpayment on the current row: index 12 of a contract row or index 11 of a
                // service row.
                decimal rtnchg = 0;
                // Payment on the current row: index 11 of a contract row or index 10 of a service
                // row.
                decimal vdprec = 0;
                string tmprec = string.Empty;
                string flddes = string.Empty;
                string tmpfld = string.Empty;
                decimal amtpad = 0;
                decimal dscavl = 0;
                decimal invbal = 0;
                decimal invttl = 0;
                // Set during posting to the invoice's stored amtpad plus this row's payment and
                // overpayment.
                decimal ttlpad = 0;
                // Set during posting to the invoice's stored dsctkn plus this row's discount.
                decimal invchg = 0;
                string uptxt = string.Empty;
                string invnum = string.Empty;
                // Filled by reference by Dbs_Lgr_Rcd, then stored as lgrrec on every acrpmt and
                // srvpmt record written in this save.
                decimal hldnxt = 0;
                decimal cshrec;
                string payclnme = string.Empty;
                decimal payclnidx;
                int status = 0;
                // Holds first the lgrtrn header of alternating field names and values, then, in
                // the payment loops, each ApplyFrom or ApplySrvFrom entry while its fields are
                // taken off one by one.
                string strUpdrcd = string.Empty;
                
                decimal updCshbal;
                decimal updLgrCshbal;
                int intSrvDiscLineNum = 0;
                string strSrvDisc;
                // Scratch string: first the bank account's acttyp, then the tab-separated invoice
                // fields that Str_Nxt_Str takes off the front through ref.
                string arrInv = string.Empty;
                // Replaced by a new list just before the service-grid checks, so discounts from an
                // earlier save never carry over.
                List<ServiceDiscountGivenPosting> lstServiceDiscountGivenPosting = default(List<ServiceDiscountGivenPosting>);
                decimal serviceDiscountTakenAccount;
                decimal serviceDiscountTakenDepartment;
                // Label written before the grid's number column in each payment journal line;
                // changed below for one edition.
                string strChqTxt = "Chk# ";
                int currentFiscalPeriod = 0;
                int current_yr = 0;
                // Rebuilt for every row with one element per grid column, so indices depend on the
                // grid's column layout.
                string[] rtnstr = null;
                int rtnidx = 0;
                decimal rtnbal = 0;
                decimal dscbal = 0;
                // Sum of absolute discounts over both grids, compared with the posting threshold
                // together with rtnbal.
                decimal dscbaltotal = 0;
                decimal rtnttl = 0;
                decimal rtnpad = 0;
                decimal rtnds = 0;
                decimal rtnbl = 0;
                decimal rtnrec = 0;
                decimal jobnum = 0;
                decimal clnnum = 0;
                // Stored retain of the current contract invoice; it is adjusted only in the
                // GoldPlus branch of posting.
                decimal xreten = 0;
                // The invoice's _idnum as text; it is carried into ApplyFrom or ApplySrvFrom and
                // written as _idref on the payment record.
                string rtnsrc = string.Empty;
                // cd and si count found contract and service rows during posting and serve as the
                // slot index in ApplyFrom and ApplySrvFrom.
                int cd = 0;
                int si = 0;
                string strMsg2 = string.Empty;
                
                // Reset once per save; each service row with a discount overwrites both before
                // they are checked or grouped.
                serviceDiscountTakenAccount = default(decimal);
                serviceDiscountTakenDepartment = default(decimal);
                // A true result from Sec_Msg for the current user and FrmSave ends the save before
                // any lookup or message.
                if ((MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, this.FrmSave)))
                    return;
                // The check label used in ledger descriptions depends on the product edition.
                if ((MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Eclipse))
                    strChqTxt = "Chq# ";
                // Both arrays start with only slot 0, which is never filled; posting grows them
                // with Array.Resize so each entry lands at its counter value.
                string[] ApplyFrom = new string[1];
                string[] ApplySrvFrom = new string[1];
                Dsp_Ttl();

                // The posting period and year come from the toolbar button, not from the date in
                // Text1[1]; the date is compared with them only by Pst_Msg here and by
                // AlertPostDateMismatch after posting.
                mbToolBar1.GetPeriodAndYearFromButton(out currentFiscalPeriod, out current_yr);
                // A nonzero result from Dbs_Grd_Vld on either grid, or a zero from Frm_Vfy_Txt,
                // returns at once without the focus handling of the labels below.
                if ((MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0)) != 0)
                    return;
                
                if ((MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid2, 0)) != 0)
                    return;
                if ((MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, 0)) == 0)
                    return;
                
                // The bank account's acttyp must equal 1. Any other type, or a missing account,
                // stops the save and returns focus to that field.
                arrInv = ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgract", "acttyp", Text1[15].Text.Trim(), "recnum");
                // Text1[15] holds the bank account's record number in lgract; the same field later
                // becomes the deposit journal line's account and the record whose nxtdep is
                // updated.
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(arrInv) != 1)
                {
                    MBMessageBox.mbMsgBox("The Account is not valid. Bank accounts need to be in the cash range.", MsgBoxIcon.mbInfo, "");
                    MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[15]);
                    return;
                }
                
                // Pst_Msg receives the date field by ref as a Control; a result of -1 ends the
                // save.
                Control postDateControl = Text1[1];
                if (((MasterBuilder.UserMessages.MessageStrings.Pst_Msg(currentFiscalPeriod, current_yr, ref postDateControl)) == -1))
                    return;
                
                // Posting to period 0 shows the archive warning and stops when it returns true.
                if ((currentFiscalPeriod == 0) && MasterBuilder.Posting.LedgerProcessor.Lgr_Archive_Warning())
                    return;
                // The wait cursor stays on through both grid checks; every exit through a label
                // restores the default cursor.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                
                // Row 0 is the header, so data rows start at 1. Rows whose first column is not a
                // positive record number are skipped.
                for (int i = 1; i <= (Grid1.Rows - 1); i++)
                {
                    
                    // Grd_Get is called with the same start and end row, and Grd_Lin then fills
                    // rtnstr with that row's values by column index.
                    tmprec = MasterBuilder.UIManagement.GridManager.Grd_Get(Grid1, i, i, 0, 0);
                    
                    // A new array per row means a column Grd_Lin leaves unset is null rather than
                    // a value from the previous row.
                    rtnstr = new string[Grid1.Cols];
                    MasterBuilder.UIManagement.GridManager.Grd_Lin(ref rtnidx, ref tmprec, rtnstr);
                    
                    if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[1])) > 0)
                    {
                        
                        // Contract grid indices used in both passes: 1 record number, 2 invoice
                        // number shown in journal text, 6 amount paid, 7 discount available, 8
                        // invoice total, 9 balance, 10 the number written after the check label
                        // and into chknum, 11 payment, 12 overpayment, 13 discount.
                        amtpad = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[6]);
                        
                        dscavl = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[7]);
                        
                        invttl = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[8]);
                        
                        invbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[9]);
                        
                        vdprec = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[11]);
                        
                        rtnchg = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[12]);
                        dscbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[13]);
                        // Absolute values are summed so negative amounts still count toward the
                        // posting threshold. rtnbal is reused later as the per-line payment once
                        // posting starts.
                        rtnbal = rtnbal + System.Math.Abs(vdprec);
                        dscbaltotal = dscbaltotal + System.Math.Abs(dscbal);
                        // Get associated contract invoice
                        
                        arrInv = ZalriRix.DataAccess.MiddleMan.GetField(conn, "acrinv", "invttl,amtpad,dsctkn,invbal,status", rtnstr[1], "recnum");
                        
                        if ((arrInv.Length == 0))
                        {
                            MBMessageBox.mbMsgBox(("Contract invoice not found on line# " + i.ToString()));
                            // Contract-grid failures jump to Exit_Control and service-grid
                            // failures to Err_Control, so each error focuses the tab and grid it
                            // came from.
                            goto Exit_Control;
                        }
                        
                        // Each Str_Nxt_Str call takes the next tab-separated field off arrInv, so
                        // these five reads must stay in the order of the column list in the
                        // GetField call above.
                        rtnttl = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        rtnpad = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        rtnds = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        rtnbl = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        status = (int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t")));
                        // A voided invoice may stay in the grid only while nothing is paid,
                        // overpaid or discounted on its line.
                        if ((status == 5))
                        { // Contract invoice has been voided
                            
                            if ((vdprec != 0) || (rtnchg != 0) || (dscbal != 0))
                            {
                                MBMessageBox.mbMsgBox(("Contract invoice on line# " + i.ToString() + " has been voided. Payment of any kind cannot be applied to a voided invoice."));
                                goto Exit_Control;
                            } // Any value in column 15-A-Paid
                             // Any value in column 16-O/Pymt
                             // Any value in column 17-Disc
                            
                        }
                        
                        // Only the overpayment column is tested for a negative value here.
                        if ((rtnchg < 0))
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            // Not valid to have an overpayment
                            
                            strMsg2 = ("Negative Overpayment amounts are not allowed. (See line " + i.ToString() + " in Contract Invoices grid.)");
                            MBMessageBox.mbMsgBox(strMsg2, MsgBoxIcon.mbInfo);
                            goto Exit_Control;
                        }
                        
                        // Vfy_Csh_Grd receives grid number 1, the row, the grid's paid,
                        // available-discount, payment, overpayment and discount values, and the
                        // stored dsctkn, amtpad and invbal; any nonzero result jumps to
                        // Exit_Control with no further message here.
                        if ((Vfy_Csh_Grd(1, i, amtpad, dscavl, vdprec, rtnchg, dscbal, rtnds, rtnpad, rtnbl)) != 0)
                        {
                            goto Exit_Control;
                        }
                        
                        // The period check and the discount-account check apply only to lines that
                        // apply some amount.
                        if ((vdprec != 0) || (rtnchg != 0) || (dscbal != 0))
                        {
                            
                            string outPeriod = string.Empty;
                            string invoicePeriod = string.Empty;
                            // The invoice's period and the chosen period come back as text for the
                            // message; a true result stops the save.
                            bool invalidPeriod = MasterBuilder.Posting.LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[1]), "acrinv", currentFiscalPeriod, current_yr, out invoicePeriod, out outPeriod);
                            
                            if (invalidPeriod)
                            {
                                
                                string MSG_TEXT = "Unable to continue. Receipts cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf
                                                        + GlobalConstants.CrtLnf
                                                        + "You selected " + outPeriod + " for posting the receipt, but invoice record " + rtnstr[1] + " on row " + i + " in the Contract Invoices grid is posted to " + invoicePeriod
                                                        + ". The selected period needs to be " + invoicePeriod + " or later.";
                                MBMessageBox.mbMsgBox(MSG_TEXT, MsgBoxIcon.mbInfo);
                                goto Exit_Control;
                            }
                            // Check Discounts given account
                            
                            if (((dscbal != 0) && ZalriRix.DataAccess.MiddleMan.RecordIsInactive(conn, "lgract", ZalriRix.BusinessLogic.LedgerProps.LgrDed[12].ToString(), "recnum")))
                            {
                                MBMessageBox.mbMsgBox("The Discounts Given account " + ZalriRix.BusinessLogic.LedgerProps.LgrDed[12].ToString() + " designated on screen 1-8 General Ledger Setup is inactive.");
                                goto Exit_Control;
                            }
                        }
                    }
                }

                
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Filled only by service rows with a nonzero discount, during validation; it later
                // supplies the Service Discounts journal lines.
                lstServiceDiscountGivenPosting = new List<ServiceDiscountGivenPosting>();
                for (int i = 1; i <= (Grid2.Rows - 1); i++)
                {
                    
                    tmprec = MasterBuilder.UIManagement.GridManager.Grd_Get(Grid2, i, i, 0, 0);
                    
                    rtnstr = new string[Grid2.Cols];
                    MasterBuilder.UIManagement.GridManager.Grd_Lin(ref rtnidx, ref tmprec, rtnstr);
                    
                    if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[1])) > 0)
                    {
                        
                        // The service grid has no invoice-total column, so its balance, number,
                        // payment, overpayment and discount sit one index lower than in the
                        // contract grid.
                        amtpad = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[6]);
                        
                        dscavl = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[7]);
                        
                        invbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[8]);
                        
                        vdprec = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[10]);
                        
                        rtnchg = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[11]);
                        dscbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[12]);
                        rtnbal = rtnbal + System.Math.Abs(vdprec);
                        dscbaltotal = dscbaltotal + System.Math.Abs(dscbal);
                        // Get associated service invoice
                        
                        arrInv = ZalriRix.DataAccess.MiddleMan.GetField(conn, "srvinv", "invttl,amtpad,dsctkn,invbal,status,invtyp", rtnstr[1], "recnum");
                        intSrvDiscLineNum = 0;
                        
                        if ((arrInv.Length == 0))
                        {
                            MBMessageBox.mbMsgBox(("Service invoice not found on line# " + i.ToString()));
                            goto Err_Control;
                        }
                        
                        rtnttl = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        rtnpad = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        rtnds = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        rtnbl = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        status = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        // The sixth field, invtyp, is the srvtyp record number whose dscgvn and
                        // dptmnt supply the discount account and department.
                        intSrvDiscLineNum = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref arrInv, "\t"));
                        if ((status == 5))
                        { // Service invoice has been voided
                            
                            if ((vdprec != 0) || (rtnchg != 0) || (dscbal != 0))
                            {
                                MBMessageBox.mbMsgBox(("Service invoice on line# " + i.ToString() + " has been voided. Payment of any kind cannot be applied to a voided invoice."));
                                goto Err_Control;
                            } // Any value in column 12-A-Paid
                             // Any value in column 13-O/Pymt
                             // Any value in column 14-Disc
                            
                        }
                        
                        if ((rtnchg < 0))
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            // Not valid to have an overpayment
                            
                            strMsg2 = ("Negative Overpayment amounts are not allowed. (See line " + i.ToString() + " in Service Invoices grid.)");
                            MBMessageBox.mbMsgBox(strMsg2, MsgBoxIcon.mbInfo);
                            goto Err_Control;
                        }
                        
                        // Same check as for contract rows, with grid number 2; a nonzero result
                        // jumps to Err_Control.
                        if ((Vfy_Csh_Grd(2, i, amtpad, dscavl, vdprec, rtnchg, dscbal, rtnds, rtnpad, rtnbl)) != 0)
                        {
                            goto Err_Control;
                        }
                        
                        // Runs for any nonzero discount, negative included. For service rows the
                        // discount-account checks come before the period check, the reverse of the
                        // contract grid, so a discount-account problem is reported first.
                        if ((dscbal != 0))
                        {
                            // Two successive Str_Nxt_Stx calls on strSrvDisc read dscgvn into the
                            // account and then dptmnt into the department.
                            strSrvDisc = ZalriRix.DataAccess.MiddleMan.GetField(conn, "srvtyp", "dscgvn,dptmnt", intSrvDiscLineNum.ToString(), "recnum");
                            serviceDiscountTakenAccount = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strSrvDisc, "\t"));
                            serviceDiscountTakenDepartment = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strSrvDisc, "\t"));
                            // Existence and inactivity are tested separately so each problem gets
                            // its own message naming the row.
                            if (!(ZalriRix.DataAccess.MiddleMan.RecordExists(conn, "LgrAct", serviceDiscountTakenAccount.ToString(), "recnum")))
                            {
                                MBMessageBox.mbMsgBox(("Ledger account number " + serviceDiscountTakenAccount.ToString() + " on Service Invoice Types for Disc Given Acct is not valid. See invoice on line " + i.ToString() + " in Service Invoices grid."));
                                goto Err_Control;
                            }
                            
                            if ((ZalriRix.DataAccess.MiddleMan.RecordIsInactive(conn, "lgract", serviceDiscountTakenAccount.ToString(), "recnum")))
                            {
                                MBMessageBox.mbMsgBox(("Ledger account number " + (serviceDiscountTakenAccount.ToString()).Trim() + " on Service Invoice Types for Disc Given Acct is inactive. See invoice on line " + i.ToString() + " in Service Invoices grid."));
                                goto Err_Control;
                            }
                            
                            // A discount account with subaccounts needs a nonzero department that
                            // is active in lgrsub for that account. Without subaccounts the
                            // department is not checked.
                            int intSubAct = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgract", "subact", serviceDiscountTakenAccount.ToString(), "recnum"));
                            
                            if ((intSubAct > 0))
                            {
                                
                                if (serviceDiscountTakenDepartment != 0)
                                {
                                    
                                    // The department record must match both its own number in
                                    // recnum and the discount account in ctract before its
                                    // inactive flag is tested.
                                    Dictionary<string, string> whereClause = new Dictionary<string, string>();
                                    whereClause.Add("recnum", serviceDiscountTakenDepartment.ToString());
                                    whereClause.Add("ctract", serviceDiscountTakenAccount.ToString());
                                    
                                    if ((ZalriRix.DataAccess.MiddleMan.RecordIsInactive(conn, "lgrsub", whereClause)))
                                    {
                                        MBMessageBox.mbMsgBox(("Department " + serviceDiscountTakenDepartment.ToString() + "on Service Invoice Types for Disc Given Acct is inactive. See invoice on line " + i.ToString() + " in Service Invoices grid."));
                                        goto Err_Control;
                                    }
                                }
                                else
                                {
                                    MBMessageBox.mbMsgBox(("Missing Department on Service Invoice Types for Disc Given Acct. See invoice on line " + i.ToString() + " in Service Invoices grid. A department is required for the selected discounts given account."));
                                    goto Err_Control;
                                }
                            }
                            else
                                serviceDiscountTakenDepartment = 0;
                            
                            // Service discounts are grouped by account and department, so lines
                            // sharing a pair post as one amount. For example, 10 and 5 to the same
                            // pair become a single entry of 15.
                            if ((lstServiceDiscountGivenPosting.Count == 0))
                            {
                                ServiceDiscountGivenPosting lstMember = new ServiceDiscountGivenPosting();
                                lstMember.Amount = dscbal;
                                lstMember.Account = serviceDiscountTakenAccount;
                                lstMember.Department = serviceDiscountTakenDepartment;
                                lstServiceDiscountGivenPosting.Add(lstMember);
                            }
                            else
                            {
                                
                                // Find returns the first entry with the same account and
                                // department, or null when there is none.
                                ServiceDiscountGivenPosting member = lstServiceDiscountGivenPosting.Find(delegate (ServiceDiscountGivenPosting x)
                                { return (x.Account == serviceDiscountTakenAccount && x.Department == serviceDiscountTakenDepartment); });
                                if ((member != null))
                                {
                                    // member is the entry held in the list, so adding to it
                                    // changes the amount later written to the Service Discounts
                                    // line.
                                    member.Amount = member.Amount + dscbal;
                                }
                                else
                                {
                                    ServiceDiscountGivenPosting lstMember = new ServiceDiscountGivenPosting();
                                    lstMember.Amount = dscbal;
                                    lstMember.Account = serviceDiscountTakenAccount;
                                    lstMember.Department = serviceDiscountTakenDepartment;
                                    lstServiceDiscountGivenPosting.Add(lstMember);
                                }
                            }
                        }
                        
                        // By the time this check runs, the row's discount is already in the list;
                        // if the save stops here, the list is simply rebuilt on the next save.
                        if ((vdprec != 0) || (rtnchg != 0) || (dscbal != 0))
                        {
                            

                            string invoicePeriod = string.Empty;
                            string outPeriod = string.Empty;
                            
                            bool invalidPeriod = MasterBuilder.Posting.LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[1]), "srvinv", currentFiscalPeriod, current_yr, out invoicePeriod, out outPeriod);
                            if (invalidPeriod)
                            {
                                
                                string MSG_TEXT = "Unable to continue. Receipts cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf
                                                        + GlobalConstants.CrtLnf
                                                        + "You selected " + outPeriod + " for posting the receipt, but invoice record " + rtnstr[1] + " on row " + i + " in the Services Invoices grid is posted to " + invoicePeriod
                                                        + ". The selected period needs to be " + invoicePeriod + " or later.";
                                MBMessageBox.mbMsgBox(MSG_TEXT, MsgBoxIcon.mbInfo);
                                goto Err_Control;
                            }
                        }
                    }
                }
                // Runs only after both grids pass. A false result ends the save with the cursor
                // restored but without moving focus to either grid.
                if (!VerifyCreditsTaken(conn))
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                
                // new decimal(4, 0, 0, false, 3) is 0.004, the tolerance used throughout this
                // method. Nothing is written unless the absolute payments or the absolute
                // discounts, summed over both grids, exceed it. Otherwise standard message 21 is
                // shown and the entries stay on the form.
                if ((rtnbal > new decimal(4, 0, 0, false, 3)) || (dscbaltotal > new decimal(4, 0, 0, false, 3)))
                {
                    // Establish a header record for lgrtrn
                    // Adjust the last-entered ledger deposit number
                    
                    cshrec = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text);
                    
                    // Each pair is name, tab, value, tab, and the whole string goes to Dbs_Lgr_Rcd
                    // as the lgrtrn header; trnnum is the receipt number in Text1[4].
                    strUpdrcd = ("trnnum\t" + Text1[4].Text + "\t");
                    strUpdrcd = (strUpdrcd + "trndte\t" + Text1[1].Text + "\t");
                    strUpdrcd = (strUpdrcd + "dscrpt\t" + Text1[7].Text + "\t");
                    strUpdrcd = (strUpdrcd + "status\t1" + "\t");
                    // srcnum 10 matches the TransactionSource given to the program alert, and both
                    // must stay the same.
                    strUpdrcd = (strUpdrcd + "srcnum\t10" + "\t");
                    strUpdrcd = (strUpdrcd + "actprd\t" + currentFiscalPeriod.ToString() + "\t");
                    strUpdrcd = (strUpdrcd + "postyr\t" + current_yr.ToString() + "\t");
                    
                    // entdte is the current date, while trndte above is the date typed in
                    // Text1[1].
                    strUpdrcd = (strUpdrcd + "entdte\t" + ZalriRix.DateUtilities.MBDate.CurDte() + "\t");
                    strUpdrcd = (strUpdrcd + "ntetxt\t" + Text1[33].Text + "\t");
                    strUpdrcd = (strUpdrcd + "usrnme\t" + GlobalConstants.CurUsr + "\t");
                    // optional field
                    if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text)) > 0)
                    {
                        
                        payclnme = ZalriRix.DataAccess.MiddleMan.GetField(conn, "reccln", "clnnme", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text).ToString(), "recnum");
                        strUpdrcd = (strUpdrcd + "payee1\t" + payclnme + "\t");
                    }
                    else if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text)) > 0)
                    {
                        
                        // Text1[6] is an actrec record number, so the name takes two lookups: its
                        // clnnum first, then that reccln record's clnnme.
                        payclnidx = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(conn, "actrec", "clnnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString(), "recnum"));
                        payclnme = ZalriRix.DataAccess.MiddleMan.GetField(conn, "reccln", "clnnme", payclnidx.ToString(), "recnum");
                        strUpdrcd = (strUpdrcd + "payee1\t" + payclnme + "\t");
                    }
                    
                    // Only SQLException is caught. Any exception before Commit leaves Commit
                    // uncalled; other exception types leave the method after the transaction and
                    // connection are disposed.
                    try {
                        using (Transaction transaction = conn.BeginTransaction()) {
                        // Sums the discount of every updated contract row, including amounts too
                        // small to get their own journal line.
                        decimal intTotalServiceDiscount1;
                        intTotalServiceDiscount1 = default(decimal);
                        // Start of contract invoices
                        for (int i = 1; i <= Grid1.Rows - 1; i++) {
                            tmprec = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Get(Grid1, i, i, 0, 0);

                            rtnstr = new string[Grid1.Cols];
                            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lin(ref rtnidx, ref tmprec, rtnstr);

                            rtnrec = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[1]);
                            // Rows with no positive record number are skipped, the same rows the
                            // validation pass skipped.
                            if (rtnrec > 0.0m) {
                                // Amounts are read again through the transaction rather than
                                // reused from validation, so the update starts from the values
                                // stored at posting time.
                                rectmp = ZalriRix.DataAccess.MiddleMan.GetField(transaction, "acrinv", "_idnum,jobnum,invttl,amtpad,dsctkn,retain", rtnstr[1], "recnum");
                                // A row whose invoice is no longer found is skipped without a
                                // message.
                                if ((rectmp.Length > 0)) {
                                    // cd counts every row whose invoice is found, including rows
                                    // with nothing applied. ApplyFrom can therefore hold null
                                    // slots, which the acrpmt loop skips, and slot 0 is never
                                    // used.
                                    cd++;
                                    // Field order matches the column list just read: _idnum,
                                    // jobnum, invttl, amtpad, dsctkn, retain.
                                    rtnsrc = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t");
                                    jobnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    rtnttl = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    rtnpad = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    rtnds = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    xreten = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    // Add to GL
                                    if ((Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[11]))) > new decimal(4, 0, 0, false, 3) || (Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[12]))) > new decimal(4, 0, 0, false, 3)) {
                                        // Journal line fields are description, account, job, an
                                        // empty field and the amount. The amount is payment plus
                                        // overpayment, so an overpayment posts together with the
                                        // payment on one line.
                                        flddes = flddes + "Inv# " + rtnstr[2] + "; " + strChqTxt + rtnstr[10] + "\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[1].ToString() + "\t" + jobnum.ToString() + "\t\t" + ((ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[11]) + (ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[12]))).ToString()).Trim() + "\t\r";
                                    }
                                    // The discount line carries the discount alone under the Dsc#
                                    // label; its counterpart is the combined Contract Discounts
                                    // line posted to LgrDed[12].
                                    if ((Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[13]))) > new decimal(4, 0, 0, false, 3)) {
                                        // Add Disc
                                        flddes = flddes + "Inv# " + rtnstr[2] + "; Dsc# " + rtnstr[10] + "\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[1].ToString() + "\t" + jobnum.ToString() + "\t\t" + ((ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[13])).ToString()).Trim() + "\t\r";
                                    }
                                    // invbal is overwritten with the stored invoice total below
                                    // whenever the row has something to apply, so these grid
                                    // values stay in use only for rows that change nothing.
                                    invttl = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[8]);
                                    invbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[9]);
                                    invnum = rtnstr[10];
                                    rtnbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[11]);
                                    rtnchg = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[12]);
                                    dscbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[13]);
                                    // Any nonzero payment, overpayment or discount updates the
                                    // invoice. The ledger lines above, however, need more than
                                    // 0.004, so a tiny amount can change the invoice without
                                    // adding a journal line.
                                    if ((Math.Abs(rtnbal)) > 0 || (Math.Abs(dscbal)) > 0 || (Math.Abs(rtnchg)) > 0) {
                                        // ttlpad is the invoice's stored amtpad plus this
                                        // receipt's payment and overpayment. invchg is its stored
                                        // dsctkn plus this discount. invbal is reset to the stored
                                        // invoice total, so the remaining balance is invbal -
                                        // (ttlpad + invchg). Example: total 1000, already paid
                                        // 300, payment 500 and discount 20 give ttlpad 800, invchg
                                        // 20 and a remaining balance of 180.
                                        ttlpad = rtnpad + rtnbal + rtnchg;
                                        invchg = ((rtnds + dscbal));
                                        invbal = ((rtnttl));
                                        intTotalServiceDiscount1 = intTotalServiceDiscount1 + dscbal;
                                        // Update AR Invoice Amounts
                                        uptxt = ((ttlpad).ToString() + "\t" + (invchg).ToString() + "\t" + (invchg + ttlpad).ToString() + "\t0\t" + (Convert.ToDouble(invbal) - Convert.ToDouble(ttlpad + invchg)).ToString() + "\t");
                                        tmpfld = "amtpad\tdsctkn\tttlpad\tdscavl\tinvbal\t";
                                        ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "acrinv", tmpfld, uptxt, rtnstr[1], "recnum", false);
                                        // A remaining balance within 0.004 of zero sets status 4.
                                        // Otherwise an invoice already at 4 goes back to 1, and
                                        // any other status is left as it is.
                                        if ((Math.Abs(invbal - (ttlpad + invchg))) < new decimal(4, 0, 0, false, 3)) {
                                            ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "acrinv", "status", "4", rtnstr[1], "recnum", false);
                                        }
                                        else {
                                            // Status is read back through the transaction, so the
                                            // lookup runs in the same unit of work as the amount
                                            // update just made.
                                            status = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(transaction, "acrinv", "status", rtnstr[1], "recnum"));
                                            if ((status == 4)) {
                                                ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "acrinv", "status", "1", rtnstr[1], "recnum", false);
                                            }
                                        }
                                        // GetProductEdition is asked again for each row. GoldPlus
                                        // writes retain and invnet, Eclipse writes only invnet,
                                        // and other editions add no new field here.
                                        if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.GoldPlus))
                                        {
                                            // Gold/Platinum
                                            if ((invbal > 0.0m)) {
                                                if ((xreten > (invbal - (ttlpad + invchg)))) {
                                                    xreten = (invbal - (ttlpad + invchg));
                                                }
                                                if ((xreten < 0.0m)) {
                                                    xreten = 0.0m;
                                                }
                                            } else {
                                                // With a stored total of zero or less the clamp is
                                                // mirrored: retain is forced into the range from the
                                                // remaining balance up to 0.
                                                if ((xreten > 0.0m)) {
                                                    xreten = 0.0m;
                                                }
                                                if ((xreten < (invbal - (ttlpad + invchg)))) {
                                                    xreten = (invbal - (ttlpad + invchg));
                                                }
                                            }
                                            // invnet is the stored total minus paid, discount and
                                            // retention, which is the remaining balance less the
                                            // retained part.
                                            uptxt = (xreten).ToString() + "\t" + ((invbal - (ttlpad + invchg + xreten))).ToString() + "\t";
                                            tmpfld = "retain\tinvnet\t";
                                        }
                                        else if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Eclipse)) {
                                            // Eclipse
                                            uptxt = ((invbal - (ttlpad + invchg))).ToString() + "\t";
                                            tmpfld = "invnet\t";
                                        }
                                        // For an edition that is neither GoldPlus nor Eclipse,
                                        // tmpfld and uptxt still hold the amount fields from
                                        // above, so this call writes those same values again.
                                        ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "acrinv", tmpfld, uptxt, rtnstr[1], "recnum", false);
                                        // Add to the Check/Receipt journal grid array
                                        Array.Resize(ref ApplyFrom, cd + 1);
                                        // Field order is _idnum, record number, grid column 10,
                                        // payment plus overpayment, and discount. The acrpmt loop
                                        // reads them back in exactly this order, so the third
                                        // field becomes chknum.
                                        ApplyFrom[cd] = rtnsrc + "\t" + rtnrec.ToString() + "\t" + invnum + "\t" + (rtnbal + rtnchg).ToString() + "\t" + (dscbal).ToString();
                                    }
                                }
                            }
                        }
                        // Stop of contract invoices *********************************************************
                        // Start of service invoices
                        for (int i = 1; i <= Grid2.Rows - 1; i++) {
                            tmprec = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Get(Grid2, i, i, 0, 0);

                            rtnstr = new string[Grid2.Cols];
                            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lin(ref rtnidx, ref tmprec, rtnstr);

                            rtnrec = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[1]);
                            if (rtnrec > 0.0m) {
                                // No jobnum or retain is read here; clnnum takes jobnum's place as
                                // the third field of the journal lines.
                                rectmp = ZalriRix.DataAccess.MiddleMan.GetField(transaction, "srvinv", "_idnum,clnnum,invttl,amtpad,dsctkn", rtnstr[1], "recnum");
                                if ((rectmp.Length > 0)) {
                                    si++;
                                    rtnsrc = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t");
                                    clnnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    rtnttl = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    rtnpad = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    rtnds = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref rectmp, "\t"));
                                    // Add to GL
                                    if ((Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[10]))) > new decimal(4, 0, 0, false, 3) || (Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[11]))) > new decimal(4, 0, 0, false, 3)) {
                                        flddes = flddes + "Inv# " + rtnstr[2] + "; " + strChqTxt + rtnstr[9] + "\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[2].ToString() + "\t" + clnnum.ToString() + "\t\t" + ((ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[10]) + (ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[11]))).ToString()).Trim() + "\t\r";
                                    }
                                    if ((Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[12]))) > new decimal(4, 0, 0, false, 3)) {
                                        // Add Disc
                                        flddes = flddes + "Inv# " + rtnstr[2] + "; Dsc# " + rtnstr[9] + "\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[2].ToString() + "\t" + clnnum.ToString() + "\t\t" + ((ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[12])).ToString()).Trim() + "\t\r";
                                    }
                                    invbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[8]);
                                    invnum = rtnstr[9];
                                    rtnbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[10]);
                                    rtnchg = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[11]);
                                    dscbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtnstr[12]);
                                    // Service discounts are not added to intTotalServiceDiscount1;
                                    // their offset posts through lstServiceDiscountGivenPosting,
                                    // which was filled during validation.
                                    if ((Math.Abs(rtnbal)) > 0 || (Math.Abs(dscbal)) > 0 || (Math.Abs(rtnchg)) > 0) {
                                        ttlpad = ((rtnpad) + (rtnbal + rtnchg));
                                        invchg = ((rtnds + dscbal));
                                        invbal = ((rtnttl));
                                        // Update Service Invoice Amounts
                                        uptxt = ((ttlpad).ToString() + "\t" + (invchg).ToString() + "\t" + (((invchg + ttlpad))).ToString() + "\t0\t" + (Convert.ToDouble(invbal) - Convert.ToDouble(ttlpad + invchg)).ToString() + "\t");
                                        tmpfld = "amtpad\tdsctkn\tttlpad\tdscavl\tinvbal\t";
                                        ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "srvinv", tmpfld, uptxt, rtnstr[1], "recnum", false);
                                        if ((Math.Abs(invbal - (ttlpad + invchg))) < new decimal(4, 0, 0, false, 3)) {
                                            ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "srvinv", "status", "4", rtnstr[1], "recnum", false);
                                        }
                                        else {
                                            status = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(transaction, "srvinv", "status", rtnstr[1], "recnum"));
                                            if ((status == 4)) {
                                                ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "srvinv", "status", "1", rtnstr[1], "recnum", false);
                                            }
                                        }
                                        // invnet is written for every edition here and equals the
                                        // remaining balance, since service invoices carry no
                                        // retention.
                                        uptxt = ((invbal - (ttlpad + invchg))).ToString() + "\t";
                                        tmpfld = "invnet\t";
                                        ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "srvinv", tmpfld, uptxt, rtnstr[1], "recnum", false);
                                        // Add to the Check/Receipt journal grid array
                                        Array.Resize(ref ApplySrvFrom, si + 1);
                                        ApplySrvFrom[si] = rtnsrc + "\t" + rtnrec.ToString() + "\t" + invnum + "\t" + (rtnbal + rtnchg).ToString() + "\t" + (dscbal).ToString();
                                    }
                                }
                            }
                        }
                        // Stop of service invoices
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_Discount.Text) != 0.0m) {
                            // CREATE DISCOUNT RECEIVED TO LGRTRN
                            string strTmp = string.Empty;
                            // intTotalServiceDiscount1 holds only the contract-invoice discounts
                            // summed in the first posting loop. They post as one line to
                            // LgrDed[12], the account checked for activity during validation.
                            if (intTotalServiceDiscount1 != 0.0m)
                                strTmp = strTmp + "Contract Discounts " + "\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[12].ToString() + "\t\t" + intTotalServiceDiscount1.ToString() + "\t\t" + "\r";
                            foreach (ServiceDiscountGivenPosting lstMember in lstServiceDiscountGivenPosting) {
                                // One line per account and department pair, with the department in
                                // the third field and the grouped amount in the fourth.
                                strTmp = strTmp + "Service Discounts " + "\t" + lstMember.Account.ToString() + "\t" + lstMember.Department.ToString() + "\t" + lstMember.Amount.ToString() + "\t\t" + "\r";
                            }
                            // Discount and deposit lines put their amount one field earlier than
                            // invoice lines, which places it in the other amount column.
                            // Prepending the discounts here and the deposit next gives the order
                            // deposit, discounts, invoice lines.
                            flddes = strTmp + flddes;
                        }
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_Deposit.Text) != 0.0m) {
                            // The deposit line posts the lbl_Deposit amount to the bank account
                            // from Text1[15], in the same amount position as the discount lines.
                            flddes = "Cash Receipts " + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[15].Text).ToString().Trim() + "\t\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_Deposit.Text).ToString().Trim() + "\t\t" + "\r" + flddes;
                        }
                        rectmp = string.Empty;
                        // Creates the lgrtrn header from strUpdrcd. The entryaccnt and hldnxt it
                        // returns link the journal lines, every payment record (lgrrec) and the
                        // program alert to this entry, so it must run before those steps.
                        entryaccnt = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, strUpdrcd, ref hldnxt, out rectmp);
                        // Dbs_Lgr_Grd receives the rectmp text returned by Dbs_Lgr_Rcd, all
                        // journal lines in flddes, the new entry number, the period, the year and
                        // the LgrDed setup.
                        ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, rectmp, flddes, entryaccnt, currentFiscalPeriod, current_yr, ZalriRix.BusinessLogic.LedgerProps.LgrDed);
                        // Get the total deposit and reset the next deposit number This is the last
                        // step of the deposit as the the previous 2 create & balance the lgrtrn
                        
                        updLgrCshbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[15].Text);
                        updCshbal = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text);
                        // The bank account in Text1[15] gets nxtdep set to this receipt number
                        // inside the same transaction as the posting.
                        if (updCshbal < long.MaxValue)
                            ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "lgract", "nxtdep", updCshbal.ToString(), updLgrCshbal.ToString(), "recnum", false);
                        // Update grid array now for each payment on account against contract invoices
                        
                        for (int i = 1; i <= ApplyFrom.GetUpperBound(0); i++) {
                            if (!string.IsNullOrEmpty(ApplyFrom[i])) {
                                // The lgrtrn header has already been passed to Dbs_Lgr_Rcd, so
                                // strUpdrcd is reused here to walk this entry's fields.
                                strUpdrcd = ApplyFrom[i];
                                List<ZalriRix.DataAccess.RecordDataInfo> apmtForm = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                // The fields are taken in the order they were joined: _idnum
                                // becomes _idref and the record number becomes recnum.
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", "Receipt"));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("chknum", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                // chkdte and actper come from the form's date and the chosen
                                // period, the same for every payment record of this receipt.
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("chkdte", Text1[1].Text));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("actper", currentFiscalPeriod.ToString()));
                                // amount is payment plus overpayment, and dsctkn is the row's
                                // discount, both taken from the entry.
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("amount", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("dsctkn", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                // lgrrec ties each payment record to the ledger entry created by
                                // Dbs_Lgr_Rcd.
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("lgrrec", hldnxt.ToString()));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("postyr", current_yr.ToString()));
                                ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "acrpmt", apmtForm);
                            }
                        }
                        // Update grid array now for each payment on account against service invoices
                        for (int i = 1; i <= ApplySrvFrom.GetUpperBound(0); i++) {
                            if (!string.IsNullOrEmpty(ApplySrvFrom[i])) {
                                strUpdrcd = ApplySrvFrom[i];
                                List<ZalriRix.DataAccess.RecordDataInfo> apmtForm = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", "Receipt"));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("chknum", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("chkdte", Text1[1].Text));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("actper", currentFiscalPeriod.ToString()));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("amount", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("dsctkn", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strUpdrcd, "\t")));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("lgrrec", hldnxt.ToString()));
                                apmtForm.Add(new ZalriRix.DataAccess.RecordDataInfo("postyr", current_yr.ToString()));
                                ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "srvpmt", apmtForm);
                            }
                        }
                        // Compares the date in Text1[1] with the chosen period and year inside the
                        // transaction; only a true result builds and sends an alert.
                        bool postDateMismatch = DateFunctions.AlertPostDateMismatch(transaction, currentFiscalPeriod, current_yr, Text1[1].Text);
                        if (postDateMismatch) {
                            ProgramAlertManager.ProgramAlert progAlert = ProgramAlertManager.InitializeAlert();
                            // RecordNumber and DrillTable point the alert at the lgrtrn entry just
                            // created.
                            progAlert.RecordNumber = entryaccnt;
                            progAlert.DrillTable = "lgrtrn";
                            progAlert.TransactionSource = 10;
                            progAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                            progAlert.PostDateMismatch = postDateMismatch;
                            progAlert.PostingYear = current_yr;
                            progAlert.Period = currentFiscalPeriod;
                            progAlert.TransactionDate = Text1[1].Text;
                            ProgramAlertManager.SendProgamAlerts(transaction, progAlert);
                        }
                        // The program alert is sent before Commit, so it belongs to the same
                        // transaction. Messages collected by the transaction are shown only after
                        // Commit succeeds.
                        transaction.Commit();
                        // The transaction's collected messages are shown in one scrollable dialog,
                        // which is disposed as soon as it closes.
                        if (transaction.HasMessages()) {
                            using (ScrollableMessage dlg = new ScrollableMessage(MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor)) {
                                dlg.Show(transaction.CreateConcatenatedMessage(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.mbInformation, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.mrOK, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.mbDefaultButton1);
                            }
                        }
                        }
                    }
                    catch (SQLException e) {
                        // The exception is logged and its message shown. Jumping to Exit_Control
                        // skips Mnu_New_Click, so the entered receipt stays on the form.
                        Sage.Diagnostics.Log.Exception(e, "", "");
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(e.Message);
                        goto Exit_Control;
                    }
                    // The change counters are zeroed before Mnu_New_Click so the next receipt
                    // starts with no recorded edits.
                    Changes = 0;
                    GrdChg = 0;
                    // Mnu_New_Click is called directly with Mnu_New as the sender and the original
                    // eventArgs.
                    Mnu_New_Click(Mnu_New, eventArgs);
                }
                else {
                    // stdmsg and msg still hold their starting values, 0 and an empty string, when
                    // passed here.
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(21, ref stdmsg, msg);
                }
                // Both a successful save and message 21 end here, before the labels, so neither of
                // them moves the focus to a grid.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
                
                // Also reached after an SQLException, so a database error always returns focus to
                // the contract tab and grid.
                Exit_Control:
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // Selecting cell 1,1 and showing tab 0 returns the user to the contract grid, at
                // its first data row rather than at the row that failed.
                Grid1.Col = 1;
                Grid1.ColSel = 1;
                Grid1.Row = 1;
                Grid1.RowSel = 1;
                if ((SSTab1.SelectedIndex != 0)) {
                    SSTab1.SelectedIndex = 0;
                }
                return;
                
                // Reached only by a goto from a service-grid check; it does the same for Grid2 and
                // tab 1.
                Err_Control:
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                Grid2.Col = 1;
                Grid2.ColSel = 1;
                Grid2.Row = 1;
                Grid2.RowSel = 1;
                if ((SSTab1.SelectedIndex != 1)) {
                    SSTab1.SelectedIndex = 1;
                }
            }
        }
    }
}
