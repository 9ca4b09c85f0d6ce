/*
 * Posts an accounts-receivable invoice from this form and handles the form's grid editor, job
 * defaults, first display, attachments and hot keys. Save3_11pst checks the screen fields, grid,
 * posting date, job status, cost and equipment grids and budget, asking the user whether to skip
 * or stop on any failure. It then writes, inside one database transaction, a ledger record with
 * its grid lines, job and equipment costs, the invoice header (acrinv), its lines (arivln), tax
 * detail rows (artxdt) and the next date on rccrec, and it may send program alerts before
 * committing. Get_Job_Defaults loads the job's account, sub-account, tax district, terms and
 * Canadian tax rates into form fields that other code reads. The invoiceNumber field set during
 * posting is also used by the shown and attachment handlers through _dropMan.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.UserMessages;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.AR {
    using GL = ZalriRix.BusinessLogic.GL;
internal partial class Frm3_11
    : VbxForm
{

    /// <summary>
    /// The caller's posting loop acts on the result, and when the number in Text1[0] is zero or
    /// less nothing happens and 0 comes back. Every check runs before the transaction starts, so a
    /// skipped or stopped transaction writes nothing through this method.
    /// </summary>
    public int Save3_11pst()
    {
        // Returns -1 when the invoice was posted, 0 to skip this transaction and continue, 2 to stop posting

        int functionReturnValue = 0;

        string strDcmT = String.Empty;
        string strLdgr = String.Empty;
        decimal RecordNumber;
        RecordNumber = 0;
        decimal RecordNumber1;
        RecordNumber1 = 0;
        string lngQry = String.Empty;
        // Filled by Lgr_Mak_Grd from the grid and then passed to Lgr_Vfy_Cst with the job grid.
        decimal[] varChrg = new decimal[10];

        string SQLInsert = String.Empty;
        // intRte, lngPst and lngRtn are never assigned here, so Lgr_Clc_Stx receives zeros for
        // them.
        int intRte = 0;
        int srcPmt = 0;
        string tmpAmt = String.Empty;
        decimal lclRtn;
        lclRtn = 0;
        decimal lclCex;
        lclCex = 0;
        decimal lclPex;
        lclPex = 0;
        decimal lclAmt;
        lclAmt = 0;
        decimal lclSls;
        lclSls = 0;
        decimal lclNst;
        lclNst = 0;
        string strTxt = String.Empty;
        decimal lngPst;
        lngPst = 0;
        decimal lngRtn;
        lngRtn = 0;
        int odmpos = 0;
        int odmYr = 0;
        // Only slots 2 (invoice number), 3 (invoice date) and 7 (source 6) are filled before the
        // array goes to the job and equipment cost posting.
        string[] odbModNme = new string[19];
        decimal lclTMe = 0;
        // These stay zero outside the Canada edition, so the pstamt, gstamt and hstamt columns are
        // then written as 0.
        decimal Qpstamt = 0;
        decimal Qgstamt = 0;
        decimal Qhstamt = 0;

        // Record number from Text1[0]; it gates the whole post and keys the rccrec update near the
        // end.
        decimal lngNum = Str_Num_Val(Text1[0].Text);
        // The toolbar's period and year feed the date check, tax calculation, ledger
        // actprd/postyr, cost posting and alerts.
        mbToolBar1.GetPeriodAndYearFromButton(out odmpos, out odmYr);

        if (lngNum > 0)
        {
            // Each early return below puts the cursor back to Default before leaving.
            Cursor.Current = Cursors.WaitCursor;

            // Open my database connection
            using (NorveTor.SQL.Connection Db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Get the next available invoice number
                invoiceNumber = MiddleMan.GetNextField(Db, "acrinv.invnum");

                // verify text box input
                if (FormManager.Frm_Vfy_Txt(this, Str_Num_Val(Text1[0].Text)) == 0)
                {
                    // Yes gives 0 so the loop moves to the next transaction; No gives 2 so posting
                    // stops.
                    if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                    {
                        //Yes,This Transaction
                        functionReturnValue = 0;
                    }
                    else
                    {
                        //No,Continue Posting
                        functionReturnValue = 2;
                    }
                    Cursor.Current = Cursors.Default;
                    return functionReturnValue;
                }

                // try to validate the grid values
                if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, true) != 0)
                {
                    if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                    {
                        //Yes, This Transaction
                        functionReturnValue = 0;
                    }
                    else
                    {
                        //No, Continue Posting
                        functionReturnValue = 2;
                    }
                    Cursor.Current = Cursors.Default;
                    return functionReturnValue;
                }

                // try to validate the date on the transaction
                if (DateFunctions.Dte_Vfy_Pst(Db, odmpos, odmYr, Text1[2].Text) == VerifyPost.DoNotPost)
                {
                    // This prompt is worded the other way round from the skip prompt: No stops
                    // posting (2) and Yes skips only this one (0). In both cases focus goes back
                    // to the date field Text1[2].
                    if (MessageBox.Show("Do you want to continue posting other transactions?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        // user selected don't continue posting
                        functionReturnValue = 2;
                        Cursor.Current = Cursors.Default;
                        FormManager.Frm_Set_Fcs(Text1[2]);
                        return functionReturnValue;
                    }
                    // do continue posting just not that transaction
                    functionReturnValue = 0;
                    FormManager.Frm_Set_Fcs(Text1[2]);
                    Cursor.Current = Cursors.Default;
                    return functionReturnValue;
                }

                // check to see if job is open
                // showing open job

                if (DBFunctions.Dbs_Job_Sts(Db, Str_Num_Val(Text1[3].Text), 0))
                {
                    // A true result from Dbs_Job_Sts blocks this invoice. The prompt and return
                    // values match the date check, and focus again goes to the date field
                    // Text1[2], not to the job field.
                    if (MessageBox.Show("Do you want to continue posting other transactions?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        // user selected don't continue posting
                        functionReturnValue = 2;
                        Cursor.Current = Cursors.Default;
                        FormManager.Frm_Set_Fcs(Text1[2]);
                        return functionReturnValue;
                    }
                    // do continue posting just not that transaction
                    functionReturnValue = 0;
                    FormManager.Frm_Set_Fcs(Text1[2]);
                    Cursor.Current = Cursors.Default;
                    return functionReturnValue;
                }

                // see what product edition we are functioning under
                // only get the sales tax if they have it
                if (GateKeeper.GetProductEdition() == ProductEdition.GeneralLedger)
                {
                    // In the General Ledger edition the tax is calculated here and added to the
                    // taxable and non-taxable amounts (Text1[24], Text1[26]) for the total in
                    // Text1[25], so posting the same screen again does not add the tax twice.
                    lclSls = LedgerProcessor.Lgr_Clc_Stx(Db, Str_Num_Val(Text1[24].Text), Str_Num_Val(Text1[3].Text), Str_Num_Val(Text1[9].Text), "3-2", intRte, lngPst, lngRtn, odmpos, odmYr);
                    //show the tax amount now
                    Text1[21].Text = lclSls.ToString();

                    // add it to the invoice total
                    Text1[25].Text = (Str_Num_Val(Text1[24].Text) + Str_Num_Val(Text1[26].Text) + lclSls).ToString();
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    // In the Canada edition the three taxes come already computed in Text1[46..48]
                    // and their sum becomes the sales tax, e.g. PST 70 + GST 50 + HST 0 gives
                    // lclSls 120.
                    Qpstamt = Str_Num_Val(Text1[46].Text);
                    Qgstamt = Str_Num_Val(Text1[47].Text);
                    Qhstamt = Str_Num_Val(Text1[48].Text);
                    lclSls = Qpstamt + Qgstamt + Qhstamt;
                }

                // Build the grids into descending arrays leaving out the Total rows
                // for use in the ledger update
                if (LedgerProcessor.Lgr_Mak_Grd(0, 6, 0, ref lclRtn, ref lclCex, ref lclPex, ref lclAmt, ref lclNst, ref strTxt, Grid1, ref tmpAmt, srcPmt, ref varChrg) != 0)
                {
                    // Lgr_Mak_Grd fills the running totals and strTxt (the ledger grid text
                    // written later by Dbs_Lgr_Grd), and returns nonzero when the grid cannot be
                    // built.
                    if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                    {
                        //Yes, This Transaction
                        functionReturnValue = 0;
                    }
                    else
                    {
                        //No, Continue Posting
                        functionReturnValue = 2;
                    }
                    Cursor.Current = Cursors.Default;
                    return functionReturnValue;
                }

                // Verify the grid master balance
                if (LedgerProcessor.Lgr_Vfy_Cst(Db, lclRtn, lclPex, lclNst, RcArJb, varChrg) != 0)
                {
                    // Compares the totals built from Grid1 with the job cost grid RcArJb.
                    if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                    {
                        //Yes, This Transaction
                        functionReturnValue = 0;
                    }
                    else
                    {
                        //No, Continue Posting
                        functionReturnValue = 2;
                    }
                    Cursor.Current = Cursors.Default;
                    return functionReturnValue;
                }

                // Verify the grid master balance
                if (LedgerProcessor.Lgr_Vfy_Eqc(Db, lclCex, lclAmt, RcArEq) != 0)
                {
                    // Equipment check: uses lclCex and the grid amount lclAmt against the
                    // equipment grid RcArEq.
                    if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                    {
                        //Yes, This Transaction
                        functionReturnValue = 0;
                    }
                    else
                    {
                        //No, Continue Posting
                        functionReturnValue = 2;
                    }
                    Cursor.Current = Cursors.Default;
                    return functionReturnValue;
                }

                // check if the budget has been verified
                if (RcArJb.BudgetIsVerified(Db, true) == false)
                {
                    // Passing true to BudgetIsVerified on the job grid; a false result is treated
                    // like any other failed check.
                    if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                    {
                        //Yes, This Transaction
                        functionReturnValue = 0;
                    }
                    else
                    {
                        //No, Continue Posting
                        functionReturnValue = 2;
                    }
                    Cursor.Current = Cursors.Default;
                    return functionReturnValue;
                }

                // lclAmt is reused here as the net invoice amount written to invnet. In the
                // General Ledger edition retainage is taken off, e.g. total 1000 with retain 100
                // gives 900; otherwise the full total is kept.
                if (GateKeeper.GetProductEdition() == ProductEdition.GeneralLedger)
                {
                    lclAmt = Str_Num_Val(Text1[25].Text) - Str_Num_Val(Text1[20].Text);
                }
                else
                {
                    lclAmt = Str_Num_Val(Text1[25].Text);
                }

                // Build the insert string for the ledger table
                strLdgr = "trnnum\t" + invoiceNumber + "\t";
                // The ledger record is a tab-separated list of column/value pairs; source number 6
                // matches the alert's TransactionSource and odbModNme[7].
                strLdgr = strLdgr + "trndte\t" + Text1[2].Text + "\t";
                strLdgr = strLdgr + "dscrpt\t" + Text1[7].Text + "\t";
                strLdgr += "status\t1\t";
                strLdgr += "srcnum\t6\t";
                strLdgr = strLdgr + "actprd\t" + odmpos.ToString() + "\t";
                strLdgr = strLdgr + "postyr\t" + odmYr.ToString() + "\t";
                strLdgr = strLdgr + "entdte\t" + MBDate.CurDte() + "\t";
                strLdgr = strLdgr + "ntetxt\t" + Text1[33].Text + "\t";
                strLdgr = strLdgr + "usrnme\t" + GlobalConstants.CurUsr + "\t";

                // Only SQLException is caught. It returns 2, so one database error stops the whole
                // posting run, and Commit is never reached.
                try
                {
                    using (Transaction transaction = Db.BeginTransaction())
                    {
                        // save ledger and get the autonumber in return
                        string idref = String.Empty;
                        // Dbs_Lgr_Rcd sets RecordNumber1 (the ledger record, later stored as
                        // lgrrec and used for budget verification) and idref, which ties the
                        // ledger grid lines written next to that record.
                        lclTMe = GL.Dbs_Lgr_Rcd(transaction, strLdgr, ref RecordNumber1, out idref);
                        GL.Dbs_Lgr_Grd(transaction, idref, strTxt, lclTMe, odmpos, odmYr, LedgerProps.LgrDed);
                        // RecordNumber is still 0 when the job and equipment costs are posted,
                        // because the acrinv record is only inserted further down.
                        odbModNme[2] = invoiceNumber;
                        odbModNme[3] = Text1[2].Text;
                        odbModNme[7] = "6";

                        // save the job costs onto the ledge and recalculate the job
                        LedgerProcessor.Lgr_Job_Cst(transaction, 1, RecordNumber1, RecordNumber, odbModNme, FormManager.GetMBGridFromForm(RcArJb), odmpos, odmYr);

                        // save the equipment costs onto the ledge and recalculate the job
                        LedgerProcessor.Lgr_Eqp_Cst(transaction, 1, RecordNumber1, RecordNumber, odbModNme, FormManager.GetMBGridFromForm(RcArEq), odmpos, odmYr);

                        string[] args = new string[47];
                        // Column/value pairs for the new acrinv header row.
                        List<RecordDataInfo> arcData = new List<RecordDataInfo>();
                        arcData.Add(new RecordDataInfo("invnum", invoiceNumber));
                        arcData.Add(new RecordDataInfo("invdte", Text1[2].Text));
                        arcData.Add(new RecordDataInfo("jobnum", Str_Num_Val(Text1[3].Text).ToString()));
                        arcData.Add(new RecordDataInfo("phsnum", Str_Num_Val(Text1[8].Text).ToString()));
                        arcData.Add(new RecordDataInfo("dscrpt", Text1[7].Text));
                        arcData.Add(new RecordDataInfo("taxdst", Str_Num_Val(Text1[9].Text).ToString()));

                        // With empty terms in Text1[11] the due date is the invoice date;
                        // otherwise Dte_New_Trm derives it from the invoice date and the terms.
                        if (Text1[11].Text != "")
                        {
                            arcData.Add(new RecordDataInfo("duedte", MBDate.Dte_New_Trm(Text1[2].Text, Text1[11].Text)));
                        }
                        else
                        {
                            arcData.Add(new RecordDataInfo("duedte", Text1[2].Text));
                        }
                        // The discount date follows the same rule, using the discount terms in
                        // Text1[12].
                        if (Text1[12].Text != "")
                        {
                            arcData.Add(new RecordDataInfo("dscdte", MBDate.Dte_New_Trm(Text1[2].Text, Text1[12].Text)));
                        }
                        else
                        {
                            arcData.Add(new RecordDataInfo("dscdte", Text1[2].Text));
                        }
                        arcData.Add(new RecordDataInfo("invtyp", Str_Num_Val(ConTyp[0].Text).ToString()));
                        arcData.Add(new RecordDataInfo("status", Str_Num_Val(ConTyp[1].Text).ToString()));
                        arcData.Add(new RecordDataInfo("usrdf1", Text1[17].Text));
                        arcData.Add(new RecordDataInfo("usrdf2", Text1[18].Text));
                        arcData.Add(new RecordDataInfo("dscavl", Text1[19].Text));
                        arcData.Add(new RecordDataInfo("retain", Text1[20].Text));
                        arcData.Add(new RecordDataInfo("slstax", lclSls.ToString()));
                        // Total and balance get the same value, so a new invoice starts with its
                        // full amount outstanding.
                        arcData.Add(new RecordDataInfo("invttl", Text1[25].Text.ToString()));
                        arcData.Add(new RecordDataInfo("invbal", Text1[25].Text.ToString()));
                        arcData.Add(new RecordDataInfo("invnet", lclAmt.ToString()));
                        arcData.Add(new RecordDataInfo("taxabl", Text1[24].Text));
                        arcData.Add(new RecordDataInfo("actper", odmpos.ToString()));
                        arcData.Add(new RecordDataInfo("lgrrec", RecordNumber1.ToString()));
                        arcData.Add(new RecordDataInfo("nontax", Text1[26].Text));
                        arcData.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                        arcData.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                        arcData.Add(new RecordDataInfo("hotlst", Convert.ToInt32(Check1[3].CheckState).ToString()));
                        arcData.Add(new RecordDataInfo("ntetxt", Text1[33].Text));
                        arcData.Add(new RecordDataInfo("subttl", Text1[40].Text));
                        // Holdback amount and holdback remaining also both start at Text1[41].
                        arcData.Add(new RecordDataInfo("hldamt", Text1[41].Text));
                        arcData.Add(new RecordDataInfo("hldrem", Text1[41].Text));
                        arcData.Add(new RecordDataInfo("pstsbj", Text1[42].Text));
                        arcData.Add(new RecordDataInfo("pstamt", Qpstamt.ToString()));
                        arcData.Add(new RecordDataInfo("gstsbj", Text1[44].Text));
                        arcData.Add(new RecordDataInfo("gstamt", Qgstamt.ToString()));
                        arcData.Add(new RecordDataInfo("hstsbj", Text1[45].Text));
                        arcData.Add(new RecordDataInfo("hstamt", Qhstamt.ToString()));
                        // Subtotal minus holdback, e.g. subtotal 1000 and holdback 100 gives
                        // invamt 900.
                        arcData.Add(new RecordDataInfo("invamt", (Str_Num_Val(Text1[40].Text) - Str_Num_Val(Text1[41].Text)).ToString()));
                        arcData.Add(new RecordDataInfo("postyr", odmYr.ToString()));

                        string rccSyncUuidRef = String.Empty;
                        // Returns the new record number and a sync id; both become keys of the
                        // line items and the tax detail rows.
                        RecordNumber = MiddleMan.AddNewParentRecord(transaction, "acrinv", arcData, out rccSyncUuidRef);
                        lngQry = RecordNumber.ToString();

                        // save the grid line items
                        Dictionary<string, string> queryKeys = new Dictionary<string, string>();
                        // These keys tie each arivln row to the acrinv header just inserted.
                        queryKeys.Add("_idref", rccSyncUuidRef);
                        queryKeys.Add("recnum", RecordNumber.ToString());
                        // Column list given to SaveNewGrid along with Grid1 to write the invoice
                        // lines.
                        SQLInsert = "arivln.prtnum,arivln.dscrpt,arivln.alpnum,arivln.untdsc,arivln.linqty,arivln.linprc,arivln.extprc,arivln.taxabl,arivln.hldrte,arivln.hldamt,arivln.bllamt,arivln.gstsbj,arivln.gstamt,arivln.pstsbj,arivln.pstamt,arivln.hstsbj,arivln.hstamt,arivln.lgract,arivln.subact,arivln.cstcde,arivln.usrdf1,arivln.ntetxt,arivln._idnum";
                        DBFunctions.SaveNewGrid(transaction, "arivln", Grid1, SQLInsert, queryKeys);

                        // save the tax details, one record per line
                        if (GlobalConstants.TaxDtl.Length > 0)
                        {
                            // A local copy is taken because Str_Nxt_Stx removes text through ref,
                            // which leaves GlobalConstants.TaxDtl unchanged.
                            string taxDetails = GlobalConstants.TaxDtl;

                            // Each pass takes one carriage-return line and splits it into entity,
                            // subject amount, rate and amount by tabs, e.g. "3\t1000\t5\t50" gives
                            // taxent 3, sbjtax 1000, taxrte 5, taxamt 50. The loop ends once the
                            // copy is used up.
                            while (taxDetails.Length > 0)
                            {
                                List<RecordDataInfo> taxData = new List<RecordDataInfo>();
                                taxData.Add(new RecordDataInfo("_idref", rccSyncUuidRef));
                                taxData.Add(new RecordDataInfo("recnum", lngQry));

                                string taxLine = Str_Nxt_Stx(ref taxDetails, "\r");
                                decimal taxEntity = Str_Num_Val(Str_Nxt_Str(1, ref taxLine, "\t"));
                                decimal subjectToTax = Str_Num_Val(Str_Nxt_Str(1, ref taxLine, "\t"));
                                decimal taxRate = Str_Num_Val(Str_Nxt_Str(1, ref taxLine, "\t"));
                                decimal taxAmount = Str_Num_Val(Str_Nxt_Str(1, ref taxLine, "\t"));

                                taxData.Add(new RecordDataInfo("taxent", taxEntity.ToString()));
                                taxData.Add(new RecordDataInfo("sbjtax", subjectToTax.ToString()));
                                taxData.Add(new RecordDataInfo("taxrte", taxRate.ToString()));
                                taxData.Add(new RecordDataInfo("taxamt", taxAmount.ToString()));
                                MiddleMan.AddNewChildRecord(transaction, "artxdt", taxData);
                            }
                        }

                        // update the customer last record in receivables control tables
                        string paid = MBDate.Dte_New_Trm(Text1[2].Text, Text1[5].Text);
                        // rccrec row lngNum gets nxtdte set to the invoice date moved on by the
                        // terms in Text1[5].
                        MiddleMan.IsUpdatedField(transaction, "rccrec", "nxtdte", paid, lngNum.ToString(), "recnum", false);

                        // see if we need to alert custom programs about the transaction
                        bool anyPostingAlerts = DateFunctions.AlertPostDateMismatch(transaction, odmpos, odmYr, Text1[2].Text);

                        // Both lists stay empty unless verification subscribers exist; then
                        // over-budget entries go to jobCostPosting and no-budget entries to
                        // jobCostPostingAlert, keyed from the ledger record RecordNumber1.
                        Dictionary<int, string> jobCostPosting = new Dictionary<int, string>();
                        Dictionary<int, string> jobCostPostingAlert = new Dictionary<int, string>();
                        if (ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
                        {
                            this.RcArJb.JobCostBudgetVerification(transaction, RecordNumber1, ref jobCostPosting, ref jobCostPostingAlert);
                        }

                        // An alert goes out only if a date mismatch or a budget problem was found,
                        // and it is sent inside the transaction before commit.
                        if (anyPostingAlerts == true || jobCostPosting.Count > 0 || jobCostPostingAlert.Count > 0)
                        {
                            //Send the program alert
                            ProgramAlertManager.ProgramAlert newAlert = ProgramAlertManager.InitializeAlert();
                            newAlert.RecordNumber = RecordNumber;
                            newAlert.DrillTable = "acrinv";
                            newAlert.TransactionSource = 6;
                            newAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                            newAlert.PostDateMismatch = anyPostingAlerts;
                            newAlert.JobCostOverBudget = jobCostPosting.Count > 0;
                            newAlert.JobCostNoBudget = jobCostPostingAlert.Count > 0;
                            newAlert.JobCostNoBudgetList = jobCostPostingAlert;
                            newAlert.JobCostOverBudgetList = jobCostPosting;
                            newAlert.PostingYear = odmYr;
                            newAlert.Period = odmpos;
                            newAlert.TransactionDate = Text1[2].Text;

                            ProgramAlertManager.SendProgamAlerts(transaction, newAlert);
                        }

                        // commit the work to the database
                        transaction.Commit();

                        // Check if a SQL warning message returned.
                        if (transaction.HasMessages())
                        {
                            // There was
                            using (ScrollableMessage fmScrMsg = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                            {
                                // Shown only after the commit, just to report the database's
                                // messages; the answer is not read and the post still counts as
                                // done.
                                fmScrMsg.Show(transaction.CreateConcatenatedMessage(), (ScrollableMessage.MsgBoxIcon)MessageBoxIcon.Information, (ScrollableMessage.MsgBoxButtons)MessageBoxButtons.YesNo, (ScrollableMessage.MsgBoxDefaultButton)MessageBoxDefaultButton.Button1);
                            }
                        }

                    }
                }
                catch (SQLException Ex)
                {
                    // The error is logged and shown before returning 2.
                    Log.Exception(Ex, "", "");
                    Cursor.Current = Cursors.Default;
                    MessageStrings.ShowSQLErrorMessage(Ex.Message);
                    return 2;
                }
            }

            // clear the form out to be ready for the next entry
            Mnu_New_Click(Mnu_New, new System.EventArgs());
            // -1 is set only after a commit without exception and after the form has been cleared
            // for the next entry.
            functionReturnValue = -1;
            Cursor.Current = Cursors.Default;
        }
        // Reached with 0 when the number in Text1[0] was not positive.
        return functionReturnValue;
    }

    /// <summary>
    /// Text2 is the edit box laid over Grid1. The grid leave-cell handlers run only when this form
    /// is the active window, and then Grt_Lfc runs with Btn_Gtx[1] before the box is hidden.
    /// </summary>
    private void Text2_Leave(Object eventSender, EventArgs eventArgs)
    {
        int intRet = 0;
        if ((Form.ActiveForm != null) && (Text == Form.ActiveForm.Text))
        {
            Grid1_LeaveCellSpecial(Grid1, eventArgs);
            Grid1_LeaveCell(Grid1, eventArgs);
        }
        intRet = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);

        Text2.Visible = false;

    }

    private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
    {
        // MouseButtons values sit in high bits, so dividing by 0x100000 gives Left 1, Right 2 and
        // Middle 4 for Grt_Mse_Dwn.
        int Button = (int)eventArgs.Button / 0x100000;
        GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
    }

    /// <summary>
    /// Loads defaults for the job in Text1[3] into form fields; job 0 clears them all, including
    /// the Canadian rates and holdback rate.
    /// </summary>
    private void Get_Job_Defaults()
    {
        using (NorveTor.SQL.Connection Db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
        {
            string strSx1 = String.Empty;
            string orderMetadata = String.Empty;
            string miscData = String.Empty;
            string OdbData = String.Empty;
            string ODBModNme = String.Empty;
            string TxSvc = String.Empty;
            string Actnum = String.Empty;
            string debtNum = String.Empty;
            string pstNum = String.Empty;
            decimal jobNum;
            string previousProvinceCode = String.Empty;

            jobNum = Str_Num_Val(Text1[3].Text);
            if (jobNum != 0)
            {
                // The six tab-separated values are taken in order, so clnnum goes to pstNum,
                // lgract to debtNum, dptmnt to TxSvc, slstax to DftTxDst, duedte to DueTerm and
                // dscdte to DscTerm.
                orderMetadata = MiddleMan.GetField(Db, "actrec", "clnnum,lgract,dptmnt,slstax,duedte,dscdte", jobNum.ToString(), "recnum");
                pstNum = Str_Nxt_Str(1, ref orderMetadata, "\t");
                debtNum = Str_Nxt_Str(1, ref orderMetadata, "\t");
                TxSvc = Str_Nxt_Str(1, ref orderMetadata, "\t");
                DftTxDst = Str_Nxt_Str(1, ref orderMetadata, "\t");
                DueTerm = Str_Nxt_Str(1, ref orderMetadata, "\t");
                DscTerm = Str_Nxt_Str(1, ref orderMetadata, "\t");

                // With a ledger account, DftAcct becomes "account - short name", e.g. "1200 -
                // Receivables"; without one it is cleared.
                if (debtNum.Length > 0)
                {
                    // We got an expected result
                    miscData = MiddleMan.GetField(Db, "lgract", "shtnme,subact", debtNum, "recnum");
                    // shtnme goes into ODBModNme and subact into OdbData, and OdbData decides
                    // below whether a sub-account is looked up.
                    ODBModNme = Str_Nxt_Str(1, ref miscData, "\t");
                    OdbData = Str_Nxt_Str(1, ref miscData, "\t");
                    DftAcct = debtNum.ToString().Trim() + " - " + ODBModNme;
                }
                else
                {
                    DftAcct = "";
                }

                // A sub-account name is looked up by TxSvc and the account only when both TxSvc
                // and the account's subact are non-empty. If TxSvc is set but subact is empty,
                // DftSubAcct keeps its earlier value.
                if (TxSvc.Length > 0)
                {
                    if (OdbData.Length > 0)
                    {
                        // We got an expected result
                        Dictionary<string, string> keyList = new Dictionary<string, string>();
                        keyList.Add("recnum", TxSvc);
                        keyList.Add("ctract", debtNum);
                        Actnum = MiddleMan.GetField(Db, "lgrsub", "lngnme", keyList);

                        DftSubAcct = (TxSvc + " - " + Actnum).Trim();
                    }
                }
                else
                {
                    DftSubAcct = "";
                }

                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    // Reads holdback rate, province code and the two exemption flags in that
                    // order; the last flag is what remains of the string.
                    string Custaxdata = MiddleMan.GetField(Db, "actrec", "retain,state_,catxex,pstexm", jobNum.ToString(), "recnum");
                    holdbackRate = Str_Num_Val(Str_Nxt_Stx(ref Custaxdata, "\t"));
                    previousProvinceCode = Str_Nxt_Stx(ref Custaxdata, "\t");
                    // A flag counts as set only when its value is exactly 1.
                    bool isIgnoreFedSalesTax = Str_Num_Val(Str_Nxt_Stx(ref Custaxdata, "\t")) == 1;
                    bool isIgnoreProvSalesTax = Str_Num_Val(Custaxdata) == 1;
                    // Rates are fetched unless the customer is exempt from both federal and
                    // provincial tax.
                    if ((isIgnoreFedSalesTax == false ) || (isIgnoreProvSalesTax == false))
                    {
                        // The warning appears only when Text1[0] is empty and the job has no
                        // province, but the rate lookup still runs with the empty code.
                        if ((Text1[0].Text.Length == 0) && (previousProvinceCode.Length == 0))
                        {
                            MBMessageBox.mbMsgBox("WARNING: A province is not specified in the address for the selected job, therefore sales tax cannot be computed.");
                        }
                        // Fetches all rates for the province; the exemption flags then zero parts
                        // of them, with federal exemption clearing both GST and HST.
                        CanadaSalesTax.GetCanadaSalesTaxRates(Db, previousProvinceCode, out gstRate, out pstRate, out hstRate, out isPstCompounded);
                        if (isIgnoreProvSalesTax)
                        {
                            // This customer is exempt from provincial tax, so zero it out since it was populated by GetCanadaSalesTaxRates(), above
                            pstRate = 0;
                        }
                        if (isIgnoreFedSalesTax)
                        {
                            // This customer is exempt from federal tax, so zero it out since it was populated by GetCanadaSalesTaxRates(), above
                            gstRate = 0;
                            hstRate = 0;
                        }
                    }
                    else
                    {
                        // Both exemptions: all rates are zero and PST is not compounded.
                        gstRate = 0;
                        pstRate = 0;
                        hstRate = 0;
                        isPstCompounded = false;
                    }
                }

            }
            else
            {
                // No job: every default and rate is reset so none are left from an earlier job.
                DftAcct = "";
                DftSubAcct = "";
                DftTxDst = "";
                DueTerm = "";
                DscTerm = "";
                holdbackRate = 0;
                gstRate = 0;
                pstRate = 0;
                hstRate = 0;
                isPstCompounded = false;
            }

            // Runs for every Canada call, including job 0 with an empty province code.
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                SetCanadaSalesTaxColumnVisibility(Db, previousProvinceCode);
                SetPSTLabelsForQuebec(previousProvinceCode);
            }
        }
    }

    private void Frm3_11_Shown(Object eventSender, EventArgs eventArgs)
    {
        // Compress the data entry fields when the form is first loaded
        CompressTheForm();

        this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

        // A drill-down record number left in DlgDrl is shown once and then cleared so later forms
        // do not reuse it.
        if (Str_Num_Val(GlobalConstants.DlgDrl) > 0)
        {
            using (Connection Db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(Db, Str_Num_Val(GlobalConstants.DlgDrl));
            }
            GlobalConstants.DlgDrl = "";
        }

        // When opened from the job desktop, defaults load once; Changes is reset so loading them
        // is not counted as a user edit.
        if (mblnLoadedFromJobDesktop)
        {
            mblnLoadedFromJobDesktop = false;
            Get_Job_Defaults();
            Changes = 0;
        }

        // The attachment manager is keyed by job, the Text1[0] number and the invoice number.
        _dropMan.Populate("actrec", Str_Num_Val(Text1[3].Text), ThsFle, Str_Num_Val(Text1[0].Text), invoiceNumber.Trim(), "");
    }

    private void Frm3_11_DragDrop(object sender, DragEventArgs e)
    {
        // Dropped files that were stored light the attachment button, and Changes = -1 marks the
        // form as changed.
        if (_dropMan.StoreFiles(e))
        {
            FormManager.Frm_Load_Attachment_Button(true, this);
            Changes = -1;
        }
    }

    private void Frm3_11_DragEnter(object sender, DragEventArgs e)
    {
        // Sets the drag effect that allows or refuses the drop.
        _dropMan.SetEffect(ref e);
    }

    private void Mnu_Attachments_Click(object sender, EventArgs e)
    {
        bool areAnyAttachments = false;
        // The owner keys are refreshed first so attachments belong to the job and invoice now on
        // screen.
        _dropMan.UpdateParentOwner(Str_Num_Val(Text1[3].Text), Str_Num_Val(Text1[0].Text), invoiceNumber.Trim());
        ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);
        FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
        // After the attachments form closes, the button shows whether any undeleted attachments
        // remain.
        if (_dropMan.HasUndeletedItems())
        {
            areAnyAttachments = true;
        }
        FormManager.Frm_Load_Attachment_Button(areAnyAttachments, this);
    }

    private void Frm3_11_KeyDown(Object eventSender, KeyEventArgs eventArgs)
    {
        // Only the space key goes to BlockKeyEntry, and its result decides whether the key counts
        // as handled.
        if (eventArgs.KeyCode == Keys.Space)
        {
            eventArgs.Handled = BlockKeyEntry(eventSender, (ushort)eventArgs.KeyCode, false);
        }

        if (!eventArgs.Handled)
        {
            // Keys not yet handled go to the toolbar hot-key handling, which can change
            // isDisplayingRecord.
            FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
        }
    }
} // partial class Frm3_11

} // namespace ZalriRix.MasterBuilder.Forms.AR
