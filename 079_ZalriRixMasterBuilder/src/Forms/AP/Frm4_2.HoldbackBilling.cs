/*
 * Checks and posts holdback billing against related AP invoice records, validates holdback and
 * tax-code entries on the form's grid lines, tracks grid cells whose calculated values the user
 * has overridden, and hides or restores groups of grid columns. Grid rows start at 1, and row 0
 * holds the column captions that several messages quote. Override state lives in text flag columns
 * of the grid itself: the override helpers write and read them, and DisplayGridCellOverride turns
 * them into cell highlighting. The PST posting-line builder may open an expense account dialog for
 * a related invoice. It caches the chosen accounts in holdbackBillUserSpecifiedDebitAccounts so
 * later lines for the same invoice reuse the answer.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    /// <summary>
    /// Frm4_2 Class
    /// </summary>
    internal partial class Frm4_2
    {
        /// <summary>
        /// Verifies that each line of the invoice with holdback billing is eligible for billing, then updates the holdback billed and holdback remaining amounts.
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="isVerifying"></param>
        /// <param name="isPosting"></param>
        /// <param name="isVoiding"></param>
        /// <param name="postingPeriod"></param>
        /// <param name="postingYear"></param>
        /// <returns></returns>
        private bool VerifyOrUpdateRelatedRecordsForHoldbackBilling(Transaction transaction,
                                                                    bool isVerifying,
                                                                    bool isPosting,
                                                                    bool isVoiding,
                                                                    int postingPeriod,
                                                                    int postingYear)
        {
            // Every row from 1 to Rows-1 is visited, including blank rows. Only rows whose column
            // 27 holds a positive related invoice record number do any work. Checks and updates
            // are interleaved row by row, so with isPosting set, rows before a failing row have
            // already been written through the transaction.
            for (int Ctr = 1; Ctr < Grid1.Rows; Ctr++)
            {
                decimal relatedInvoiceRecordNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 27));
                // A related record number of zero or less leaves the row out of both checking and
                // posting.
                if (relatedInvoiceRecordNumber > 0m)
                {
                    // This is the amount billed on this line against the related invoice's
                    // holdback, read from column 7.
                    decimal holdbackBillingOnLine = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 7));

                    int relatedInvoiceStatusCode = 0;
                    decimal relatedInvoiceVendorNumber = 0;
                    decimal relatedInvoiceJobNumber = 0;
                    decimal relatedInvoiceHoldbackAmount = 0;
                    decimal relatedInvoiceBilled = 0;
                    decimal relatedInvoiceRemaining = 0;
                    int relatedInvoicePostingPeriod = 0;
                    int relatedInvoicePostingYear = 0;

                    // The field list doubles as the result buffer. GetField returns the acpinv
                    // record's values tab-separated in this same order, and each Str_Nxt_Stx call
                    // removes the leading field from sql by reference. After seven fields are
                    // taken, the remainder is postyr, which is parsed without another split.
                    string sql = "status,vndnum,jobnum,hldamt,hldbll,hldrem,actper,postyr";
                    sql = MiddleMan.GetField(transaction, "acpinv", sql, relatedInvoiceRecordNumber.ToString(), "recnum");
                    relatedInvoiceStatusCode = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t"));
                    relatedInvoiceVendorNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t"));
                    relatedInvoiceJobNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t"));
                    relatedInvoiceHoldbackAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t"));
                    relatedInvoiceBilled = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t"));
                    relatedInvoiceRemaining = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t"));
                    relatedInvoicePostingPeriod = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t"));
                    relatedInvoicePostingYear = (int)MBString.Str_Num_Val(sql);

                    // Voiding skips every check in this method, so reversing a bill is never
                    // blocked by the related invoice's current state.
                    if (isVerifying && !isVoiding) //verifying for invoice create. Don't need to change the billed and remaining here, only check for conditions in which to disallow culling the invoice
                    {
                        // A related invoice whose status code is 5 stops the run with the voided
                        // message.
                        if (relatedInvoiceStatusCode == 5)
                        {
                            MBMessageBox.mbMsgBox("Unable to continue. The related invoice on row " + Ctr.ToString() + " is voided.");
                            return false;
                        }

                        // Vendor and job numbers must match the header fields Text1[5] and
                        // Text1[6], compared as parsed numbers.
                        if (relatedInvoiceVendorNumber != MBString.Str_Num_Val(Text1[5].Text))
                        {
                            MBMessageBox.mbMsgBox("Unable to continue. The related invoice on row " + Ctr.ToString() + " is not for this vendor.");
                            return false;
                        }

                        if (relatedInvoiceJobNumber != MBString.Str_Num_Val(Text1[6].Text))
                        {
                            MBMessageBox.mbMsgBox("Unable to continue. The related invoice on row " + Ctr.ToString() + " is not for this job.");
                            return false;
                        }

                        //In order to ensure our posting that the period matches the holdback invoice posts correctly, don't let the user override a year/period afterwards
                        bool invalidPostingPeriod = false;
                        // The year is compared first, and the period only breaks a tie. For a
                        // related invoice posted to year Y period 5, posting to Y period 4 fails,
                        // Y period 5 passes and Y+1 period 1 passes.
                        if (postingYear < relatedInvoicePostingYear)
                        {
                            invalidPostingPeriod = true;
                        }
                        else if (postingYear == relatedInvoicePostingYear)
                        {
                            if (postingPeriod < relatedInvoicePostingPeriod)
                            {
                                invalidPostingPeriod = true;
                            }
                        }

                        if (invalidPostingPeriod)
                        {
                            // Both periods are turned into calendar month-and-year text only for
                            // the message.
                            string relatedInvoicePeriodMessageString = PeriodHelper.GetCalendarMonthAndYearForPeriod(transaction, relatedInvoicePostingYear, relatedInvoicePostingPeriod, false);
                            string currentPeriodMessageString = PeriodHelper.GetCalendarMonthAndYearForPeriod(transaction, postingYear, postingPeriod, false);

                            string errorMessage = "Unable to continue. Holdback Billing cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                            errorMessage += "You selected " + currentPeriodMessageString + " for posting the bill, but the related invoice record " + relatedInvoiceRecordNumber.ToString() + " on row " + Ctr.ToString() + " is posted to " + relatedInvoicePeriodMessageString;
                            errorMessage += ". The selected period needs to be " + relatedInvoicePeriodMessageString + " or later.";
                            MBMessageBox.mbMsgBox(errorMessage);
                            return false;
                        }

                        // The sign of the remaining holdback decides the allowed range. A positive
                        // remaining allows billing from 0 up to the remaining, so with 200
                        // remaining a bill of 150 passes while 250 or -10 fails.
                        if (relatedInvoiceRemaining > 0)
                        {
                            if (holdbackBillingOnLine > relatedInvoiceRemaining)
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. The amount of holdback billing on row " + Ctr.ToString() + " exceeds the amount of holdback remaining on the related invoice.");
                                return false;
                            }
                            else if (holdbackBillingOnLine < 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. The amount of holdback billing on row " + Ctr.ToString() + " cannot be less than zero.");
                                return false;
                            }
                        }
                        else if (relatedInvoiceRemaining < 0)
                        {
                            if (holdbackBillingOnLine < relatedInvoiceRemaining)
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. The amount of holdback billing on row " + Ctr.ToString() + " exceeds the amount of holdback remaining on the related credit.");
                                return false;
                            }
                            else if (holdbackBillingOnLine > 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. The amount of holdback billing on row " + Ctr.ToString() + " cannot be greater than zero.");
                                return false;
                            }
                        }
                        else
                        {
                            // A remaining of exactly zero means nothing is left to bill, so any
                            // amount on the line, zero included, is rejected.
                            MBMessageBox.mbMsgBox("Unable to continue. There is no holdback remaining to bill for the invoice/credit on row " + Ctr.ToString() + ".");
                            return false;
                        }
                    }

                    // Posting runs whether or not verification ran. With isVoiding set it reverses
                    // the earlier posting instead of adding to it.
                    if (isPosting)
                    {
                        // Example: billed 300 and remaining 200 with 150 on the line become 150
                        // and 350 when voiding, and 450 and 50 when posting.
                        if (isVoiding)
                        {
                            relatedInvoiceBilled -= holdbackBillingOnLine;
                            relatedInvoiceRemaining += holdbackBillingOnLine;
                        }
                        else
                        {
                            relatedInvoiceBilled += holdbackBillingOnLine;
                            relatedInvoiceRemaining -= holdbackBillingOnLine;
                        }

                        // Only hldbll and hldrem are written back, tab-separated in the same order
                        // as their values, to the acpinv record matched on recnum. The result of
                        // IsUpdatedField is not checked here.
                        string sqlFields = "hldbll\thldrem";
                        string sqlValues = relatedInvoiceBilled.ToString() + "\t" + relatedInvoiceRemaining.ToString();
                        MiddleMan.IsUpdatedField(transaction, "acpinv", sqlFields, sqlValues, relatedInvoiceRecordNumber.ToString(), "recnum", false);
                    }
                }
            }

            // True is returned when no row failed, including when no row has a related invoice.
            return true;
        }

        /// <summary>
        /// Sets the visibility of a set of grid columns.
        /// </summary>
        /// <param name="visible"></param>
        private void SetHoldbackColumnVisible(bool visible)
        {
            // Like the other column-group helpers, this only builds the list. Saving and restoring
            // widths is left to SetColumnVisibility.
            List<GridColumn> columns = new List<GridColumn>();
            columns.Add(GridColumn.HoldbackAmount);
            SetColumnVisibility(columns, visible);
        }

        /// <summary>
        /// Sets the visibility of a set of grid columns.
        /// </summary>
        /// <param name="visible"></param>
        private void SetPartColumnsVisible(bool visible)
        {
            // The five part-related columns are always hidden or shown together.
            List<GridColumn> columns = new List<GridColumn>();
            columns.Add(GridColumn.Part);
            columns.Add(GridColumn.AlphaPart);
            columns.Add(GridColumn.Unit);
            columns.Add(GridColumn.Location);
            columns.Add(GridColumn.PartSerialNumber);
            SetColumnVisibility(columns, visible);
        }

        /// <summary>
        /// Sets the visibility of the Quantity, Price, and Total columns
        /// </summary>
        /// <param name="visible"></param>
        private void SetQuantityPriceAndTotalColumnsVisible(bool visible)
        {
            // Quantity, Price and Total share one visibility switch.
            List<GridColumn> gridColumns = new List<GridColumn>();
            gridColumns.Add(GridColumn.Quantity);
            gridColumns.Add(GridColumn.Price);
            gridColumns.Add(GridColumn.Total);
            SetColumnVisibility(gridColumns, visible);
        }

        /// <summary>
        /// Sets the visibility of the G/L Account and Sub-Account columns
        /// </summary>
        /// <param name="visible"></param>
        private void SetAccountColumnsVisible(bool visible)
        {
            // Account and Subaccount are toggled as a pair.
            List<GridColumn> gridColumns = new List<GridColumn>();
            gridColumns.Add(GridColumn.Account);
            gridColumns.Add(GridColumn.Subaccount);
            SetColumnVisibility(gridColumns, visible);
        }

        /// <summary>
        /// Sets the visibility of the GST Amount and PST Amount columns
        /// </summary>
        /// <param name="visible"></param>
        private void SetPSTGSTAmountColumnsVisible(bool visible)
        {
            // GST and PST amounts are toggled as a pair, separate from the HST column.
            List<GridColumn> gridColumns = new List<GridColumn>();
            gridColumns.Add(GridColumn.GSTAmount);
            gridColumns.Add(GridColumn.PSTAmount);
            SetColumnVisibility(gridColumns, visible);
        }

        /// <summary>
        /// Sets the visibility of the HST column
        /// </summary>
        /// <param name="visible"></param>
        private void SetHSTAmountColumnVisible(bool visible)
        {
            // The HST column has its own switch, so it can be shown while the GST and PST columns
            // are hidden, or the reverse.
            List<GridColumn> gridColumns = new List<GridColumn>();
            gridColumns.Add(GridColumn.HSTAmount);
            SetColumnVisibility(gridColumns, visible);
        }

        /// <summary>
        /// Sets the visibility of a set of grid columns.
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="visible"></param>
        private void SetColumnVisibility(List<GridColumn> columns, bool visible)
        {
            // hiddenColumnsAndWidths is the only record of a hidden column's width, keyed by
            // column. An entry is added just before the width is set to zero and removed once the
            // width is restored.
            foreach (GridColumn column in columns)
            {
                if (visible)
                {
                    // Showing a column that was never hidden does nothing, since there is no saved
                    // width to restore.
                    if (this.hiddenColumnsAndWidths.Keys.Contains(column) == true)
                    {
                        int columnOriginalWidth = this.hiddenColumnsAndWidths[column];
                        Grid1.set_ColWidth((int)column, columnOriginalWidth);
                        // UserTag1 is replaced with the result of Grd_View_Upd for the column and
                        // its restored width. The hide branch passes -1 instead.
                        Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, ((int)column).ToString(), columnOriginalWidth.ToString());
                        this.hiddenColumnsAndWidths.Remove(column);
                    }
                }
                else
                {
                    // A column that is already hidden is left alone, so hiding twice keeps the
                    // original width rather than the zero it now has. Example: a width of 1200 is
                    // saved and set to 0, a second hide keeps 1200, and showing restores 1200.
                    if (this.hiddenColumnsAndWidths.Keys.Contains(column) == false)
                    {
                        // The width must be read before set_ColWidth changes it to zero, or the
                        // original is lost.
                        this.hiddenColumnsAndWidths[column] = Grid1.get_ColWidth((int)column);
                        Grid1.set_ColWidth((int)column, 0);
                        Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, ((int)column).ToString(), "-1");
                    }
                }
            }
        }

        /// <summary>
        /// Validates the holdback amount for an invoice line.
        /// </summary>
        /// <returns></returns>
        private bool ValidateHoldbackAmount(int gridRow)
        {
            // Here column 7 is read as the gross amount and column 8 as the holdback. Row 0
            // supplies their captions for the messages.
            bool validationPassed = true;
            decimal grossAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 7));
            decimal holdbackAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 8));

            // The holdback must lie between zero and the gross amount. With gross 500, a holdback
            // of 0 to 500 passes, while -10 and 600 fail. A gross of exactly 0 takes this branch,
            // so only a holdback of 0 passes.
            if (grossAmount >= 0m)
            {
                if (holdbackAmount < 0)
                {
                    MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, 8) + " is not valid. The amount cannot be negative when the " + Grid1.get_TextMatrix(0, 7) + " is a positive amount.");
                    validationPassed = false;
                }
                if (holdbackAmount > grossAmount)
                {
                    MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, 8) + " is not valid. The amount cannot exceed the " + Grid1.get_TextMatrix(0, 7) + " amount of " + MBString.Str_Fmt_Cur(grossAmount) + ".");
                    validationPassed = false;
                }
            }
            else
            {
                // For a negative gross the range flips. With gross -500, a holdback of -500 to 0
                // passes, while 10 and -600 fail.
                if (holdbackAmount > 0)
                {
                    MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, 8) + " is not valid. The amount cannot be positive when the " + Grid1.get_TextMatrix(0, 7) + " is a negative amount.");
                    validationPassed = false;
                }
                if (holdbackAmount < grossAmount)
                {
                    MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, 8) + " is not valid. The amount cannot exceed the " + Grid1.get_TextMatrix(0, 7) + " amount of " + MBString.Str_Fmt_Cur(grossAmount) + ".");
                    validationPassed = false;
                }
            }

            // Every message is shown first. Then the holdback cell is cleared and the grid's
            // current cell moves to it, leaving the user on that cell.
            if (!validationPassed)
            {
                Grid1.set_TextMatrix(gridRow, 8, string.Empty);
                Grid1.Row = gridRow;
                Grid1.Col = 8;
            }

            return validationPassed;
        }

        /// <summary>
        /// Validates the tax code for an invoice line with a holdback amount.
        /// </summary>
        /// <returns></returns>
        private bool ValidateTaxCodeForHoldback(int gridRow, int headerTaxCode)
        {
            // Column 8 is the holdback and column 10 the line's tax code. Lines with no holdback
            // pass whatever their tax code.
            bool validationPassed = true;
            decimal holdbackAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 8));
            int taxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 10));

            // Any row with a nonzero holdback, positive or negative, must carry exactly the header
            // tax code passed in. The message quotes Text1[60], the header tax code field that
            // ValidateTaxCodes also reads.
            if (holdbackAmount != 0 && taxCode != headerTaxCode)
            {
                MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, 10) + " is not valid. The " + Grid1.get_TextMatrix(0, 10) + " for rows with " + Grid1.get_TextMatrix(0, 8) + " needs to be " + Text1[60].Text + ".");
                validationPassed = false;
            }

            return validationPassed;
        }

        /// <summary>
        /// Updates the tax amounts for the selected lines on the invoice.
        /// </summary>
        /// <param name="connection"></param>
        private void UpdateTaxAmounts(Connection connection)
        {
            int selRow = 0;
            int startRow = 0;

            // EntDta is compared with the grid's current cell text. Nothing happens when EntDta is
            // empty or still equals that text, so tax is only recalculated after the text changes.
            if (this.EntDta == string.Empty)
            {
                return;
            }
            if (this.EntDta == Convert.ToString(Grid1.CtlText))
            {
                return;
            }

            // The (int) cast truncates, so a parsed value of 2.5 is passed on as a quantity of 2.
            int quantity = (int)MBString.Str_Num_Val(Convert.ToString(Grid1.CtlText));

            // Row and RowSel can be either end of the selection. They are ordered so startRow is
            // never greater than selRow: a selection from row 6 up to row 3 gives 3 to 6.
            if (Grid1.RowSel >= Grid1.Row)
            {
                startRow = Grid1.Row;
                selRow = Grid1.RowSel;
            }
            else
            {
                startRow = Grid1.RowSel;
                selRow = Grid1.Row;
            }

            // Recalculation only happens on a yes answer. Any other answer leaves the line tax
            // amounts unchanged.
            int answer = MBMessageBox.mbMsgBox("Do you want sales tax amounts to be automatically recalculated?", 36, string.Empty);
            if (answer == GlobalConstants.D_YES)
            {
                // The whole ordered row range is recalculated with the new quantity, and the last
                // argument is an empty string.
                CalculateSalesTaxOnLines(connection, startRow, selRow, quantity, string.Empty);
            }
        }

        /// <summary>
        /// Validates the tax code for the header and the lines.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        private bool ValidateTaxCodes(Connection connection)
        {
            // Only the first mismatching line is reported, because the loop breaks after showing
            // its message.
            bool validationPassed = true;
            int lastGridRow = GridManager.Fnd_Lst(Grid1);
            string separator = string.Empty;
            string saveErrorMessage = string.Empty;

            int invoiceTaxCode = (int)MBString.Str_Num_Val(Text1[60].Text);
            // With no header tax code (zero or less), no line is checked and validation passes.
            if (invoiceTaxCode > 0)
            {
                // Despite its name, separator holds the prvabr field of the header tax code's
                // ca_tax record, upper-cased so the comparison ignores case.
                separator = MiddleMan.GetField(connection, "ca_tax", "prvabr", invoiceTaxCode.ToString(), "recnum").ToUpper();
                for (int Ctr = 1; Ctr <= lastGridRow; Ctr++)
                {
                    int gridLineTaxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 10));
                    // Lines with no tax code are skipped. Every other line's ca_tax prvabr must
                    // equal the header's after upper-casing, so "ab" on a line matches "AB" on the
                    // header.
                    if (gridLineTaxCode > 0)
                    {
                        string gridLineTaxProvince = MiddleMan.GetField(connection, "ca_tax", "prvabr", gridLineTaxCode.ToString(), "recnum").ToUpper();
                        if (gridLineTaxProvince != separator)
                        {
                            saveErrorMessage += "Unable to save. The province for the Tax Code on the lines needs to match the province for the Tax Code on the invoice. ";
                            saveErrorMessage += "The Tax Code " + gridLineTaxCode.ToString() + " on line " + Ctr.ToString() + " has province " + gridLineTaxProvince + ", but Tax Code " + invoiceTaxCode.ToString() + " for the invoice has province " + separator + ".";
                            MBMessageBox.mbMsgBox(saveErrorMessage);
                            validationPassed = false;
                            break;
                        }
                    }
                }
            }

            return validationPassed;
        }

        /// <summary>
        /// Update the Overridden column for the entered data.
        /// </summary>
        /// <param name="isDeleting"></param>
        private void SetOverriddenGridCells(bool isDeleting)
        {
            // The prompt answer lasts only for this call. After one yes, the rest of the selection
            // is marked without asking again. After a no, the next eligible cell asks again.
            bool userRespondedYesToOverriddenGridValue = false;

            // Override tracking only applies when Text1[3] or Text1[4] has text. Otherwise the
            // call changes nothing.
            if (Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
            {
                int firstCol;
                int lastCol;
                int firstRow;
                int lastRow;

                firstCol = Grid1.Col;
                lastCol = Grid1.ColSel;
                firstRow = Grid1.Row;
                lastRow = Grid1.RowSel;

                // The anchor and the selection end are swapped where needed, so the loops run from
                // the smaller index to the larger.
                if (Grid1.ColSel < Grid1.Col)
                {
                    firstCol = Grid1.ColSel;
                    lastCol = Grid1.Col;
                }
                if (Grid1.RowSel < Grid1.Row)
                {
                    firstRow = Grid1.RowSel;
                    lastRow = Grid1.Row;
                }

                // The whole selected column range must lie within columns 8 to 13. A selection
                // that starts before 8 or ends after 13 is ignored entirely.
                if (firstCol >= 8 && lastCol <= 13)
                {
                    //When we select cells, Grid1.Row and Grid1.RowSel gets changed to first and last cell in selected range.  When we select a single cell, Grid1.Row = Grid1.RowSel.
                    int savedGridRow = Grid1.Row;
                    int savedGridRowSel = Grid1.RowSel;
                    int savedGridCol = Grid1.Col;
                    int savedGridColSel = Grid1.ColSel;
                    bool gridCellModified = false;

                    for (int j = firstCol; j <= lastCol; j++)
                    {
                        // Of those columns, 11, 12 and 13 are always tracked, and 8 only when
                        // Text1[4] has text. Columns 9 and 10 are passed over.
                        if ((j == 8 && Text1[4].Text.Length > 0) || j == 12 || j == 11 || j == 13)
                        {
                            for (int Ctr = firstRow; Ctr <= lastRow; Ctr++)
                            {
                                // A cell not yet overridden gets its flag set to Yes once the user
                                // agrees. A cell already overridden is only touched when deleting,
                                // when its flag goes back to No.
                                if (IsGridColumnOverridden(j, Ctr) == false)
                                {
                                    if (userRespondedYesToOverriddenGridValue == false)
                                    {
                                        string acceptOverrideMsg = string.Empty;
                                        // The wording is plural when the selection spans more than
                                        // one row or more than one column.
                                        if (firstCol != lastCol | firstRow != lastRow)
                                        {
                                            acceptOverrideMsg = "Reminder: You are overriding calculated amounts. The program will no longer automatically compute the values for these grid cells.\n\nDo you want to continue?";
                                        }
                                        else
                                        {
                                            acceptOverrideMsg = "Reminder: You are overriding a calculated amount. The program will no longer automatically compute the value for this grid cell.\n\nDo you want to continue?";
                                        }
                                        int userResponse = MBMessageBox.mbMsgBox(acceptOverrideMsg, GlobalConstants.D_YESNO);
                                        if (userResponse == GlobalConstants.D_YES)
                                        {
                                            SetGridColumnOverridden(j, Ctr, false);
                                            gridCellModified = true;
                                            userRespondedYesToOverriddenGridValue = true;
                                        }
                                    }
                                    else
                                    {
                                        SetGridColumnOverridden(j, Ctr, false);
                                        gridCellModified = true;
                                    }
                                }
                                else
                                {
                                    if (isDeleting)
                                    {
                                        // Passing true removes the override, so a deleted cell is
                                        // back under automatic calculation.
                                        SetGridColumnOverridden(j, Ctr, true);
                                        gridCellModified = true;
                                    }
                                }
                            }
                        }
                    }

                    // SetGridColumnOverridden moves Grid1.Row and Col to each cell it marks, so
                    // the saved selection is put back afterwards. When no cell changed, the
                    // selection was never moved.
                    if (gridCellModified)
                    {
                        Grid1.Row = savedGridRow;
                        Grid1.Col = savedGridCol;
                        Grid1.RowSel = savedGridRowSel;
                        Grid1.ColSel = savedGridColSel;
                    }
                }
            }
        }

        /// <summary>
        /// Update the Overridden column for the entered data.  This is for a single row/col combination.
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="removeOverride"></param>
        private void SetGridColumnOverridden(int col, int row, bool removeOverride)
        {
            // Each tracked column has its own flag column: 8 uses 25, 11 uses 20, 12 uses 22 and
            // 13 uses 24. Any other col writes no flag but still moves the current cell and sets
            // its highlight.
            if (col == 8)
            {
                if (removeOverride)
                {
                    Grid1.set_TextMatrix(row, 25, "No");
                }
                else
                {
                    Grid1.set_TextMatrix(row, 25, "Yes");
                }
            }
            if (col == 11)
            {
                if (removeOverride)
                {
                    Grid1.set_TextMatrix(row, 20, "No");
                }
                else
                {
                    Grid1.set_TextMatrix(row, 20, "Yes");
                }
            }
            if (col == 12)
            {
                if (removeOverride)
                {
                    Grid1.set_TextMatrix(row, 22, "No");
                }
                else
                {
                    Grid1.set_TextMatrix(row, 22, "Yes");
                }
            }
            if (col == 13)
            {
                if (removeOverride)
                {
                    Grid1.set_TextMatrix(row, 24, "No");
                }
                else
                {
                    Grid1.set_TextMatrix(row, 24, "Yes");
                }
            }

            // The current cell is moved to the target so CurrentCellOverridden applies to it.
            // Callers that need the selection kept must save and restore it. A removeOverride of
            // false writes Yes and turns the highlight on; true writes No and turns it off.
            Grid1.Row = row;
            Grid1.Col = col;
            Grid1.CurrentCellOverridden = !removeOverride;
        }

        /// <summary>
        /// Determine if the current cell has an overridden value.
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private bool IsGridColumnOverridden(int col, int row)
        {
            // This reads the same flag columns that SetGridColumnOverridden writes, and any text
            // starting with Y or y counts as overridden. Columns other than 8, 11, 12 and 13
            // always give false.
            bool isOverridden = false;

            if (col == 8 && Grid1.get_TextMatrix(row, 25).ToUpper().StartsWith("Y"))
            {
                isOverridden = true;
            }
            if (col == 11 && Grid1.get_TextMatrix(row, 20).ToUpper().StartsWith("Y"))
            {
                isOverridden = true;
            }
            if (col == 12 && Grid1.get_TextMatrix(row, 22).ToUpper().StartsWith("Y"))
            {
                isOverridden = true;
            }
            if (col == 13 && Grid1.get_TextMatrix(row, 24).ToUpper().StartsWith("Y"))
            {
                isOverridden = true;
            }

            return isOverridden;
        }

        /// <summary>
        /// Display any overidden values by changing the color of the cell to highlight it.
        /// </summary>
        /// <param name="clearGrid"></param>
        private void DisplayGridCellOverride(bool clearGrid)
        {
            // Only Row and Col are saved and restored. Redraw stays off while the loop moves the
            // current cell across every tracked cell.
            int savedRow = Grid1.Row;
            int savedCol = Grid1.Col;

            Grid1.Redraw = false;
            int lastGridRow = 0;

            // With clearGrid the loop covers every row up to Rows-1, so rows past the Fnd_Lst row
            // also get their highlights set from their flags. Otherwise it stops at the row
            // GridManager.Fnd_Lst returns.
            if (clearGrid)
            {
                lastGridRow = Grid1.Rows - 1;
            }
            else
            {
                lastGridRow = GridManager.Fnd_Lst(Grid1);
            }

            // Each row sets all four cells explicitly, on or off, so the highlight always follows
            // the current flag text and no earlier highlight survives.
            for (int Ctr = 1; Ctr <= lastGridRow; Ctr++)
            {
                if (Grid1.get_TextMatrix(Ctr, 25).ToUpper().StartsWith("Y"))
                {
                    Grid1.Row = Ctr;
                    Grid1.Col = 8;
                    Grid1.CurrentCellOverridden = true;
                }
                else
                {
                    Grid1.Row = Ctr;
                    Grid1.Col = 8;
                    Grid1.CurrentCellOverridden = false;
                }
                if (Grid1.get_TextMatrix(Ctr, 20).ToUpper().StartsWith("Y"))
                {
                    Grid1.Row = Ctr;
                    Grid1.Col = 11;
                    Grid1.CurrentCellOverridden = true;
                }
                else
                {
                    Grid1.Row = Ctr;
                    Grid1.Col = 11;
                    Grid1.CurrentCellOverridden = false;
                }
                if (Grid1.get_TextMatrix(Ctr, 22).ToUpper().StartsWith("Y"))
                {
                    Grid1.Row = Ctr;
                    Grid1.Col = 12;
                    Grid1.CurrentCellOverridden = true;
                }
                else
                {
                    Grid1.Row = Ctr;
                    Grid1.Col = 12;
                    Grid1.CurrentCellOverridden = false;
                }
                if (Grid1.get_TextMatrix(Ctr, 24).ToUpper().StartsWith("Y"))
                {
                    Grid1.Row = Ctr;
                    Grid1.Col = 13;
                    Grid1.CurrentCellOverridden = true;
                }
                else
                {
                    Grid1.Row = Ctr;
                    Grid1.Col = 13;
                    Grid1.CurrentCellOverridden = false;
                }
            }

            Grid1.Row = savedRow;
            Grid1.Col = savedCol;

            // Redraw is turned back on only after the original current cell is restored.
            Grid1.Redraw = true;
        }

        /// <summary>
        /// If we are default the tax code, check to see if that cell has been overridden, if so, don't overwrite it with a new value.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private bool AllowDefaultOfTax(int row, int col)
        {
            // Columns 11, 12 and 13 are checked against flag columns 19, 21 and 23, not the
            // override flag columns 20, 22 and 24.
            bool allowDefault = false;

            // When Text1[3] and Text1[4] are both empty, defaulting is always allowed.
            if (Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
            {
                // With either field filled, defaulting is allowed only for columns 11 to 13 whose
                // flag starts with Y. Any other column returns false.
                switch (col)
                {
                    case 11:
                        {
                            if (Grid1.get_TextMatrix(row, 19).ToUpper().StartsWith("Y"))
                            {
                                allowDefault = true;
                            }
                            break;
                        }
                    case 12:
                        {
                            if (Grid1.get_TextMatrix(row, 21).ToUpper().StartsWith("Y"))
                            {
                                allowDefault = true;
                            }
                            break;
                        }
                    case 13:
                        {
                            if (Grid1.get_TextMatrix(row, 23).ToUpper().StartsWith("Y"))
                            {
                                allowDefault = true;
                            }
                            break;
                        }
                }

                return allowDefault;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Get the sales tax that removes operating cost for PST holdback billing.
        /// </summary>
        /// <returns></returns>
        private List<string> GetHoldbackBillPSTPostingLines(Connection connection, out bool userCanaceled)
        {
            // Each returned string is tab-separated: related invoice recnum, amount for the PST
            // line, G/L account, sub-account and the invnum field. Callers must check
            // userCanaceled, because a cancel returns whatever lines were built before it.
            List<string> returnValue = new List<string>();
            userCanaceled = false;
            // A tax code for which CanadaTaxCodeHasQSTPaidAccount is true produces an empty list
            // without reading the grid.
            if (CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, (int)MBString.Str_Num_Val(Text1[60].Text)) == true)
            {
                return returnValue;
            }

            int grdLastRow = GridManager.Fnd_Lst(Grid1);
            for (int Ctr = 1; Ctr <= grdLastRow; Ctr++)
            {
                // Column 12 supplies the amount to distribute and column 27 the related invoice.
                // Rows lacking either are skipped.
                decimal holdbackAmountInLine = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 12));
                decimal relatedInvoiceRecnum = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 27));
                if (holdbackAmountInLine != 0 && relatedInvoiceRecnum > 0)
                {
                    // The seven selected fields are read back at array indexes 1 through 7 in this
                    // order. So 3 and 4 are the line and invoice pstamt, 5 and 6 the line extttl
                    // and invoice subttl, and 7 the invnum.
                    string invoiceFieldsToGet = "apivln.actnum,apivln.subact,apivln.pstamt,acpinv.pstamt,apivln.extttl,acpinv.subttl,acpinv.invnum";
                    string sqlStatement = "Select " + invoiceFieldsToGet + " From apivln,acpinv,apivln inner join acpinv on apivln.recnum = acpinv.recnum ";
                    sqlStatement += "where acpinv.recnum = " + relatedInvoiceRecnum.ToString() + " And apivln.hldamt <> 0";
                    string[] resultStringArray = new string[8];
                    RowData invoiceData = connection.ReadData(sqlStatement);
                    List<string> invoiceDataValues = invoiceData.GetFieldData();
                    // This starts at the full row amount, and each computed share is subtracted
                    // from it, leaving only the rounding remainder.
                    decimal totalDistributedToPSTExpenseAccountForLine = holdbackAmountInLine;
                    foreach (string invoiceLine in invoiceDataValues)
                    {
                        resultStringArray = MBString.ConvertToStringArray(invoiceLine);
                        decimal glAccountNumber = MBString.Str_Num_Val(resultStringArray[1]);
                        int glAccountType = 0;

                        // The account type is looked up only for a positive account. An account of
                        // zero keeps type 0, which RequireExpenseAccountType treats as needing an
                        // expense account.
                        if (glAccountNumber > 0)
                        {
                            glAccountType = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "LgrAct", "acttyp", glAccountNumber.ToString(), "Recnum"));
                        }

                        decimal glSubAccountNumber = MBString.Str_Num_Val(resultStringArray[2]);

                        //prefer the PST amount over the total amount
                        if (MBString.Str_Num_Val(resultStringArray[4]) != 0)
                        {
                            // When the invoice pstamt is nonzero, invoice lines whose own pstamt
                            // is zero get no share. The extttl-to-subttl ratio is used only when
                            // the invoice pstamt is zero.
                            if (MBString.Str_Num_Val(resultStringArray[3]) != 0)
                            {
                                // For account types that RequireExpenseAccountType flags, the
                                // account and sub-account the user picks for this invoice are used
                                // instead. An empty answer means the user cancelled, and the whole
                                // build stops.
                                if (RequireExpenseAccountType(glAccountType))
                                {
                                    string DebitAccounts = GetUserSpecifiedExpenseAccounts(relatedInvoiceRecnum);
                                    if (DebitAccounts.Length == 0)
                                    {
                                        userCanaceled = true;
                                        return returnValue; //exit the function
                                    }
                                    glAccountNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref DebitAccounts, "\t"));
                                    glSubAccountNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref DebitAccounts, "\t"));
                                }

                                // Example: a line pstamt of 30 over an invoice pstamt of 120 gives
                                // 0.25, so a row amount of 100.00 yields 25.00, rounded to cents
                                // with halves away from zero.
                                decimal ratioOfPstSalesTaxAccountToHoldbackAmount = MBString.Str_Num_Val(resultStringArray[3]) / MBString.Str_Num_Val(resultStringArray[4]);
                                decimal holdbackAmountOnLineForPSTAccount = Math.Round(holdbackAmountInLine * ratioOfPstSalesTaxAccountToHoldbackAmount, 2, MidpointRounding.AwayFromZero);
                                totalDistributedToPSTExpenseAccountForLine -= holdbackAmountOnLineForPSTAccount;
                                returnValue.Add(relatedInvoiceRecnum.ToString() + "\t" + holdbackAmountOnLineForPSTAccount.ToString() + "\t" + glAccountNumber.ToString() + "\t" + glSubAccountNumber.ToString() + "\t" + resultStringArray[7]);
                            }
                        }
                        else
                        {
                            //if we don't know the ratio of ApInvLns.PST to ApInv.SubTtl, go with ApInvLn.ExtTtl to ApInv.SubTotla
                            decimal glExtTtlOnInvoiceLine = MBString.Str_Num_Val(resultStringArray[5]);
                            decimal glSubtotalOnInvoice = MBString.Str_Num_Val(resultStringArray[6]);

                            // Invoice lines where either extttl or subttl is zero get no share.
                            // For example, extttl 400 over subttl 1,000 gives 0.4, so a row amount
                            // of 100.00 yields 40.00.
                            if (glExtTtlOnInvoiceLine != 0 && glSubtotalOnInvoice != 0)
                            {
                                // The account is replaced the same way as in the pstamt branch,
                                // with the same stop on cancel.
                                if (RequireExpenseAccountType(glAccountType) && RequireExpenseAccountType(glAccountType))
                                {
                                    string DebitAccounts = GetUserSpecifiedExpenseAccounts(relatedInvoiceRecnum);
                                    if (DebitAccounts.Length == 0)
                                    {
                                        userCanaceled = true;
                                        return returnValue; //exit the function
                                    }
                                    glAccountNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref DebitAccounts, "\t"));
                                    glSubAccountNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref DebitAccounts, "\t"));
                                }

                                decimal ratioOfPstSalesTaxAccountToHoldbackAmount = glExtTtlOnInvoiceLine / glSubtotalOnInvoice;
                                decimal holdbackAmountOnLineForPSTAccount = Math.Round(holdbackAmountInLine * ratioOfPstSalesTaxAccountToHoldbackAmount, 2, MidpointRounding.AwayFromZero);
                                totalDistributedToPSTExpenseAccountForLine -= holdbackAmountOnLineForPSTAccount;
                                returnValue.Add(relatedInvoiceRecnum.ToString() + "\t" + holdbackAmountOnLineForPSTAccount.ToString() + "\t" + glAccountNumber.ToString() + "\t" + glSubAccountNumber.ToString() + "\t" + resultStringArray[7]);
                            }
                        }
                    }

                    //if we know the account and subaccount of the row we wish to sum, change it
                    if (totalDistributedToPSTExpenseAccountForLine != 0)
                    {
                        // Any rounding remainder is added to the first entry in the whole list
                        // carrying this related recnum. For example, three shares of 33.33 from
                        // 100.00 leave 0.01, making that entry 33.34. If no entry matches, the
                        // remainder is not added anywhere.
                        for (int returnValueCtr = 0; returnValueCtr < returnValue.Count; returnValueCtr++)
                        {
                            string savedValue = returnValue[returnValueCtr];
                            decimal relatedInvoiceRecnumInReturnValue = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref savedValue, "\t"));
                            if (relatedInvoiceRecnumInReturnValue == relatedInvoiceRecnum)
                            {
                                decimal savedAdditiveDistributedToPSTAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref savedValue, "\t"));
                                savedAdditiveDistributedToPSTAccount += totalDistributedToPSTExpenseAccountForLine;
                                // The entry is rebuilt from the recnum, the adjusted amount and
                                // what is left of savedValue. After two Str_Nxt_Stx calls, that
                                // leftover holds the account, sub-account and invnum fields.
                                returnValue[returnValueCtr] = relatedInvoiceRecnum.ToString() + "\t" + savedAdditiveDistributedToPSTAccount.ToString() + "\t" + savedValue;
                                break;
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the user-specified expense account number for a holdback bill.
        /// </summary>
        /// <param name="relatedInvoiceRecordNumber"></param>
        /// <returns>empty string when user cancels, else (expense account number and expense sub-account number separated by tab) </returns>
        private string GetUserSpecifiedExpenseAccounts(decimal relatedInvoiceRecordNumber)
        {
            decimal desiredDebitAccount = 0;
            decimal desiredDebitSubAccount = 0;
            // The dialog is shown only the first time a related invoice is asked about. Later
            // calls return the cached tab-separated account and sub-account.
            if (holdbackBillUserSpecifiedDebitAccounts.ContainsKey(relatedInvoiceRecordNumber) == false)
            {
                string expenseAccount = GetExpenseAccount(relatedInvoiceRecordNumber);
                // A result of "-1" means cancel. Nothing is cached then, so the next call for the
                // same invoice shows the dialog again.
                if (expenseAccount == "-1")
                {
                    return string.Empty;
                }
                // The dialog text is parsed and re-joined, so the cached value is just the two
                // numbers separated by a tab.
                desiredDebitAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref expenseAccount, "\t"));
                desiredDebitSubAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref expenseAccount, "\t"));

                holdbackBillUserSpecifiedDebitAccounts.Add(relatedInvoiceRecordNumber, desiredDebitAccount.ToString() + "\t" + desiredDebitSubAccount.ToString());
            }
            return holdbackBillUserSpecifiedDebitAccounts[relatedInvoiceRecordNumber];
        }

        /// <summary>
        /// Some account types are operating expense accounts, which are not allowed to be used in tax entries returned by the tax API.
        /// </summary>
        /// <param name="actTyp"></param>
        /// <returns></returns>
        private bool RequireExpenseAccountType(int actTyp)
        {
            // Types 3 and 13 through 17 return false, and every other type returns true. For
            // example, 0, 12 and 18 give true, while 3 and 15 give false.
            if ((actTyp < 13 && actTyp != 3) || actTyp > 17)
            { return true; }
            else { return false; }
        }

        /// <summary>
        /// Gets the expense account to use if a tax posting line would involve an operating account associated with holdback billing.
        /// </summary>
        /// <param name="relatedInvoiceRecordNumber"></param>
        /// <returns></returns>
        private string GetExpenseAccount(decimal relatedInvoiceRecordNumber)
        {
            // The column 2 text of the first grid row tied to this invoice is passed to the
            // dialog. It stays empty if no row matches.
            int lastGridRow = GridManager.Fnd_Lst(Grid1);
            string gridDescription = string.Empty;
            for (int gridRow = 1; gridRow <= lastGridRow; gridRow++)
            {
                if (relatedInvoiceRecordNumber == MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 27)))
                {
                    gridDescription = Grid1.get_TextMatrix(gridRow, 2);
                    break;
                }
            }

            // Inputs are set on the shared default instance before it is shown. The answer is read
            // from GlobalConstants.DlgRtn after the show call returns, so the dialog must leave it
            // there, with "-1" for the cancel case that GetUserSpecifiedExpenseAccounts checks.
            HoldbackBillingExpenseAccount.DefInstance.APInvoiceRecord = relatedInvoiceRecordNumber;
            HoldbackBillingExpenseAccount.DefInstance.APInvoiceHoldbackBillGridDescription = gridDescription;
            FormManager.Frm_Shw_Frm(HoldbackBillingExpenseAccount.DefInstance, 1);
            return GlobalConstants.DlgRtn;
        }
    }
}
