/*
 * Checks a purchase order against its job budget before saving, and adds menu handlers and small
 * grid helpers to the purchase order form. PurchaseOrderOverBudget rebuilds the order from the
 * header text boxes and grid rows. It prices each cost code and cost type group, compares it with
 * budget, approved changes and existing costs under the stored tolerance rule, and shows a
 * blocking or a yes/no message. CheckExitingRecordForPOOverBudget compares the grid with
 * _poDisplayed, so an unchanged or cheaper saved order can skip that check. _verifyOverBudget,
 * refreshed by Mnu_SetOverBudgetWarning_Click, decides whether any budget comparison runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.CodePort;
using ZalriRix.BusinessLogic.JobCosting;
using ZalriRix.BusinessLogic.ProjectManagement;
using ZalriRix.BusinessLogic.UserDefinedFields;
using ZalriRix.BusinessObjects.ProjectManagement;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.JobCosting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using Sage.UI.Controls;
using Sage.Shared.BusinessEntities.InventoryAndMatrices;
using ZalriRix.MasterBuilder.Forms.InventoryAndMatrices;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_6_1 : VbxForm
    {
        #region Properties 


        #endregion

        #region Methods 

        #region Public Methods

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true when a block message was shown or the user declined to save anyway, and
        /// false otherwise, including when no check applies. Each overrun the user accepts is added
        /// to poOverBudgetList as one tab-separated line of figures, with keys counting up from 0.
        /// The list is cleared first, so the caller only ever sees entries from this call.
        /// </summary>
        private bool PurchaseOrderOverBudget(Connection connection, ref Dictionary<int, string> poOverBudgetList)
        {
            // Stays false unless a message stops the save, so an order that fits the budget, or
            // one whose overruns were all accepted, returns false.
            bool warningFound = false;

            // Text1[3] is read as the job number; zero, blank or negative means the order has no
            // job, and nothing is checked.
            decimal dJOB = MBString.Str_Num_Val(Text1[3].Text);
            int overBudgetIndex = 0;

            // The list is emptied before the job and type tests, so a skipped check still leaves
            // it empty rather than holding entries from an earlier call.
            poOverBudgetList.Clear();

            // PchComb[1] gives the order type; only types below 5 go through the budget check.
            int iPurchaseOrderType = (int)MBString.Str_Num_Val(PchComb[1].Text);

            if ( dJOB > 0 && iPurchaseOrderType < 5 )
            {
                JobWarnings.WarningMessageType poWarning = JobWarnings.WarningMessageType.None;
                JobWarnings.WarningToleranceType poTolerance = JobWarnings.WarningToleranceType.None;
                decimal fixAmount = 0;
                decimal percentAmount = 0;
                decimal maximumAmt = 0;

                // Fills the warning mode, the tolerance rule and the three tolerance amounts for
                // purchase orders through the ref arguments; the zero and None values above are
                // what remains if nothing is stored.
                JobWarnings.GetOverBudgetSetting(connection, JobWarnings.TransactionType.PurchaseOrder, ref poWarning, 
                    ref poTolerance, ref fixAmount, ref percentAmount, ref maximumAmt);

                // With any other warning mode the method returns false without reading the grid.
                if (poWarning == JobWarnings.WarningMessageType.DisplayOnly || poWarning == JobWarnings.WarningMessageType.BlockSave)
                {
                    // Text1[8] is read as the phase; 0 is allowed and is shown as "0 - None" in
                    // the message.
                    decimal dPHASE = MBString.Str_Num_Val(Text1[8].Text);

                    // Builds an in-memory copy of the order from the header fields so that the
                    // lines can be grouped by cost code and cost type below.
                    PurchaseOrder po = new PurchaseOrder();
                    po.RecordNumber = MBString.Str_Num_Val(Text1[0].Text);
                    po.Job = MBString.Str_Num_Val(Text1[3].Text);
                    po.Phase = MBString.Str_Num_Val(Text1[8].Text);
                    po.TaxDistrict = (int)MBString.Str_Num_Val(Text1[27].Text);
                    po.Vendor = MBString.Str_Num_Val(Text1[22].Text);
                    po.PurchaseOrderLines = new List<PurchaseOrder.PurchaseOrderLine>();

                    // Fnd_Lst gives the number of used grid rows; data rows start at 1 because row
                    // 0 holds the column headers.
                    int iLines = GridManager.Fnd_Lst(Grid1);

                    //Build the PO object
                    for (int iLine = 1; iLine <= iLines; iLine++)
                    {
                        // Each grid row becomes one line whose LineNumber equals its grid row, so
                        // a flagged line number can be reported back as a grid row.
                        PurchaseOrder.PurchaseOrderLine poLine = new PurchaseOrder.PurchaseOrderLine();
                        poLine.RecordNumber = po.RecordNumber;
                        poLine.LineNumber = iLine;
                        poLine.Quantity = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.linqty", iLine, Grid1));
                        poLine.Price = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.linprc", iLine, Grid1));
                        poLine.ExtendedTotal = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.extttl", iLine, Grid1));
                        poLine.ToDate = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.rcvdte", iLine, Grid1));
                        poLine.Current = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.currnt", iLine, Grid1));
                        poLine.Canceled = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.cancel", iLine, Grid1));
                        // Tax flags are true only when the cell text is exactly "Yes"; any other
                        // text counts as not subject.
                        poLine.GSTisTaxable = GridManager.GetGridFieldValueOnRow("pcorln.gstsbj", iLine, Grid1) == "Yes";
                        poLine.PSTisTaxable = GridManager.GetGridFieldValueOnRow("pcorln.pstsbj", iLine, Grid1) == "Yes";
                        poLine.HSTisTaxable = GridManager.GetGridFieldValueOnRow("pcorln.hstsbj", iLine, Grid1) == "Yes";
                        poLine.CostCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.cstcde", iLine, Grid1));
                        poLine.CostType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.csttyp", iLine, Grid1));
                        poLine.Taxable = GridManager.GetGridFieldValueOnRow("pcorln.taxabl", iLine, Grid1) == "Yes";

                        po.PurchaseOrderLines.Add(poLine);
                    }

                    //Determine if the entire PO will fit into the budget.
                    List<int> verifiedLines = new List<int>();

                    // Walks the rows again, but each cost code and cost type pair is priced and
                    // reported once, when its first row is reached.
                    for (int iLine = 1; iLine <= iLines; iLine++)
                    {
                        //PO might have same cost code and type multiple times so don't verify it more than once
                        if (verifiedLines.Contains(iLine))
                        {
                            continue;
                        }

                        // Rows sharing this row's pair are added to the same list in the loop
                        // below, so later rows with that pair are skipped by the Contains test.
                        verifiedLines.Add(iLine);

                        decimal costCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.cstcde", iLine, Grid1));
                        int costType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.csttyp", iLine, Grid1));

                        // Rows without a positive cost code and cost type are not budgeted. They
                        // are still marked verified but never compared with a budget.
                        if (costCode <= 0 || costType <= 0)
                        {
                            continue;
                        }

                        // Budget and approved changes for this job, phase, cost code and cost
                        // type; their sum is the ceiling the order is measured against.
                        decimal fullBudget = JobWarnings.BudgetTotal(connection, dJOB, dPHASE, costCode, costType);
                        decimal approvedChanges = JobWarnings.ChangeTotal(connection, dJOB, dPHASE, costCode, costType);

                        // When the over-budget check is turned off, no row is compared or reported
                        // and the method returns false.
                        if (_verifyOverBudget)
                        {
                            //Get the cost of everything else in the app
                            decimal costActualCommitted = JobWarnings.CostTotal(connection, dJOB, dPHASE, costCode, costType);
                            // Passes this order's record number along with the job keys, so the
                            // total is taken with this order's number given.
                            decimal purchaseOrderActualCommitted = JobWarnings.PurchaseOrderTotal(
                                connection, dJOB, dPHASE, costCode, costType, po.RecordNumber);
                            // The subcontract total is requested with 0 in the last argument.
                            decimal subcontrctActualCommitted = JobWarnings.SubcontractTotal(
                                connection, dJOB, dPHASE, costCode, costType, 0);

                            // A deferred LINQ query: it is enumerated by the foreach and again by
                            // Count() further down, each time over the same line list.
                            IEnumerable<PurchaseOrder.PurchaseOrderLine> poLines = 
                                po.PurchaseOrderLines.Where(poLine => poLine.CostCode == costCode && poLine.CostType == costType);

                            //Figure out the cost of this PO
                            decimal poCost = 0;
                            // Remains 0 with the DisplayOnly tolerance, so the message then shows
                            // a tolerance of 0 and the whole variance as over tolerance.
                            decimal toleranceAmount = 0;
                            // 0 means no row has gone over tolerance yet. Grid rows start at 1, so
                            // any positive value is a real row and only the first such row is
                            // kept.
                            int overToleranceLine = 0;

                            foreach (PurchaseOrder.PurchaseOrderLine poLine in poLines)
                            {
                                //Keep track of the line numbers we have already verified
                                verifiedLines.Add(poLine.LineNumber);

                                // Only the quantity not yet received or canceled adds cost. For
                                // example, ordered 10, received 4 and canceled 1 leaves 5.
                                decimal quantity = poLine.Quantity - poLine.ToDate - poLine.Canceled;

                                // A line with nothing outstanding adds no cost but still runs the
                                // tolerance test below with the running total as it stands.
                                if (quantity != 0)
                                {
                                    decimal extendedPrice = quantity * poLine.Price;
                                    poCost += extendedPrice;

                                    // In the US edition, sales tax from the order's tax district
                                    // is added to a line's cost only if the district is positive
                                    // and the line is marked taxable.
                                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                                    {
                                        decimal taxDistrictNumber = po.TaxDistrict;

                                        if (taxDistrictNumber > 0 && poLine.Taxable)
                                        {
                                            decimal tax = JobWarnings.CalculateSalesTax(connection, taxDistrictNumber, extendedPrice);
                                            poCost += tax;
                                        }
                                    }
                                    else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && !taxCodeHasQSTPaid)
                                    {
                                        // In the Canadian edition, PST is worked out from the
                                        // line's GST and PST flags and the form's compounding flag
                                        // and rates. No tax is added when taxCodeHasQSTPaid is
                                        // set, and other editions add no tax at all.
                                        decimal tax = JobWarnings.CalculateCanadaPST(extendedPrice, poLine.GSTisTaxable, poLine.PSTisTaxable,
                                            isPstCompounded, gstRate, pstRate);

                                        poCost += tax;
                                    }
                                }

                                //Now perform the check that the PO fits into the budget
                                decimal fullBudgetApproved = fullBudget + approvedChanges;
                                // Existing actual and committed cost from the three totals; these
                                // do not change inside the loop, only poCost grows.
                                decimal costAll = costActualCommitted + purchaseOrderActualCommitted + subcontrctActualCommitted;
                                // For example, budget 1,000 plus changes 200 less 1,100 already
                                // spent or committed leaves 100 for this order.
                                decimal remainingBudget = fullBudgetApproved - costAll;

                                // poCost is a running total over this pair's rows, so the test
                                // finds the first row at which the order passes the remaining
                                // budget. With 100 remaining and rows costing 60 and 70, row 1
                                // leaves 40 and row 2 leaves -30, so row 2 is flagged.
                                switch (poTolerance)
                                {
                                    // Any shortfall at all flags the row; no tolerance amount is
                                    // applied.
                                    case JobWarnings.WarningToleranceType.DisplayOnly:
                                        if ((remainingBudget - poCost) < 0 && overToleranceLine == 0)
                                        {
                                            overToleranceLine = poLine.LineNumber;
                                        }
                                        break;
                                    // A shortfall is flagged only when it exceeds the fixed
                                    // amount. With a shortfall of 30 and a fixed amount of 50
                                    // nothing is flagged; with a fixed amount of 20 the row is
                                    // flagged and the tolerance shown is 20.
                                    case JobWarnings.WarningToleranceType.AmountOnly:
                                        if ((remainingBudget - poCost) < 0)
                                        {
                                            decimal variance = Math.Abs(remainingBudget - poCost);
                                                                                
                                            if (variance > fixAmount)
                                            {
                                                toleranceAmount = fixAmount;
                                                if (overToleranceLine == 0)
                                                {
                                                    overToleranceLine = poLine.LineNumber;
                                                }
                                            }
                                        }
                                        break;

                                    // The allowance is the percent of budget plus changes, rounded
                                    // to 2 places. For example, 10 percent of 200 is 20, so a
                                    // shortfall of 30 flags the row.
                                    case JobWarnings.WarningToleranceType.PercentOnly:
                                        if ((remainingBudget - poCost) < 0)
                                        {
                                            decimal variance = Math.Abs(remainingBudget - poCost);
                                            decimal percent = MBNumber.Rnd_Num((percentAmount / 100) * fullBudgetApproved, 2);

                                            if (variance > percent)
                                            {
                                                toleranceAmount = percent;
                                                if (overToleranceLine == 0)
                                                {
                                                    overToleranceLine = poLine.LineNumber;
                                                }
                                            }
                                        }
                                        break;

                                    // The allowance is whichever is smaller of the percent figure
                                    // and maximumAmt. Unlike the two rules above, toleranceAmount
                                    // is set whenever there is a shortfall, even if it stays
                                    // within the allowance.
                                    case JobWarnings.WarningToleranceType.PercentOrAmount:
                                        if ((remainingBudget - poCost) < 0)
                                        {
                                            decimal variance = Math.Abs(remainingBudget - poCost);
                                            decimal percent = MBNumber.Rnd_Num((percentAmount / 100) * fullBudgetApproved, 2);

                                            // With percent 20 and maximum 15 the tolerance is 15;
                                            // with percent 10 and maximum 15 it is 10.
                                            if (percent < maximumAmt)
                                            {
                                                toleranceAmount = percent;
                                            }
                                            else
                                            {
                                                toleranceAmount = maximumAmt;
                                            }

                                            if (variance > toleranceAmount)
                                            {
                                                if (overToleranceLine == 0)
                                                {
                                                    overToleranceLine = poLine.LineNumber;
                                                }
                                            }
                                        }
                                        break;

                                    case JobWarnings.WarningToleranceType.None:
                                    default:
                                        break;
                                }
                            }

                            // Only pairs with a flagged row produce a message; otherwise the loop
                            // moves on to the next grid row.
                            if (overToleranceLine > 0)
                            {
                                string warningLines = string.Empty;
                                // Total cost including the whole of this pair's order cost, less
                                // budget plus changes, so it is positive when over. With 1,100
                                // existing, 130 from the order and 1,200 budgeted, the variance is
                                // 30.
                                decimal variance = (costActualCommitted + purchaseOrderActualCommitted + subcontrctActualCommitted + poCost) -
                                    (fullBudget + approvedChanges);

                                // With several rows for the pair, the message names the first
                                // flagged row as a starting point; with one row it gives just that
                                // row number.
                                if (poLines.Count() > 1)
                                {
                                    warningLines = " Starting on row " + overToleranceLine.ToString();
                                }
                                else
                                {
                                    warningLines = overToleranceLine.ToString();
                                }

                                // The phase name is looked up by phase and job number, and only
                                // when a phase is entered.
                                string phaseName = string.Empty;
                                if (dPHASE > 0)
                                {
                                    Dictionary<string, string> criteria = new Dictionary<string, string>();
                                    criteria.Add("phsnum", dPHASE.ToString());
                                    criteria.Add("recnum", dJOB.ToString());

                                    phaseName = MiddleMan.GetField(connection, "jobphs", "phsnme", criteria);
                                }

                                // A phase of 0, or a lookup that returns an empty name, is shown
                                // as "0 - None".
                                if ( phaseName.Length == 0 )
                                {
                                    phaseName = "0 - None";
                                }

                                // Lists the job, phase, cost code and cost type with their names,
                                // then the totals, the variance, the tolerance and the amount over
                                // tolerance.
                                string messageItem = "The actual plus committed costs exceeds the budget and approved changes plus the tolerance amount." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                messageItem += "Job:  " + dJOB.ToString() + " - " +
                                    MiddleMan.GetField(connection, "actrec", "jobnme", dJOB.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                messageItem += "Phase:  " + phaseName + GlobalConstants.CrtLnf;
                                messageItem += "Cost Code:  " + costCode.ToString() + " - " +
                                    MiddleMan.GetField(connection, "cstcde", "cdenme", costCode.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                messageItem += "Cost Type:  " + costType.ToString() + " - " +
                                    MiddleMan.GetField(connection, "csttyp", "typnme", costType.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                messageItem += "Grid Row:  " + warningLines + GlobalConstants.CrtLnf;
                                messageItem += "Actual + Committed Cost:  " + MBString.Str_Fmt_Cur(costActualCommitted + purchaseOrderActualCommitted + subcontrctActualCommitted + poCost) + GlobalConstants.CrtLnf;
                                messageItem += "Budget + Changes:  " + MBString.Str_Fmt_Cur(fullBudget + approvedChanges) + GlobalConstants.CrtLnf;
                                messageItem += "Variance:  " + MBString.Str_Fmt_Cur(variance) + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                messageItem += "Tolerance Amount:  " + MBString.Str_Fmt_Cur(toleranceAmount) + GlobalConstants.CrtLnf;
                                messageItem += "Over Tolerance:  " + MBString.Str_Fmt_Cur(variance - toleranceAmount) + GlobalConstants.CrtLnf;

                                // In block mode the first over-tolerance pair stops the save, so
                                // later pairs are neither checked nor reported.
                                if (poWarning == JobWarnings.WarningMessageType.BlockSave)
                                {
                                    //Block the PO
                                    MBMessageBox.mbMsgBox("Unable to save. " + messageItem);
                                    warningFound = true;
                                    // Leaves the outer row loop, not just the switch, because the
                                    // inner foreach has already finished here.
                                    break; //done, exit the loop
                                }
                                else //JobWarnings.WarningMessageType.DisplayOnly
                                {
                                    //Warn the PO
                                    if (MBMessageBox.mbMsgBox("Warning: " + messageItem + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + 
                                        "Do you want to save anyway?", 308, "") == MBMessageBox.mbYes)
                                    {
                                        // Fields in order: job, phase, cost code, cost type,
                                        // actual plus committed, budget plus changes, variance,
                                        // tolerance, and amount over tolerance, separated by tabs.
                                        string poInfo = dJOB.ToString() + "\t" + dPHASE.ToString() + "\t" +
                                            costCode.ToString() + "\t" + costType.ToString() + "\t";

                                        poInfo += (costActualCommitted + purchaseOrderActualCommitted + subcontrctActualCommitted + poCost).ToString() +
                                            "\t" + (fullBudget + approvedChanges).ToString() + "\t" + variance.ToString() + "\t" +
                                            toleranceAmount.ToString() + "\t" + (variance - toleranceAmount).ToString();
                                        
                                        // overBudgetIndex counts accepted overruns, so keys are 0,
                                        // 1, 2 in the order the pairs were met.
                                        poOverBudgetList.Add(overBudgetIndex, poInfo);
                                        overBudgetIndex++;
                                            
                                        // Goes on to the next grid row, so every over-tolerance
                                        // pair gets its own question.
                                        continue; //no warning, let this PO go through
                                    }
                                    else
                                    {
                                        // Declining stops at once, and any overruns accepted
                                        // earlier stay in the list.
                                        warningFound = true;
                                        break; //done, exit the loop
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Each exit path ends here, except that a block or a refusal can end the row loop
            // early.
            return warningFound;
        }

        /// <summary>
        /// Opens the over-budget settings form for purchase orders, then re-reads whether the check
        /// is turned on.
        /// </summary>
        private void Mnu_SetOverBudgetWarning_Click(object sender, EventArgs e)
        {
            // This connection is used only for re-reading the flag after the settings form call.
            using (Connection jobCostingInitCon = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //Launch the form
                OverBudgetWarningSettings.DefInstance._transactionType = JobWarnings.TransactionType.PurchaseOrder;
                // The transaction type is set on the shared instance before it is shown, so the
                // form works on purchase order settings.
                FormManager.Frm_Shw_Frm(OverBudgetWarningSettings.DefInstance, 1);

                //Update the flag
                _verifyOverBudget = JobWarnings.VerifyOverBudgetOnSave(jobCostingInitCon, 
                    JobWarnings.TransactionType.PurchaseOrder);
            }
        }

        /// <summary>
        /// Returns true when the edited order needs a full over-budget check. That is the case when
        /// the job, phase or tax district differs from _poDisplayed, or when some cost code and
        /// cost type pair now costs more than in _poDisplayed. Orders with no job or a type of 5 or
        /// more return false.
        /// </summary>
        private bool CheckExitingRecordForPOOverBudget(Connection connection)
        {
            decimal dJOB = MBString.Str_Num_Val(Text1[3].Text);
            int poType = (int)MBString.Str_Num_Val(PchComb[1].Text);

            // Uses the same job and order type conditions as PurchaseOrderOverBudget, so orders
            // that check would skip are never sent to it from here.
            if ( dJOB > 0 && poType < 5 )
            {
                //Did anything change that could cause us to verify if over budget?
                if (_poDisplayed.Job != MBString.Str_Num_Val(Text1[3].Text) ||
                    _poDisplayed.Phase != MBString.Str_Num_Val(Text1[8].Text) ||
                    _poDisplayed.TaxDistrict != (int)MBString.Str_Num_Val(Text1[27].Text))
                {
                    // A change of job, phase or tax district alters the budget or the tax, so the
                    // check is needed whatever happened to the lines.
                    return true;
                }

                // Only the fields used below are filled; job and phase were already compared
                // directly with the text boxes.
                PurchaseOrder po = new PurchaseOrder();
                po.RecordNumber = MBString.Str_Num_Val(Text1[0].Text);
                po.TaxDistrict = (int)MBString.Str_Num_Val(Text1[27].Text);
                po.Vendor = MBString.Str_Num_Val(Text1[22].Text);
                po.PurchaseOrderLines = new List<PurchaseOrder.PurchaseOrderLine>();

                // Grid rows are read from 1 to the last used row, the same way
                // PurchaseOrderOverBudget builds its lines.
                int iLines = GridManager.Fnd_Lst(Grid1);

                //Build the PO object
                for (int iLine = 1; iLine <= iLines; iLine++)
                {
                    PurchaseOrder.PurchaseOrderLine poLine = new PurchaseOrder.PurchaseOrderLine();
                    poLine.RecordNumber = po.RecordNumber;
                    poLine.LineNumber = iLine;
                    poLine.Quantity = MBString.Str_Num_Val(
                        GridManager.GetGridFieldValueOnRow("pcorln.linqty", iLine, Grid1));
                    poLine.Price = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow(
                        "pcorln.linprc", iLine, Grid1));
                    poLine.ExtendedTotal = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow(
                        "pcorln.extttl", iLine, Grid1));
                    poLine.ToDate = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow(
                        "pcorln.rcvdte", iLine, Grid1));
                    poLine.Current = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow(
                        "pcorln.currnt", iLine, Grid1));
                    poLine.Canceled = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow(
                        "pcorln.cancel", iLine, Grid1));
                    poLine.GSTisTaxable = GridManager.GetGridFieldValueOnRow("pcorln.gstsbj", iLine, Grid1) == "Yes";
                    poLine.PSTisTaxable = GridManager.GetGridFieldValueOnRow("pcorln.pstsbj", iLine, Grid1) == "Yes";
                    poLine.HSTisTaxable = GridManager.GetGridFieldValueOnRow("pcorln.hstsbj", iLine, Grid1) == "Yes";
                    poLine.CostCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow(
                        "pcorln.cstcde", iLine, Grid1));
                    poLine.CostType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow(
                        "pcorln.csttyp", iLine, Grid1));
                    poLine.Taxable = GridManager.GetGridFieldValueOnRow("pcorln.taxabl", iLine, Grid1) == "Yes";

                    po.PurchaseOrderLines.Add(poLine);
                }

                //Determine if the entire PO will fit into the budget.
                List<int> verifiedLines = new List<int>();
                // Groups rows by cost code and cost type, as in PurchaseOrderOverBudget; the first
                // pair whose cost went up returns true straight away.
                for (int iLine = 1; iLine <= iLines; iLine++)
                {
                    //PO might have same cost code and type multiple times so don't verify it more than once
                    if (verifiedLines.Contains(iLine))
                    {
                        continue;
                    }

                    verifiedLines.Add(iLine);

                    // The pair is read from the grid row, which holds the same values that were
                    // copied into po above.
                    decimal costCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.cstcde", 
                        iLine, Grid1));
                    int costType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.csttyp", 
                        iLine, Grid1));

                    // Rows without a positive cost code and cost type are ignored here too. Only
                    // pairs present in the grid are compared, so a pair that was removed is never
                    // looked at.
                    if ( costCode <= 0 || costType <= 0 )
                    {
                        continue;
                    }

                    // Gets the grid lines with this pair; every row in the set is then marked
                    // verified.
                    IEnumerable<PurchaseOrder.PurchaseOrderLine> newPoLines = po.PurchaseOrderLines.Where(
                        poLine => poLine.CostCode == costCode && poLine.CostType == costType);

                    decimal newcostNumber = 0;

                    //Figure out the cost of new PO
                    foreach (PurchaseOrder.PurchaseOrderLine newPoLine in newPoLines)
                    {
                        //Keep track of the line numbers we have already verified
                        verifiedLines.Add(newPoLine.LineNumber);

                        // Same remaining-quantity rule as the full check, for example 10 ordered,
                        // 4 received and 1 canceled leaves 5.
                        decimal quantity = newPoLine.Quantity - newPoLine.ToDate - newPoLine.Canceled;

                        // Rows with nothing outstanding add neither cost nor tax.
                        if (quantity == 0)
                        {
                            continue;
                        }

                        decimal extendedPrice = quantity * newPoLine.Price;
                        newcostNumber += extendedPrice;

                        if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                        {
                            decimal taxDistrictNumber = po.TaxDistrict;

                            if (taxDistrictNumber > 0 && newPoLine.Taxable)
                            {
                                decimal tax = JobWarnings.CalculateSalesTax(connection, taxDistrictNumber, 
                                    extendedPrice);
                                newcostNumber += tax;
                            }
                        }
                        else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && !taxCodeHasQSTPaid)
                        {
                            decimal tax = JobWarnings.CalculateCanadaPST(extendedPrice, newPoLine.GSTisTaxable, 
                                newPoLine.PSTisTaxable, isPstCompounded, gstRate, pstRate);

                            newcostNumber += tax;
                        }
                    }

                    //Figure out the cost of existing PO
                    decimal existingCostNumber = 0;

                    // Prices the saved order's lines for the same pair with the same quantity and
                    // tax rules, so the two totals can be compared directly.
                    IEnumerable<PurchaseOrder.PurchaseOrderLine> existingPoLines = _poDisplayed.PurchaseOrderLines.Where(
                        poLine => poLine.CostCode == costCode && poLine.CostType == costType);

                    foreach (PurchaseOrder.PurchaseOrderLine existingPoLine in existingPoLines)
                    {
                        decimal quantity = existingPoLine.Quantity - existingPoLine.ToDate - existingPoLine.Canceled;

                        if (quantity == 0)
                        {
                            continue;
                        }

                        decimal extendedPrice = quantity * existingPoLine.Price;
                        existingCostNumber += extendedPrice;

                        if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                        {
                            // The current tax district is used for the saved lines as well; this
                            // is the same district, since a changed district already returned true
                            // above.
                            decimal taxDistrictNumber = po.TaxDistrict;

                            if (taxDistrictNumber > 0 && existingPoLine.Taxable)
                            {
                                decimal tax = JobWarnings.CalculateSalesTax(connection, taxDistrictNumber, 
                                    extendedPrice);
                                existingCostNumber += tax;
                            }
                        }
                        else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && !taxCodeHasQSTPaid)
                        {
                            decimal tax = JobWarnings.CalculateCanadaPST(extendedPrice, existingPoLine.GSTisTaxable, 
                                existingPoLine.PSTisTaxable, isPstCompounded, gstRate, pstRate);

                            existingCostNumber += tax;
                        }
                    }

                    // Only an increase counts. For example, a pair going from 500 to 450 does not
                    // trigger the check, but 500 to 520 does.
                    if (newcostNumber > existingCostNumber)
                    {
                        return true;
                    }
                }
            }

            // Reached when no job is set, the type is 5 or more, or no pair grew in cost.
            return false;
        }

        /// <summary>
        /// Removes closed purchase orders that have no job and an order date on or before a cutoff
        /// the user enters, inside one transaction, and then reports how many were removed.
        /// </summary>
        private void Mnu_RemoveOrders_Click(object sender, EventArgs e)
        {
            string cutoffDate = string.Empty;
            int recordsRemoved = 0;

            // The user must be both a supervisor and hold exclusive access; if either is missing,
            // only the message is shown.
            if (DatabaseConnection.singleton.ExclusiveAccess == false || Security.IsCurrentUserSupervisor == false)
            {
                MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
                return;
            }

            bool userApproved = false;
            // The dialog is disposed right after it closes, so its result and cutoff date are
            // copied into locals first.
            using (RemoveRecords removeRecords = new RemoveRecords())
            {
                removeRecords.Text = "Remove Closed Purchase Orders";
                removeRecords.lblInstruction.Text = "This option will remove all purchase orders that are Closed, have no Job#, and have an Order Date on or before the entered cutoff date."
                    + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Reminder: You should have a backup of this company data before continuing.";
                removeRecords.HasDateSelection = true;
                removeRecords.ShowDialog(this);

                // Only OK approves the removal; any other result leaves userApproved false.
                if (removeRecords.DialogResult == DialogResult.OK)
                {
                    userApproved = true;
                    cutoffDate = removeRecords.CutoffDate;
                }
            }

            // A cancelled dialog or a cutoff that is not a valid date ends the handler with no
            // message.
            if (userApproved && MBDate.MbIsDate(cutoffDate))
            {
                // The second confirmation repeats the chosen cutoff date; answering no stops
                // before any database work is done.
                if ((MBMessageBox.mbMsgBox("You have selected to remove all purchase orders that are Closed, have no Job#, and have an Order Date on or before " +
                    cutoffDate + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                    "Do you want to continue?", 260) == MBMessageBox.mbNo))
                {
                    return;
                }
            }
            else
            {
                return;
            }

            // The progress indicator is passed to the removal routine and closed when this block
            // ends.
            using (ProgressIndicator progressIndicator = new ProgressIndicator(GlobalConstants.dpiFactor))
            {
                progressIndicator.ProgressTitle = "Removing Closed Purchase Orders with no Job#";
                progressIndicator.StaticDescription = "Removing purchase orders...";
                progressIndicator.CancelVisible = true;

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        // All removals run in one transaction, which is committed only after
                        // RemovePurchaseOrders returns normally.
                        using (Transaction trans = connection.BeginTransaction())
                        {
                            // recordsRemoved is passed by ref and holds the count that the summary
                            // message below reports.
                            MaintenanceFunctions.RemovePurchaseOrders(trans, progressIndicator, 
                                cutoffDate, ref recordsRemoved);
                            
                            // Without this commit the removals would not be saved.
                            trans.Commit();
                        }

                    }
                    catch (SQLException sqle)
                    {
                        // On an SQL error the handler logs it, shows the message and returns
                        // before Commit, so the count message is skipped.
                        Log.Exception(sqle, "", "");
                        MessageStrings.ShowSQLErrorMessage(sqle.Message);
                        return;
                    }
                }
            }

            //return value
            if (recordsRemoved > 0)
            {
                // Picks a singular or a plural message from the removed count.
                if (recordsRemoved == 1)
                {
                    MBMessageBox.mbMsgBox("One purchase order removed.");
                    return;
                }
                else
                {
                    MBMessageBox.mbMsgBox(recordsRemoved.ToString() + " purchase orders removed.");
                    return;
                }
            }
            else
            {
                // Also shown when the count stays 0, for example when no order matched the cutoff.
                MBMessageBox.mbMsgBox("There were no purchase orders that could be removed.");
                return;
            }
        }

        /// <summary>
        /// Renames the provincial tax labels to QST or PST according to whether the tax code
        /// belongs to Quebec.
        /// </summary>
        private void SetPSTLabelsForQuebec(Connection connection, int taxCode)
        {
            //Grid
            if (CanadaSalesTax.IsTaxCodeForQuebec(connection, taxCode))
            {
                // Row 0 is the grid's header row, so this retitles column 12 rather than changing
                // any data; the text box label keeps its current colour.
                Grid1.set_TextMatrix(0, 12, "Subject to QST");
                Text1[48].UpdateDynamicLabel("QST", Text1[48].ForeColor);
            }
            else
            {
                Grid1.set_TextMatrix(0, 12, "Subject to PST");
                Text1[48].UpdateDynamicLabel("PST", Text1[48].ForeColor);
            }
        }

        #region KeyDown

        /// <summary>
        /// Passes the space key to BlockKeyEntry first, then gives the form's hotkey processing any
        /// key still unhandled.
        /// </summary>
        private void Frm6_6_1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space) 
            {
                // Handled is set from BlockKeyEntry's result, so a space it rejects never reaches
                // the hotkey processor.
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }

            if (eventArgs.Handled == false)
            {
                // isDisplayingRecord is passed by ref, so the hotkey processor can change the
                // form's flag.
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        #endregion KeyDown

        #region ClearGUID
        /// <summary>
        /// Blanks the last grid column on every used row, from row 1 to the last row, leaving the
        /// header row as it is.
        /// </summary>
        private void ClearLineGuids()
        {
            int lineCount = GridManager.Fnd_Lst(Grid1);

            for (int iRow = 1; iRow <= lineCount; iRow++)
            {
                // Cols - 1 is the last column index, because grid columns are numbered from 0.
                Grid1.set_TextMatrix(iRow, (Grid1.Cols - 1), string.Empty);
            }
        }

        #endregion ClearGUID

        #endregion

        #endregion

        #region Events 

        #region Public Events


        #endregion

        #region Private Events


        #endregion

        #endregion
    }
}
