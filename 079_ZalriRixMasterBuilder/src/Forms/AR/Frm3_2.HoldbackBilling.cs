/*
 * Handles the holdback-billing, Canadian sales tax and grid-column parts of the invoice/credit
 * entry form. Creating a holdback bill fills the grid with one line per related invoice or credit
 * and stores that record's number in the OriginalInvoiceNo column. Before posting, that number is
 * used to check each line against the stored invoice, and at posting the invoice's billed and
 * remaining holdback totals are updated inside a transaction. The tax rates gstRate, pstRate and
 * hstRate are shared fields that feed the per-row tax calculation and column visibility; they can
 * come from a posted record's totals or from the override dialog. Hidden columns keep their old
 * widths in hiddenColumnsAndWidths so they can be shown again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using MBString = ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    using GL = ZalriRix.BusinessLogic.GL;
    /// <summary>
    /// Invoice/Credit Entry.
    /// </summary>
    internal partial class Frm3_2 : VbxForm
    {
        /// <summary>
        /// Grid column indices. Type starts at 1 because column 0 is the row header, and the rest
        /// count up from there, so OriginalInvoiceNo is column 23. Inserting a member shifts every
        /// later index and must match the grid's real layout.
        /// </summary>
        enum GridColumn
        {
            Type = 1,
            Description,
            Part,
            AlphaPart,
            Quantity,
            Price,
            Total,
            Unit,
            HoldbackRate,
            HoldbackAmount,
            TaxableAmount,
            IsSubjectToGST,
            GSTAmount,
            IsSubjectToPST,
            PSTAmount,
            IsSubjectToHST,
            HSTAmount,
            Account,
            Subaccount,
            CostCode,
            PhaseValue,
            OrderNumber,
            OriginalInvoiceNo
        }

        /// <summary>
        /// Works out the GST, PST and HST amounts for one row from its TaxableAmount cell and the
        /// form's rates. When manual tax entry has been allowed, the flags are still defaulted but
        /// the amount cells are left as typed.
        /// </summary>
        private void CalculateCanadaSalesTaxForGridRow(int row)
        {
            decimal extendedAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.TaxableAmount));

            // A zero taxable amount blanks the taxable cell and every tax flag and amount, so the
            // row shows no tax at all instead of zeros.
            if (extendedAmount == 0)
            {
                Grid1.set_TextMatrix(row, (int)GridColumn.TaxableAmount, "");
                Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToGST, "");
                Grid1.set_TextMatrix(row, (int)GridColumn.GSTAmount, "");
                Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToPST, "");
                Grid1.set_TextMatrix(row, (int)GridColumn.PSTAmount, "");
                Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToHST, "");
                Grid1.set_TextMatrix(row, (int)GridColumn.HSTAmount, "");

                return;
            }

            decimal gstAmount = 0;
            decimal pstAmount = 0;
            decimal hstAmount = 0;
            //Default the GST flag to on if the GST rate is greater than zero.
            if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToGST).Length == 0)
            {
                // Only an empty flag is defaulted. A flag the user has set to something else is
                // kept, and a zero rate leaves the cell empty, so it is defaulted again on the
                // next call.
                Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToGST, this.gstRate > 0 ? "Yes" : "");

            }
            //Default the PST/QST flags to on if the PST/QST rate is greater than zero.
            if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToPST).Length == 0)
            {
                Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToPST, this.pstRate > 0 ? "Yes" : "");

            }
            //Default the HST flag to on if the HST rate is greater than zero.
            if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToHST).Length == 0)
            {
                Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToHST, this.hstRate > 0 ? "Yes" : "");
            }

            if (this.allowCanadaSalesTaxEntry == false)
            {
                // A row counts as taxable only when its flag text starts with "Y", so "Yes" turns
                // tax on and an empty or other value turns it off.
                bool isExtendedAmountSubjectToGST = Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToGST).StartsWith("Y");
                bool isExtendedAmountSubjectToPST = Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToPST).StartsWith("Y");
                bool isExtendedAmountSubjectToHST = Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToHST).StartsWith("Y");

                if (isExtendedAmountSubjectToGST)
                {
                    gstAmount = extendedAmount * this.gstRate / 100;
                }
                if (isExtendedAmountSubjectToPST)
                {
                    // With compounding, PST is charged on the amount plus GST. For a taxable 100
                    // at 5% GST and 7% PST, GST is 5 and PST is 105 × 7 / 100 = 7.35; without
                    // compounding PST is 7.
                    if (this.isPstCompounded)
                    {
                        pstAmount = (extendedAmount + gstAmount) * this.pstRate / 100;
                    }
                    else
                    {
                        pstAmount = extendedAmount * this.pstRate / 100;
                    }
                }
                if (isExtendedAmountSubjectToHST)
                {
                    hstAmount = extendedAmount * this.hstRate / 100;
                }
                // All three amounts are written every time, so a flag switched off drops its
                // amount back to zero instead of keeping the earlier value.
                Grid1.set_TextMatrix(row, (int)GridColumn.GSTAmount, MBString.Str_Fmt_Num(gstAmount, 4));
                Grid1.set_TextMatrix(row, (int)GridColumn.PSTAmount, MBString.Str_Fmt_Num(pstAmount, 4));
                Grid1.set_TextMatrix(row, (int)GridColumn.HSTAmount, MBString.Str_Fmt_Num(hstAmount, 4));
            }
        }

		#region Column Visibility Code

		/// <summary>
		/// Passes an empty province, which skips the missing-tax-setup warning in the main
		/// overload.
		/// </summary>
		private void SetCanadaSalesTaxColumnVisibility(NorveTor.SQL.Connection connection)
		{
			SetCanadaSalesTaxColumnVisibility(connection, string.Empty);
		}

		/// <summary>
		/// Text1[0] holds the record number, so an empty value means a new record. In that case
		/// visibility follows the rates; otherwise it follows the record's stored taxable totals.
		/// </summary>
		private void SetCanadaSalesTaxColumnVisibility(NorveTor.SQL.Connection connection, string province)
		{
            /*
             * If this is a new record for adding a new invoice, then the GST, PST columns should display based on
             * whether the rate is greater than zero.  If this is an invoice associated with an original invoice, then
             * the GST, PST columns should only display based on whether the amount is greater than zero.
             */

            if (this.Text1[0].Text.Length == 0)
            {
				int taxWidth = (int)(90 * GlobalConstants.dpiFactor);

                // Clears the flags for any zero rate on every row, so rows keep no stale "Yes"
                // after a rate has dropped to zero, for example after an override.
                for (int i = 1; i < Grid1.Rows; i++)
                {
                    if (gstRate == 0)
                    {
                        Grid1.set_TextMatrix(i, (int)GridColumn.IsSubjectToGST, string.Empty);
                    }
                    if (pstRate == 0)
                    {
                        Grid1.set_TextMatrix(i, (int)GridColumn.IsSubjectToPST, string.Empty);
                    }
                    if (hstRate == 0)
                    {
                        Grid1.set_TextMatrix(i, (int)GridColumn.IsSubjectToHST, string.Empty);
                    }
                }

                // When the job is exempt from both PST and GST/HST, all tax columns are hidden and
                // the method returns early, so the province warning is not shown.
                if (this.isJobPSTExempt && this.isJobGSTHSTExempt)
                {
                    SetGstTaxColumnsVisible(false);
                    SetPstTaxColumnsVisible(false);
                    SetHstTaxColumnsVisible(false);
                    return;
                }

                SetGstTaxColumnsVisible(gstRate > 0);
                SetPstTaxColumnsVisible(pstRate > 0);
                SetHstTaxColumnsVisible(hstRate > 0);


                // Warns only for a non-empty Canadian province that has no tax rates set up, since
                // the per-row calculation would then have no rates to use.
                if (!string.IsNullOrEmpty(province) && Text1[0].Text.Length == 0 && MBString.IsCanadaAddress(province) 
                    && !CanadaSalesTax.IsProvinceTaxRatesSetup(connection, province))
				{
					MBMessageBox.mbMsgBox("WARNING: There is no sales tax setup for '" + province.ToUpper() + "', which is the province specified in the job's " +
						"address. Sales tax cannot be computed.");
				}
			}
			else
			{
				// Text1[47], [45] and [50] are the GST, PST and HST taxable totals (see
				// SetSalesTaxRatesForEditingPostedRecord), so a saved record shows only the tax
				// kinds it actually carries.
				decimal gstAmount = MBString.Str_Num_Val(Text1[47].Text);
				decimal pstAmount = MBString.Str_Num_Val(Text1[45].Text);
                decimal hstAmount = MBString.Str_Num_Val(Text1[50].Text);

                SetGstTaxColumnsVisible(gstAmount != 0);
				SetPstTaxColumnsVisible(pstAmount != 0);
                SetHstTaxColumnsVisible(hstAmount != 0);

            }
		}

		/// <summary>
		/// Each tax helper pairs a "subject to" flag column with its amount column, so both are
		/// shown or hidden together.
		/// </summary>
		private void SetPstTaxColumnsVisible(bool visible)
		{
			List<GridColumn> indices = new List<GridColumn>() { GridColumn.IsSubjectToPST, GridColumn.PSTAmount };

			SetColumnVisibility(indices, visible);
		}

		private void SetGstTaxColumnsVisible(bool visible)
		{
			List<GridColumn> indices = new List<GridColumn>() { GridColumn.IsSubjectToGST, GridColumn.GSTAmount };

			SetColumnVisibility(indices, visible);
		}

		private void SetHstTaxColumnsVisible(bool visible)
		{
			List<GridColumn> indices = new List<GridColumn>() { GridColumn.IsSubjectToHST, GridColumn.HSTAmount };

			SetColumnVisibility(indices, visible);
		}

		/// <summary>
		/// With isVisibleConditional set, an existing record whose holdback total Text1[42] is
		/// blank or zero keeps the holdback columns hidden even when visible is true.
		/// </summary>
		private void SetHoldbackColumnsVisible(bool visible, bool isVisibleConditional)
		{
			if (isVisibleConditional && Text1[0].Text.Length > 0 && MBString.Str_Num_Val(Text1[42].Text) == 0)
			{
				// This branch doesn't seem to ever get 'hit', but it's here as a 'safeguard'. It 
				// keeps the column hidden when the original invoice does not have a holdback 
				// amount, which would prevent any holdback from being added to the bill.
				visible = false;
			}

            List<GridColumn> indices = new List<GridColumn>() { GridColumn.HoldbackRate, GridColumn.HoldbackAmount };
            SetColumnVisibility(indices, visible);
		}

		private void SetPartColumnsVisible(bool visible)
		{
			List<GridColumn> indices = new List<GridColumn>() { GridColumn.Part, GridColumn.AlphaPart, GridColumn.Unit };

			SetColumnVisibility(indices, visible);
		}

		private void SetQuantityPriceAndTotalColumnsVisible(bool visible)
		{
			List<GridColumn> indices = new List<GridColumn>() { GridColumn.Quantity, GridColumn.Price, GridColumn.Total };

			SetColumnVisibility(indices, visible);
		}

		private void SetAccountAndCostCodeColumnsVisible(bool visible)
		{
			List<GridColumn> indices = new List<GridColumn>() { GridColumn.Account, GridColumn.Subaccount, GridColumn.CostCode };

			SetColumnVisibility(indices, visible);
		}

		/// <summary>
		/// Hiding a column saves its current width in hiddenColumnsAndWidths, sets the width to 0
		/// and records "-1" in the grid's view settings. Showing it restores the saved width and
		/// removes the entry. A column that is already hidden is skipped, so its saved width is
		/// never overwritten with 0. Showing a column this method never hid does nothing. For
		/// example, hiding Price at width 1200 stores 1200, and showing it again sets 1200 back.
		/// </summary>
		private void SetColumnVisibility(List<GridColumn> columns, bool visible)
		{
			foreach (GridColumn column in columns)
			{
				if (visible)
				{
					if (hiddenColumnsAndWidths.Keys.Contains(column))
					{
						int columnWidth = hiddenColumnsAndWidths[column];
						Grid1.set_ColWidth((int)column, columnWidth);
						Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, ((int)column).ToString(), columnWidth.ToString());

						hiddenColumnsAndWidths.Remove(column);
					}
				}
				else if (!hiddenColumnsAndWidths.Keys.Contains(column))
				{
					hiddenColumnsAndWidths[column] = Grid1.get_ColWidth((int)column);
					Grid1.set_ColWidth((int)column, 0);
					Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, ((int)column).ToString(), "-1");
				}
			}
		}

		#endregion

		/// <summary>
		/// Verifies that the related invoice/credit is posted, is for the same job/cost phase, and that the bill will be posted to the same or subsequent period of the related invoice. 
		/// </summary>
		private bool VerifyRelatedRecordsForHoldbackBilling(NorveTor.SQL.Connection connection, int postingPeriod, int postingYear)
		{
			// Check-only call: nothing is written, and the chosen posting period is passed in for
			// the period test.
			bool isVerifying = true;
			bool isPosting = false;
			bool isVoiding = false;

			return VerifyOrUpdateRelatedRecordsForHoldbackBilling(connection, isVerifying, isPosting, isVoiding, postingPeriod, postingYear);
		}

		/// <summary>
		/// Updates the amount of holdback billed for the related invoice/credit for use in tracking the amount remaining if/when progressive billing is done for a phase. 
		/// </summary>
		private void UpdateRelatedRecordsForHoldbackBilling(NorveTor.SQL.Transaction transaction, bool isVoiding)
		{
			// Write-only call: checks are skipped, so the period arguments are zero; isVoiding
			// makes the update reverse an earlier billing.
			bool isVerifying = false;
			bool isPosting = true;

			VerifyOrUpdateRelatedRecordsForHoldbackBilling(transaction, isVerifying, isPosting, isVoiding, 0, 0);
		}

		/// <summary>
		/// Runs the work inside a new transaction and commits it whether or not the checks pass. In
		/// the check-only path no update is issued, so nothing is changed.
		/// </summary>
		private bool VerifyOrUpdateRelatedRecordsForHoldbackBilling(NorveTor.SQL.Connection connection, bool isVerifying, bool isPosting, bool isVoiding, 
			int postingPeriod, int postingYear)
		{
			bool success = false;

			using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
			{
				success = VerifyOrUpdateRelatedRecordsForHoldbackBilling(transaction, isVerifying, isPosting, isVoiding, postingPeriod, postingYear);

				transaction.Commit();
			}

			return success;
		}

		/// <summary>
		/// This method either verifies that the information is valid for Holdback Billing, or updates the related invoice/credit to reflect the amount billed.
		/// </summary>
		private bool VerifyOrUpdateRelatedRecordsForHoldbackBilling(NorveTor.SQL.Transaction transaction, bool isVerifying, bool isPosting, bool isVoiding,
			int postingPeriod, int postingYear)
		{
			// Only rows whose OriginalInvoiceNo is above zero take part, and the amount billed for
			// each is that row's Total.
			for (int gridRow = 1; gridRow < Grid1.Rows; gridRow++)
			{
				decimal relatedRecord = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, (int)GridColumn.OriginalInvoiceNo));

				if (relatedRecord > 0)
				{
					decimal holdbackBillingAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, (int)GridColumn.Total));

					int arConRecordStatus = 0;
					decimal jobValue = 0;
					decimal costPhaseValue = 0;
					decimal totalHoldbackBilled = 0;
					decimal totalHoldbackRemaining = 0;
					int actualPostingPeriod = 0;
					int actualPostingYear = 0;

					// The fields come back tab-separated in the order requested. Each Str_Nxt_Stx
					// call takes the next value off the front, which leaves only postyr in result
					// at the end.
					string result = MiddleMan.GetField(transaction, "acrinv", "status,jobnum,phsnum,hldamt,hldbll,hldrem,actper,postyr", relatedRecord.ToString(), "recnum");
					arConRecordStatus = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref result, "\t"));
					jobValue = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref result, "\t"));
					costPhaseValue = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref result, "\t"));
					decimal holdbackAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref result, "\t"));
					totalHoldbackBilled = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref result, "\t"));
					totalHoldbackRemaining = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref result, "\t"));
					actualPostingPeriod = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref result, "\t"));
					actualPostingYear = (int)MBString.Str_Num_Val(result);

					// Checks run only when verifying a bill that is not being voided. The first
					// failing row shows its message and returns false, so later rows are not
					// checked.
					if (isVerifying && !isVoiding)
					{
						// 5 = voided
						if (arConRecordStatus == 5)
						{
							MBMessageBox.mbMsgBox("Unable to continue. The related invoice on row " + gridRow + " is voided.");
							return false;
						}

						if (jobValue != MBString.Str_Num_Val(Text1[3].Text))
						{
							MBMessageBox.mbMsgBox("Unable to continue. The related invoice on row " + gridRow + " is not for this job.");
							return false;
						}

						if (costPhaseValue != MBString.Str_Num_Val(Text1[8].Text))
						{
							MBMessageBox.mbMsgBox("Unable to continue. The related invoice on row " + gridRow + " is not for this phase.");
							return false;
						}

						// The bill may not go into an earlier period than the invoice. With the
						// invoice at year 10 period 5, a bill at year 10 period 3 is refused; year
						// 10 period 5 or year 11 period 1 is allowed, because a later year passes
						// whatever its period.
						if (postingYear < actualPostingYear || (postingYear == actualPostingYear && postingPeriod < actualPostingPeriod))
						{
							string invoiceCalendarMonthAndYear = PeriodHelper.GetCalendarMonthAndYearForPeriod(transaction, 
								actualPostingYear, actualPostingPeriod, false);
							string billingCalendarMonthAndYear = PeriodHelper.GetCalendarMonthAndYearForPeriod(transaction,
								postingYear, postingPeriod, false);

                            string message = "Unable to continue. Holdback Billing cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
							message += "You selected " + billingCalendarMonthAndYear + " for posting the bill, but the related invoice record " + relatedRecord +
								" on row " + gridRow + " is posted to " + invoiceCalendarMonthAndYear;
							message += ". The selected period needs to be " + invoiceCalendarMonthAndYear + " or later.";

							MBMessageBox.mbMsgBox(message);
							return false;
						}

						// The sign of the remaining holdback decides the rule. An invoice with 500
						// remaining accepts 0 to 500, so 600 or -50 is refused. A credit with -200
						// remaining accepts -200 to 0, so -250 or 50 is refused. Zero remaining
						// refuses the row.
						if (totalHoldbackRemaining > 0)
						{
							if (holdbackBillingAmount > totalHoldbackRemaining)
							{
								MBMessageBox.mbMsgBox("Unable to continue. The amount of holdback billing on row " + gridRow + " exceeds the amount of holdback remaining on the related invoice.");
								return false;
							}
							if (holdbackBillingAmount < 0)
							{
								MBMessageBox.mbMsgBox("Unable to continue. The amount of holdback billing on row " + gridRow + " cannot be less than zero.");
								return false;
							}
						}
						else if (totalHoldbackRemaining < 0)
						{
							if (holdbackBillingAmount < totalHoldbackRemaining)
							{
								MBMessageBox.mbMsgBox("Unable to continue. The amount of holdback billing on row " + gridRow + " exceeds the amount of holdback remaining on the related credit.");
								return false;
							}
							if (holdbackBillingAmount > 0)
							{
								MBMessageBox.mbMsgBox("Unable to continue. The amount of holdback billing on row " + gridRow + " cannot be greater than zero.");
								return false;
							}
						}
						else
						{
							MBMessageBox.mbMsgBox("Unable to continue. There is no holdback remaining to bill for the invoice/credit on row " + gridRow + ".");
							return false;
						}
					}
					// Posting moves the row's amount from remaining to billed, and voiding moves
					// it back. For example, billed 0 and remaining 500 with a 300 line becomes 300
					// and 200, and voiding returns 0 and 500. The write's result is not checked.
					if (isPosting)
					{
						if (isVoiding)
						{
							totalHoldbackBilled = totalHoldbackBilled - holdbackBillingAmount;
							totalHoldbackRemaining = totalHoldbackRemaining + holdbackBillingAmount;
						}
						else
						{
							totalHoldbackBilled = totalHoldbackBilled + holdbackBillingAmount;
							totalHoldbackRemaining = totalHoldbackRemaining - holdbackBillingAmount;
						}

						string fieldsToUpdate = "hldbll" + "\t" + "hldrem";
						string newValues = totalHoldbackBilled + "\t" + totalHoldbackRemaining;
						MiddleMan.IsUpdatedField(transaction, "acrinv", fieldsToUpdate, newValues, relatedRecord.ToString(), "recnum", false);
					}
				}
			}

			// Also returned when no row has a related record.
			return true;
		}

		/// <summary>
		/// Determines whether the posted record being edited has a manually entered holdback amount.
		/// </summary>
		private void SetHoldbackRateForEditingPostedRecord()
		{
			// A blank holdback total means the posted record had no holdback, which is flagged and
			// nothing more is checked.
			if (Text1[42].Text.Length == 0)
			{
				this.blnPostedInvoiceBeingEditedHasNoHoldback = true;
				return;
			}

			for (int i = 1; i < Grid1.Rows; i++)
			{
				decimal lineItemTotalAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.Total));
				decimal invoiceHoldbackRate = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.HoldbackRate));
				decimal invoiceHoldbackAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.HoldbackAmount));

				// Recomputes each row's holdback from its Total and rate, rounded through currency
				// formatting, and compares it with the stored amount. For example, Total 1000 at
				// 10% gives 100; a stored 90 counts as manually entered. The first mismatch sets
				// the flag and stops; if every row matches, neither flag is set here.
				decimal computedHoldbackAmount = lineItemTotalAmount * invoiceHoldbackRate / 100;

				if (MBString.Str_Num_Val(MBString.Str_Fmt_Cur(computedHoldbackAmount)) != invoiceHoldbackAmount)
				{
					MBMessageBox.mbMsgBox("REMINDER: Because the original record had a manually entered a Holdback Amount, the program will not automatically compute holdback for this record.");
					this.blnHoldbackManuallyEntered = true;
					return;
				}
			}
		}

		/// <summary>
		/// Rebuilds each rate from a posted record's totals as tax ÷ taxable × 100. For example, a
		/// GST base of 200 with 10 tax gives 5. A zero base gives a rate of 0 and avoids dividing
		/// by zero. Text1 pairs are GST 47/48, PST 45/46 and HST 50/51.
		/// </summary>
		private void SetSalesTaxRatesForEditingPostedRecord()
		{
			decimal gstBase = MBString.Str_Num_Val(Text1[47].Text);
			if (gstBase != 0)
			{
				decimal gstTaxAmount = MBString.Str_Num_Val(Text1[48].Text);
				this.gstRate = (gstTaxAmount / gstBase) * 100;
			}
			else
				this.gstRate = 0;

			decimal pstBase = MBString.Str_Num_Val(Text1[45].Text);
			if (pstBase != 0)
			{
				decimal pstTaxAmount = MBString.Str_Num_Val(Text1[46].Text);
				this.pstRate = (pstTaxAmount / pstBase) * 100;
			}
			else
				this.pstRate = 0;

			decimal hstBase = MBString.Str_Num_Val(Text1[50].Text);
			if (hstBase != 0)
			{
				decimal hstTaxAmount = MBString.Str_Num_Val(Text1[51].Text);
				this.hstRate = (hstTaxAmount / hstBase) * 100;
			}
			else
				this.hstRate = 0;
        }

        /// <summary>
        /// Lets the user replace the three rates for the selected job. Text1[3] holds the job
        /// record number, which is used to read the job's state_ value from actrec; only a Canadian
        /// address opens the dialog.
        /// </summary>
        private void Mnu_OverrideSalesTaxRates_Click(object sender, EventArgs e)
        {
            if (((ToolStripMenuItem)sender).Tag != null &&
                            FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
            {
                return;
            }

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Text1[3].Text.Length > 0)
                {
                    string province = MiddleMan.GetField(connection, "actrec", "state_", MBString.Str_Num_Val(Text1[3].Text).ToString(), "recnum");
                    if (MBString.IsCanadaAddress(province))
                    {
                        using (OverrideCanadaTaxRates overrideTaxRates = new OverrideCanadaTaxRates())
                        {
                            overrideTaxRates.ProvinceCode = province.ToUpper();
                            overrideTaxRates.GstTaxRate = this.gstRate;
                            overrideTaxRates.PstTaxRate = this.pstRate;
                            overrideTaxRates.HstTaxRate = this.hstRate;
                            overrideTaxRates.ShowDialog();

                            if (overrideTaxRates.DialogResult == DialogResult.OK)
                            {
                                this.gstRate = overrideTaxRates.GstTaxRate;
                                this.pstRate = overrideTaxRates.PstTaxRate;
                                this.hstRate = overrideTaxRates.HstTaxRate;
                                // After OK, column visibility is reapplied with the new rates
                                // before recalculating, so columns for a rate set to zero are
                                // hidden and their flags cleared first.
                                SetCanadaSalesTaxColumnVisibility(connection);
                                //this will recalculate the sales tax, giving us a visual indicator after override
                                this.Mnu_Calculate.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("Unable to override sales tax rates. The selected job does not have a Canadian address.");
                    }

                }
                else
                {
                    MBMessageBox.mbMsgBox("You need to first select a job.");
                }

            }
        }
		/// <summary>
		/// Checks the holdback typed on the current grid row against that row's Total, using the
		/// same sign rules as billing. On an invoice, 0 ≤ holdback ≤ Total; on a credit, Total ≤
		/// holdback ≤ 0; with no Total, holdback must be 0. For example, Total -300 refuses -400
		/// and 20.
		/// </summary>
		private bool ValidateManuallyEnteredHoldbackAmount()
		{
			bool success = true;

			decimal invoiceAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.Total));
			decimal holdbackAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.HoldbackAmount));

			if (invoiceAmount > 0)
			{
				if (holdbackAmount > invoiceAmount)
				{
					MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. Holdback Amount cannot exceed the Total.");
					success = false;
				}
				if (holdbackAmount < 0)
				{
					MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. Holdback Amount cannot be negative on an invoice.");
					success = false;
				}
			}
			else if (invoiceAmount < 0)
			{
				if (holdbackAmount < invoiceAmount)
				{
					MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. Holdback Amount cannot exceed the Total.");
					success = false;
				}
				if (holdbackAmount > 0)
				{
					MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. Holdback Amount cannot be positive on a credit.");
					success = false;
				}
			}
			else
			{
				if (holdbackAmount != 0)
				{
					MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. Holdback Amount cannot be entered when there is no Total");
					success = false;
				}
			}

			// Pending window messages are processed before the prompt. The confirmation is asked
			// only while the manual flag is still off; answering No leaves the flag off but the
			// amount is still accepted.
			if (success)
			{
				Application.DoEvents();
				if (!blnHoldbackManuallyEntered)
				{
					if (MBMessageBox.mbMsgBox("Reminder: You have manually entered a Holdback Amount. The program will no longer automatically compute holdback for this record.\n\nDo you want to continue?", 4) == MBMessageBox.mbYes)//Yes = 6; No = 7
					{
						blnHoldbackManuallyEntered = true;
					}
				}
			}
			else
				return false;

			return true;
		}

		/// <summary>
		/// Builds a new holdback bill. It checks that the ledger's holdback account is a valid
		/// posting account, clears any shown record and the grid after confirmation, and opens the
		/// HoldbackBilling dialog. It then fills one grid line per item the dialog returns and sets
		/// the form up so only a holdback bill can be entered.
		/// </summary>
		private void Mnu_CreateHoldbackBilling_Click(object sender, EventArgs e)
		{
			if (((ToolStripMenuItem)sender).Tag != null &&
				FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
			{
				return;
			}

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // The job, phase and rate are captured before New_Rcd and Clr_Grd run, so the
                // dialog receives what was shown when the command was chosen.
                string jobValue = Text1[3].Text;
                string phaseValue = Text1[8].Text;
                decimal holdbackRate = this.holdbackRate;
                decimal holdbackAccount = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "ar_hld", "", ""));

                if (GL.VerifyPostingAccount(connection, holdbackAccount, 0, "Holdback Due", "holdback amount"))
                {
                    if (Text1[0].Text.Length > 0)//Invoice Record Number
                    {
                        if (MBMessageBox.mbMsgBox("To create a holdback billing the displayed record needs to first be cleared.\n\nDo you want to continue?",
                            (int)MBCMDefs.esbMessageBoxStyles.esbYesNo | (int)MBCMDefs.esbMessageBoxStyles.esbQuestion, "") == (int)MBCMDefs.esbMessageBoxReturnValues.esbMsgResultNo)
                            return;

                        New_Rcd();
                    }
                    if (GridManager.Fnd_Lst(Grid1) > 0)
                    {
                        if (MBMessageBox.mbMsgBox("To create a holdback billing the grid needs to first be cleared of all data and any changes will be lost.\n\nDo you want to continue?",
                            (int)MBCMDefs.esbMessageBoxStyles.esbYesNo | (int)MBCMDefs.esbMessageBoxStyles.esbQuestion, "") == (int)MBCMDefs.esbMessageBoxReturnValues.esbMsgResultNo)
                            return;
                    }

                    GridManager.Clr_Grd(Grid1);

                    using (HoldbackBilling holdbackBillingForm = new HoldbackBilling())
                    {
                        holdbackBillingForm.JobValue = jobValue;
                        holdbackBillingForm.PhaseValue = phaseValue;
                        holdbackBillingForm.HoldbackRate = holdbackRate;
                        holdbackBillingForm.ShowDialog();
                        if (holdbackBillingForm.DialogResult == DialogResult.OK)
                        {
                            Grid1.Redraw = false;

                            // ReturnBillingInfo holds one item per CrtLnf-separated line. Each
                            // line has four tab-separated fields: the related record number, two
                            // values joined into the "INV#: a - b" description, and the amount.
                            string allBillingInfo = holdbackBillingForm.ReturnBillingInfo;
                            int j = 1;
                            while (allBillingInfo.Length > 0)
                            {
                                string billingInfo = MBString.Str_Nxt_Str(1, ref allBillingInfo, GlobalConstants.CrtLnf);

                                Grid1.set_TextMatrix(j, (int)GridColumn.OriginalInvoiceNo, MBString.Str_Nxt_Stx(ref billingInfo, "\t"));
                                string invoice = "INV#: " + MBString.Str_Nxt_Stx(ref billingInfo, "\t") + " - " + MBString.Str_Nxt_Stx(ref billingInfo, "\t");
                                Grid1.set_TextMatrix(j, (int)GridColumn.Description, invoice);

                                decimal invoiceAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref billingInfo, "\t"));
                                // A negative amount becomes quantity -1 with a positive price, so
                                // the line's Total keeps the sign. For example, -250 gives -1.0000
                                // × 250.00.
                                if (invoiceAmount < 0)
                                {
                                    Grid1.set_TextMatrix(j, (int)GridColumn.Quantity, "-1.0000");
                                    Grid1.set_TextMatrix(j, (int)GridColumn.Price, MBString.Str_Fmt_Cur(Math.Abs(invoiceAmount)));
                                }
                                else
                                {
                                    Grid1.set_TextMatrix(j, (int)GridColumn.Quantity, "1.0000");
                                    Grid1.set_TextMatrix(j, (int)GridColumn.Price, MBString.Str_Fmt_Cur(invoiceAmount));
                                }
                                Grid1.set_TextMatrix(j, (int)GridColumn.Account, holdbackAccount.ToString());
                                j++;
                                // Keeps the grid one row longer than the last filled line. After
                                // row 1 is filled, j is 2 and Rows becomes at least 3.
                                if (Grid1.Rows < j + 1)
                                {
                                    Grid1.Rows = j + 1;
                                }
                            }
                            Grid1.RenumberRowHeaders(1);

                            Text1[3].Text = holdbackBillingForm.JobValue;
                            if (MBString.Str_Num_Val(holdbackBillingForm.PhaseValue) > 0)
                            {
                                Text1[8].Text = holdbackBillingForm.PhaseValue;
                            }
                            Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                            Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

                            SetInvoiceTypeToHoldbackBilling();

                            if (Text1[7].Text.Length == 0)
                            {
                                Text1[7].Text = "Holdback Billing";
                            }
                            Get_Job_Defaults();
                            // Zeroed after Get_Job_Defaults runs, so the bill's lines are left
                            // without a holdback rate.
                            this.holdbackRate = 0;

                            // The bill lines are fixed by the dialog, so the part,
                            // quantity/price/total, holdback and account columns are hidden; the
                            // SetColumnVisibility widths bring them back later.
                            SetPartColumnsVisible(false);
                            SetQuantityPriceAndTotalColumnsVisible(false);
                            SetHoldbackColumnsVisible(false, false);
                            SetAccountAndCostCodeColumnsVisible(false);

                            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);

                            System.Windows.Forms.Application.DoEvents();
                            Grid1.Redraw = true;

                            // Recalculation runs after redraw is back on, so the new totals and
                            // taxes are drawn.
                            Mnu_Calculate.PerformClick();

                            // Copy, paste, templates and the other commands that could add
                            // ordinary lines or change them are turned off while a holdback bill
                            // is shown.
                            Mnu_Copy.Enabled = false;
                            this.mbToolBar1.SetCommandButtonEnablement("btnCopy", false);
                            Mnu_Paste.Enabled = false;
                            this.mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                            Mnu_ContractSummry.Enabled = false;
                            Btn_View[2].Enabled = false;
                            Mnu_SaveTmpl.Enabled = false;
                            Mnu_Template.Enabled = false;
                            Mnu_TMCosts.Enabled = false;
                            Mnu_ViewRelatedRecords.Enabled = false;
                            Mnu_ManfactDetails.Enabled = false;

                            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
                        }
                    }
                }
            }
		}

		private void Grid1_MouseUp(object sender, MouseEventArgs e)
		{
			// A mouse selection that reaches OriginalInvoiceNo, column 23, is pulled back to
			// column 22, so the related-record column is never part of a drag selection.
			if (Grid1.ColSel >= (int)GridColumn.OriginalInvoiceNo)
			{
				Grid1.ColSel = ((int)GridColumn.OriginalInvoiceNo) - 1;
			}
		}

		private void ClearRelatedInvoiceRecordNumberInGrid()
		{
			if (IsRecordHoldbackBill)
			{
				for (int i = 1; i < Grid1.Rows; i++)
				{
					// If this line item was inserted when there was an invoice record selected, remove the 
					// invoice reference if this record is cleared.
					if (Grid1.get_TextMatrix(i, (int)GridColumn.Description).Length == 0 && Grid1.get_TextMatrix(i, (int)GridColumn.Quantity).Length == 0 && Grid1.get_TextMatrix(i, (int)GridColumn.Price).Length == 0)
					{
						Grid1.set_TextMatrix(i, (int)GridColumn.OriginalInvoiceNo, string.Empty);
					}
				}
			}
		}

		#region Invoice Type Code

		/// <summary>
		/// Item text is the index plus one, so index 2 is "3 - Holdback".
		/// </summary>
		private void LoadAllInvoiceTypes()
		{
			ConTyp[0].Items.Clear();
			ConTyp[0].Items.Add("1 - Contract");
			ConTyp[0].Items.Add("2 - Memo");
			ConTyp[0].Items.Add("3 - Holdback");
			ConTyp[0].Enabled = true;
		}

		private void LoadStandardInvoiceTypes(bool setToCurrentValue)
		{
			// Keeps the current choice only when it is Contract or Memo. Holdback (index 2) falls
			// back to 0, Contract, while no selection (-1) stays -1 and is restored as no
			// selection.
			int currentInvoiceType = 0;

			if (ConTyp[0].SelectedIndex < 2)
			{
				currentInvoiceType = ConTyp[0].SelectedIndex;
			}

			ConTyp[0].Items.Clear();
			ConTyp[0].Items.Add("1 - Contract");
			ConTyp[0].Items.Add("2 - Memo");
			ConTyp[0].Enabled = true;

			if (setToCurrentValue)
			{
				ConTyp[0].SelectedIndex = currentInvoiceType;
			}
		}

		/// <summary>
		/// Holdback is left as the only item and the list is disabled, so the type cannot be
		/// changed away from it.
		/// </summary>
		private void SetInvoiceTypeToHoldbackBilling()
		{
			ConTyp[0].Items.Clear();
			ConTyp[0].Items.Add("3 - Holdback");
			ConTyp[0].SelectedIndex = 0;
			ConTyp[0].Enabled = false;
		}

		#endregion

		/// <summary>
		/// After the user confirms standard message 34, allowCanadaSalesTaxEntry stops
		/// CalculateCanadaSalesTaxForGridRow from overwriting the typed tax amounts. The menu item
		/// is disabled so it cannot be chosen again.
		/// </summary>
		private void Mnu_OverrideSalesTaxAmount_Click(object sender, EventArgs e)
		{
			if (((ToolStripMenuItem)sender).Tag != null &&
				FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
			{
				return;
			}

			int response = 0;
			MessageStrings.Std_Msg(34, ref response, "");
			if (response == (int)MBCMDefs.esbMessageBoxReturnValues.esbMsgResultYes)
			{
				this.allowCanadaSalesTaxEntry = true;
                Mnu_OverrideSalesTaxAmount.Enabled = false;
			}
		}

		#region Sales Tax Code

		/// <summary>
		/// Labels the PST grid columns and totals as QST when the province is Quebec.
		/// </summary>
		private void SetPSTLabelsForQuebec(string province)
		{
			if (province.ToUpper() == "QC")
			{
				Grid1.set_TextMatrix(0, (int)GridColumn.IsSubjectToPST, "Subject to QST");
				Grid1.set_TextMatrix(0, (int)GridColumn.PSTAmount, "QST Amount");

				Text1[45].UpdateDynamicLabel("QST Taxable", Text1[45].ForeColor);
				Text1[46].UpdateDynamicLabel("QST", Text1[46].ForeColor);
			}
			else
			{
				Grid1.set_TextMatrix(0, (int)GridColumn.IsSubjectToPST, "Subject to PST");
				Grid1.set_TextMatrix(0, (int)GridColumn.PSTAmount, "PST Amount");

				Text1[45].UpdateDynamicLabel("PST Taxable", Text1[45].ForeColor);
				Text1[46].UpdateDynamicLabel("PST", Text1[46].ForeColor);
			}
        }

		#endregion
	}
}
