/*
 * Checks and rebuilds the footer totals of an editable grid on a form, and handles the form's
 * closing, resizing, moving and grid events. Vfy_Grd_Ttl re-checks each row's arithmetic and
 * compares footer text boxes with grid column totals; on any mismatch it shows one "recalculate"
 * message and returns -1. Clc_Ttl fills those same boxes from the grid, branching on the product
 * edition (US or Canada) for tax and retention figures, then clears RequiresCalculation. Resize
 * calls CompressTheForm to lay out the top and footer columns. The grid key handler shows field
 * history on F12, opens a pick list on F8, and re-zeroes overridden retention cells after Delete
 * or Ctrl+X.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using NorveTor.ORM.BO;
using NorveTor.ORM.BO.Classes;
using ZalriRix.DataAccess;
using ZalriRix.DropDownManager;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Flush;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.LicensingHelperBase;
using System.Windows.Interop;
namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_7
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Returns 0 when the grid and footer agree, or -1 after a message. CalcTtl is compared
		/// with a different per-row sum chosen by LstClc: 1 uses the rounded col7*col17/100
		/// amounts, 2 uses cols 8+9+14 plus the rate check. Any other value skips both comparisons.
		/// The indexing below needs AmountCols to return columns 5 through 19; a missing column
		/// throws KeyNotFoundException.
		/// </summary>
		private int Vfy_Grd_Ttl(decimal CalcTtl, int LstClc)
		{
			int Vfy_Grd_Ttl = 0;
			decimal taxableTotal = 0m;
			decimal BSsTtl_SuppCanada = 0m;
			decimal NwCalcTtl_SuppCanada = 0m;
			int ChckRt_SuppCanada = 0;
			decimal SclRnd_SuppCanada = 0m;
			decimal RowRt_SuppCanada = 0m;
			decimal ijTmpRt_SuppCanada = 0m;
			int chkRw_SuppCanada = 0;
			string chkBal_SuppCanada = string.Empty;
			string ivRetRlsSqlQry = string.Empty;
			int chkRwTtl = 0;
			// Rows are scanned from 1 up to the index Fnd_Lst returns, not over every grid row.
			chkRwTtl = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(this.Grid1);
			for (int i = 1; i <= chkRwTtl; i++)
			{
				// Reading from row i to row i fetches only this row; a row with no values is
				// skipped entirely.
				ZalriRix.MasterBuilder.UIManagement.GridManager.GridColumnValues gridRowValues =
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Get(Grid1, i, i, AmountCols);
				if (gridRowValues.GridValues.Count > 0)
				{
					var columnValues = new Dictionary<int, decimal>();
					foreach (ZalriRix.MasterBuilder.UIManagement.GridManager.GridColumnValues.GridValue gridCell in gridRowValues.GridValues)
					{
						// Dictionary.Add throws if the same column comes back twice for one row.
						columnValues.Add(gridCell.Column, ZalriRix.StringUtilities.MBString.Str_Num_Val(gridCell.CellText));
					}
					// The first failed row check sets the flag and stops the scan. After that,
					// only the Text1[20] check and the final message still run, because every
					// other branch needs the flag at 0.
					if (columnValues[5] + columnValues[6] != columnValues[7])
					{
						chkRw_SuppCanada = -1;
						break;
					}
					// Rows whose col7 is zero skip every remaining check and add nothing to the
					// accumulators.
					if (columnValues[7] != 0m)
					{
						// When col 30 starts with "Y" (the marker the key handler pairs with col
						// 11), col 11 keeps its own value. Otherwise it must match, for example
						// (100 + 50) * 10 / 100 = 15.00.
						if (!Grid1.get_TextMatrix(i, 30).StartsWith("Y"))
						{
							if (ZalriRix.NumberUtilities.MBNumber.Rnd_Num((columnValues[8] + columnValues[9]) * columnValues[10] / 100m, 2) != columnValues[11])
							{
								chkRw_SuppCanada = -1;
								break;
							}
						}
						if (columnValues[12] + columnValues[13] != columnValues[14])
						{
							chkRw_SuppCanada = -1;
							break;
						}
						if (columnValues[11] + columnValues[15] != columnValues[19])
						{
							chkRw_SuppCanada = -1;
							break;
						}

						// These sums are only used by the LstClc switch below: col 9 and the
						// scaled amounts for case 1, and cols 8+9+14 for case 2.
						BSsTtl_SuppCanada += columnValues[9];
						// Example: col7 1000 and col17 12.345 give 123.45 after rounding to 2
						// places.
						SclRnd_SuppCanada = columnValues[7] * columnValues[17] / 100m;
						SclRnd_SuppCanada = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(SclRnd_SuppCanada, 2);
						NwCalcTtl_SuppCanada += SclRnd_SuppCanada;
						ijTmpRt_SuppCanada += columnValues[8] + columnValues[9] + columnValues[14];
						// The division is safe because col7 is non-zero here. Example: col16 250
						// over col7 1000 gives 25.00, which is flagged when col17 falls outside
						// 24.9 to 25.1. The flag does not stop the loop and only matters in case
						// 2.
						RowRt_SuppCanada = 100m * (columnValues[16] / columnValues[7]);
						RowRt_SuppCanada = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(RowRt_SuppCanada, 2);
						if (RowRt_SuppCanada < columnValues[17] - 0.1m || RowRt_SuppCanada > columnValues[17] + 0.1m)
						{
							ChckRt_SuppCanada = -1;
						}
					}
				}
			}
			// Runs whatever LstClc is, and even after a row failure, so a stale Text1[20] is
			// always caught.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[20].Text) != ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 7))
			{
				chkRw_SuppCanada = -1;
			}
			if (chkRw_SuppCanada == 0)
			{

				switch (LstClc)
				{
					case 1:
						{
							// The non-short-circuit | evaluates both sides, but the outcome is the
							// same as ||.
							if (NwCalcTtl_SuppCanada != CalcTtl | BSsTtl_SuppCanada != ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[22].Text))
							{
								chkRw_SuppCanada = -1;
							}

							break;
						}

					case 2:
						{

							if (ijTmpRt_SuppCanada != CalcTtl | ChckRt_SuppCanada == -1)
							{
								chkRw_SuppCanada = -1;
							}

							if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[21].Text) != ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 8))
							{
								chkRw_SuppCanada = -1;
							}
							if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[22].Text) != ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 9))
							{
								chkRw_SuppCanada = -1;
							}
							if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[23].Text) != ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 14))
							{
								chkRw_SuppCanada = -1;
							}
							// An overridden retention total is kept by Clc_Ttl instead of the col
							// 19 sum, so it is exempt from this check.
							if (!chkRetentionTotalOverridden.Checked && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[27].Text) != ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 19))
							{
								chkRw_SuppCanada = -1;
							}
							break;
						}
				}
			}
			// US edition only. The taxable total is rebuilt the same way Clc_Ttl builds Text1[31]:
			// col9 + col13 for rows whose col 21 starts with "Y". The sum includes rows with zero
			// col7.
			if (chkRw_SuppCanada == 0 && ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
			{
				for (int i = 1; i <= chkRwTtl; i++)
				{
					// Taking at most the cell's length means an empty cell yields "" instead of
					// throwing.
					if (Grid1.get_TextMatrix(i, 21).Substring(0, System.Math.Min(Grid1.get_TextMatrix(i, 21).Length, 1)) == "Y")
					{
						taxableTotal += ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 9)) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 13));
					}
				}
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[31].Text) != taxableTotal)
				{
					chkRw_SuppCanada = -1;
				}
			}
			// The message is shown once, however many checks failed.
			if (chkRw_SuppCanada == -1)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to recalculate the grid before continuing!");
				Vfy_Grd_Ttl = -1;
			}
			return Vfy_Grd_Ttl;
		}


		/// <summary>
		/// Fills the footer text boxes from the grid. Later steps read back boxes written earlier
		/// in the method (for example 24 and 20 for the percentage, 31/32/29 for the tax total, 43
		/// for the balance), so the order of the blocks matters. Values are formatted with
		/// Str_Fmt_Num, except the Canada tax boxes, which use Str_Fmt_Cur.
		/// </summary>
		private void Clc_Ttl(Connection connection)
		{
			decimal BsTtl = 0;
			decimal ComRetAmt = 0;
			decimal ThisPayApp = 0;
			string ProRetAmt = string.Empty;
			decimal SecondaryHoldPct = 0;
			decimal RetainageThisInvoice = 0;
			decimal StoredRetainage = 0;
			decimal Retainage = 0;
			decimal TxTtl = 0;
			decimal Ijt = 0;
			decimal liAmountPrecision = 0;
			var previousTxRt = new decimal();
			// LstClc, previousTxRt and liAmountPrecision are never set in this method, so
			// Lgr_Clc_Stx receives them as zero.
			int LstClc = 0;
			decimal RltTtl = 0;
			decimal BofRl = 0;
			decimal wOtx_Ttl = 0;
			decimal wBtx_Ttl = 0;
			decimal ijTtl_Qc = 0;
			decimal ijRt_Ttl = 0;
			decimal ijRtn_Qc = 0;
			decimal ijWs_Qc = 0;
			// Each column total goes into one box and is mirrored into a second one. Vfy_Grd_Ttl
			// later compares boxes 20, 21, 22 and 23 with the totals of columns 7, 8, 9 and 14.
			Text1[6].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 5), 0);
			Text1[55].Text = Text1[6].Text;
			Text1[19].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 6), 0);
			Text1[60].Text = Text1[19].Text;
			Text1[20].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 7), 0);
			Text1[65].Text = Text1[20].Text;
			Text1[21].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 8), 0);
			Text1[51].Text = Text1[21].Text;
			Text1[22].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 9), 0);
			Text1[56].Text = Text1[22].Text;
			Text1[23].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 14), 0);
			Text1[61].Text = Text1[23].Text;
			Text1[24].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 16), 0);
			Text1[66].Text = Text1[24].Text;
			// The percentage is only computed when Text1[20] is positive, which avoids dividing by
			// zero. Otherwise boxes 26 and 52 keep their earlier text.
			if (MBString.Str_Num_Val(Text1[20].Text) > 0m)
			{
				decimal prctRet = 100m * MBString.Str_Num_Val(Text1[24].Text) / MBString.Str_Num_Val(Text1[20].Text);
				// Example: 50 over 1000 gives 5.00. A ratio such as 0.003 is shown as blank
				// instead of 0.00.
				if (prctRet < 0.004m)
				{
					Text1[26].Text = "";
				}
				else
				{
					Text1[26].Text = MBString.Str_Fmt_Num(prctRet, 2);
				}

				Text1[52].Text = Text1[26].Text;
			}
			Text1[25].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 18), 0);
			Text1[57].Text = Text1[25].Text;

			// Skip replacement of the retention total when it has been overridden.  Instead,
			// use the saved value.
			if (!chkRetentionTotalOverridden.Checked)
			{
				Text1[27].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 19), 0);
				Text1[62].Text = Text1[27].Text;
			}
			else
			{
				// With an overridden total, Canada treats box 62 as the source and copies it into
				// 27. Other editions copy 27 into 62.
				if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
				{
					Text1[27].Text = Text1[62].Text;
				}
				else
				{
					Text1[62].Text = Text1[27].Text;
				}
			}


			if (chkRetentionTotalOverridden.Checked)
			{
				if (Text1[27].Text.Length == 0)
				{
					// A blank overridden box is shown as 0.00, so it does not stay empty.
					Text1[27].Text = "0.00";
				}
				if (Text1[62].Text.Length == 0)
				{
					Text1[62].Text = "0.00";
				}
			}

			// This loop covers every row up to Rows - 1, unlike the Fnd_Lst limit used by
			// Vfy_Grd_Ttl.
			for (int i = 1; i <= Grid1.Rows - 1; i++)
			{
				if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
				{
					// US
					if (Grid1.get_TextMatrix(i, 21).Substring(0, System.Math.Min(Grid1.get_TextMatrix(i, 21).Length, 1)) == "Y")
					{
						// Col9 + col13 is split by the first letter of col 21: "Y" goes into the
						// taxable sum, anything else (including blank) into the other sum.
						wBtx_Ttl = wBtx_Ttl + MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 9)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 13));
					}
					else
					{
						wOtx_Ttl = wOtx_Ttl + MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 9)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 13));
					}
				}
				else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
				{
					// Canada
					// 7.0031 
					CalculateCanadaSalesTaxForGridRow(i);

					// Need to know the total invoice for this row
					var rowTotal = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 9)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 13));
					if (rowTotal != 0m)
					{
						var gridTaxableAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 19));
						var retentionThisDraw = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 20));
						// Example: a row total of 1000, col19 1100 and col20 150 give 1000 - (1100
						// - 150) = 50.
						var retentionOnCurrentDraw = rowTotal - (gridTaxableAmount - retentionThisDraw);
						decimal Is_Rrz_rt = 0;
						// A row can count in several sums. The col 24 sum also adds to ijWs_Qc,
						// but only the part already counted through col 22, because Is_Rrz_rt
						// stays 0 otherwise.
						if (Grid1.get_TextMatrix(i, 22).StartsWith("Y"))
						{
							ijRt_Ttl = ijRt_Ttl + retentionOnCurrentDraw;
							Is_Rrz_rt = retentionOnCurrentDraw;
						}
						if (Grid1.get_TextMatrix(i, 24).StartsWith("Y"))
						{
							ijTtl_Qc = ijTtl_Qc + retentionOnCurrentDraw;
							ijWs_Qc = ijWs_Qc + Is_Rrz_rt;
						}
						if (Grid1.get_TextMatrix(i, 26).StartsWith("Y"))
						{
							ijRtn_Qc = ijRtn_Qc + retentionOnCurrentDraw;
						}
					}
				}
			}
			if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
			{
				Text1[31].Text = MBString.Str_Fmt_Num(wBtx_Ttl, 0);
				Text1[32].Text = MBString.Str_Fmt_Num(wOtx_Ttl, 0);
			}

			if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
			{
				// Tax is only computed when the taxable total is non-zero; otherwise boxes 29 and
				// 69 are blank. The call passes the period and year currently shown on the
				// toolbar.
				if (wBtx_Ttl != 0)
				{
					Ijt = LedgerProcessor.Lgr_Clc_Stx(connection,
								wBtx_Ttl,
								MBString.Str_Num_Val(Text1[7].Text),
								MBString.Str_Num_Val(Text1[14].Text),
								"3-2",
								LstClc,
								previousTxRt,
								liAmountPrecision,
								mbToolBar1.GetPeriodNumberFromButton(),
								mbToolBar1.GetPostingYearNumberFromButton());
					Text1[29].Text = MBString.Str_Fmt_Num(Ijt, 0);
				}
				else
				{
					Text1[29].Text = "";
				}

				Text1[69].Text = Text1[29].Text;

				// Box 34 is the sum of the taxable, other and tax boxes, read back as numbers.
				TxTtl = MBString.Str_Num_Val(Text1[31].Text) + MBString.Str_Num_Val(Text1[32].Text) + MBString.Str_Num_Val(Text1[29].Text);
				Text1[34].Text = MBString.Str_Fmt_Num(TxTtl, 0);
				Text1[70].Text = Text1[34].Text;
			}

			/// JOB / PHASE WORK
			Retainage = MBString.Str_Num_Val(Text1[9].Text);
			// Editions other than US and Canada leave StoredRetainage at 0.
			if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
			{
				StoredRetainage = MBString.Str_Num_Val(Text1[27].Text);
			}
			else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
			{
				StoredRetainage = MBString.Str_Num_Val(Text1[62].Text);
			}

			RetainageThisInvoice = MBString.Str_Num_Val(Text1[2].Text);
			SecondaryHoldPct = MBString.Str_Num_Val(Text1[41].Text);
			// US with positive Retainage: when the stored amount is below Retainage, both boxes
			// show the stored amount. Otherwise box 42 shows Retainage, and box 43 may add a
			// secondary amount.
			if (Retainage > 0 && ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
			{
				decimal NextPayApp = 0;
				decimal RetGrtrOfHere = 0;
				if (StoredRetainage < Retainage)
				{
					ProRetAmt = MBString.Str_Fmt_Num(StoredRetainage, 0);
					Text1[42].Text = ProRetAmt;
					Text1[43].Text = ProRetAmt;
				}
				else
				{
					Text1[42].Text = MBString.Str_Fmt_Num(Retainage, 0);
					if (SecondaryHoldPct > 0)
					{
						// A zero primary rate would divide by zero below, so a warning is shown
						// and box 43 copies box 42 instead.
						if (RetainageThisInvoice == 0)
						{
							Text1[43].Text = Text1[42].Text;
							string retentionTerm = "retention";
							if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
							{
								retentionTerm = "holdback";
							}

							MBMessageBox.mbMsgBox("Unable to calculate secondary " + retentionTerm + " amount. No primary " + retentionTerm + " rate found!", 48);
						}
						else
						{
							// Example: stored 1500, Retainage 1000, primary rate 10 and secondary
							// 5 give 500 / 0.10 = 5000, then 5000 * 0.05 = 250, so box 43 shows
							// 1250.
							NextPayApp = StoredRetainage - Retainage;
							RetGrtrOfHere = NextPayApp / (RetainageThisInvoice / 100);
							ThisPayApp = RetGrtrOfHere * (SecondaryHoldPct / 100);
							ComRetAmt = Retainage + ThisPayApp;
							Text1[43].Text = MBString.Str_Fmt_Num(ComRetAmt, 0);
						}
					}
					else
					{
						Text1[43].Text = Text1[42].Text;
					}
				}
			}
			else
			{
				// Canada, other editions, and a Retainage of zero or less all show the stored
				// amount in both boxes.
				ProRetAmt = MBString.Str_Fmt_Num(StoredRetainage, 0);
				Text1[42].Text = ProRetAmt;
				Text1[43].Text = ProRetAmt;
			}
			if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
			{
				// Other editions leave BofRl at 0. Canada reads box 66, the mirror of box 24, and
				// also writes box 43 minus box 39 into box 67.
				BofRl = MBString.Str_Num_Val(Text1[24].Text) - MBString.Str_Num_Val(Text1[43].Text);
			}
			else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
			{
				Text1[67].Text = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Text1[43].Text) - MBString.Str_Num_Val(Text1[39].Text), 0);
				BofRl = MBString.Str_Num_Val(Text1[66].Text) - MBString.Str_Num_Val(Text1[43].Text);
			}
			Text1[36].Text = MBString.Str_Fmt_Num(BofRl, 0);
			// Box 37 is Text1[20] minus BofRl; box 28 (mirrored into 68) is BofRl minus box 40.
			BsTtl = MBString.Str_Num_Val(Text1[20].Text) - BofRl;
			Text1[37].Text = MBString.Str_Fmt_Num(BsTtl, 0);
			RltTtl = BofRl - MBString.Str_Num_Val(Text1[40].Text);
			Text1[28].Text = MBString.Str_Fmt_Num(RltTtl, 0);
			Text1[68].Text = Text1[28].Text;

			if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
			{
				// 7.0031
				// Retainage and holdback tax calculations are processed in a different
				// manner for Canada.
				Text1[58].Text = MBString.Str_Fmt_Cur(ijRt_Ttl);
				// GST is rounded to cents away from zero. The compounded PST below is computed on
				// the GST of the amounts that also carry PST.
				var gstTax = Math.Round(ijRt_Ttl * gstRate / 100, 2, MidpointRounding.AwayFromZero);
				Text1[59].Text = MBString.Str_Fmt_Cur(gstTax);
				// Example: ijTtl_Qc 100, ijWs_Qc 100, GST 5 and PST 9.975 give a base of 105, and
				// PST 10.47375 before Str_Fmt_Cur formats it. The GST added here is not rounded.
				if (isPstCompounded && ijWs_Qc != 0)
				{
					decimal for_hst = ijWs_Qc * gstRate / 100;
					Text1[53].Text = MBString.Str_Fmt_Cur(ijTtl_Qc + for_hst);
					Text1[54].Text = MBString.Str_Fmt_Cur((ijTtl_Qc + for_hst) * pstRate / 100);
				}
				else
				{
					Text1[53].Text = MBString.Str_Fmt_Cur(ijTtl_Qc);
					Text1[54].Text = MBString.Str_Fmt_Cur(ijTtl_Qc * pstRate / 100);
				}
				Text1[63].Text = MBString.Str_Fmt_Cur(ijRtn_Qc);
				Text1[64].Text = MBString.Str_Fmt_Cur(ijRtn_Qc * hstRate / 100);
				// The tax total adds the formatted boxes 54, 59 and 64 as read back, so it matches
				// what is displayed. It is then copied into 29, and the grand total into 34,
				// taking the place of the US-only values.
				Text1[69].Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Text1[54].Text) + MBString.Str_Num_Val(Text1[59].Text) + MBString.Str_Num_Val(Text1[64].Text));
				Text1[29].Text = Text1[69].Text;
				Text1[70].Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Text1[68].Text) + MBString.Str_Num_Val(Text1[69].Text));
				Text1[34].Text = Text1[70].Text;
			}
			// These are set only after every footer box has been written.
			Changes = -1;
			RequiresCalculation = false;
		}

		/// <summary>
		/// Acts only on user, Task Manager and Windows-shutdown closes. Frm_Ext_Msg is given the
		/// IsRecordChanged result. Code 2 cancels the close; code 6 saves, then cancels if the
		/// record is still changed; any other code lets the close go ahead.
		/// </summary>
		private void Frm3_7_FormClosing(object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			// Despite its name, this variable holds the close reason, not a cancel flag.
			System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;

			// Bug# 53165 -
			// Reducing the trip points that cause this procedure to be called by removing km_UnloadMode.Unload_Mode
			// and km_UnloadMode.MDIFormControlBox.

			if (Cancel == System.Windows.Forms.CloseReason.WindowsShutDown || Cancel == System.Windows.Forms.CloseReason.TaskManagerClosing || Cancel == System.Windows.Forms.CloseReason.UserClosing)
			{
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						//Prompt the user to save grid changes and cancel the close
						eventArgs.Cancel = true;
						break;
					case 6:
						//User chose yes so save changes before closing
						Mnu_Save_Click(Mnu_Save, eventArgs);
						//We shouldn't be making it here if they canceled the close,
						//But just to be safe, only close the form if they saved
						if (IsRecordChanged() != 0)
						{
							eventArgs.Cancel = true;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Skipped while components are still being initialized. Turning Redraw off around Grd_Scrl
		/// keeps the grid from repainting during the scroll update.
		/// </summary>
		private void Frm3_7_Resize(object eventSender, System.EventArgs eventArgs)
		{
			if (isInitializingComponent)
			{
				return;
			}

			Grid1.Redraw = false;

			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);

			Grid1.Redraw = true;

			_udfMan.IsParentMaximized = WindowState == System.Windows.Forms.FormWindowState.Maximized;

			// The UDF_Frm needs to be resized in
			// relation to the parent form.
			if (_udfMan.IsBoltedEntryScreen)
			{
				if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
				{
					if (customFields != null)
					{
						customFields.Close();
						customFields = null;
						_udfMan.SaveDocking(false);
					}
				}
				else
				{
					if (customFields != null)
					{
						customFields.Left = Left + Width;
						customFields.Top = Top;
						if (customFields.Height > Height)
						{
							customFields.Height = Height;
						}
					}
				}
			}

			// The window title is rebuilt after the layout, using the new width.
			CompressTheForm();
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void Frm3_7_LocationChanged(object eventSender, System.EventArgs eventArgs)
		{
			// Also skipped until HasLoaded, so moves made during setup are ignored. After that, a
			// visible docked custom-fields window follows the form's right edge.
			if (isInitializingComponent || !HasLoaded)
			{
				return;
			}

			// move any docked window
			if (_udfMan.IsBoltedEntryScreen && customFields != null)
			{
				if (customFields.Visible)
				{
					customFields.Left = Left + Width;
					customFields.Top = Top;
				}
			}
		}

		/// <summary>
		/// Recomputes widths and positions of the top and footer text boxes from the form width.
		/// Each position is chained from the box to its left, so the order of the assignments
		/// matters.
		/// </summary>
		private void CompressTheForm()
		{
			int remainder = 0;
			int numberOfColumns = 3;
			// The deficit is negative when the form is wider than its design width, which widens
			// the top boxes. It is split evenly across three columns using integer division.
			int formWidthDeficit = formDesignWidth - Width;
			int dividedWidthDeficit = formWidthDeficit / numberOfColumns;

			int fixedSizingAdjustmentWhenNarrowingColumns = 4;
			int spacingColumnAdjustment = 3;
			int dividedSizingAdjustment = fixedSizingAdjustmentWhenNarrowingColumns + spacingColumnAdjustment;

			// Example: Width minus the minimum width = 20 gives 20 / 7 = 2 with remainder 6, so
			// all six "+1" steps below apply. With Width below the minimum, the surplus and
			// remainder are negative and no "+1" applies.
			int dividedWidthSurplus = (Width - formDesignMinimumWidth) / dividedSizingAdjustment;

			// For the middle column of the footer
			int middleColumnExpansion = (Width - formDesignMinimumWidth) / dividedSizingAdjustment;
			// Example with a maximum of 10 and an extra width of 100: 100 / 7 = 14, gainedBack = 4
			// * 3 = 12, the middle is capped at 10, and the surplus becomes 14 + 12 / 4 = 17. In
			// this branch remainder stays 0.
			if (middleColumnExpansion > maximumLabelExpansionAmount)
			{
				var gainedBack = (middleColumnExpansion - maximumLabelExpansionAmount) * spacingColumnAdjustment;
				middleColumnExpansion = maximumLabelExpansionAmount;
				dividedWidthSurplus = dividedWidthSurplus + (gainedBack / fixedSizingAdjustmentWhenNarrowingColumns);
				dividedSizingAdjustment = fixedSizingAdjustmentWhenNarrowingColumns;
			}
			else
			{
				// Make remainder account for the middle column not expanding at all
				Math.DivRem(Width - formDesignMinimumWidth, dividedSizingAdjustment, out remainder);
			}

			// Description and "Use buyer as payee" field for column one of the top area
			Text1[7].Width = textBoxDesignWidth - dividedWidthDeficit;
			Text1[30].Width = textBoxDesignWidth - dividedWidthDeficit;
			// Notes field for column one if the top area
			Text1[1].Width = textBoxDesignWidth - dividedWidthDeficit;

			// Column two of the top area fields
			Text1[4].Width = mediumTextBoxDesignWidth - dividedWidthDeficit;
			Text1[11].Width = mediumTextBoxDesignWidth - dividedWidthDeficit;
			Text1[10].Width = mediumTextBoxDesignWidth - dividedWidthDeficit;
			Text1[12].Width = mediumTextBoxDesignWidth - dividedWidthDeficit;
			Text1[13].Width = mediumTextBoxDesignWidth - dividedWidthDeficit;

			// Column two of the top area fields
			Text1[35].Width = mediumTextBoxDesignWidth - dividedWidthDeficit;

			// Second column of the top area
			var fieldLeft = Text1[7].Left + Text1[7].Width + spaceBeforeColumnTwo;
			Text1[4].Left = fieldLeft;
			Text1[11].Left = fieldLeft;
			Text1[10].Left = fieldLeft;
			Text1[12].Left = fieldLeft;
			Text1[13].Left = fieldLeft;

			// Third column of the top area
			var frameLeft = Text1[4].Left + Text1[4].Width + spaceBeforeColumnThree;
			Text1[35].Left = frameLeft;

			// "Change Order As" label and combo jog
			Frame3.Left = Text1[35].Right - Frame3.Width;

			// Col1 on the lower form
			var narrowAmountFieldWidth = footerFieldMininumSize + dividedWidthSurplus;
			// The remainder pixels are handed out one per step, first to the four width groups and
			// then to the two left positions.
			narrowAmountFieldWidth += (remainder >= 1) ? 1 : 0;
			Text1[38].Width = narrowAmountFieldWidth;
			Text1[21].Width = narrowAmountFieldWidth;
			Text1[26].Width = narrowAmountFieldWidth;
			Text1[29].Width = narrowAmountFieldWidth;
			Text1[50].Width = narrowAmountFieldWidth;
			Text1[51].Width = narrowAmountFieldWidth;
			Text1[68].Width = narrowAmountFieldWidth;

			// Col2 on the lower form
			var wideFieldWidth = footerFieldMininumSize + dividedWidthSurplus;
			wideFieldWidth += (remainder >= 2) ? 1 : 0;
			Text1[6].Width = wideFieldWidth;
			Text1[22].Width = wideFieldWidth;
			Text1[25].Width = wideFieldWidth;
			Text1[31].Width = wideFieldWidth;
			Text1[55].Width = wideFieldWidth;
			Text1[56].Width = wideFieldWidth;
			Text1[52].Width = wideFieldWidth;
			Text1[58].Width = wideFieldWidth;
			Text1[59].Width = wideFieldWidth;
			Text1[67].Width = wideFieldWidth;

			// Col3 on the lower form
			var wideFieldWidth2 = footerFieldMininumSize + dividedWidthSurplus;
			wideFieldWidth2 += (remainder >= 3) ? 1 : 0;
			Text1[19].Width = wideFieldWidth2;
			Text1[23].Width = wideFieldWidth2;
			Text1[27].Width = wideFieldWidth2;
			Text1[32].Width = wideFieldWidth2;
			Text1[60].Width = wideFieldWidth2;
			Text1[61].Width = wideFieldWidth2;
			Text1[57].Width = wideFieldWidth2;
			Text1[53].Width = wideFieldWidth2;
			Text1[54].Width = wideFieldWidth2;
			Text1[69].Width = wideFieldWidth2;

			// The total amount field
			var wideFieldWidth3 = footerFieldMininumSize + dividedWidthSurplus;
			wideFieldWidth3 += (remainder >= 4) ? 1 : 0;
			Text1[20].Width = wideFieldWidth3;
			Text1[24].Width = wideFieldWidth3;
			Text1[28].Width = wideFieldWidth3;
			Text1[34].Width = wideFieldWidth3;
			Text1[65].Width = wideFieldWidth3;
			Text1[66].Width = wideFieldWidth3;
			Text1[62].Width = wideFieldWidth3;
			Text1[63].Width = wideFieldWidth3;
			Text1[64].Width = wideFieldWidth3;
			Text1[70].Width = wideFieldWidth3;

			// Col2 of the lower form controls
			var locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm = Text1[38].Left + Text1[38].Width + spaceBetweenFooterColumns + middleColumnExpansion;
			locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm += (remainder >= 5) ? 1 : 0;
			Text1[6].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[22].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[25].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[31].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[55].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[56].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[52].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[58].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[59].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;
			Text1[67].Left = locationOfFieldsInColumnTwoOfTheLowerHalfOfTheForm;

			// Col3 of the lower form controls
			var locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm = Text1[6].Left + Text1[6].Width + spaceBetweenFooterColumns + middleColumnExpansion;
			locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm += (remainder >= 6) ? 1 : 0;
			Text1[19].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[23].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[27].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[32].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[60].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[61].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[57].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[53].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[54].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;
			Text1[69].Left = locationOfFieldsInColumnThreeOfTheLowerHalfOfTheForm;

			// Total column fields on the lower form
			var locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm = Text1[19].Left + Text1[19].Width + spaceBetweenFooterColumns + middleColumnExpansion + 6;
			// The total column is right-aligned 12 DPI-scaled pixels inside the grid's right edge
			// when Text1[20] is narrower than its MaximumSize, or when it would overrun that edge.
			// Otherwise it keeps the chained position plus 6.
			if (Text1[20].Width < Text1[20].MaximumSize.Width || locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm + Text1[20].Width > Grid1.Right - (int)(12 * GlobalConstants.dpiFactor))
			{
				locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm = Grid1.Right - (int)(12 * GlobalConstants.dpiFactor) - Text1[20].Width;
			}

			Text1[20].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[24].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[28].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[34].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[65].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[66].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[62].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[63].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[64].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;
			Text1[70].Left = locationOfFieldsInColumnFourOfTheLowerHalfOfTheForm;

		}

		/// <summary>
		/// Removes the handlers from each top-level menu item, disposes the popup and drop-down
		/// manager, unregisters the form, resets the shared WndSql and WndSrc globals, and closes
		/// and disposes the custom-fields window if there is one.
		/// </summary>
		private void Frm3_7_Closed(object eventSender, System.EventArgs eventArgs)
		{
			// BUG #87282
			// this dynamically adds menu item handlers when clicked and dynamically removes itself when clicked once
			// This adds memory that is not removed so we need to manually remove it
			foreach (System.Windows.Forms.ToolStripMenuItem item in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(item);
			}
			popup.Dispose();
			_dropMan.Dispose();
			FormManager.Frm_Unl_Glb(this);
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;

			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}
		}

		private void Grid1_ColResize(object eventSender, System.EventArgs eventArgs)
		{
			// The column buttons and the edit box are re-aligned after any column width change.
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_ColumnHeaderDblClick(object eventSender, System.EventArgs eventArgs)
		{
			// Grd_Srt can update sortedEditableGridWithLineNum through ref; the multi-selection is
			// then cleared and the current row and header are repainted.
			GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_DblClick(object eventSender, System.EventArgs eventArgs)
		{
			// A double-click in column 1 acts like a click on Btn_Gtx[3]; any other column uses
			// Grd_Dbc.
			if (Grid1.Col == 1)
			{
				int ndx = 3;
				Btn_Gtx_Click(Btn_Gtx[ndx], eventArgs);
			}
			else
				GridManager.Grd_Dbc(Grid1, Text2);
		}

		private void Grid1_Enter(object eventSender, System.EventArgs eventArgs)
		{
			// The shared WndSql global is cleared before the grid takes focus through Grd_Gfc.
			GlobalConstants.WndSql = "";
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(Grid1);
		}
		private void Grid1_EnterCell(object eventSender, System.EventArgs eventArgs)
		{
			// Captures the cell's text as it was on entry.
			EntDta = Grid1.CtlText;
		}

		private void Grid1_KeyDownEvent(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			var rtnMesg = 0;

			// F12 only acts on a cell with change history. It also marks the key handled and
			// returns, so none of the handling below runs.
			if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				int rowIdColumn = Grid1.Cols - 1;  // Always the last column in the grid
				var columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
				// History entries are matched on the row id kept in the last grid column and on
				// the data field bound to the current column.
				var logItems = gridHistories.FindAll((x) => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
				if(logItems.Count > 0)
				{
					RecordHistory.ShowFieldHistory(logItems, logItems[0].DataField, "Row", Grid1.Row.ToString(), this);
				}
				eventArgs.Handled = true;
				return;
			}

			// F8 opens the pick list only for a single-cell selection. The connection is disposed
			// when Pck_Lst returns.
			if (eventArgs.KeyCode == System.Windows.Forms.Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(connection);
				}
			}
			else
				
			{

				// US 6630 - Delete overridden retentions
				// Get the start/end row of a multicell selection
				var startRow = Grid1.Row;
				var endRow = Grid1.RowSel;

				var deletedOverriddenCells = false;
				// && binds tighter than ||, so Ctrl+X qualifies even when Grd_Edt returns false,
				// while Delete needs it to return true.
				if (GridManager.Grd_Edt(Grid1, false) && eventArgs.KeyCode == System.Windows.Forms.Keys.Delete
					|| eventArgs.Modifiers == System.Windows.Forms.Keys.Control && eventArgs.KeyCode == System.Windows.Forms.Keys.X)
				{
					// Is a retainage cell?
					if (Grid1.Col == 11 || Grid1.Col == 15)
					{
						// SetOverriddenGridCells(true) is called before Grd_Dwn carries out the
						// key.
						SetOverriddenGridCells(true);
						deletedOverriddenCells = true;
					}
				}

				GridManager.Grd_Dwn(ref rtnMesg, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], FormManager.FindJobAndPhase(this, Text2));

				// Recalculate overridden retentions
				if (deletedOverriddenCells)
				{
					// After the delete, an emptied retention cell in a row flagged "Y" (col 30 for
					// col 11, col 31 for col 15) is set to 0.00, and retention is then
					// recalculated over the selected rows.
					for (var row = startRow; row <= endRow; row++)
					{
						if ((Grid1.Col == 11 && Grid1.get_TextMatrix(row, 30).StartsWith("Y"))
							|| (Grid1.Col == 15 && Grid1.get_TextMatrix(row, 31).StartsWith("Y")))
						{
							if (Grid1.get_TextMatrix(row, Grid1.Col).Length == 0)
							{
								// Zero cell instead of deleting the value
								Grid1.set_TextMatrix(row, Grid1.Col, "0.00");
							}
						}
					}
					RecalculateRetention(startRow, endRow);
				}

				// The security indicator is refreshed after every key that reaches Grd_Dwn.
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(Grid1);
				}
			}
		}
	}
}
