/*
 * Supports the subcontract form's line grid. It fills each line's change-order and invoiced totals
 * from the database, gives new lines hex GUIDs, refuses to delete lines that carry either total,
 * and shows or hides the change, contract, invoiced and remaining columns. SubcontractOverBudget
 * groups grid rows by cost code and cost type and adds up each group's remaining amounts one line
 * at a time. It compares that running sum plus job costs against budget and approved changes under
 * the configured tolerance, then warns the user or refuses the save.
 * CheckExitingRecordForSubcontractOverBudget reports whether the job, the phase or any group's
 * remaining total went up compared with _subcontractDisplayed. The _verifyOverBudget flag, read
 * again after the settings form is shown, turns the budget comparison on or off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessObjects.ProjectManagement;
using ZalriRix.BusinessObjects.Admin;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    partial class Frm6_7_1
    {
        #region Form

        /// <summary>
        /// Assigns the GUIDs for lines.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="recordNumber">The record number.</param>
        private void Assign_LineGuids(Connection connection, decimal recordNumber)
        {
            // The dbprps ctcrec value is the boundary used below: a record number of 0, or one
            // above it, means the record is new and its lines may need GUIDs.
            decimal iHighestSub = MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "ctcrec", "", ""));
            // only need to assign and set guids for new records. If the record has a greater record number, then it's new.
            if (recordNumber == 0 || recordNumber > iHighestSub)
            {
                // get the Guid column on the grid
                int iGuidColumn = MBString.Str_Ins_Col(Grid1.Tag.ToString(), "_idnum", ",");
                // Fnd_Lst gives the last used grid row, and the loop covers rows 1 through that
                // row inclusive, so header row 0 is never touched.
                int endRow = GridManager.Fnd_Lst(this.Grid1);
                // The GUID is always written to column 14, so a row gets a fresh value when either
                // the _idnum column found from the grid tag or column 14 is blank.
                for (int lp = 1; lp <= endRow; lp++)
                {
                    // if the GUID is already set, skip... otherwise, set it
                    if (Grid1.get_TextMatrix(lp, iGuidColumn).Length == 0 || Grid1.get_TextMatrix(lp, 14).Length == 0)
                    {
                        // only assign a guid to lines with text in the description column
                        if (Grid1.get_TextMatrix(lp, 1) != "")
                        {
                            // The default Guid string is 36 characters with hyphens, for example
                            // 8-4-4-4-12 hex groups.
                            string guid = Guid.NewGuid().ToString();
                            // Removing the hyphens and upper-casing leaves 32 uppercase hex
                            // digits, which is the form stored in column 14.
                            guid = guid.Replace("-", "").ToUpper();
                            Grid1.set_TextMatrix(lp, 14, guid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the changes total on the line
        /// </summary>
        /// <param name="intRow">number of row in the grid</param>
        /// <param name="strLineRef">linref of the line, to look it up in the database</param>
        private void Update_Changes_Total_For_Line(int intRow, string strLineRef)
        {
            // The total starts at zero, so a line with no matching approved change lines ends with
            // a blank cell.
            decimal dcmLineChangeTotal = 0;
            string strRead = string.Empty, strLineRead = string.Empty;

            // Only change lines with the approved status count, and only when their change order's
            // status is below 5. The line reference has its single quotes doubled before it is
            // placed inside the SQL literal.
            strRead = "Select sbcgln.bdgprc " +
                      "From sbcgln,prmchg,sbcgln inner join prmchg on sbcgln.recnum = prmchg.recnum " +
                      "Where sbcgln.linref = '" + (strLineRef ?? string.Empty).Replace("'", "''") + " ' And sbcgln.chgsts = " + (int)Recordstatus.Approved + " and prmchg.status < 5";

            string[] tempArray = new string[2];

            // ReadData returns the matching rows, and GetFieldData gives one string per row. Each
            // string is split below and added to the total.
            RowData rowData = DatabaseConnection.singleton.Database.ReadData(strRead);
            List<string> fieldData = rowData.GetFieldData();

            foreach (string tempString in fieldData)
            {
                // The amount is taken from element 1 of the split row, and Str_Num_Val turns that
                // text into a decimal before it is added.
                tempArray = MBString.ConvertToStringArray(tempString);
                dcmLineChangeTotal += MBString.Str_Num_Val(tempArray[1]);
            }

            // A sum of exactly zero, including changes that cancel each other out, leaves column 5
            // empty instead of showing a zero amount. HasLineChangeAmount then treats that line as
            // having no changes.
            if (dcmLineChangeTotal != 0)
            {
                // Column 5 is the Change Orders column that HasLineChangeAmount and
                // WarnedOnBilledOrChangedLines read.
                Grid1.set_TextMatrix(intRow, 5, MBString.Str_Fmt_Cur(dcmLineChangeTotal));
            }
            else
            {
                Grid1.set_TextMatrix(intRow, 5, string.Empty);
            }
        }

        /// <summary>
        /// Updates the invoiced total on the line
        /// </summary>
        /// <param name="intRow">number of row in the grid</param>
        /// <param name="strLineRef">linref of the line, to look it up in the database</param>
        private void Update_Invoiced_Total_For_Line(int intRow, string strLineRef)
        {
            // Same pattern as the change total, but it sums invoice line extended totals into
            // column 10, the column HasLineBillingAmount reads.
            decimal dcmLineInvoiceTotal = 0;
            string strRead = string.Empty, strLineRead = string.Empty;

            // Only invoice lines whose invoice has a status below 5 and an invoice type of 1 are
            // counted. The line reference is quote-doubled the same way as in the change-total
            // query.
            strRead = "Select apivln.extttl " +
                      "From apivln,acpinv,apivln inner join acpinv on apivln.recnum = acpinv.recnum " +
                      "Where apivln.linref = '" + (strLineRef ?? string.Empty).Replace("'", "''") + " ' And acpinv.status < 5 and acpinv.invtyp = 1";

            string[] tempArray = new string[2];

            RowData rowData = DatabaseConnection.singleton.Database.ReadData(strRead);
            List<string> fieldData = rowData.GetFieldData();

            foreach (string tempString in fieldData)
            {
                tempArray = MBString.ConvertToStringArray(tempString);
                dcmLineInvoiceTotal += MBString.Str_Num_Val(tempArray[1]);
            }

            // A zero total blanks column 10, so fully offset invoice amounts look the same as no
            // invoices at all.
            if (dcmLineInvoiceTotal != 0)
            {
                Grid1.set_TextMatrix(intRow, 10, MBString.Str_Fmt_Cur(dcmLineInvoiceTotal));
            }
            else
            {
                Grid1.set_TextMatrix(intRow, 10, string.Empty);
            }
        }

        /// <summary>
        /// Checks the whole used grid, from row 1 to the last used row found by Fnd_Lst.
        /// </summary>
        private bool HasLineBillingAmount()
        {
            return HasLineBillingAmount(1, GridManager.Fnd_Lst(Grid1));
        }

        /// <summary>
        /// Checks to see if the Grid Row has a value in the Invoices/Remarks column
        /// </summary>
        /// <returns>Returns True/False if the row has a value in it.</returns>
        private bool HasLineBillingAmount(int startRow, int EndRow)
        {
            bool bHasBilling = false;
            int endRow = EndRow;

            // The range is inclusive at both ends. If startRow is greater than EndRow the loop
            // never runs and the result is false.
            for (int lo = startRow; lo <= endRow; lo++)
            {
                // Any nonzero amount counts, negative values included. The scan stops at the first
                // such row.
                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(lo, 10)) != 0)
                {
                    bHasBilling = true;
                    break;
                }
            }

            return bHasBilling;
        }

        /// <summary>
        /// Checks the whole used grid for any nonzero value in column 5.
        /// </summary>
        private bool HasLineChangeAmount()
        {
            return HasLineChangeAmount(1, GridManager.Fnd_Lst(Grid1));
        }

        /// <summary>
        /// Checks to see if the Grid Row has a value in the Change Orders column
        /// </summary>
        /// <returns>Returns True/False if the row has a value in it.</returns>
        private bool HasLineChangeAmount(int startRow, int EndRow)
        {
            bool bHasChange = false;
            int endRow = EndRow;

            for (int lo = startRow; lo <= endRow; lo++)
            {
                // Column 5 is tested through Str_Num_Val, so any text that gives a nonzero decimal
                // marks the range as having changes, and the scan stops there.
                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(lo, 5)) != 0)
                {
                    bHasChange = true;
                    break;
                }
            }

            return bHasChange;
        }

        /// <summary>
        /// Warns the user if a line with change order amount or a line with invoices/remarks is being deleted.
        /// </summary>
        /// <returns></returns>
        private bool WarnedOnBilledOrChangedLines()
        {
            // The parameterless overload is the non-cut case, so the check only runs when the
            // selected columns include column 5 or 10.
            bool cuttingRow = false;
            return WarnedOnBilledOrChangedLines(cuttingRow);
        }


        /// <summary>
        /// Returns true when the selection holds a line with a change-order or invoiced amount. The
        /// message box is already shown here, so callers only need to abandon the delete or cut
        /// when true comes back.
        /// </summary>
        private bool WarnedOnBilledOrChangedLines(bool cuttingRow)
        {
            bool bFound = false;

            // Row/RowSel and Col/ColSel are the two ends of the current selection. When the user
            // selects upward or leftward, the start is greater than the end.
            int rowStart = Grid1.Row;
            int rowEnd = Grid1.RowSel;
            int colStart = Grid1.Col;
            int colEnd = Grid1.ColSel;
            bool isCheckingLineForChangeOrInvoice = false;

            // if the row is being cut, don't confirm if the column is being changed or not
            if (colStart > colEnd)
            {
                // The columns are put in ascending order first so the loop below can walk them.
                // For example, a selection from column 7 back to column 3 becomes 3 to 7, which
                // contains 5, so the rows are checked.
                MBNumber.Swp_Num_Int(ref colStart, ref colEnd);
            }
            
            // For a normal delete, only a selection that spans the Change Orders column (5) or the
            // Invoiced column (10) triggers the check. Clearing other columns is allowed even on
            // billed lines.
            if (!cuttingRow)
            {
                // only confirm when the change or new contract column is being changed
                for (int lp = colStart; lp <= colEnd; lp++)
                {
                    if (lp == 5 || lp == 10)
                    {
                        isCheckingLineForChangeOrInvoice = true;
                        break;
                    }
                }
            }
            else
            {
                // Cutting removes the whole row, so the check always applies whatever columns are
                // selected.
                isCheckingLineForChangeOrInvoice = true;
            }

            if (isCheckingLineForChangeOrInvoice)
            {
                // should the order be corrected?
                if (rowStart > rowEnd)
                {
                    // The rows are ordered the same way so HasLineChangeAmount and
                    // HasLineBillingAmount get a range that runs upward. Otherwise their loops
                    // would not run and would return false.
                    MBNumber.Swp_Num_Int(ref rowStart, ref rowEnd);
                }

                // are there any changes/invoices on the row?
                if (HasLineChangeAmount(rowStart, rowEnd) || HasLineBillingAmount(rowStart, rowEnd))
                {
                    MBMessageBox.mbMsgBox("Subcontract lines that have been Invoiced or have applied Change Order amounts cannot be deleted.");
                    bFound = true;
                }
            }


            return bFound;
        }

        /// <summary>
        /// Configures the form to be in shown/edit mode depending on the shown parameter
        /// </summary>
        /// <param name="showFields"></param>
        private void ConfigureForm(bool showFields)
        {
            // These four text boxes follow the same visibility as grid columns 5 through 8.
            Text1[11].Visible = showFields;
            Text1[20].Visible = showFields;
            Text1[21].Visible = showFields;
            Text1[24].Visible = showFields;

            // When showing, a column is restored only if it is currently hidden (width 0), so a
            // width the user has set is left as it is.
            if (showFields)
            {
                // The default...ColumnWidth fields hold the width each column had when it was last
                // hidden by this method.
                if (Grid1.get_ColWidth(5) == 0)
                    Grid1.set_ColWidth(5, defaultChangesColumnWidth);

                if (Grid1.get_ColWidth(6) == 0)
                    Grid1.set_ColWidth(6, defaultNewContractColumnWidth);

                if (Grid1.get_ColWidth(7) == 0)
                    Grid1.set_ColWidth(7, defaultInvoicedColumnWidth);

                if (Grid1.get_ColWidth(8) == 0)
                    Grid1.set_ColWidth(8, defaultRemainingColumnWidth);
            }
            else
            {
                // When hiding, the current width is saved before it is set to zero. The width > 0
                // test stops a second hide from overwriting the saved width with 0, which would
                // stop the column from ever coming back.
                if (Grid1.get_ColWidth(5) > 0)
                {
                    defaultChangesColumnWidth = Grid1.get_ColWidth(5);

                    Grid1.set_ColWidth(5, 0);
                }

                if (Grid1.get_ColWidth(6) > 0)
                {
                    defaultNewContractColumnWidth = Grid1.get_ColWidth(6);

                    Grid1.set_ColWidth(6, 0);
                }

                if (Grid1.get_ColWidth(7) > 0)
                {
                    defaultInvoicedColumnWidth = Grid1.get_ColWidth(7);

                    Grid1.set_ColWidth(7, 0);
                }

                if (Grid1.get_ColWidth(8) > 0)
                {
                    defaultRemainingColumnWidth = Grid1.get_ColWidth(8);

                    Grid1.set_ColWidth(8, 0);
                }
            }
        }

        /// <summary>
        /// Returns true when the save must not go ahead, because a Stop setting was hit or the user
        /// refused to save anyway. Each over-budget group the user accepted is added to
        /// subcontractOverBudgetList as a tab-separated summary.
        /// </summary>
        private bool SubcontractOverBudget(ref Dictionary<int, string> subcontractOverBudgetList)
        {
            // Stays false unless a Stop or a refused warning sets it, so a grid with no
            // over-budget group returns false.
            bool overBudget = false;
            // The list is keyed 0, 1, 2 and so on, in the order the accepted over-budget groups
            // are met.
            int listIndex = 0;

            // The caller's list is emptied first, so it only ever holds results from this run.
            subcontractOverBudgetList.Clear();

            // get current transaction type
            int transType = (int)MBString.Str_Num_Val(SubComb[1].Text);

            // a Refused subcontract (status 2, as the API skips it) is not verified against the budget
            if (transType != (int)JobWarnings.TransactionType.Subcontract)
            {
                // A single connection is used for all settings, budget, cost, tax and name lookups
                // below, and it is disposed when the method finishes.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // get over budget settings
                    JobWarnings.WarningMessageType warningMsgType = JobWarnings.WarningMessageType.NoMessage;
                    JobWarnings.WarningToleranceType warningToleranceType = JobWarnings.WarningToleranceType.NoTolerance;
                    decimal amountTolerance = 0;
                    decimal percentageTolerance = 0;
                    decimal capTolerance = 0;
                    // The setting decides three things: whether to warn or stop, how the tolerance
                    // is measured, and the amount, percentage and cap values the tolerance cases
                    // below use.
                    JobWarnings.GetOverBudgetSetting(connection, JobWarnings.TransactionType.SubContract, ref warningMsgType, 
                        ref warningToleranceType, ref amountTolerance, ref percentageTolerance, ref capTolerance);

                    // verify over budget only if a setting is enforced
                    if (warningMsgType == JobWarnings.WarningMessageType.Warning ||
                        warningMsgType == JobWarnings.WarningMessageType.Stop)
                    {
                        // Job, phase and vendor are read from the header text boxes as numbers,
                        // and vendor is used only for the Canadian tax rates.
                        decimal job = MBString.Str_Num_Val(Text1[3].Text);
                        decimal phase = MBString.Str_Num_Val(Text1[8].Text);
                        decimal vendor = MBString.Str_Num_Val(Text1[22].Text);

                        // An in-memory copy of the grid lets the later LINQ query find every row
                        // that shares a cost code and cost type.
                        Subcontract subcontract = new Subcontract();
                        subcontract.RecordNumber = MBString.Str_Num_Val(Text1[0].Text);
                        subcontract.Job = job;
                        subcontract.Phase = phase;
                        subcontract.SubcontractLines = new List<Subcontract.SubcontractLine>();
 
                        int endRow = GridManager.Fnd_Lst(Grid1);
                        for (int rowIndex = 1; rowIndex <= endRow; rowIndex++)
                        {
                            Subcontract.SubcontractLine subconLine = new Subcontract.SubcontractLine();
                            subconLine.RecordNumber = subcontract.RecordNumber;
                            // LineNumber is the grid row index, so it can be reported as the grid
                            // row and stored in verifiedRows.
                            subconLine.LineNumber = rowIndex;
                            subconLine.CostCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.cstcde", rowIndex, Grid1));
                            subconLine.CostType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.csttyp", rowIndex, Grid1));
                            subconLine.Remaining = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.remain", rowIndex, Grid1));
                            // Canadian S/T
                            subconLine.GSTisTaxable = (GridManager.GetGridFieldValueOnRow("sbcnln.gstsbj", rowIndex, Grid1) == "Yes");
                            subconLine.PSTisTaxable = (GridManager.GetGridFieldValueOnRow("sbcnln.pstsbj", rowIndex, Grid1) == "Yes");
                            subcontract.SubcontractLines.Add(subconLine);
                        }
                        // Collect a list of cost codes and cost types that have been verified
                        List<int> verifiedRows = new List<int>();
                        // Each row starts a new cost code/cost type group only if an earlier group
                        // has not already claimed it. This way every group is checked once, led by
                        // its first row.
                        for (int rowIndex = 1; rowIndex <= endRow; rowIndex++)
                        {
                            if (!verifiedRows.Contains(rowIndex))
                            {
                                verifiedRows.Add(rowIndex);
                                decimal costCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.cstcde", rowIndex, Grid1));
                                int costType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.csttyp", rowIndex, Grid1));
                                // Rows with no cost code, meaning a value of 0 or less, are
                                // skipped. Unlike CheckExitingRecordForSubcontractOverBudget, a
                                // cost type of 0 is still checked.
                                if (costCode > 0.0M)
                                {
                                    // Budget and estimated change totals are read for every group,
                                    // but they are only used when _verifyOverBudget is set.
                                    decimal budget = JobWarnings.BudgetTotal(connection, job, phase, costCode, costType);
                                    decimal estChange = JobWarnings.ChangeTotal(connection, job, phase, costCode, costType);
                                    if (_verifyOverBudget)
                                    {
                                        decimal cost = JobWarnings.CostTotal(connection, job, phase, costCode, costType);
                                        decimal purchase = JobWarnings.PurchaseOrderTotal(connection, job, phase, costCode, costType, 0.0M);
                                        // The subcontract total is requested with this record's
                                        // number, while the grid's own amounts come in through the
                                        // remaining sums below.
                                        decimal subcontract_cost = JobWarnings.SubcontractTotal(connection, job, phase, costCode, costType, subcontract.RecordNumber);
                                        // On the Subcontract query the line by Cost Code and Cost Type
                                        IEnumerable<Subcontract.SubcontractLine> query = subcontract.SubcontractLines.Where(
                                            subLine => subLine.CostCode == costCode && subLine.CostType == costType);
                                        // Sum new contract amount of the remaining subcontract lines on based on the Cost Code and Cost Type
                                        decimal sumOfRemainingSubCost = 0.0M;
                                        // Zero means no line in the group has crossed the
                                        // tolerance yet. Grid rows start at 1, so any real match
                                        // is greater than 0.
                                        int firstMatchIndex = 0;
                                        decimal tolerance = 0.0M;

                                        // variance is the room left before this group's lines are
                                        // added. For example, budget 1000 plus changes 200, minus
                                        // cost 500, purchases 300 and subcontracts 300, leaves
                                        // 100.
                                        decimal totalBudget = budget + estChange;
                                        decimal totalCost = cost + purchase + subcontract_cost;
                                        decimal variance = totalBudget - totalCost;

                                        // The remaining amounts are added as a running sum, and
                                        // each line is tested as it is added. firstMatchIndex
                                        // therefore records the row where the cumulative overrun
                                        // first crosses the tolerance, not just the row with the
                                        // largest amount.
                                        foreach (Subcontract.SubcontractLine subconLine in query)
                                        {
                                            // Marking each group member here stops the outer loop
                                            // from starting a second check for the same group at a
                                            // later row.
                                            verifiedRows.Add(subconLine.LineNumber);
                                            sumOfRemainingSubCost += subconLine.Remaining;
                                           
                                            // In the Canadian edition, PST on a PST-taxable line
                                            // counts as cost. It is only added when the vendor's
                                            // rates say the tax is not calculated on GST.
                                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                            {
                                                bool gstTaxable = subconLine.GSTisTaxable;
                                                bool pstTaxable = subconLine.PSTisTaxable;
                                                if (pstTaxable == true)
                                                {
                                                    decimal provTax1Rate = 0.0M;
                                                    decimal provTax2Rate = 0.0M;
                                                    decimal provTax3Rate = 0.0M;
                                                    bool isProvTaxCompounded = false;
                                                    bool calcTaxOnGST = false;
                                                    // Vendor provincial rates and the compounding and
                                                    // tax-on-GST flags are fetched for each PST-taxable
                                                    // line.
                                                    CanadaSalesTax.GetVendorCanadaSalesTaxRates(connection,
                                                        vendor,
                                                        out provTax1Rate,
                                                        out provTax2Rate,
                                                        out provTax3Rate,
                                                        out isProvTaxCompounded,
                                                        out calcTaxOnGST);

                                                    if (calcTaxOnGST == false)
                                                    {
                                                        // Get the PST amount if the line item amount is pst taxable 
                                                        decimal calPSTAmount = JobWarnings.CalculateCanadaPST(subconLine.Remaining,  gstTaxable, pstTaxable, isProvTaxCompounded, provTax1Rate, provTax2Rate);
                                                        // The PST is worked out from the line's remaining
                                                        // amount and the vendor's first two provincial
                                                        // rates, and added to the same running sum used in
                                                        // the tolerance test.
                                                        sumOfRemainingSubCost += calPSTAmount; 
                                                    }                                                 
                                                }
                                            }

                                            // Verify costs against the tolerance setting
                                            switch (warningToleranceType)
                                            {
                                                // With no tolerance, any negative balance flags the
                                                // line. Using the example variance of 100 and lines
                                                // of 60 and 80, row 2 brings the balance to -40 and
                                                // is recorded. tolerance stays 0.
                                                case JobWarnings.WarningToleranceType.DollarAmount:
                                                    if ((variance - sumOfRemainingSubCost) < 0.0M)
                                                    {
                                                        if (firstMatchIndex == 0)
                                                        {
                                                            firstMatchIndex = subconLine.LineNumber;
                                                        }
                                                    }
                                                    break;
                                                // can be over budget as long as it's not over the tolerance amount
                                                case JobWarnings.WarningToleranceType.DollarPercent:
                                                    // For an amount tolerance of 50, an overrun of 40 is
                                                    // allowed. tolerance is set only when the overrun is
                                                    // larger than the allowance.
                                                    if ((variance - sumOfRemainingSubCost) < 0.0M)
                                                    {
                                                        decimal diff = Math.Abs(variance - sumOfRemainingSubCost);
                                                        if (diff > amountTolerance)
                                                        {
                                                            tolerance = amountTolerance;
                                                            if (firstMatchIndex == 0)
                                                            {
                                                                firstMatchIndex = subconLine.LineNumber;
                                                            } 
                                                        }
                                                    }
                                                    break;
                                                // can be over budget as long as it's not over the tolerance percent
                                                case JobWarnings.WarningToleranceType.Percent:
                                                    if ((variance - sumOfRemainingSubCost) < 0.0M)
                                                    {
                                                        decimal diff = Math.Abs(variance - sumOfRemainingSubCost);
                                                        // The allowance is a percentage of budget plus
                                                        // changes, rounded to 2 places. For 5 percent of
                                                        // 1200 that is 60, so an overrun of 40 is allowed.
                                                        decimal percentTolerance = MBNumber.Rnd_Num(percentageTolerance / 100.0M * totalBudget, 2);
                                                        if (diff > percentTolerance)
                                                        {
                                                            tolerance = percentTolerance;
                                                            if (firstMatchIndex == 0)
                                                            {
                                                                firstMatchIndex = subconLine.LineNumber;
                                                            }
                                                        }
                                                    }
                                                    break;
                                                // the less of the maximum dollar amount or percentage percent can be over
                                                case JobWarnings.WarningToleranceType.Capped:
                                                    // The allowance is the smaller of the percentage
                                                    // amount and the cap. With 60 and a cap of 30 the
                                                    // tolerance is 30, so an overrun of 40 flags the
                                                    // line. Unlike the other cases, tolerance is set on
                                                    // any overrun.
                                                    if ((variance - sumOfRemainingSubCost) < 0.0M)
                                                    {
                                                        decimal diff = Math.Abs(variance - sumOfRemainingSubCost);
                                                        decimal percentTolerance = MBNumber.Rnd_Num(percentageTolerance / 100.0M * totalBudget, 2);
                                                        if (percentTolerance < capTolerance)
                                                        {
                                                            tolerance = percentTolerance;
                                                        }
                                                        else
                                                        {
                                                            tolerance = capTolerance;
                                                        }
                                                        if (diff > tolerance)
                                                        {
                                                            if (firstMatchIndex == 0)
                                                            {
                                                                firstMatchIndex = subconLine.LineNumber;
                                                            }
                                                        }
                                                    }
                                                    break;
                                                // NoSelection and any value not listed never flag a
                                                // line, so the group is never reported.
                                                case JobWarnings.WarningToleranceType.NoSelection:
                                                    break;
                                            }
                                        }
                                        // Report the error if it is over budget
                                        if (firstMatchIndex > 0)
                                        {
                                            string rowsText = string.Empty;
                                            // overage is the full group overrun after all of its
                                            // lines: total cost plus remaining minus budget plus
                                            // changes. In the example that is 1100 + 140 - 1200 =
                                            // 40.
                                            decimal overage = purchase + cost + subcontract_cost + sumOfRemainingSubCost - (budget + estChange);
                                            // A group of more than one row is reported as
                                            // "starting on row N", where N is the first row that
                                            // crossed the tolerance. A single row is shown by its
                                            // number alone.
                                            if (query.Count() > 1)
                                            {
                                                rowsText = " starting on row " + firstMatchIndex.ToString();
                                            }
                                            else
                                            {
                                                rowsText = firstMatchIndex.ToString();
                                            }
                                            string phaseName = string.Empty;
                                            // The phase name is looked up in jobphs by phase
                                            // number and job record. If there is no phase, or the
                                            // lookup returns nothing, the message shows "0 -
                                            // None".
                                            if (phase > 0)
                                            {
                                                Dictionary<string, string> keyvalueClause = new Dictionary<string, string>();
                                                keyvalueClause.Add("phsnum", phase.ToString());
                                                keyvalueClause.Add("recnum", job.ToString());
                                                phaseName = MiddleMan.GetField(connection, "jobphs", "phsnme", keyvalueClause);
                                            }
                                            if (phaseName.Length == 0)
                                            {
                                                phaseName = "0 - None";
                                            }

                                            // The message lists job, phase, cost code and cost
                                            // type with their names looked up by record number,
                                            // followed by the amounts. "Over Tolerance" is overage
                                            // minus the tolerance found above.
                                            string messageText = "The actual plus committed costs exceeds the budget and approved changes plus the tolerance amount.";
                                            messageText = messageText + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Job:  " + job.ToString() + 
                                                " - " + MiddleMan.GetField(connection, "actrec", "jobnme", job.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Phase:  " + phaseName + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Cost Code:  " + costCode.ToString() +
                                                " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", costCode.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Cost Type:  " + costType.ToString() +
                                                " - " + MiddleMan.GetField(connection, "csttyp", "typnme", costType.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Grid Row:  " + rowsText + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Actual + Committed Cost:  " + MBString.Str_Fmt_Cur(cost + purchase + subcontract_cost + sumOfRemainingSubCost) + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Budget + Changes:  " + MBString.Str_Fmt_Cur(totalBudget) + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Variance:  " + MBString.Str_Fmt_Cur(overage) + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Tolerance Amount:  " + MBString.Str_Fmt_Cur(tolerance) + GlobalConstants.CrtLnf;
                                            messageText = messageText + "Over Tolerance:  " + MBString.Str_Fmt_Cur(overage - tolerance) + GlobalConstants.CrtLnf;
                                            
                                            // With a Stop setting the user cannot override. The
                                            // break leaves the group loop, so no later groups are
                                            // checked or listed.
                                            if (warningMsgType == JobWarnings.WarningMessageType.Stop)
                                            {
                                                MBMessageBox.mbMsgBox("Unable to save. " + messageText);
                                                overBudget = true;
                                                break;
                                            }

                                            // The Yes/No box defaults to No (Button2). Any answer
                                            // other than Yes stops the save and skips the
                                            // remaining groups.
                                            if (MBMessageBox.mbMsgBox("Warning: " + messageText + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?",
                                                (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Exclamation + (int)MessageBoxDefaultButton.Button2, "") != (int)DialogResult.Yes)
                                            {
                                                overBudget = true;
                                                break;
                                            }
                                            // Only groups the user accepted are recorded. The
                                            // tab-separated fields are job, phase, cost code, cost
                                            // type, actual plus committed cost, budget plus
                                            // changes, overage, tolerance and over-tolerance.
                                            string keyReportText = job.ToString() + "\t" + phase.ToString() + "\t" + costCode.ToString() + "\t" + costType.ToString() + "\t";
                                            keyReportText = keyReportText + (cost + purchase + subcontract_cost + sumOfRemainingSubCost).ToString() + "\t" + (budget + estChange).ToString()
                                                + "\t" + overage.ToString() + "\t" + tolerance.ToString() + "\t" + (overage - tolerance).ToString();
                                            subcontractOverBudgetList.Add(listIndex, keyReportText);
                                            listIndex++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // When the settings are neither Warning nor Stop, or the transaction type check fails,
            // nothing is examined and false is returned with an empty list.
            return overBudget;
        }

        #endregion

        #region Menu and Status Strip

        /// <summary>
        /// Shows the Over BudgetWarning Settings  form.
        /// </summary>
        private void Mnu_SetOverSubcontractWarning_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The shared settings form is told to edit the subcontract settings before it is
                // shown.
                Common.OverBudgetWarningSettings.DefInstance._transactionType = JobWarnings.TransactionType.SubContract;

                FormManager.Frm_Shw_Frm(Common.OverBudgetWarningSettings.DefInstance);
                // _verifyOverBudget is read again after Frm_Shw_Frm returns, so any change made on
                // the settings form applies to the next SubcontractOverBudget call.
                _verifyOverBudget = JobWarnings.VerifyOverBudgetOnSave(connection, JobWarnings.TransactionType.SubContract);
            }
        }

        /// <summary>
        /// Checks whether the job or phase changed since the record was displayed, or whether the
        /// Remaining amount of any cost code and cost type increased compared to the displayed record.
        /// </summary>
        /// <returns></returns>
        private bool CheckExitingRecordForSubcontractOverBudget()
        {
            // Returns true as soon as one reason to verify is found. It needs
            // _subcontractDisplayed and its SubcontractLines to be filled in with the record as it
            // was displayed.
            int transTypeIdx = (int)MBString.Str_Num_Val(SubComb[1].Text); // Transaction type index
            decimal job = MBString.Str_Num_Val(Text1[3].Text);

            // a Refused subcontract (status 2, as the API skips it) is not verified against the budget
            if (transTypeIdx != (int)JobWarnings.TransactionType.Subcontract)
            {
                // If JOB or PHS changed on the form since it was opened, verify
                if ((_subcontractDisplayed.Job != MBString.Str_Num_Val(Text1[3].Text)) ||
                    (_subcontractDisplayed.Phase != MBString.Str_Num_Val(Text1[8].Text)))
                {
                    return true;
                }

                // Get new contract remaining amount by CODE, CODE TYPE and JOB
                decimal phase = MBString.Str_Num_Val(Text1[8].Text);
                Subcontract subcontract = new Subcontract();
                subcontract.RecordNumber = MBString.Str_Num_Val(Text1[0].Text);
                subcontract.Job = job;
                subcontract.Phase = phase;
                subcontract.SubcontractLines = new List<Subcontract.SubcontractLine>();

                // Unlike SubcontractOverBudget, only cost code, cost type and remaining amount are
                // copied, because tax is not part of this comparison.
                int endRow = GridManager.Fnd_Lst(Grid1);
                // Copy data from the grid to a new Subcontract object to use later in linq queries
                for (int rowIndex = 1; rowIndex <= endRow; rowIndex++)
                {
                    Subcontract.SubcontractLine subconLine = new Subcontract.SubcontractLine();
                    subconLine.RecordNumber = subcontract.RecordNumber;
                    subconLine.LineNumber = rowIndex;
                    // Get current values of Cost Code and Cost Type on grid row selected 
                    subconLine.CostCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.cstcde", rowIndex, Grid1));
                    subconLine.CostType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.csttyp", rowIndex, Grid1));
                    subconLine.Remaining = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.remain", rowIndex, Grid1));
                    subcontract.SubcontractLines.Add(subconLine);
                }

                // Collect a list of cost codes and cost types that have been verified
                List<int> verifiedRows = new List<int>();
                // Rows are grouped by cost code and cost type in the same way, with verifiedRows
                // making sure each group is compared only once.
                for (int rowIndex = 1; rowIndex <= endRow; rowIndex++)
                {
                    if (!verifiedRows.Contains(rowIndex))
                    {
                        verifiedRows.Add(rowIndex);
                        decimal costCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.cstcde", rowIndex, Grid1));
                        int costType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.csttyp", rowIndex, Grid1));
                        // Only groups with both a positive cost code and a positive cost type are
                        // compared here.
                        if (costCode > 0.0M && costType > 0)
                        {   
                            decimal sumOfRemainingSubCost = 0.0M;
                            // On the Subcontract query the line by Cost Code and Cost Type
                            IEnumerable<Subcontract.SubcontractLine> query = subcontract.SubcontractLines.Where(
                                subLine => subLine.CostCode == costCode && subLine.CostType == costType);

                            // Sum new contract amount of the remaining subcontract lines on based on the Cost Code and Cost Type
                            foreach (Subcontract.SubcontractLine subconLine in query)
                            {
                                verifiedRows.Add(subconLine.LineNumber);
                                sumOfRemainingSubCost += subconLine.Remaining;
                            }

                            // On the form current subcontract query the line by Cost Code and Cost Type
                            IEnumerable<Subcontract.SubcontractLine> displayedQuery = _subcontractDisplayed.SubcontractLines.Where(
                                esubLine => esubLine.CostCode == costCode && esubLine.CostType == costType);
                            decimal eSumOfRemainingSubCost = 0.0M;
                            foreach (Subcontract.SubcontractLine esubLine in displayedQuery)
                            {
                                eSumOfRemainingSubCost += esubLine.Remaining;
                            }

                            // Only an increase counts. For example, if the group showed 500 when
                            // displayed and now has 450 + 100 = 550, the method returns true. A
                            // group that did not exist before compares against 0, so any positive
                            // remaining amount returns true. Decreases and equal totals are passed
                            // over.
                            if (sumOfRemainingSubCost > eSumOfRemainingSubCost)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // Also returned when the transaction type check skips the comparison entirely.
            return false;
        }


        #endregion
        #region Support Subroutines
        // To process a vendor change.
        private void Get_Vnd_Dft(Connection connection)
        {
            string VndConTyp = string.Empty;
            string VndConDsc = string.Empty;
            // Calls the full overload for its side effects (cost code default, Canadian rates and
            // labels, totals) and ignores the contract type and description it returns.
            Get_Vnd_Dft(connection, out VndConTyp, out VndConDsc);
            
        }

        // New signature to return contract type and contract description, but not to popup message to user
        public void Get_Vnd_Dft(Connection connection, out string VndConTyp, out string VndConDsc)
        {
            // The out values start empty, so callers get empty strings when the vendor row is not
            // found.
            VndConTyp = string.Empty;
            VndConDsc = string.Empty;
            int taxCodeRecordNumber = 0;
            // Check to see if Vendor has associated Contract Type/ Contract Description/ Cost Code and use them to default.
            string row = MiddleMan.GetField(connection, "actpay", "contyp,condsc,cdedft", Text1[22].Text.Trim(), "recnum");
            if (row != "")
            {
                // Each Str_Nxt_Str call takes the next tab-separated field from row, which is
                // passed by reference, so the order of these three calls must match the field
                // order contyp, condsc, cdedft.
                VndConTyp = MBString.Str_Nxt_Str(1, ref row, "\t");
                VndConDsc = MBString.Str_Nxt_Str(1, ref row, "\t");
                VndCstCde = MBString.Str_Nxt_Str(1, ref row, "\t");

                // Canada tax code check
                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    // Only when the vendor exists, its tax code's GST, PST and HST rates and
                    // compounding flag are loaded into the form's fields.
                    taxCodeRecordNumber = CanadaSalesTax.GetVendorTaxCode(connection, MBString.Str_Num_Val(Text1[22].Text));
                    CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, taxCodeRecordNumber, out gstRate, out pstRate, out hstRate, out isPstCompounded);
                }
            }

            // This runs even when the vendor was not found. In that case taxCodeRecordNumber is
            // still 0, and the labels follow whatever IsTaxCodeForQuebec returns for 0.
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                SetPSTLabelsForQuebec(connection, taxCodeRecordNumber);
            }

            // Totals are recalculated at the end so they reflect any rates just loaded.
            Clc_Ttl();
        }
        private void SetPSTLabelsForQuebec(Connection connection, int taxCode)
        {
            // Row 0 is the grid header, so only column 8's caption changes. The label keeps its
            // current color and only its text switches between QST and PST.
            if (CanadaSalesTax.IsTaxCodeForQuebec(connection, taxCode))
            {
                Grid1.set_TextMatrix(0, 8, "Subject to QST");
                Text1[45].UpdateDynamicLabel("QST", Text1[45].ForeColor);
            }
            else
            {
                Grid1.set_TextMatrix(0, 8, "Subject to PST");
                Text1[45].UpdateDynamicLabel("PST", Text1[45].ForeColor);
            }
        }
        #endregion

        #region Key Down Event

        /// <summary>
        /// Watch for special keys that have special meaning to the program.
        /// </summary>
        private void Frm6_7_1_KeyDown(Object sender, KeyEventArgs eventArgs)
        {

            // The Space key is the only key sent to BlockKeyEntry, and its result decides whether
            // the event counts as handled.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }

            // Keys not blocked go to the shared hot-key processor, which can change
            // isDisplayingRecord through the ref argument.
            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }
        #endregion

        #region Toolbar Click Event
        /// <summary>
        /// This procedure shows the UDF Screen for the current form.
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Mnu_UserDefinedFields_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // Opens the custom fields screen for this form with the two flags passed as they are.
            ShowCustomFieldsScreen(false, true);
        }

        #endregion                
    }
}
