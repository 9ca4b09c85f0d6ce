/*
 * Supports an accounts-payable invoice form whose lines can be charged against subcontract lines
 * and matched to a purchase order. The grid rows are read for job-cost distribution, over-budget
 * warnings, tax-province checks and tax-code changes, and are written back to subcontract lines
 * (billed and remaining) and purchase-order lines (received). Vfy_Pch stores the matched order
 * record in PORec, and SavePOLines later reads that field, so verification must run before the
 * order is updated. The same grid columns appear throughout: column 5 holds a quantity, column 7
 * an amount, column 10 a tax code and column 26 the subcontract line reference. The header fields
 * Text1[4], Text1[6], Text1[8] and Text1[45] supply the contract, job, phase and tax code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.Posting;
using MessageBoxType = Microsoft.VisualBasic.MsgBoxStyle;
using MessageBoxResponse = Microsoft.VisualBasic.MsgBoxResult;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_3 : VbxForm
	{
		/// <summary>subcon.status 5, "5 - Complete".</summary>
		private enum SubcontractStatus { Completed = 5 }

        /// <summary>
        /// Builds the rows for CrdCst.Grid1 from invoice lines posted to ledger accounts of type 3
        /// or 13, then fills its two total labels. The connection is opened only for the lookups
        /// made here and is closed by the using block.
        /// </summary>
        private void AutoCost_Subcontract()
		{
			#region Procedure Documentation
			//================================================================================'
			// auto job cost subcontract invoices that aren't over budget
			//================================================================================'
			#endregion
			#region Local Variables
			int intCount = 0;
			int intAcctType = 0;
			string strCdetail = string.Empty;
			decimal dblCdetail = 0;
			decimal dblMaterials = 0;
			decimal dblCost = 0;
			int intLoad = 0;
			int intLine = 0;
			string strTmpGrid = string.Empty;
			decimal decTotalCost = 0;
			decimal decTotalLedger = 0;
			string strTmp = string.Empty;
			string strJob = string.Empty;
			string strPhase = string.Empty;
			string strCdID = string.Empty;
			string strCdDesc = string.Empty;
			string strType = string.Empty;
			string strCostType = string.Empty;
			string strStr1 = string.Empty;
			string strLine = string.Empty;
			#endregion

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // A job is required because every row built below carries it. Without one, the
                // method warns, moves focus to the job field and exits, leaving CrdCst untouched.
                if (this.Text1[6].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to automatically job cost invoice. Job not found.");
                    FormManager.Frm_Set_Fcs(this.Text1[6]);
                    return;
                }

                strJob = Text1[6].Text;
                strPhase = (Text1[8].Text);
                // Rows 1 through intCount are processed, because row 0 is not read as a line here.
                intCount = GridManager.Fnd_Lst(Grid1); // last filled line in the grid

                // The amount for each line comes from grid column 7, and in some cases from
                // columns 7 and 12 together. This amount feeds both the row text and the two
                // running totals.
                for (intLine = 1; intLine <= intCount; intLine += 1)
                {
                    // The amount depends on the product edition. The International edition uses
                    // column 7 alone. The Canada edition adds column 12 unless the header tax code
                    // has a QST paid account.
                    if (GateKeeper.GetProductEdition() == ProductEdition.InternationalEdition)
                    {
                        dblMaterials = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 7));
                    }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        // The check uses the header tax code in Text1[45], so it gives the same
                        // answer for every line. It is still run once per row.
                        var CanadaTaxQST = CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, (int)(MBString.Str_Num_Val(this.Text1[45].Text)));
                        if (CanadaTaxQST)
                        {
                            dblMaterials = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 7));
                        }
                        else
                        {
                            // Example: column 7 is 1,000.00 and column 12 is 75.00, and the tax
                            // code has no QST paid account. The line then contributes 1,075.00.
                            dblMaterials = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 7)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 12));
                        }
                    }


                    // Lines with a zero amount add nothing to either total and produce no row.
                    if (dblMaterials != 0)
                    {
                        // step 1 - load ledgers on invoice
                        dblCost = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 14));
                        if (dblCost > 0)
                        {
                            // check account type
                            intAcctType = (int) (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", dblCost.ToString(), "recnum")));
                            // Column 14 is used as a ledger record number, and its acttyp field
                            // decides the outcome. Only types 3 and 13 count toward the totals.
                            if (intAcctType == 3 || intAcctType == 13)
                            {
                                strCdetail = Grid1.get_TextMatrix(intLine, 26);
                                // A line counts as linked only when column 26 is non-empty and is
                                // not the USETAX marker. Unlinked lines still add to the ledger
                                // total but get no row.
                                if (strCdetail.Length > 0 && strCdetail != "USETAX")
                                {
                                    // The lookup returns three tab-separated fields in the order
                                    // dscrpt, cstcde, csttyp. The three Str_Nxt_Str calls below
                                    // consume them in that same order.
                                    strStr1 = MiddleMan.GetField(connection, "sbcnln", "dscrpt,cstcde,csttyp", strCdetail, "linref");
                                    strCdID = MBString.Str_Nxt_Str(1, ref strStr1, "\t");
                                    dblCdetail = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strStr1, "\t"));
                                    intLoad = (int) (MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strStr1, "\t")));
                                    // The cost code and cost type cells take the form "number -
                                    // name". Each name is read from the cstcde or csttyp table by
                                    // record number.
                                    strCdDesc = dblCdetail.ToString() + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", dblCdetail.ToString(), "recnum");
                                    strType = intLoad.ToString() + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", intLoad.ToString(), "recnum");
                                    strCostType = MBString.Str_Fmt_Cur(dblMaterials);
                                    // Each row has seven tab-separated cells and ends with a
                                    // carriage return. The first cell comes from strTmp, which is
                                    // empty here.
                                    strTmpGrid = strTmpGrid + strTmp + "\t" + strJob + "\t" + strCdID + "\t" + strPhase + "\t" + strCdDesc + "\t" + strType + "\t" + strCostType + "\r";
                                    decTotalCost = decTotalCost + dblMaterials;
                                }
                                // The ledger total includes linked and unlinked lines alike.
                                // Example: two type-3 lines of 500.00 and 300.00, where only the
                                // first is linked, give a ledger total of 800.00 and a cost total
                                // of 500.00.
                                decTotalLedger = decTotalLedger + dblMaterials;
                            }
                        }
                    }
                }
                // step 3 - update grid
                GridManager.Grd_Put(CrdCst.Grid1, 1, 0, 2, 0, strTmpGrid);
                // The two labels together show how much of the ledger amount has been given to
                // subcontract cost rows.
                CrdCst.lbl_LgrTotal.Text = MBString.Str_Fmt_Cur(decTotalLedger);
                CrdCst.lbl_CostTotal.Text = MBString.Str_Fmt_Cur(decTotalCost);
            }
        }

        /// <summary>
        /// Returns the distribution text built by LedgerProcessor.Lgr_Cst_Pch from Grid1 and
        /// CrdCst. The discount and tax factors are passed as zero. The flag getPODefaultGridString
        /// is passed through unchanged.
        /// </summary>
        private string JobCostPurchaseOrder(NorveTor.SQL.Connection connection, bool getPODefaultGridString)
        {
			#region Procedure Documentation
			//================================================================================
			// subcontract purchase order
			//================================================================================
			#endregion
			#region Local Variables
			string strAPDte = Text1[9].Text;
			string strVndNum = Text1[7].Text;
			string strJobNum = string.Empty;
			string strPhase = string.Empty;
			decimal dblTaxFctr = 0M;
			decimal dblDscFctr = 0M;
			string strTmpGrid = string.Empty;
			#endregion

			// Job and phase stay empty when their header fields are blank, and that empty value is
			// what gets passed on.
			if (Text1[6].Text != "")
            {
				strJobNum = Text1[6].Text;
			}
			if (Text1[8].Text != "")
            {
				strPhase = (Text1[8].Text);
			}

            // indicates that program is being called by ap invoices progam
            // used to bypass updating cost type = 5
            CrdCst._parentHasPOSubcontract = true;



            // The numbers 14, 7 and 0 or 12 are grid column indexes, the same columns
            // AutoCost_Subcontract reads for the ledger record, the amount and the added tax
            // amount.
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.InternationalEdition)
            {
                strTmpGrid = LedgerProcessor.Lgr_Cst_Pch(connection,
                    Grid1,
                    CrdCst,
                    strPhase,
                    strVndNum,
                    strAPDte,
                    strJobNum,
                    dblDscFctr,
                    dblTaxFctr,
                    14,
                    7,
                    0,
                    getPODefaultGridString);
            }
            else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // A tax code with a QST paid account passes 0 in place of column 12, so the amount
                // in column 12 is not added. This matches the rule in AutoCost_Subcontract.
                var CanadaTaxQST = CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, (int)(MBString.Str_Num_Val(this.Text1[45].Text)));
                if (CanadaTaxQST)
                {
                    strTmpGrid = LedgerProcessor.Lgr_Cst_Pch(connection,
                        Grid1,
                        CrdCst,
                        strPhase,
                        strVndNum,
                        strAPDte,
                        strJobNum,
                        dblDscFctr,
                        dblTaxFctr,
                        14,
                        7,
                        0,
                        getPODefaultGridString);
                }
                else
                {
                    strTmpGrid = LedgerProcessor.Lgr_Cst_Pch(connection,
                       Grid1,
                       CrdCst,
                       strPhase,
                       strVndNum,
                       strAPDte,
                       strJobNum,
                       dblDscFctr,
                       dblTaxFctr,
                       14,
                       7,
                       12,
                       getPODefaultGridString);
                }
            }

            // Editions other than International and Canada make no call, so an empty string is
            // returned. CrdCst._parentHasPOSubcontract is still set to true in that case.
            return strTmpGrid;
		}

        /// <summary>
        /// Returns the same text as JobCostPurchaseOrder, always with the flag set to true.
        /// </summary>
        private string GetPODefaultGridString(NorveTor.SQL.Connection connection)
        {
            var gridData = JobCostPurchaseOrder(connection, true);
            return gridData;
        }

        /// <summary>
        /// Resets any line whose quantity in column 5 has a magnitude above 1 to exactly one unit.
        /// The sign of that unit follows the remaining balance of the subcontract line named in
        /// column 26.
        /// </summary>
        private void ResetInvalidSubcontractQuantities(NorveTor.SQL.Connection connection)
		{
			#region Local Variables
			string strRec = string.Empty;
			int intCount = 0;
			int intLine = 0;
			int intLoad = 0;
			decimal dblQty = 0;
			decimal dblBal = 0;
			#endregion

			strRec = "";
			// last filled line in the grid
			intCount = GridManager.Fnd_Lst(Grid1);

			for (intLine = 1; intLine <= intCount; intLine += 1)
			{
				dblQty = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 5));
				// Quantities of 1, -1, 0 or any fraction are left unchanged. Only values such as 3
				// or -2.5 are rewritten.
				if (System.Math.Abs(dblQty) > 1)
				{
					strRec = Grid1.get_TextMatrix(intLine, 26);
					dblBal = MBString.Str_Num_Val(MiddleMan.GetField(connection, "sbcnln", "remain", strRec, "linref"));
					// Example: quantity 3 with a remaining balance of -200.00 becomes "-1.0000". A
					// remaining balance of zero or more gives "1.0000".
					if (dblBal < 0)
					{
						Grid1.set_TextMatrix(intLine, 5, "-1.0000");
					}
					else
					{
						Grid1.set_TextMatrix(intLine, 5, "1.0000");
					}
				}
			}

			// Totals are recalculated once, after all the quantities have been corrected.
			Dsp_Ttl(); // update totals
		}

        /// <summary>
        /// Returns true when the user must not save. That happens when the over-budget setting is
        /// Stop and a line exceeds its tolerance, or when the user answers No to a warning. In
        /// every other case it returns false. Lines that were accepted, or recorded in test mode,
        /// are added to invoiceOverSubcontractList as tab-separated text keyed 0, 1, 2 and so on.
        /// </summary>
        private bool InvoiceOverSubcontract(NorveTor.SQL.Connection connection, bool isTestingProgramAlert, ref Dictionary<int, string> invoiceOverSubcontractList)
        {
            bool retVal = false;
            int j = 0;
            // The list is cleared first, so it holds only the lines from this call.
            invoiceOverSubcontractList.Clear();

            #region Procedure Documentation
            //================================================================================
            // Check For Invoice over subcontract line with warning message display
            //================================================================================
            #endregion

            #region Local Variables

            decimal decA1pctdEcmnm = 0;
            int lngActualSystemSetting;
            JobWarnings.WarningToleranceType lngOverBudgetToleranceType;
            JobWarnings.WarningMessageType lngOverBudgetMessageSetting;

            decimal dblOverBudgetTolerancePercent = 0,
                dblOverBudgetToleranceDollars = 0,
                dblOverBudgetMaximumAllowed = 0;

            decimal decCurrentOverTolrance = 0,
                decTolranceAmt = 0,
                decMaxAllowed = 0,
                decCurrentAmt = 0,
                dblSbCnRmn = 0,
                dblPayment = 0,
                dblBillThisAmount = 0;

            int overBudgetRow = 0;
            decimal lngCtRec;
            string strAplAmt = string.Empty,
                strSbCnGrid = string.Empty,
                strSbCnDsc = string.Empty,
                strSbCnBal = string.Empty;

            string strSCtNum = Text1[4].Text;
            // The contract number is padded to 20 characters and uppercased before the lookup, so
            // it has the form used to match ctcnum.
            strSCtNum = MBString.Str_Pad_Wrd(strSCtNum, 20, false);
            strSCtNum = strSCtNum.ToUpper();

            #endregion
            #region _Error_Handling_

            // The lookup returns "recnum<TAB>status". The two Str_Nxt_Stx calls take the record
            // number first and then the status.
            strAplAmt = MiddleMan.GetField(connection, "subcon", "recnum,status", strSCtNum, "ctcnum");

            lngCtRec = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAplAmt, "\t"));
            lngActualSystemSetting = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAplAmt, "\t")));

            // Get the Over bill preferences
            if (lngActualSystemSetting != (int)(SubcontractStatus.Completed))
            {
                lngOverBudgetMessageSetting = default(JobWarnings.WarningMessageType);
                lngOverBudgetToleranceType = (JobWarnings.WarningToleranceType)(-1);
                dblOverBudgetTolerancePercent = 0;
                dblOverBudgetToleranceDollars = 0;
                dblOverBudgetMaximumAllowed = 0;

                // The message setting, the tolerance type, the dollar amount, the percent and the
                // maximum are all filled through ref parameters. The defaults above apply if the
                // call leaves any of them unset.
                JobWarnings.GetOverBudgetSetting(connection, JobWarnings.TransactionType.Invoice,
                    ref lngOverBudgetMessageSetting, ref lngOverBudgetToleranceType, ref dblOverBudgetToleranceDollars,
                    ref dblOverBudgetTolerancePercent, ref dblOverBudgetMaximumAllowed);

                // No lines are checked unless the setting is Show or Stop, and no lines are
                // checked for a completed subcontract.
                if (lngOverBudgetMessageSetting == JobWarnings.WarningMessageType.ShowWarningMessage || lngOverBudgetMessageSetting == JobWarnings.WarningMessageType.StopWarningMessage)
                {
                    // * Loop through all the grid lines
                    for (int intLine = 1; intLine <= GridManager.Fnd_Lst(Grid1); intLine++)
                    {
                        // Each row is matched to its subcontract line through the apivln.linref
                        // grid field. Empty and USETAX references are skipped.
                        var strCstRec = GridManager.GetGridFieldValueOnRow("apivln.linref", intLine, Grid1);

                        if (strCstRec.Length > 0 && strCstRec != "USETAX")
                        { // Test against INIT.USETAX as well.
                            // Get the subcontract reference string
                            var strSCInfo = MiddleMan.GetField(connection, "sbcnln", "dscrpt,cntrct,billed,remain", strCstRec, "linref");
                            // Build an array from info
                            var strSCInfoStr = MBString.Str_Nxt_Str(1, ref strSCInfo, "\t");
                            decCurrentAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSCInfo, "\t"));
                            dblBillThisAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSCInfo, "\t"));
                            dblSbCnRmn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSCInfo, "\t"));

                            // * Get the amount that's being invoiced on this subcontract
                            // Get the current line amount in memory instead of recalculating
                            dblPayment = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.extttl", intLine, Grid1));

                            // A negative result means the invoiced amount is more than what
                            // remains on the line. Example: remaining 1,000.00 and invoiced
                            // 1,600.00 give -600.00.
                            decA1pctdEcmnm = dblSbCnRmn - dblPayment;

                            overBudgetRow = 0;
                            decMaxAllowed = 0;
                            // The variance is the absolute overrun, so it is positive whenever a
                            // line is over budget.
                            decCurrentOverTolrance = System.Math.Abs(decA1pctdEcmnm);
                            // The percent tolerance setting is applied to the line's contract
                            // amount. For example, a setting of 5 on a 10,000.00 contract gives
                            // 500.00.
                            decTolranceAmt = MBNumber.Rnd_Num((dblOverBudgetTolerancePercent / 100 * decCurrentAmt), 2);

                            // Lines that stay within the remaining balance are never flagged,
                            // whatever the tolerance type.
                            if (decA1pctdEcmnm < 0)
                            {
                                switch (lngOverBudgetToleranceType)
                                {
                                    // With no tolerance, any overrun flags the line, and the
                                    // tolerance shown in the message stays 0.
                                    case JobWarnings.WarningToleranceType.NoTolerance:
                                        //No tolerance  
                                        overBudgetRow = intLine;
                                            break;
                                    // Example: 5 percent of a 10,000.00 contract gives 500.00. A
                                    // 600.00 variance exceeds that, so the line is flagged with
                                    // 100.00 over tolerance.
                                    case JobWarnings.WarningToleranceType.TolerancePercent:
                                        if ((decCurrentOverTolrance > decTolranceAmt))
                                        {
                                            decMaxAllowed = decTolranceAmt;
                                            overBudgetRow = intLine;
                                        }
                                        break;
                                    case JobWarnings.WarningToleranceType.ToleranceAmount:
                                        if ((decCurrentOverTolrance > dblOverBudgetToleranceDollars))
                                        {
                                            decMaxAllowed = dblOverBudgetToleranceDollars;
                                            overBudgetRow = intLine;
                                        }
                                        break;
                                    case JobWarnings.WarningToleranceType.TolerancePercentOrDollars:
                                        decimal dblMaxTolerance = 0;

                                        // The smaller of the percent amount and the maximum
                                        // allowed is used. Example: a 500.00 percent amount and a
                                        // 300.00 maximum give 300.00.
                                        if (decTolranceAmt < dblOverBudgetMaximumAllowed)
                                        {
                                            dblMaxTolerance = decTolranceAmt;
                                        }
                                        else
                                        {
                                            dblMaxTolerance = dblOverBudgetMaximumAllowed;
                                        }
                                        decMaxAllowed = dblMaxTolerance;
                                        if (decCurrentOverTolrance > dblMaxTolerance)
                                        {
                                            overBudgetRow = intLine;
                                        }
                                        break;
                                }
                            }

                            // overBudgetRow and decMaxAllowed are reset for each line, so no
                            // earlier line affects this test.
                            if (overBudgetRow > 0)
                            {
                                string newPhase = string.Empty;

                                // A blank phase is shown as "0 - None" in the message and in the
                                // recorded data.
                                if (Text1[8].Text.Length > 0)
                                {
                                    newPhase = Text1[8].Text;
                                }
                                else
                                {
                                    newPhase = "0 - None";
                                }

                                // The message shows the line description, the record, the job, the
                                // phase, the amounts, the variance, the tolerance and the amount
                                // over tolerance.
                                var strMsg = "The invoiced amount exceeds the remaining balance on the " + strSCInfoStr + " subcontract line plus the tolerance amount.";
                                strMsg = strMsg + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                strMsg = strMsg + "Subcontract Record:  " + lngCtRec.ToString() + GlobalConstants.CrtLnf;
                                strMsg = strMsg + "Job:  " + Text1[6].Text + GlobalConstants.CrtLnf;
                                strMsg = strMsg + "Phase:  " + newPhase + GlobalConstants.CrtLnf;
                                strMsg = strMsg + "Invoiced Amount:  " + MBString.Str_Fmt_Cur(dblPayment) + GlobalConstants.CrtLnf;
                                strMsg = strMsg + "Subcontract Remaining:  " + MBString.Str_Fmt_Cur(dblSbCnRmn) + GlobalConstants.CrtLnf;
                                strMsg = strMsg + "Variance:  " + MBString.Str_Fmt_Cur(decCurrentOverTolrance) + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                strMsg = strMsg + "Tolerance Amount:  " + MBString.Str_Fmt_Cur(decMaxAllowed) + GlobalConstants.CrtLnf;
                                strMsg = strMsg + "Over Tolerance:  " + MBString.Str_Fmt_Cur(decCurrentOverTolrance - decMaxAllowed) + GlobalConstants.CrtLnf;

                                // With the Stop setting, the first flagged line ends the check,
                                // and later lines are not examined.
                                if (lngOverBudgetMessageSetting == JobWarnings.WarningMessageType.StopWarningMessage)
                                {
                                    strMsg = "Unable to save. " + strMsg;
                                    MBMessageBox.mbMsgBox(strMsg);

                                    return true;
                                }
                                else
                                {

                                    //This allows a programmatic way of setting the alert test to ignore the message box
                                    if (isTestingProgramAlert)
                                    {
                                        // In test mode no dialog appears and every flagged line is
                                        // recorded. The fields are: description, record, job,
                                        // phase, invoiced amount, remaining, variance, tolerance
                                        // and amount over tolerance.
                                        string alertData = strSCInfoStr + "\t" + lngCtRec.ToString() + "\t" + MBString.Str_Num_Val(Text1[6].Text).ToString() + "\t";
                                      

                                        alertData +=
                                            MBString.Str_Num_Val(newPhase).ToString() + "\t" +
                                            dblPayment.ToString() + "\t" +
                                            dblSbCnRmn.ToString() + "\t" +
                                            (decCurrentOverTolrance).ToString() + "\t" +
                                            (decMaxAllowed).ToString() + "\t" +
                                            (decCurrentOverTolrance - decMaxAllowed).ToString();

                                        invoiceOverSubcontractList.Add(j, alertData);
                                        j += 1;
                                    }
                                    else
                                    {
                                        // Any answer other than Yes stops the save. Yes records
                                        // the line in the same format as test mode and moves on to
                                        // the next line.
                                        if (MBMessageBox.mbMsgBox("Warning: " + strMsg + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?", 308) != MBMessageBox.mbYes)
                                        {
                                            return true;
                                        }
                                        else
                                        {

                                            string alertData = strSCInfoStr + "\t" + lngCtRec.ToString() + "\t" + MBString.Str_Num_Val(Text1[6].Text).ToString() + "\t";


                                            alertData +=
                                                MBString.Str_Num_Val(newPhase).ToString() + "\t" +
                                                dblPayment.ToString() + "\t" +
                                                dblSbCnRmn.ToString() + "\t" +
                                                (decCurrentOverTolrance).ToString() + "\t" +
                                                (decMaxAllowed).ToString() + "\t" +
                                                (decCurrentOverTolrance - decMaxAllowed).ToString();

                                            invoiceOverSubcontractList.Add(j, alertData);
                                            j += 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no line blocked the save, so the result here is always false.
            return retVal;

            #endregion
        }

        /// <summary>
        ///   <para>Validate that the tax code on each grid line has the same province as the header</para>
        ///   <para>The tax code province will be the last field in the description</para>
        ///   <para>Used to be VfyTaxCodePrvAbr</para>
        /// </summary>
        /// <param name="connection">the database connection</param>
        /// <returns></returns>
        private bool ValidateTaxCodes(NorveTor.SQL.Connection connection)
        {
            #region Procedure Documentation
            //================================================================================
            // check grid lines against phase code header
            //================================================================================
            #endregion

            bool retValue = true;

            #region Local Variables
            int gridLines = GridManager.Fnd_Lst(Grid1);

            string headerProvince = string.Empty;
            string errorMessage = string.Empty;

            // get default tax amount
            int saleTaxRecord = (int)(MBString.Str_Num_Val(this.Text1[45].Text));

            #endregion

            #region Event Handling

            // With no header tax code, that is a value of 0 or less, there is nothing to compare
            // and the result is true.
            if (saleTaxRecord > 0)
            { //lngTxaRec
                // grab the province used for this bill
                headerProvince = MiddleMan.GetField(connection, "ca_tax", "prvabr", saleTaxRecord.ToString(), "recnum").ToUpper();

                // loop through the grid lines
                for (int curLine = 1; curLine <= gridLines; curLine++)
                {
                    // grab the tax working with
                    int taxCodeNumber = (int)(MBString.Str_Num_Val((Grid1.get_TextMatrix(curLine, 10))));

                    // Lines without a tax code are skipped.
                    if (taxCodeNumber > 0)
                    {
                        // get the province
                        string taxCodeProvince = MiddleMan.GetField(connection, "ca_tax", "prvabr", taxCodeNumber.ToString(), "recnum").ToUpper();

                        // check the tax amounts to ensure that they are the same as the header
                        if (taxCodeProvince != headerProvince) //strPrvAbr_TxaDsc
                        {
                            // message
                            errorMessage = errorMessage + "Unable to save. The province for the Tax Code on the lines needs to match the province for the Tax Code on the invoice. ";
                            // The message names the first line whose province differs. Checking
                            // stops there, so only one mismatch is ever reported.
                            errorMessage = errorMessage + "The Tax Code " + taxCodeNumber.ToString() + " on line " + curLine.ToString() + " has province " + taxCodeProvince + ", ";
                            errorMessage = errorMessage + "but Tax Code " + saleTaxRecord.ToString() + " for the invoice has province " + headerProvince + ".";

                            MBMessageBox.mbMsgBox(errorMessage);

                            retValue = false;
                            break;
                        }
                    }
                }
            }
            #endregion

            return retValue;
        }

        /// <summary>
        /// Returns -1 when the user declines to save after a reminder, and 0 otherwise. Pof is set
        /// to -1 when any line's item does not match, even if the user chooses to save anyway. It
        /// is left unchanged otherwise.
        /// </summary>
        public int Vfy_Pch(NorveTor.SQL.Connection connection, int Fct, ref int Pof)
		{
			#region Procedure Documentation
			//================================================================================'
			// verify matching purchase order -- validate input against database
			//================================================================================'

			//  Parm Type     I/O  Description'
			//  Fct   Int-2Cond. I/Function: 1=Save     2=Void'
			//  Pof   Int-3   -O-,ref, Vfy_Pch(strSrcTns,Fct,Pof) Return: 0=No alert     -1=Exit & alert'
			//================================================================================'
			#endregion
			#region Local Variables

			int Ret = 0; //Function return value
			decimal cst = 0M;
			int i = 0;
			string strTmpPO = string.Empty; //temporary variable string for PO item info
			string strTmpGrd = string.Empty; //temporary variable to hold the grid item
			decimal dblRec = 0M;
			#endregion

			// When a matching order is found, its record number is kept in PORec for SavePOLines.
			// PORec is assigned whether or not a record was found.
			dblRec = Fnd_Ord(connection, 5);
			//Go find the PO record match and return the search string -1 = no record found
			PORec = dblRec;
			if (dblRec > 0) //if exists
			{
				strTmpGrd = "Select linnum,prtnum,prtdsc,linqty,rcvdte,cancel " +
				"From pcorln Where RecNum = " + dblRec.ToString() + 
				" Order By pcorln.linnum";

                string[] itemDetails = new string[7];

                // The order lines are read in linnum order. Each row's field at position 1 gives
                // the grid row to compare against.
                RowData orderLinesData = MiddleMan_Extensions.ReadData(connection, strTmpGrd);
                var orderLines = orderLinesData.GetFieldData();

                foreach (var line in orderLines)
                {
                    itemDetails = MBString.ConvertToStringArray(line);
                    i = (int) (MBString.Str_Num_Val(itemDetails[1]));
                    // Order lines whose number is beyond the grid's row count are ignored.
                    if (i <= Grid1.Rows - 1)
                    {
						// A line matches only when grid column 1, read as a number, equals the
						// value at position 2 and the trimmed column 2 text equals the trimmed
						// value at position 3.
						if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1)) != MBString.Str_Num_Val(itemDetails[2]) || Grid1.get_TextMatrix(i, 2).Trim() != itemDetails[3].Trim())
						{
							Pof = -1;
						    if (MBMessageBox.mbMsgBox("Reminder: Purchase order doesn't match invoice on line# " + i.ToString() + ". Do you want to save anyway? (Purchase order will NOT be updated.)", (int)(MessageBoxType.Question | MessageBoxType.YesNo)) == (int)(MessageBoxResponse.Yes))
							{
								// When the user accepts a mismatch, the quantity check for that
								// line is skipped.
								continue;
							}
							else
							{
								Ret = -1;
								return Ret;
							}
						}
						// check qty against line
						if (Fct == 1)
						{
							// The quantity check runs only when Fct is 1, and only for lines with
							// a non-zero quantity in column 5.
							cst = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5));
							if (cst != 0)
							{
								var itemq = MBString.Str_Num_Val(itemDetails[4]);
								//Quantity
								var rcvd = MBString.Str_Num_Val(itemDetails[5]);
								//Received
								var none = MBString.Str_Num_Val(itemDetails[6]);
								//Cancelled
								var bal = itemq - rcvd - none;
								// Example: ordered 10, received 4 and cancelled 1 leave a balance
								// of 5. An invoiced quantity of 6 brings up the reminder.
								if (bal < cst)
								{
								    if (MBMessageBox.mbMsgBox("Reminder: Line# " + i.ToString() + " quantity exceeds PO balance.\n\nDo you want to save anyway?", (int)(MessageBoxType.Question | MessageBoxType.YesNo)) != (int)(MessageBoxResponse.Yes))
									{
										Ret = -1;
										return Ret;
									}
								}
							}
						}
					}
				}
			}
			return Ret;
		}


		/// <summary>
		/// Adds the invoiced quantities to the received quantity on each line of the order in
		/// PORec. It then writes a received value and a remaining value to the order header and may
		/// change the order status. All reads and writes use the caller's transaction.
		/// </summary>
		private void SavePOLines(NorveTor.SQL.Transaction transaction, int Fct)
		{
			#region Procedure Documentation
			//================================================================================'
			// update matching purchase order
			//================================================================================'
			#endregion
			#region Local Variables
			string g1 = string.Empty;
			string fld_Cls = string.Empty; //automatic close purchase order
			string AutClsCd = string.Empty; //autoclose code
			string strTmpDsc = string.Empty;
			string strTmpGrd = string.Empty;
			string A1rcvd = string.Empty;
			decimal cst = 0M;
			decimal dblRcv = 0M;
			decimal grdsum = 0M;
			int i = 0;
			int lno = 0;
			decimal balsum = 0M;
			string fld = string.Empty;
			string dta = string.Empty;
			string sqlPOLinesCommand = string.Empty, sqlPOHeaderCommand = string.Empty, sqlRcvd = string.Empty;
			bool BalChk = false;
			#endregion

			decimal recnum = PORec;

			//read in purchase order lines
			sqlPOHeaderCommand = "Select recnum,linnum,rcvdte,linprc,cancel,linqty From pcorln Where RecNum = " + recnum.ToString() + " Order By pcorln.linnum";
			string[] itemDetails = new string[7];
			// The positions used below follow the selected columns: 1 recnum, 2 linnum, 3 rcvdte,
			// 4 linprc, 5 cancel and 6 linqty.
			RowData orderLinesData = MiddleMan.ReadData(transaction, sqlPOHeaderCommand);
			var orderLines = orderLinesData.GetFieldData();
			if (orderLines.Count > 0)
			{
				foreach (var line in orderLines)
				{
					itemDetails = MBString.ConvertToStringArray(line);
					// lno is set to -1 only inside this loop, so the header update further down
					// runs only when at least one order line was read.
					lno = -1;
					i = (int) (MBString.Str_Num_Val(itemDetails[2]));

					// Example with Fct 1: received 4 plus a grid quantity of 3 gives 7. With any
					// other Fct value, the grid quantity is multiplied by that value.
					if (i <= Grid1.Rows - 1)
					{
						//Set the new qty received accluding what was previously there
						A1rcvd = (MBString.Str_Num_Val(itemDetails[3]) + MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5)) * Fct).ToString();
						//Flag as unbalance if there are quantity differences after updating the quantity
						if (
							MBString.Str_Num_Val(itemDetails[6]) - MBString.Str_Num_Val(A1rcvd) - MBString.Str_Num_Val(itemDetails[5]) != 0)
						{
							// BalChk becomes true when any line's ordered quantity minus received
							// minus cancelled is not zero after the update.
							BalChk = true;
						}
						// balsum adds up received quantity times line price, each product rounded
						// to 2 places.
						balsum = balsum + MBNumber.Rnd_Num((MBString.Str_Num_Val(A1rcvd) * MBString.Str_Num_Val(itemDetails[4])), 2);
						// grdsum adds up the quantity still open times grid column 6, each product
						// rounded to 2 places.
						grdsum = grdsum + MBNumber.Rnd_Num((MBString.Str_Num_Val(itemDetails[6]) - MBString.Str_Num_Val(A1rcvd) - MBString.Str_Num_Val(itemDetails[5])) * MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 6)), 2);
						// The update targets one order line, identified by its record number and
						// line number.
						sqlRcvd = "Select rcvdte from pcorln where recnum = " + MBString.Str_Num_Val(itemDetails[1]).ToString() + " and linnum = " + MBString.Str_Num_Val(itemDetails[2]).ToString();
						//  Update the received quantity on the purchase order line
						MiddleMan.Dbs_Upd_Qry(transaction, sqlRcvd, "rcvdte", A1rcvd);
					}
				}
			}
			// A negative remaining value, for example from receiving more than was ordered, is
			// stored as 0.
			if (grdsum < 0)
			{
				grdsum = 0;
			}
			// The header's rcvdte field gets balsum, and pchbal gets grdsum.
			dta = balsum.ToString() + "\t" + grdsum.ToString();
			fld = "rcvdte" + "\tpchbal";
			if (lno == -1)
			{
				MiddleMan.IsUpdatedField(transaction, "pchord", fld, dta, recnum.ToString(), "Recnum", false);
			}
			// On a save, either of two settings can set the status to 4. One applies when the
			// remaining value is below half a cent. The other applies when every line's quantities
			// balance.
			if (Fct == 1)
			{
                //Save
				if (grdsum < .005M)
				{ 
					//auto close only if total is 0
					AutClsCd = "M6M6M1AutCls";
					//Default value = zip, to avoid 0 value
					AutClsCd = MBString.Str_Pad_Wrd(AutClsCd, 150, false);
					AutClsCd = AutClsCd.ToUpper();
					// The setting is looked up in MscTbl under its padded, uppercased name. Only
					// the exact text "True" enables it.
					fld_Cls = MiddleMan.GetField(transaction, "MscTbl", "DtaLin", AutClsCd, "dtanme");
					if (fld_Cls == "True")
					{ 
						//Check if AutoClosed choice is selectable and true (Automatic Close after All Items Received)
						MiddleMan.IsUpdatedField(transaction, "pchord", "status", "4", recnum.ToString(), "Recnum", false);
					}
				}
				if (!BalChk)
				{ 
					//Automatic close purchase order when nothing is left to be received
					AutClsCd = "M6M6M1AutClsQuantitiesEqualZero";
					AutClsCd = MBString.Str_Pad_Wrd(AutClsCd, 150, false);
					AutClsCd = AutClsCd.ToUpper();
					string fldClsQty = MiddleMan.GetField(transaction, "MscTbl", "DtaLin", AutClsCd, "dtanme");
					if (fldClsQty == "True")
					{ 
						//Check if AutoClosed choice is selectable and true (Automatic Close after Quantities Received = Quantities Ordered)
						MiddleMan.IsUpdatedField(transaction, "pchord", "status", "4", recnum.ToString(), "Recnum", false);
					}
				}
			}
			else
			{ 
				//Void
				if (grdsum > 0)
				{
					// On any Fct other than 1, an order with a remaining value above zero gets
					// status 1.
					MiddleMan.IsUpdatedField(transaction, "pchord", "status", "1", recnum.ToString(), "Recnum", false);
				}
			}
		}

		/// <summary>
		/// Moves each linked invoice amount into the billed and remaining values of its subcontract
		/// line. It then sets the subcontract header totals to the sums over all of its lines. All
		/// work uses the caller's transaction.
		/// </summary>
		private void SaveSubconLines(NorveTor.SQL.Transaction transaction, int intFunction)
		{
			#region Procedure Documentation
			//=====================================================================
			//   This updates lines of subcontract that are being invoiced against
			//=====================================================================
			#endregion
			#region Local Variables
			int intCount = 0;
			int intLine = 0;
			string strCdetail = string.Empty;
			string strSCInv = string.Empty;
			decimal dblCdetail = 0;
			decimal dblBilled = 0;
			decimal dblRemain = 0;
			decimal decBilled = 0;
			decimal decRemain = 0;
			string strFields = string.Empty;
			string strUpdate = string.Empty;
			string strSqlSbcLns = string.Empty;
			string strBillRmn = string.Empty;
			string[] saSCLines = new string[3];
			#endregion

			// The contract number is trimmed, cut to 20 characters, uppercased and padded back to
			// 20, matching how ctcnum is looked up elsewhere in this form.
			string sContract = Text1[4].Text.Trim().Substring(0, System.Math.Min(Text1[4].Text.Trim().Length, 20)).ToUpper();
			sContract = MBString.Str_Pad_Wrd(sContract, 20, false);
			decimal sbrec = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "subcon", "recnum", sContract, "ctcnum"));
			decimal dDflRec = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "dbprps", "ctcrec", "", ""));
			// Nothing is updated unless the subcontract record number is greater than the ctcrec
			// value read from dbprps. A contract that is not found gives 0 here.
			if (sbrec > dDflRec)
			{
				intCount = GridManager.Fnd_Lst(Grid1);
				// last filled line in the grid
				for (intLine = 1; intLine <= intCount; intLine += 1)
				{
					strCdetail = Grid1.get_TextMatrix(intLine, 26);
					if (strCdetail.Length > 0 && strCdetail != "USETAX")
					{
						strSCInv = MiddleMan.GetField(transaction, "sbcnln", "cntrct,billed,remain", strCdetail, "linref");
						dblCdetail = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSCInv, "\t"));
						dblBilled = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSCInv, "\t"));
						dblRemain = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSCInv, "\t"));
						// Example: contract 10,000.00, already billed 4,000.00, line amount
						// 1,500.00 with intFunction 1. This gives billed 5,500.00 and remaining
						// 4,500.00.
						decBilled = dblBilled + MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 7)) * intFunction;
						decRemain = dblCdetail - decBilled;
						strUpdate = "billed" + "\t" + "remain";
						strFields = decBilled.ToString() + "\t" + decRemain.ToString();
						MiddleMan.IsUpdatedField(transaction, "sbcnln", strUpdate, strFields, strCdetail, "linref", false);
					}
				}
				strSqlSbcLns = "billed" + "," + "remain";
				// The totals are read after the line updates inside the same transaction, so they
				// include this invoice.
				strBillRmn = "Select " + strSqlSbcLns + " from sbcnln where recnum = " + sbrec.ToString();
				decimal decInvAmt = 0;
				decimal decCtAmt = 0;

                RowData sbcLinesData = MiddleMan.ReadData(transaction, strBillRmn);
                var sbcLines = sbcLinesData.GetFieldData();
                foreach (var line in sbcLines)
                {
                    saSCLines = MBString.ConvertToStringArray(line);
                    // Positions 1 and 2 of each row are billed and remain, in the order they are
                    // selected.
                    decInvAmt = decInvAmt + MBString.Str_Num_Val(saSCLines[1]);
					decCtAmt = decCtAmt + MBString.Str_Num_Val(saSCLines[2]);
				}
				// invttl gets the sum of billed amounts and balttl the sum of remaining amounts.
				strUpdate = "invttl" + "\t" + "balttl";
				strFields = decInvAmt.ToString() + "\t" + decCtAmt.ToString();
                MiddleMan.IsUpdatedField(transaction, "subcon", strUpdate, strFields, sbrec.ToString(), "recnum", false);
			}
		}

        /// <summary>
        /// Responds to a change of the header tax code. When any filled line has a different code,
        /// it offers to update the lines. It then either recalculates tax, clears the tax cells or
        /// replaces only the code. If the user declines, the header is put back to the previous
        /// code.
        /// </summary>
        private void UpdateGridTaxCodesOnChange(NorveTor.SQL.Connection connection, int previousTaxCode, int newTaxCode)
        {
            // When the code is unchanged, nothing happens, including the column visibility
            // refresh.
            if (newTaxCode != previousTaxCode)
            {
                // Update the tax code last chosen
                lastTaxCode = newTaxCode;

                //Determine if tax code has changed from default tax code
                //if the default grid taxcode does not match the tax code selected 
                int gridLines = GridManager.Fnd_Lst(Grid1);

                // Despite its name, this flag becomes true when a filled line's code differs from
                // the new code.
                bool taxCodesMatchWithLines = false;

                // check each row in the grid to ensure that the tax code is the same as the header
                if (gridLines > 0)
                {
                    for (int line = 1; line <= gridLines; line += 1)
                    {
                        // check to see if the line is filled
                        if (Grid1.get_TextMatrix(line, 2).Length > 0)
                        {
                            // Only lines with text in column 2 are compared, and the first
                            // difference ends the scan.
                            var taxCodeOnLine = (int)(MBString.Str_Num_Val(Grid1.get_TextMatrix(line, 10)));

                            if (newTaxCode != taxCodeOnLine)
                            {
                                taxCodesMatchWithLines = true;
                                break;
                            }
                        }
                    }

                    // if the select tax code does not match the line detail tax code
                    if (taxCodesMatchWithLines)
                    {
                        // message
                        if (MBMessageBox.mbMsgBox("You have changed the tax code on the invoice and the change does not match the invoice lines." + '\n' + '\n' + "Do you want the invoice lines updated with the new Tax Code?", (int)(MessageBoxType.Question | MessageBoxType.YesNo)) == (int)(MessageBoxResponse.Yes))
                        {
                            // grab the description for the new tax code
                            string taxDescription = MiddleMan.GetField(connection, "ca_tax", "dscrpt", newTaxCode.ToString(), "recnum");

                            // combine the code and the description
                            string fullCode = newTaxCode.ToString() + " - " + taxDescription;

                            // calculate sales tax amounts
                            if (MBMessageBox.mbMsgBox("Do you want sales tax amounts to be automatically recalculated?", (int)(MessageBoxType.Question | MessageBoxType.YesNo)) == (int)(MessageBoxResponse.Yes))
                            {
                                // Tax is recalculated on rows 1 through the last filled row, using
                                // the new code and its "code - description" text.
                                CalculateSalesTaxOnLines(connection, 1, gridLines, newTaxCode, fullCode);
                                Dsp_Ttl(); // update totals
                            }
                            else if (MBMessageBox.mbMsgBox("Do you want to clear all sales tax amounts in the grid?", (int)(MessageBoxType.Question | MessageBoxType.YesNo)) == (int)(MessageBoxResponse.Yes))
                            {
                                // clear out tax amounts and base tax
                                for (int clearLine = 1; clearLine <= gridLines; clearLine += 1)
                                {
                                    // Clearing sets the new code in column 10 and empties columns
                                    // 11, 12 and 13. Only rows with text in column 9 are changed.
                                    if (Grid1.get_TextMatrix(clearLine, 9).Length > 0)
                                    {
                                        Grid1.set_TextMatrix(clearLine, 10, fullCode);
                                        Grid1.set_TextMatrix(clearLine, 12, string.Empty);
                                        Grid1.set_TextMatrix(clearLine, 11, string.Empty);
                                        Grid1.set_TextMatrix(clearLine, 13, string.Empty);
                                    }
                                }
                                Dsp_Ttl(); // update totals
                            }
                            else
                            {
                                // just update the grid with the new tax code
                                for (int taxCodeChangeLine = 1; taxCodeChangeLine <= gridLines; taxCodeChangeLine += 1)
                                {
                                    // This choice changes column 10 only and leaves the tax
                                    // amounts as they were, so no total is recalculated.
                                    if (Grid1.get_TextMatrix(taxCodeChangeLine, 9).Length > 0)
                                    {
                                        Grid1.set_TextMatrix(taxCodeChangeLine, 10, fullCode);
                                    }
                                }
                            }

                            // update the default tax code #
                            defaultTaxCode = newTaxCode;
                        }
                        else
                        {
                            // put the tax code back to what it was
                            this.Text1[45].Text = previousTaxCode.ToString() + " - " + MiddleMan.GetField(connection, "ca_tax", "dscrpt", previousTaxCode.ToString(), "recnum");

                        }
                    }
                }
                // make sure sales tax columns on Canada version are correct
                SetTaxAmountColumnsVisible(connection);
            }
        }

        /// <summary>
        /// Returns the last grid row whose column 2 text contains "SALES TAX" in any letter case,
        /// or 0 when there is none.
        /// </summary>
        private int Sales_Tax_Row()
        {
            #region Procedure Documentation
            //================================================================================'
            // find the sales tax row
            //================================================================================'
            #endregion
            #region Local Variables

            int staxRow = 0;
            string desc;
            #endregion
            #region Event Handling
            // The search runs from the last filled row upward, so when several rows match, the
            // lowest one on screen wins.
            for (int rowSearch = GridManager.Fnd_Lst(Grid1); rowSearch >= 1; rowSearch += -1)
            {
                desc = Grid1.get_TextMatrix(rowSearch, 2).ToUpper();

                if (desc.IndexOf("SALES TAX") >= 0)
                {
                    staxRow = rowSearch;
                    break;
                }
            }

            return staxRow;
            #endregion
        }

        /// <summary>
        /// Records whether the notes control has focus on every key press. While the notes are
        /// showing, Enter or Escape hides them.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {

            focusOnImportantNotes = this.ActiveControl == ImportantNotes;

            if (ImportantNotes.Visible)
            {
                // The comparison is exact, so a key combined with a modifier such as Shift+Enter
                // does not match and goes to the base handling.
                if (keyData.Equals(System.Windows.Forms.Keys.Return) || keyData.Equals(System.Windows.Forms.Keys.Escape))
                {
                    ImportantNotes.Visible = false;
                    // Returning true marks the key as handled, so the form does not act on that
                    // Enter or Escape.
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Vb6.Core aliases

		/// <summary>
		/// Returns a shared form instance and creates a new one when none exists or the previous
		/// one was disposed.
		/// </summary>
		public static Frm4_7_3 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// m_InitializingDefInstance is true only while the constructor runs, and
					// mHasDefInstance marks the instance created here.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm4_7_3();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				// The setter replaces the stored instance without disposing of the previous one.
				m_vb6FormDefInstance = value;
			}
		}

		#endregion
	}
}
