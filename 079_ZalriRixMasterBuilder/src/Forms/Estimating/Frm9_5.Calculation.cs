/*
 * Fills the estimating form's summary controls from a tab-delimited string and recalculates the
 * take-off grid line by line. CalcTemplate drives the calculation. It builds a base variable set
 * from the project values grid and copies it for each bid item and phase. It then runs each line's
 * formula through CalcFormula, rolls part costs into assembly rows, and applies tax, overhead and
 * profit before refreshing totals and the visible grid. Tax districts, tax rates and field
 * descriptions are kept in dictionaries, so a value already cached is not read from the database
 * again. UserOptsToStopCalc lets the user abort when zero values are found, and
 * PrepareLineDataForGrid with ValidateFieldData turn raw line data into display text while
 * collecting invalid references.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using NorveTor.SQL;
using ZalriRix.ExceptionHandling;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.BusinessLogic;

using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Takeoffs;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_5 : VbxForm
	{
		#region Private Methods
		/// <summary>
		/// Fills the summary tab's controls from one tab-delimited string. Every read passes
		/// summary by ref to Str_Nxt_Stx with a tab, so the sequence of reads below fixes the field
		/// layout: 14 text values, three cost codes, three combo indexes, three include flags, six
		/// ptotkfcomb defaults, the margin-or-markup choice, four Text7 values and the lock flag.
		/// </summary>
		private void PopulateSummaryData(string summary)
		{
			for (int x = 0; x <= 13; x++)
			{
				Text3[x].Text = MBString.Str_Nxt_Stx(ref summary, "\t");
			}
            // A connection is opened only for the cost-code lookups and is disposed by the using
            // block before the remaining reads.
            DatabaseConnection dbConnection = DatabaseConnection.singleton;
            using (Connection connection = dbConnection.Database.CreateConnection())
            {
                for (int x = 21; x <= 23; x++)
                {
                    // Each cost code is normalized through Str_Num_Val and the format string, so
                    // "12.5" displays as "12.500". A value of zero or less leaves Text3[x]
                    // unchanged rather than clearing it.
                    string account = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref summary, "\t")).ToString("##############0.000");
                    if (MBString.Str_Num_Val(account) > new Decimal(0))
                    {
                        // The description comes from the cstcde table. When none is found the user
                        // is warned and the bare number is shown; otherwise the box shows a value
                        // such as "12.500 - description".
                        string description = DBFunctions.Dbs_Red_Dsc(connection, "cstcde", account);
                        if (string.IsNullOrEmpty(description))
                        {
                            MessageBox.Show("Missing summary data Cost Code");
                            Text3[x].Text = account;
                        }
                        else
                        {
                            Text3[x].Text = account + " - " + description; 
                        }
                    }
                }
            }

			for (int x = 0; x <= 2; x++)
			{
				// These values are stored as numbers and cast straight to selected indexes, so
				// each saved value has to fit its combo's item list.
				Combo1[x].SelectedIndex = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref summary, "\t"));
			}

			for (int x = 1; x <= 3; x++)
			{
				chk_Include[x].Checked = GetBoolOrConversion(MBString.Str_Nxt_Stx(ref summary, "\t"));
			}

			for (int x = 2; x <= 4; x++)
			{
				ListBoxManager.Lst_Dft_Cmb(1, ptotkfcomb[x], MBString.Str_Nxt_Stx(ref summary, "\t"), true);
			}

			// ptotkfcomb[5] is skipped here; indexes 2 to 4 and 6 to 8 are set from the next six
			// fields in that order.
			for (int x = 6; x <= 8; x++)
			{
				ListBoxManager.Lst_Dft_Cmb(1, ptotkfcomb[x], MBString.Str_Nxt_Stx(ref summary, "\t"), true);
			}

			// Only "1" or "2" selects an option. Any other value leaves the current
			// margin-or-markup selection as it is.
			string Str_Txt1 = MBString.Str_Nxt_Stx(ref summary, "\t");
			if (Str_Txt1 == "1")
			{
                this.optMarginOrMarkup[1].Checked = true;
			}
			else if (Str_Txt1 == "2")
			{
                this.optMarginOrMarkup[2].Checked = true;
			}

			Text7[SEARCHER_BUFFER].Text = MBString.Str_Nxt_Stx(ref summary, "\t");
			Text7[8].Text = MBString.Str_Nxt_Stx(ref summary, "\t");
			Text7[9].Text = MBString.Str_Nxt_Stx(ref summary, "\t");
			Text7[11].Text = MBString.Str_Nxt_Stx(ref summary, "\t");

			// The lock icon and the final bid label follow the values just loaded, so they must be
			// set after the lock flag and Text7[11] are read.
			chkLockBid.Checked = GetBoolOrConversion(MBString.Str_Nxt_Stx(ref summary, "\t"));
			img_LockIcon.Visible = chkLockBid.Checked;
			lblFinalBidAmount.Text = Text7[11].Text;
		}

		/// <summary>
		/// Accepts either a boolean literal such as "True" or "false", or a number where only 1
		/// means true, so "0" or "2" both give false.
		/// </summary>
		private Boolean GetBoolOrConversion(string data)
		{
			bool result;
			if (bool.TryParse(data, out result))
				return result;
			return ((int) MBString.Str_Num_Val(data)) == 1;
		}

		/// <summary>
		/// Recalculates each takeoff line in Grid_Data and returns true only when the run finishes
		/// with no undeclared formula variables. It validates the Text7 totals fields, optionally
		/// saves the grid and loads project values. It then walks the rows, evaluating line
		/// formulas, rolling part costs into their assembly row, adding tax, overhead and profit,
		/// and summing labor and subcontract totals into SmyLab and SmySub. The user may also abort
		/// at zero-value prompts.
		/// </summary>
		private bool CalcTemplate(bool saveGrid)
		{
			#region Variables
			Double localQty;	//Qty assigned at bid item validation or created here as "localQty" so that it can be adjusted inside the take off grid
			Double localPrice;
			string formula = string.Empty;
			Double overheadPercent;
			Double profitPercent;
			Double profitAmount;
			Double qtyXPrice;
			Decimal itemTotal;
			Double salesTaxAndPrice;
			Double extPrice;
			Double overheadAmount;

			MiddleMan.FldPrp insert = default(MiddleMan.FldPrp);
			string errMsg = string.Empty;

            var errorList = new List<TakeoffError>();
		    var formulaVars = new Dictionary<string, double>();

            // The labor and subcontract summaries are rebuilt from zero on each run, and the grid
            // position is saved so it can be restored after the grid is reread.
            SmyLab = 0;
            SmySub = 0;
            int curRow = Grid6.Row;
            int curCol = Grid6.Col;
            // lineItems holds the current assembly's quantity, and calcTemp holds the extended
            // quantity of the last part line that was not an "R" line. prevBidItem and
            // prevBidPhase start at -1, so the first row with any other item or phase number loads
            // the project values.
            double lineItems = 1;
            int assemblyPtr = 0;
            int Sav_Tmp = 1;
            double calcTemp = 0;
            bool assemblyFormulaCalcd = false;
            decimal prevBidItem = -1;
            decimal prevBidPhase = -1;

            assemblyItem = 0;
            assemblyPhase = 0;
            #endregion End Variables
			#region Form & Tab Validation
			Cursor = Cursors.WaitCursor;

            // Text7 fields 8 to 11 are checked against their database field properties. A value
            // that fails moves focus there and ends the run; an accepted value is written back as
            // Frm_Vld_Num left it.
            for (int cnt2 = 8; cnt2 <= 11; cnt2++)
            {
				MiddleMan.Dbs_Get_Prp_New(Text7[cnt2].DataField, ref insert);
                string v = Text7[cnt2].Text;
                string tmpMsg = "";
				if (FormManager.Frm_Vld_Num(ref v, Text7[cnt2], insert, ref tmpMsg) == -1)
                {
					FormManager.Frm_Set_Fcs(Text7[cnt2]);
					return false;
				}
				Text7[cnt2].Text = v;
			}

			if (saveGrid)
			{
				// Sav_Grd returning 0 stops the calculation before any row is touched.
				if (Sav_Grd(ptotkfcomb[1].SelectedItem.ToString(), ptotkfcomb[5].SelectedItem.ToString(), true) == 0)
				{
					return false;
				}
			}

            // The TLU variable is only created and accumulated when FormulaContainsTLU reports it
            // is used. projectData is null after a duplicate project variable name was reported,
            // and the run stops.
            bool addTLU = FormulaContainsTLU();
            Dictionary<string, Double> projectData = PopulateVariablesWithProjectValues(addTLU);
			if (projectData == null)
			{
				return false;
			}

		    string badBidItem;
		    string badPhase;
		    int badRow;

		    // A single row without a description blocks the whole run, and the message names its
		    // bid item, phase and row.
		    if (Grid_Data.IsDescriptionMissing(out badBidItem, out badPhase, out badRow))
		    {
                MBMessageBox.mbMsgBox(string.Format("Unable to continue. Bid item {0}, phase {1} is missing a description on row {2}.", badBidItem, badPhase, badRow));
                return false;
            }
		    #endregion

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Row 0 is skipped, so data rows start at 1. Column 9 holds quantity,
                // SEARCHER_BUFFER holds the price, 17 holds the overhead percent and 19 the profit
                // percent.
                for (int y = 1; y < Grid_Data.Rows; y++)
                {
                    #region Process Row values
                    localQty = (double)MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 9));
                    localPrice = (double)MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, SEARCHER_BUFFER));
                    overheadPercent = (double)MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 17));
                    profitPercent = (double)MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 19));

                    // Formula variables are scoped to one bid item and phase. When either changes,
                    // formulaVars is rebuilt as a fresh copy of projectData, so values assigned by
                    // formulas in one group never leak into the next and TLU restarts at zero.
                    if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 1)) != prevBidItem ||
                        MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 2)) != prevBidPhase)
                    {
                        formulaVars = ResetFormulaVariableValues(projectData);
                        prevBidItem = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 1));
                        prevBidPhase = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 2));
                    }
                    formula = Grid_Data.get_TextMatrix(y, 12).Trim();

                    // A positive assembly number in column 3 marks an assembly header row. Its
                    // price column is cleared so that the part lines below can add into it, and
                    // its quantity becomes the multiplier lineItems for those parts. Header rows
                    // skip the tax, overhead and profit columns.
                    if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 3)) > 0)
                    {
                        Grid_Data.set_TextMatrix(y, SEARCHER_BUFFER, "");
                        assemblyPtr = y;
                        assemblyItem = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 1));
                        assemblyPhase = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 2));

                        if (formula.Length > 0)
                        {
                            // On a header row the formula can set the quantity. Any price it
                            // computes is not kept, since only column 9 is written back. The
                            // returned string goes to ProcessInvalidVariables to collect
                            // undeclared names.
                            string test = CalcFormula(ref formula, ref localQty, ref localPrice, ref formulaVars, ref Sav_Tmp);
                            ProcessInvalidVariables(ref errorList, test, y, prevBidItem, prevBidPhase);
                            Grid_Data.set_TextMatrix(y, 9, MBString.Str_Fmt_Num((decimal)localQty, 4));
                        }

                        // With mnu_Find_Zero checked, a header with zero quantity prompts the
                        // user, who can stop the whole calculation here.
                        if (mnu_Find_Zero.Checked && (localQty == 0))
                        {
                            if (UserOptsToStopCalc(assemblyItem, assemblyPhase, y, CalcError.AssemQty) == true)
                            {
                                return false;
                            }
                        }
                        lineItems = localQty;
                    }
                    else
                    {
                        // For ordinary lines the formula may set both quantity and price, and both
                        // are written back before the zero checks below use them.
                        if (formula.Length > 0)
                        {
                            string test = CalcFormula(ref formula, ref localQty, ref localPrice, ref formulaVars, ref Sav_Tmp);
                            ProcessInvalidVariables(ref errorList, test, y, prevBidItem, prevBidPhase);
                            Grid_Data.set_TextMatrix(y, 9, MBString.Str_Fmt_Num((decimal)localQty, 4));
                            Grid_Data.set_TextMatrix(y, SEARCHER_BUFFER, MBString.Str_Fmt_Num((decimal)localPrice, 4));
                        }

                        if (mnu_Find_Zero.Checked)
                        {
                            // Checks run in order: a priced line with zero quantity, then zero
                            // overhead, then zero profit. The last check needs a zero price, so it
                            // never fires alongside the first three, and at most one prompt
                            // appears per line.
                            if (localPrice > 0)
                            {
                                if (localQty == 0)
                                {
                                    if (UserOptsToStopCalc(prevBidItem, prevBidPhase, y, CalcError.PartQty) == true)
                                    {
                                        return false;
                                    }
                                }
                                else if (overheadPercent == 0)
                                {
                                    if (UserOptsToStopCalc(prevBidItem, prevBidPhase, y, CalcError.PriceOverhead) == true)
                                    {
                                        return false;
                                    }
                                }
                                else if ((profitPercent == 0) && (UserOptsToStopCalc(prevBidItem, prevBidPhase, y, CalcError.PriceProfit) == true))
                                {
                                    return false;
                                }
                            }
                            if ((localQty > 0) && (localPrice == 0) && (UserOptsToStopCalc(prevBidItem, prevBidPhase, y, CalcError.PartPrice) == true))
                            {
                                return false;
                            }
                        }

                        #region Assemblies
                        // A type of one space or "L" marks a part of the current assembly. It must
                        // share the item and phase of the last assembly header. Otherwise the user
                        // is told, the grid is moved to that item and phase, and the run ends.
                        if ((Grid_Data.get_TextMatrix(y, 4) == new string(' ', 1)) || (Grid_Data.get_TextMatrix(y, 4).ToUpper() == "L"))
                        {
                            if ((assemblyItem != prevBidItem) || (assemblyPhase != prevBidPhase))
                            {
                                Cursor = Cursors.Default;
                                MBMessageBox.mbMsgBox("Unable to continue. Assembly parts are found without a preceeding assembly number in bid item " +
                                              MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 1)) + ", phase " +
                                              MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 2)) + ".");
                                Itm_Phs_Lin((int)MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 1)), (int)MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 2)), 1);
                                Grid6.Row = Get_Grid_Row(y);
                                Grid6.MakeCellVisible();
                                return false;
                            }
                            else
                            {
                                // Part cost scales by the assembly quantity. With lineItems 3,
                                // quantity 2 and price 5, qtyXPrice is 6 and salesTaxAndPrice is
                                // 30, while the assembly's own price column gains 2 x 5 = 10 as a
                                // per-unit cost. calcTemp keeps 6 for any following "R" lines.
                                qtyXPrice = lineItems * localQty;
                                salesTaxAndPrice = lineItems * localQty * localPrice;
                                Grid_Data.set_TextMatrix(assemblyPtr, SEARCHER_BUFFER, MBString.Str_Fmt_Num((MBString.Str_Num_Val(Grid_Data.get_TextMatrix(assemblyPtr, SEARCHER_BUFFER)) + (decimal)(localQty * localPrice)), 4));
                                calcTemp = qtyXPrice;
                                if (addTLU == true)
                                {
                                    // Calc_TLU fills laborUnits for this line, and its second
                                    // element is added to the TLU formula variable, so later
                                    // formulas in the same item and phase see the running total.
                                    decimal[] laborUnits = new decimal[2];
                                    Calc_TLU(y, qtyXPrice, laborUnits);
                                    formulaVars["TLU"] += (double)laborUnits[1];
                                }
                                assemblyFormulaCalcd = true;
                            }
                        }
                        else if ((Grid_Data.get_TextMatrix(y, 4) == new string(' ', 2)) || (Grid_Data.get_TextMatrix(y, 4).ToUpper() == "R"))
                        {
                            // A type of two spaces or "R" scales by calcTemp instead: with
                            // calcTemp 6, quantity 4 and price 1, qtyXPrice is 24. The assembly
                            // price only grows while assemblyFormulaCalcd is still true from the
                            // last part line.
                            qtyXPrice = calcTemp * localQty;
                            salesTaxAndPrice = calcTemp * localQty * localPrice;
                            if (assemblyFormulaCalcd)
                            {
                                Grid_Data.set_TextMatrix(assemblyPtr, SEARCHER_BUFFER, MBString.Str_Fmt_Num((MBString.Str_Num_Val(Grid_Data.get_TextMatrix(assemblyPtr, SEARCHER_BUFFER)) + (decimal)(localQty * localPrice)), 4));
                            }
                        }
                        else
                        {
                            // Any other type is a stand-alone line that uses its own quantity and
                            // price. calcTemp is reset to its quantity, and assemblyFormulaCalcd
                            // is cleared so following "R" lines no longer add to the assembly.
                            qtyXPrice = localQty;
                            salesTaxAndPrice = localQty * localPrice;
                            calcTemp = qtyXPrice;
                            if (addTLU == true)
                            {
                                decimal[] laborUnits = new decimal[2];
                                Calc_TLU(y, qtyXPrice, laborUnits);
                                formulaVars["TLU"] += (double)laborUnits[1];
                            }
                            assemblyFormulaCalcd = false;
                        }
                        #endregion Assemblies

                        // Tax is only computed when column 15 is non-empty, and the method depends
                        // on the edition. Premium sums district tax entities and Professional uses
                        // vendor or job rates; any other edition leaves itemTotal at 0.
                        itemTotal = 0;
                        if (Grid_Data.get_TextMatrix(y, 15).Length > 0)
                        {
                            if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                            {
                                itemTotal = CalcSalesTax(connection, (decimal)salesTaxAndPrice, y);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Professional)
                            {
                                // A vendor number in column 22 selects that vendor's rates, loaded
                                // into vendorRates on first use; without one, the job entry under
                                // jobKey is used. A missing entry leaves vendorTax null and no tax
                                // is added.
                                VendorRates vendorTax = new VendorRates();
                                decimal vendorNum = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 22));
                                if (vendorNum > 0)
                                {
                                    if (!vendorRates.ContainsKey(vendorNum))
                                    {
                                        CacheVendorTaxRates(connection, vendorNum);
                                    }
                                    vendorRates.TryGetValue(vendorNum, out vendorTax);
                                }
                                else
                                {
                                    vendorRates.TryGetValue(jobKey, out vendorTax);
                                }
                                // Only column 15 values starting with "Y" are taxed. For compound
                                // rates the GST amount is added to the base before PST applies.
                                // With base 100, GST 5 and PST 7 this gives 5, then round(105 x 7
                                // / 100) = 7.35; non-compound gives 7.00. Only the PST result goes
                                // into itemTotal.
                                if (Grid_Data.get_TextMatrix(y, 15).ToUpper().StartsWith("Y"))
                                {
                                    decimal GSTTax = 0;
                                    if (vendorTax != null)
                                    {
                                        if (vendorTax.IsCompound)
                                        {
                                            GSTTax = Math.Round((decimal)salesTaxAndPrice * vendorTax.GST / 100, 2, MidpointRounding.AwayFromZero);
                                        }
                                        itemTotal = Math.Round(((decimal)salesTaxAndPrice + GSTTax) * vendorTax.PST / 100, 2, MidpointRounding.AwayFromZero);
                                    }
                                }
                            }
                        }

                        // Overhead is taken on cost plus tax, and profit on cost plus tax plus
                        // overhead. With cost 100, tax 5, overhead 10% and profit 20%, overhead is
                        // 10.5, profit is 23.1 and the extended price is 138.6.
                        overheadAmount = (salesTaxAndPrice + (double)itemTotal) * overheadPercent / 100;
                        profitAmount = (salesTaxAndPrice + overheadAmount + (double)itemTotal) * profitPercent / 100;
                        extPrice = salesTaxAndPrice + overheadAmount + profitAmount + (double)itemTotal;

                        // Results are written back to columns 9, SEARCHER_BUFFER, 13, 14 and 16
                        // through 21.
                        Grid_Data.set_TextMatrix(y, 9, MBString.Str_Fmt_Num((decimal)localQty, 4));
                        Grid_Data.set_TextMatrix(y, SEARCHER_BUFFER, MBString.Str_Fmt_Num((decimal)localPrice, 4));
                        Grid_Data.set_TextMatrix(y, 13, MBString.Str_Fmt_Num((decimal)qtyXPrice, 4));
                        Grid_Data.set_TextMatrix(y, 14, MBString.Str_Fmt_Num((decimal)salesTaxAndPrice, 0));
                        Grid_Data.set_TextMatrix(y, 16, MBString.Str_Fmt_Num(itemTotal, 0));

                        // The percent columns are blanked on lines with neither quantity nor
                        // price, so empty lines show no overhead or profit rate.
                        if ((Math.Abs(localQty) > 0) || (Math.Abs(localPrice) > 0))
                        {
                            Grid_Data.set_TextMatrix(y, 17, MBString.Str_Fmt_Num((decimal)overheadPercent, 0));
                        }
                        else
                        {
                            Grid_Data.set_TextMatrix(y, 17, "");
                        }

                        Grid_Data.set_TextMatrix(y, 18, MBString.Str_Fmt_Num((decimal)overheadAmount, 0));

                        if ((Math.Abs(localQty) > 0) || (Math.Abs(localPrice) > 0))
                        {
                            Grid_Data.set_TextMatrix(y, 19, MBString.Str_Fmt_Num((decimal)profitPercent, 0));
                        }
                        else
                        {
                            Grid_Data.set_TextMatrix(y, 19, "");
                        }

                        Grid_Data.set_TextMatrix(y, 20, MBString.Str_Fmt_Num((decimal)profitAmount, 0));
                        Grid_Data.set_TextMatrix(y, 21, MBString.Str_Fmt_Num((decimal)extPrice, 0));

                        // Task type 2 adds to SmyLab and task type 4 adds to SmySub. Both sums
                        // read column 14 back as formatted text rather than using the raw double.
                        Decimal taskType = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 24));
                        if (taskType == 2)
                        {
                            SmyLab = SmyLab + MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 14));
                        }
                        else if (taskType == 4)
                        {
                            SmySub = SmySub + MBString.Str_Num_Val(Grid_Data.get_TextMatrix(y, 14));
                        }
                    }
                    #endregion
                }

                // Minimum quantity adjustments run after all rows, inside the same connection. The
                // take-off or phase option takes precedence over the task option.
                if ((Mnu_MinQtyTkf.Checked == true) || (Mnu_MinQtyPhs.Checked == true))
                {
                    Min_Qty_Prt(connection);
                }
                else if (Mnu_MinQtyTask.Checked == true)
                {
                    Min_Qty_Task(connection);
                }
            }

            // After the rows are done, Changes is set to -1, totals and the summary are
            // recomputed, and the current bid item is reread into the visible grid.
            Changes = -1;
            Grd_Gtl();
            Clc_Smry();
            Red_Grd(GetBidItemPointer(ptotkfcomb[1].SelectedIndex), true);

            // When the second tab is showing, the saved row and column are restored, adding rows
            // first if the reread grid is shorter than the saved position.
            if (SSTab1.SelectedIndex == 1)
            {
                while (curRow >= Grid6.Rows)
                {
                    Grid6.Rows++;
                }
                Grid6.Row = curRow;
                Grid6.Col = curCol;
                GridManager.Grd_Ren(Grid6, 1);
                Grid6.Redraw = true;
                Grid6.MakeCellVisible();
                FormManager.Frm_Set_Fcs(Grid6);
            }

            // Undeclared variables collected during the run are shown in a topmost
            // UndeclaredVariables window, reused while a reference to it is held, and the method
            // returns false. A clean run after such a window existed reports success and drops the
            // reference.
            if (errorList.Count > 0)
            {
                if (formBadVars == null)
                {
                    formBadVars = new UndeclaredVariables();
                }

                formBadVars.ErrorData = CreateErrorList(errorList);
                formBadVars.PopulateGrid();
                formBadVars.TopMost = true;
                formBadVars.Show();
                return false;
            }
            else if (formBadVars != null)
            {
                MBMessageBox.mbMsgBox("All variables have been declared.");
                formBadVars = null;
            }

            return true;
        }

        /// <summary>
        /// Copies projectValues entry by entry, so formula assignments change the copy and never
        /// the project values passed in.
        /// </summary>
        private Dictionary<string, double> ResetFormulaVariableValues(Dictionary<string, double> projectValues)
        {
            Dictionary<string, double> formulaVars = new Dictionary<string, double>();
            foreach (KeyValuePair<string, double> kvp in projectValues)
            {
                 formulaVars.Add(kvp.Key, kvp.Value);
            }

            return formulaVars;
        }

        /// <summary>
        /// Sums the tax of each entity listed for the district in column 15, rounding each share to
        /// 2 decimals before adding. With base 200 and rates 6 and 1.5, the result is 12 + 3 = 15.
        /// The district number is normalized through Str_Num_Val so it matches the cache key.
        /// </summary>
        private decimal CalcSalesTax(Connection connection, decimal extTtl, int row)
		{
			decimal result = 0;

			string entities = GetTaxEntities(connection, MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 15)).ToString());
			while (entities.Length > 0)
			{
				// Str_Nxt_Str is given entities by ref, and the loop relies on it shortening the
				// string until nothing is left.
				string entity = MBString.Str_Nxt_Str(1, ref entities, "\t");
				decimal taxAmount = GetTaxRate(connection, entity);
				result += MBNumber.Rnd_Num((extTtl * taxAmount / 100), 2);
			}
			return result;
		}

		/// <summary>
		/// The five entity fields of a district are read once and cached in taxEntites. Empty
		/// fields leave runs of tabs, which the loop collapses until none remain, so "A\t\t\tB"
		/// becomes "A\tB" and no empty entity is looked up in the middle.
		/// </summary>
		private string GetTaxEntities(Connection connection, string district)
		{
			if (!taxEntites.ContainsKey(district))
			{
                string entities = MiddleMan.GetField(connection, "taxdst", "entty1,entty2,entty3,entty4,entty5", district, "recnum");
                for (; entities.IndexOf("\t\t") > -1; entities = entities.Replace("\t\t", "\t"));
                taxEntites.Add(district, entities);
            }
			string result = string.Empty;
			taxEntites.TryGetValue(district, out result);
			return result;
		}

		/// <summary>
		/// Each entity's rate is read from taxrt1 of the taxent table once and cached in taxRates
		/// for later rows.
		/// </summary>
		private decimal GetTaxRate(Connection connection, string entity)
		{
			if (!taxRates.ContainsKey(entity))
			{
				taxRates.Add(entity, MBString.Str_Num_Val(MiddleMan.GetField(connection, "taxent", "taxrt1", entity, "recnum")));
			}
			decimal result;
			taxRates.TryGetValue(entity, out result);
			return result;
		}

		/// <summary>
		/// Evaluates one line's comma-separated formula, updating lineQty, linePrice and
		/// formulaVars in place. It returns a tab-separated string of plain tokens and whatever
		/// ReplaceVariables reports, which CalcTemplate hands to ProcessInvalidVariables.
		/// </summary>
		private string CalcFormula(ref string lineFormula, ref double lineQty, ref double linePrice, ref Dictionary<string, double> formulaVars, ref int maxTmp)
		{
			string token;
			string var = string.Empty;

			// Curly and square brackets are turned into parentheses, so the evaluator only sees
			// one kind of grouping.
			lineFormula = lineFormula.Replace("{", "(");
			lineFormula = lineFormula.Replace("}", ")");
			lineFormula = lineFormula.Replace("[", "(");
			lineFormula = lineFormula.Replace("]", ")");

			if (lineFormula.Substring(0, Math.Min(lineFormula.Length, 2)) == "~,") 
			{
				//Clear leading ~, - It's not needed
				MBString.Str_Nxt_Str(1, ref lineFormula, ",");
			}

			// Tokens are taken left to right, so an assignment can use a value set earlier in the
			// same formula: in "Q=L*2,AREA=Q" the AREA step stores the new quantity.
			while (lineFormula.Length > 0)
			{
				if (var.Length > 0)
				{
					var += "\t";
				}

				token = MBString.Str_Nxt_Str(1, ref lineFormula, ",");
				// A token without "=" is kept in the result unchanged. Tokens with "=" are
				// uppercased, with spaces and double quotes removed, before matching.
				if (!token.Contains("="))
				{
					var += token + "\t";
				}
				else
				{
					token = token.Replace(" ", "").ToUpper();
					token = token.Replace("\"", "");
					// "P=Q" copies the quantity into the price, while "NAME=Q" and "NAME=P" store
					// the current quantity or price under NAME.
					if (token == "P=Q")
					{
						linePrice = lineQty;
					}
					else if (token.EndsWith("=Q"))
					{
                        ProcessVariable(ref formulaVars, token.Substring(0, token.Length - 2), lineQty);
					}
					else if (token.EndsWith("=P"))
                    {
                        ProcessVariable(ref formulaVars, token.Substring(0, token.Length - 2), linePrice);
					}
					else
					{
						string test = token;
						// Taking at most two characters keeps Substring from failing on a
						// one-character token.
						if (token.Substring(0, Math.Min(token.Length, 2)) == "Q=")
						{
							// For Q= and P=, the right side has its variables replaced and is
							// evaluated into the quantity or price.
							token = token.Substring(2);
							var += ReplaceVariables(ref token, ref formulaVars, test);
							lineQty = (double) MBString.Evaluate(ref token);
						}
						else if (token.Substring(0, Math.Min(token.Length, 2)) == "P=")
						{
							token = token.Substring(2);
							var += ReplaceVariables(ref token, ref formulaVars, test);
							linePrice = (double) MBString.Evaluate(ref token);
						}
						else
						{
							// Any other assignment is split at its first "=". In "AREA=L*W" the
							// name is AREA, and L*W is evaluated with current variable values
							// before being stored.
							int loc = token.IndexOf('=');
							string name = token.Substring(0, loc);
							token = token.Substring(loc + 1);
							var += ReplaceVariables(ref token, ref formulaVars, test);
                            ProcessVariable(ref formulaVars, name, (double)MBString.Evaluate(ref token));
						}
					}
				}
			}

		    return var;
		}

	  	/// <summary>
	  	/// Builds the base variable set from Grid1 rows 1 through the last row found by Fnd_Lst.
	  	/// Column 2, uppercased and trimmed, gives the name, and column 4, with double quotes
	  	/// removed, gives the value. Blank names are skipped. A repeated name, including TLU when
	  	/// it is preloaded, is reported and null is returned so CalcTemplate stops.
	  	/// </summary>
	  	private Dictionary<string, double> PopulateVariablesWithProjectValues(bool addTLU)
        {
            Dictionary<string, Double> formulaVars = new Dictionary<string, double>();

            if (addTLU)
            {
                formulaVars.Add("TLU", 0);
            }
            int lastRow = GridManager.Fnd_Lst(Grid1);
            for (int i = 1; i <= lastRow; i++)
			{
                string variableName = Grid1.get_TextMatrix(i, 2).ToUpper().Trim();
                if (!string.IsNullOrEmpty(variableName))
                {
                    if (formulaVars.ContainsKey(variableName))
                    {
                        MBMessageBox.mbMsgBox("The variable name '" + variableName + "' occurs more than once in the Project Values Grid. Variable names need to be unique.");
                        return null;
                    }
                    else
                    {
                        string variableValue = Grid1.get_TextMatrix(i, 4).Replace("\"", "");
                        formulaVars.Add(variableName, (double)MBString.Str_Num_Val(variableValue));
                    }
                }
			}
            return formulaVars;
        }

        /// <summary>
        /// Sets varName to lineValue, adding it if absent, so a later assignment in the same bid
        /// item and phase overwrites an earlier one.
        /// </summary>
        private void ProcessVariable(ref Dictionary<string, double> formulaVars, string varName, double lineValue)
        {
            if (formulaVars.ContainsKey(varName))
            {
                formulaVars[varName] = lineValue;
            }
            else
            {
                formulaVars.Add(varName, lineValue);

            }
        }

        /// <summary>
        /// Tells the user which item, phase and line has the problem and asks whether to continue.
        /// Answering No switches to the second tab and selects the item and phase in the combos,
        /// with FrmLod at -1 while they change and back to 0 before the grid is reread. It then
        /// puts the cursor on the column matching the error and returns true so the caller stops.
        /// Any other answer returns false.
        /// </summary>
        private bool UserOptsToStopCalc(decimal msgItem, decimal msgPhase, int row, CalcError errType)
		{
		    int focusCol = 0;
			int gridRow = Get_Grid_Row(row);

			// row is a Grid_Data index, converted by Get_Grid_Row to the Grid6 row used both in
			// the message and for positioning.
			string msg = string.Format("Bid Item {0}, Phase {1}\rLine {2} contains ", msgItem, msgPhase, gridRow);
		    switch (errType)
		    {
		        case CalcError.AssemQty:
		            msg += "an assembly number but is missing a quantity.\r";
		            focusCol = 7;
		            break;
		        case CalcError.AssemPrice:
		            msg += "an assembly number but is missing a price.\r";
		            focusCol = 8;
		            break;
		        case CalcError.PartQty:
		            msg += "a part description but is missing a quantity.\r";
                    focusCol = 7;
		            break;
		        case CalcError.PartPrice:
		            msg += "a part description and quantity but is missing a price.\r";
		            focusCol = 8;
		            break;
		        case CalcError.PriceOverhead:
		            msg += "a price but is missing overhead.\r";
		            focusCol = 15;
		            break;
		        case CalcError.PriceProfit:
		            msg += "a price but is missing profit.\r";
		            focusCol = 17;
		            break;
		        case CalcError.PriceQty:
		            msg += "a price but is missing a quantity.\r";
                    focusCol = 7;
		            break;
		    }

			msg += "\n\nDo you want to continue?";
			if (MBMessageBox.mbMsgBox(msg, 4) == MBMessageBox.mbNo)
			{
                SSTab1.SelectedIndex = 1;
                FrmLod = -1;
                ListBoxManager.Lst_Dft_Cmb(1, this.ptotkfcomb[1], msgItem.ToString());
                ListBoxManager.Lst_Dft_Cmb(1, this.ptotkfcomb[5], msgPhase.ToString());
                LstPhs = MBString.Str_Num_Val(this.ptotkfcomb[5].Text);
                LstItm = MBString.Str_Num_Val(this.ptotkfcomb[1].Text);

				FrmLod = 0;
				Red_Grd(GetBidItemPointer(ptotkfcomb[1].SelectedIndex));
                Grid6.Row = gridRow;
				Grid6.Col = focusCol;
				Grid6.Redraw = true;
				Grid6.MakeCellVisible();
				FormManager.Frm_Set_Fcs(Grid6);
				FormManager.Frm_Set_Fcs(this.Text6);
				return true;
			}
			else
			{
				return false;
			}
		}

	    /// <summary>
	    /// Splits one tab-delimited line. When there are more than two fields, empty second and
	    /// third fields become "0", so "5\t\t\tWidget" gives "5", "0", "0", "Widget".
	    /// </summary>
	    private string[] PrepareLineDataForGrid(string lineData)
	    {
	        string[] splitData = lineData.Split(char.Parse("\t"));
	        if (splitData.Length > 2) //sometimes we do not have an actions and tasks value
	        {
	            if (string.IsNullOrEmpty(splitData[1]))
	            {
	                splitData[1] = "0";
	            }
	            if (string.IsNullOrEmpty(splitData[2]))
	            {
	                splitData[2] = "0";
	            }
	        }
	        return splitData;
	    }

        /// <summary>
        /// Replaces each non-empty field from index 1 on with "value - description", looking the
        /// description up in the matching table once per distinct value and caching it per column.
        /// Unknown values are recorded in badData under table name plus value. An unknown assembly
        /// replaces fields[0] with its key, and other unknown values append their keys to
        /// fields[0].
        /// </summary>
        private string[] ValidateFieldData(Connection connection, string[] fields, ref Dictionary<string, InvalidData> badData, ref string badDataKey)
	    {
	        for (int i = 1; i < fields.Length; i++) //i = 1 skips the item because it is used as the hash in the dictionaries
	        {
	            string val = fields[i];
                string description = string.Empty;
	            if (!string.IsNullOrEmpty(val))
	            {
	                switch (i)
	                {
	                    // An unknown assembly always overwrites fields[0] and, when first seen,
	                    // sets badDataKey. The other columns below record nothing once badDataKey
	                    // is set, whether by this call or an earlier one sharing the same
	                    // reference.
	                    case 3:
	                        if (!assems.TryGetValue(val, out description))
	                        {
                                description = GetFieldDescription(connection, "assemb", val);
	                            assems.Add(val, description);
	                        }
	                        if (string.IsNullOrEmpty(description))
	                        {
	                            fields[0] = "assemb" + val + "\t";
	                            if (!badData.ContainsKey("assemb" + val))
	                            {
	                                badData.Add("assemb" + val, new InvalidData(val));
	                                badDataKey = "assemb" + val;
	                            }
	                        }
	                        break;
	                    case 15:
                            // Tax districts are only checked in the Premium edition. Otherwise the
                            // description stays empty and the value is left as it is.
                            if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                            {
                                if (!tax.TryGetValue(val, out description))
                                {
                                    description = GetFieldDescription(connection, "taxdst", val);
                                    tax.Add(val, description);
                                }
                                if (string.IsNullOrEmpty(description) && string.IsNullOrEmpty(badDataKey))
                                {
                                    fields[0] += "taxdst" + val + "\t";
                                    if (!badData.ContainsKey("taxdst" + val))
                                    {
                                        badData.Add("taxdst" + val, new InvalidData(val));
                                    }
                                }
                            }
                            break;
	                    case 22:
	                        if (!vendors.TryGetValue(val, out description))
	                        {
                                description = GetFieldDescription(connection, "actpay", val);
	                            vendors.Add(val, description);
	                        }
	                        if (string.IsNullOrEmpty(description) && string.IsNullOrEmpty(badDataKey))
	                        {
	                            fields[0] += "actpay" + val + "\t";
	                            if (!badData.ContainsKey("actpay" + val))
	                            {
	                                badData.Add("actpay" + val, new InvalidData(val));
	                            }
	                        }
	                        break;
	                    case 23:
	                        if (!codes.TryGetValue(val, out description))
	                        {
                                description = GetFieldDescription(connection, "cstcde", val);
	                            codes.Add(val, description);
	                        }
	                        if (string.IsNullOrEmpty(description) && string.IsNullOrEmpty(badDataKey))
	                        {
	                            fields[0] += "cstcde" + val + "\t";
	                            if (!badData.ContainsKey("cstcde" + val))
	                            {
	                                badData.Add("cstcde" + val, new InvalidData(val));
	                            }
	                        }
	                        break;
	                    case 24:
	                        if (!types.TryGetValue(val, out description))
	                        {
                                description = GetFieldDescription(connection, "csttyp", val);
	                            types.Add(val, description);
	                        }
	                        if (string.IsNullOrEmpty(description) && string.IsNullOrEmpty(badDataKey))
	                        {
	                            fields[0] += "csttyp" + val + "\t";
	                            if (!badData.ContainsKey("csttyp" + val))
	                            {
	                                badData.Add("csttyp" + val, new InvalidData(val));
	                            }
	                        }
	                        break;
	                    case 25:
	                        if (!tasks.TryGetValue(val, out description))
	                        {
                                description = GetFieldDescription(connection, "schtsk", val);
	                            tasks.Add(val, description);
	                        }
	                        if (string.IsNullOrEmpty(description) && string.IsNullOrEmpty(badDataKey))
	                        {
	                            fields[0] += "schtsk" + val + "\t";
	                            if (!badData.ContainsKey("schtsk" + val))
	                            {
	                                badData.Add("schtsk" + val, new InvalidData(val));
	                            }
	                        }
	                        break;
	                    case 26:
	                        if (!locs.TryGetValue(val, out description))
	                        {
                                description = GetFieldDescription(connection, "invloc", val);
	                            locs.Add(val, description);
	                        }
	                        if (string.IsNullOrEmpty(description) && string.IsNullOrEmpty(badDataKey))
	                        {
	                            fields[0] += "invloc" + val + "\t";
	                            if (!badData.ContainsKey("invloc" + val))
	                            {
	                                badData.Add("invloc" + val, new InvalidData(val));
	                            }
	                        }
	                        break;

	                }
	                // Column 3 is excluded, so an assembly number is never given a description
	                // suffix; any other column with a found description shows like "12 -
	                // Description".
	                if (!string.IsNullOrEmpty(description) && i != 3)
	                {
	                    val = val + " - " + description;
	                }
	            }
	            fields[i] = val;
	        }
	        return fields;
	    }

        /// <summary>
        /// A read that reports nullRead is treated as having no description, so callers only need
        /// to test for an empty string.
        /// </summary>
        private string GetFieldDescription(Connection connection, string table, string recnum)
        {
            bool nullRead;
            string description = DBFunctions.Dbs_Red_Dsc(connection, table, recnum, out nullRead);
            if (nullRead)
            {
                description = string.Empty;
            }
            return description;
        }
        #endregion
    }
}
