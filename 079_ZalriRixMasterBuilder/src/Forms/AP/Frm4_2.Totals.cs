/*
 * Recalculates an invoice screen's line extensions, retention, taxes and totals from Grid1 cells
 * and the Text1 boxes, and holds save-time checks and toolbar wiring for the same form. The United
 * States path sums line extensions, can rewrite a sales tax row from the tax district's entity
 * rates, then derives retention, balance and amount due. The Canada path works row by row,
 * computing retention, GST, PST, HST and an RITC share with rates that SetCanadaTaxRatesFromLine
 * loads whenever a row's tax code changes. For saved records both paths switch the status combo
 * between paid and open by the balance. Vfy_Inv and Vfy_FrtVar_Acts return values that let a
 * caller stop a save, and ConfigureToolBar routes toolbar clicks to Btn_Cmd_Click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Recalculates with no rows forced, so Canada per-row amounts are recomputed only when the
		/// form-level conditions in the main overload allow it.
		/// </summary>
		private void Ttl_Clc(NorveTor.SQL.Connection connection)
		{
			Ttl_Clc(connection, new List<int>());
		}

		/// <summary>
		/// Row numbers in recalcRows take the Canada recompute branch even when the form-level test
		/// fails, and they get GST, PST and HST computed even without the Y flags in columns 19, 21
		/// and 23. The override flags in columns 20, 22, 24 and 25 still win.
		/// </summary>
		private void Ttl_Clc(NorveTor.SQL.Connection connection, List<int> recalcRows)
		{
			decimal SubTtl=0;
			decimal OurBal=0;
			decimal TtlAmt=0;
			decimal PrePayment=0;
			decimal RetAmt=0;
			decimal Paid=0;
			decimal InvAmt=0;
			decimal lineAmt=0;
			decimal taxdstEntAmount;
			string taxdstEntAccount=string.Empty;
			string taxdstEntAccounts=string.Empty;
			decimal CumTaxRte=0;
			int SalesTaxRow=0;
			decimal SalesTaxOldValue=0;
			decimal taxableAmount=0;
			
			// True when a saved record (record number above 0) is loaded; in the Canada path this
			// allows recomputing even when Text1[0] is not zero.
			bool updatingSavedInvoice = _payableInvoiceToVoid != null &&  _payableInvoiceToVoid.RecordNumber > 0;
			decimal lineTaxableAmount=0;
			decimal lineCanadaSubTotal=0;
			decimal lineCanadaRetentionAmount=0;
			
			decimal lineCanadaGstAmount=0;
			decimal lineCanadaPstAmount=0;
			decimal lineCanadaHstAmount=0;
			
			decimal lineCanadaRitcAmount=0;

			// Grid rows run from 1 through the last row that Fnd_Lst reports, so row 0 is never
			// read.
			for (int i=1; i<=UIManagement.GridManager.Fnd_Lst(Grid1); i++)
			{
				// The extension is column 5 times column 6, rounded to 2 places; for example, 3
				// and 12.50 give 37.50.
				lineAmt =MBNumber.Rnd_Num(MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 5))*MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 6)), 2);
				// Results within 0.004 of zero count as zero. Column 7 is blanked and the value is
				// left out of SubTtl, but the Canada block below still runs for that row.
				if (Math.Abs(lineAmt) > .004M)
				{
					this.Grid1.set_TextMatrix(i, 7, MBString.Str_Fmt_Cur(lineAmt));
					// Only rows listed in taxablePOLines feed the US sales tax base, and only
					// while Text1[3] has text.
					if (Text1[3].Text.Length > 0 && taxablePOLines.Contains(i))
					{
						lineTaxableAmount += lineAmt; 
					}
					
					SubTtl += lineAmt;
				}
				else
				{
					this.Grid1.set_TextMatrix(i, 7, "");
				}
				if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
				{
					decimal extendedRetentionAmt=0 ;
					decimal lineGstAmount=0;
					decimal linePstAmount=0;
					decimal lineHstAmount=0;
					decimal lineRitcAmount=0;
					
					// lastTaxCode is a field, so it carries across rows and across calls.
					// Consecutive rows with the same code in column 10 reuse the rates already
					// loaded instead of reloading them.
					if (lastTaxCode != MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 10)))
					{
						lastTaxCode = (int)(MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 10)));
						this.SetCanadaTaxRatesFromLine(connection, i);
					}					
					
					// update the calculated amounts when they are displayed and don't have an override flag
					if (((Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0) && ((MBString.Str_Num_Val(this.Text1[0].Text) == 0) || updatingSavedInvoice)) || recalcRows.Contains(i))
					{
						// When column 25 starts with Y, or Text1[4] is empty, the retention
						// already in column 8 is kept. Otherwise retention is line × RetRte / 100,
						// rounded half away from zero; for example, 1,000.00 at 10 gives 100.00.
						if (Text1[4].Text.Length > 0 && !this.Grid1.get_TextMatrix(i, 25).ToUpper().StartsWith("Y"))
						{
							extendedRetentionAmt = (Math.Round(lineAmt*RetRte/100, 2, MidpointRounding.AwayFromZero));
							if (extendedRetentionAmt != 0)
							{
								this.Grid1.set_TextMatrix(i, 8, MBString.Str_Fmt_Cur(extendedRetentionAmt));
							}
							else
							{
								this.Grid1.set_TextMatrix(i, 8, string.Empty);
							}
						}
						else
						{
							extendedRetentionAmt=MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 8));
						}
						
						// The tax base is the line net of its retention: 1,000.00 − 100.00 =
						// 900.00, which is shown in column 9 or blanked when it is zero.
						decimal taxableAmt = lineAmt - extendedRetentionAmt;
						if (taxableAmt != 0)
						{
							this.Grid1.set_TextMatrix(i, 9, MBString.Str_Fmt_Cur(taxableAmt));
						}
						else
						{
							this.Grid1.set_TextMatrix(i, 9, string.Empty);
						}
						
						// Column 20 starting with Y keeps the typed GST in column 11. Otherwise
						// GST is computed only when column 19 starts with Y or the row is forced;
						// in any other case it is 0 and the cell is blanked.
						if (!this.Grid1.get_TextMatrix(i, 20).ToUpper().StartsWith("Y"))
						{
							if (this.Grid1.get_TextMatrix(i, 19).ToUpper().StartsWith("Y") || recalcRows.Contains(i))
							{
								lineGstAmount = (Math.Round(taxableAmt*gstRate/100, 2, MidpointRounding.AwayFromZero));
							}
							else
							{
								lineGstAmount = 0;
							}
							if (lineGstAmount != 0)
							{
								this.Grid1.set_TextMatrix(i, 11, MBString.Str_Fmt_Cur(lineGstAmount));
							}
							else
							{
								this.Grid1.set_TextMatrix(i, 11, string.Empty);
							}
						}
						else
						{
							lineGstAmount=MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 11));
						}
						
						decimal taxableAmt2;
						// PST follows the same flag pattern with columns 21 and 22. With
						// isPstCompounded, this row's GST joins the base: 900 + 45 GST at 9.975
						// gives 94.26, while without compounding 900 gives 89.78.
						if (!this.Grid1.get_TextMatrix(i, 22).ToUpper().StartsWith("Y"))
						{
							taxableAmt2 = taxableAmt;
							if (isPstCompounded)
							{
								taxableAmt2+=lineGstAmount;
							}
							
							if (this.Grid1.get_TextMatrix(i, 21).ToUpper().StartsWith("Y") || recalcRows.Contains(i))
							{
								linePstAmount = (Math.Round(taxableAmt2*pstRate/100, 2, MidpointRounding.AwayFromZero));
							}
							else
							{
								linePstAmount = 0;
							}
							if (linePstAmount != 0)
							{
								this.Grid1.set_TextMatrix(i, 12, MBString.Str_Fmt_Cur(linePstAmount));
							}
							else
							{
								this.Grid1.set_TextMatrix(i, 12, string.Empty);
							}
						}
						else
						{
							linePstAmount=MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 12));
						}
						
						// HST uses the flags in columns 23 and 24, and its base is taxableAmt
						// without GST added.
						if (!this.Grid1.get_TextMatrix(i, 24).ToUpper().StartsWith("Y"))
						{
							if (this.Grid1.get_TextMatrix(i, 23).ToUpper().StartsWith("Y") || recalcRows.Contains(i))
							{
								lineHstAmount = (Math.Round(taxableAmt*hstRate/100, 2, MidpointRounding.AwayFromZero));
							}
							else
							{
								lineHstAmount = 0;
							}
							if (lineHstAmount != 0)
							{
								this.Grid1.set_TextMatrix(i, 13, MBString.Str_Fmt_Cur(lineHstAmount));
							}
							else
							{
								this.Grid1.set_TextMatrix(i, 13, string.Empty);
							}
						}
						else
						{
							lineHstAmount=MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 13));
						}
					}
					else
					{
						// When this row is not recomputed, retention and taxes are read back from
						// columns 8, 11, 12 and 13, and only column 9 is rewritten.
						extendedRetentionAmt=MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 8));
                        decimal taxableAmt = lineAmt - extendedRetentionAmt;
						if (taxableAmt != 0)
						{
							this.Grid1.set_TextMatrix(i, 9, MBString.Str_Fmt_Cur(taxableAmt));
						}
						else
						{
							this.Grid1.set_TextMatrix(i, 9, string.Empty);
						}
						lineGstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 11));
						linePstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 12));
						lineHstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(i, 13));
					}
					
					//Pull out RITC component if HST exists on selected canada tax code
					if (hstRate != 0) 
					{
						// The base amount is worked back from this row's HST. For example, HST
						// 130.00 at 13 gives a base of 1,000.00; with ritcRate 8 the RITC is
						// 80.00, which replaces the PST in column 12 and in linePstAmount.
						decimal baseHST = Math.Round(lineHstAmount / (hstRate / 100), 2, MidpointRounding.AwayFromZero);
						lineRitcAmount = Math.Round(baseHST * ritcRate / 100, 2, MidpointRounding.AwayFromZero);
						if (lineRitcAmount != 0)
						{
							this.Grid1.set_TextMatrix(i, 12, MBString.Str_Fmt_Cur(lineRitcAmount));
							linePstAmount = lineRitcAmount;
						}
					}					
					
					lineCanadaSubTotal += lineAmt;
					lineCanadaRetentionAmount += extendedRetentionAmt;
					lineCanadaGstAmount += lineGstAmount;
					
					// Whenever RITC is non-zero, linePstAmount equals lineRitcAmount, so this adds
					// zero for that row and the full PST for any other row. RITC is summed
					// separately.
					lineCanadaPstAmount += linePstAmount - lineRitcAmount;
					lineCanadaHstAmount += lineHstAmount;
					
					lineCanadaRitcAmount += lineRitcAmount;
				}
			}

			// The US total is SubTtl + Text1[26] + Text1[24] − Text1[14]. SubTtl still includes
			// the old sales tax row's extension, which is taken back out below before the
			// recomputed value is added.
			TtlAmt = SubTtl + MBString.Str_Num_Val(Text1[26].Text) + MBString.Str_Num_Val(Text1[24].Text) - MBString.Str_Num_Val(Text1[14].Text);
			if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.UnitedStates)
			{
				// Sales tax is rebuilt only when Text1[0] is zero or a displayed invoice has a
				// record number, and only if the menu option is checked, not skipped, and TaxDist
				// is set.
				if (MBString.Str_Num_Val(Text1[0].Text)==0 || (_payableInvoiceDisplayed != null && _payableInvoiceDisplayed.RecordNumber > 0))
				{
					if (this.Mnu_POSalesTax.Checked && !this.blnSkipSalesTax && TaxDist > 0)
					{
						// A result of 0 means no row matched, so no sales tax row is rewritten.
						SalesTaxRow = this.Sales_Tax_Row();
						if (SalesTaxRow > 0)
						{
							SalesTaxOldValue = MBString.Str_Num_Val(Grid1.get_TextMatrix(SalesTaxRow, 7));
							// The stale tax amount is removed first, so the recomputed one is not
							// counted twice.
							TtlAmt -= SalesTaxOldValue;
							// GetField returns the district's five entity fields as one
							// tab-separated string. The loop pops each entity with Str_Nxt_Str and
							// adds its taxrt1; for example, rates of 4 and 2.5 give CumTaxRte 6.5.
							taxdstEntAccounts = MiddleMan.GetField(connection, "taxdst","entty1,entty2,entty3,entty4,entty5",TaxDist.ToString(),"recnum");
							while (taxdstEntAccounts.Length>0)
							{
								taxdstEntAccount = MBString.Str_Nxt_Str(1, ref taxdstEntAccounts, "\t");
								taxdstEntAmount = MBString.Str_Num_Val(MiddleMan.GetField(connection,"taxent","taxrt1",taxdstEntAccount,"recnum"));
								CumTaxRte += taxdstEntAmount;
							}
							// Tax = taxable lines × CumTaxRte / 100; for example, 2,000.00 × 6.5 /
							// 100 = 130.00. A negative tax is written with quantity −1 and a
							// positive price, so column 5 × column 6 keeps the sign on the next
							// pass.
							taxableAmount = lineTaxableAmount * CumTaxRte / 100;
							if (taxableAmount >= 0)
							{
								Grid1.set_TextMatrix(SalesTaxRow, 5, "1.0000");
								Grid1.set_TextMatrix(SalesTaxRow, 6, taxableAmount.ToString("##,###,##0.000000"));
								Grid1.set_TextMatrix(SalesTaxRow, 7, MBString.Str_Fmt_Num(taxableAmount, 0));
							}
							else
							{
								Grid1.set_TextMatrix(SalesTaxRow, 5, "-1.0000");
								Grid1.set_TextMatrix(SalesTaxRow, 6, Math.Abs(taxableAmount).ToString("##,###,##0.000000"));
								Grid1.set_TextMatrix(SalesTaxRow, 7, MBString.Str_Fmt_Num(taxableAmount, 0));
							}
							// The total takes the value read back from the formatted column 7
							// rather than the unrounded taxableAmount.
							TtlAmt += MBString.Str_Num_Val(Grid1.get_TextMatrix(SalesTaxRow, 7));
						}
					}
				}

				// Ret Amt
				if (RetRte > 0 && !this.IsUserOverridingRetentionAmount())
				{
					// Retention is the total including sales tax × RetRte / 100; for example,
					// 1,130.00 at 10 gives 113.00. Results of 0.004 or less blank Text1[20] and
					// reset lastCalculatedRetentionAmount to 0. With no rate, or with a user
					// override, the number typed in Text1[20] is used instead.
					RetAmt = MBNumber.Rnd_Num(TtlAmt*RetRte/100,2);
					if (RetAmt > .004M)
					{
						Text1[20].Text = RetAmt.ToString("###,###,##0.00");
                        lastCalculatedRetentionAmount = RetAmt;
					}
					else
					{
						Text1[20].Text = "";
                        lastCalculatedRetentionAmount = 0;
					}
				}
				else
				{
					//user has explicitly entered a retentions number, so use that for the calculation
					RetAmt = MBString.Str_Num_Val(Text1[20].Text);
				}
			}

			//This rules accounts for when the amount is zero (new invoice) and the Status changes
			//NOTE: Do not move this rule above the Ttl Calc or below the Status Logic.
			if (MBString.Str_Num_Val(Text1[0].Text)==0 && ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) < 4)
			{
				//because Paid = 0, then ToPay = 0 and UnApplied = 0
				Text1[23].Text = string.Empty; //Paid
				Text1[13].Text = string.Empty; //PayAmt
				Text1[54].Text = string.Empty; //Paid
				Text1[55].Text = string.Empty; //PayAmt
			}

			if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.UnitedStates)
			{
				// Amount already applied is Text1[22] + Text1[23]. For example, a total of
				// 1,130.00 with 500.00 paid and retention 113.00 gives a balance of 630.00, and
				// SubTtl is reused as the amount due, 517.00.
				Paid = MBString.Str_Num_Val(Text1[22].Text);
				PrePayment = MBString.Str_Num_Val(Text1[23].Text);
				InvAmt = Paid + PrePayment;
				OurBal = TtlAmt - InvAmt; //Old Bal
				SubTtl = TtlAmt - InvAmt - RetAmt; //Due

				if (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0) // only change status for existing/saved records
				{
					// For saved records only, a zero balance reduces the combo to the single entry
					// "4 - Paid". A non-zero balance while the combo reads 4 restores entries 1 to
					// 3 with Open selected.
					if (OurBal == 0 && ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) != 4)
					{
						PayInvCmb[1].Items.Clear();
						PayInvCmb[1].Items.Add("4 - Paid");
						PayInvCmb[1].SelectedIndex = 0;
					}
					else if (OurBal != 0 && ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) == 4)
					{
						PayInvCmb[1].Items.Clear();
						PayInvCmb[1].Items.Add("1 - Open");
						PayInvCmb[1].Items.Add("2 - Review");
						PayInvCmb[1].Items.Add("3 - Dispute");
						PayInvCmb[1].SelectedIndex = 0;
					}
				}
				
				Text1[25].Text = MBString.Str_Fmt_Cur(TtlAmt);
				Text1[58].Text = MBString.Str_Fmt_Cur(TtlAmt);
				// When the status is paid and the record is new or saved, every payment box gets
				// the full total and the balance, due and retention boxes are blanked. The method
				// ends there.
				if (ListBoxManager.Lst_Cmb_Val(PayInvCmb[1])==4)
				{
					if (Text1[0].Text.Length == 0 || (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0)) //only change payment amounts for new or void records that are paid in full
					{
						Text1[23].Text = MBString.Str_Fmt_Cur(TtlAmt);
						Text1[54].Text = MBString.Str_Fmt_Cur(TtlAmt);
						Text1[13].Text = MBString.Str_Fmt_Cur(TtlAmt);
						Text1[55].Text = MBString.Str_Fmt_Cur(TtlAmt);
						Text1[19].Text = "";
						Text1[52].Text = "";
						Text1[22].Text = "";
						Text1[53].Text = "";
						Text1[27].Text = "";
						Text1[59].Text = "";
						Text1[20].Text = "";
						Text1[32].Text = "";
						Text1[21].Text = "";
						Text1[48].Text = "";
						return;
					}
				}
				else
				{
					// When the status is not paid, the balance and due are shown. A new record
					// (Text1[0] empty) then has its payment boxes blanked and the method ends.
					Text1[27].Text = MBString.Str_Fmt_Cur(OurBal);
					Text1[59].Text = MBString.Str_Fmt_Cur(OurBal);
					Text1[32].Text = MBString.Str_Fmt_Cur(SubTtl);
					if (Text1[0].Text.Length == 0) //new record do not auto update payment amounts - Ticket 216858/221377
					{
						Text1[22].Text = "";
						Text1[53].Text = "";
						Text1[23].Text = "";
						Text1[54].Text = "";
						Text1[13].Text = "";
						Text1[55].Text = "";
						return;
					}
				}
			}
			else if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
			{
				// Receives the PST total only when the Quebec condition below holds.
				decimal lineCanadaPstAmountQuebec = 0;

				int taxCodeForTotals = (int)MBString.Str_Num_Val(this.Text1[60].Text);
				// For a Quebec header tax code (Text1[60]) with a QST paid account in setup, the
				// PST total moves to the Quebec bucket. It then shows in Text1[62] instead of
				// Text1[45], and is grouped with GST and HST in Text1[57].
				if (BusinessLogic.CanadaSalesTax.IsTaxCodeForQuebec(connection, taxCodeForTotals) && this.taxSetupHasQSTPaidAccount)
				{
					lineCanadaPstAmountQuebec = lineCanadaPstAmount;
					lineCanadaPstAmount = 0;
				}
				// Unlike the US path, retention is subtracted inside the total. For example,
				// 1,000.00 − 100.00 + 45.00 GST + 89.78 PST gives 1,034.78, before Text1[50],
				// Text1[49] and Text1[14] are applied.
				decimal TtlAmt2 = lineCanadaSubTotal - lineCanadaRetentionAmount;
				TtlAmt2 += MBString.Str_Num_Val(this.Text1[50].Text) + MBString.Str_Num_Val(this.Text1[49].Text) - MBString.Str_Num_Val(this.Text1[14].Text);
				TtlAmt2 += lineCanadaPstAmount + lineCanadaGstAmount +  lineCanadaHstAmount  + lineCanadaPstAmountQuebec;
										
				this.Text1[41].Text =MBString.Str_Fmt_Cur(lineCanadaSubTotal);
				if (lineCanadaRetentionAmount != 0)
				{
					this.Text1[42].Text =MBString.Str_Fmt_Cur(lineCanadaRetentionAmount);
				}				
				else
				{
					this.Text1[42].Text =string.Empty;
				}
				// Text1[44] is the retention as just formatted into Text1[42], less Text1[43]. An
				// empty Text1[42] counts as zero.
				this.Text1[44].Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(this.Text1[42].Text) - MBString.Str_Num_Val(this.Text1[43].Text));
				if (lineCanadaGstAmount != 0)
				{
					this.Text1[46].Text=MBString.Str_Fmt_Cur(lineCanadaGstAmount);
				}
				else
				{
					this.Text1[46].Text=string.Empty;
				}

				if (lineCanadaPstAmount != 0)
                {
					this.Text1[45].Text=MBString.Str_Fmt_Cur(lineCanadaPstAmount);
				}
				else
				{
					this.Text1[45].Text=string.Empty;
				}
				if (lineCanadaHstAmount != 0)
				{
					this.Text1[47].Text=MBString.Str_Fmt_Cur(lineCanadaHstAmount);
				}
				else
				{
					this.Text1[47].Text=string.Empty;
				}
				
				if (lineCanadaRitcAmount != 0)
				{
					this.Text1[61].Text=MBString.Str_Fmt_Cur(lineCanadaRitcAmount);
				}
				else
				{
					this.Text1[61].Text=string.Empty;
				}
				
				if (lineCanadaPstAmountQuebec != 0)
				{
					this.Text1[62].Text=MBString.Str_Fmt_Cur(lineCanadaPstAmountQuebec);
				}
				else
				{
					this.Text1[62].Text=string.Empty;
				}
				
				
				// Text1[56] holds the net subtotal plus the non-Quebec PST, and Text1[57] holds
				// GST, HST and Quebec PST together.
				this.Text1[56].Text=MBString.Str_Fmt_Cur((lineCanadaSubTotal - lineCanadaRetentionAmount + lineCanadaPstAmount));
				this.Text1[57].Text=MBString.Str_Fmt_Cur((lineCanadaHstAmount + lineCanadaGstAmount + lineCanadaPstAmountQuebec));

				// The Canada path reads its paid and prepayment amounts from Text1[53] and
				// Text1[54], where the US path uses 22 and 23. It has no separate due figure, so
				// Text1[32] shows the balance.
				Paid = MBString.Str_Num_Val(this.Text1[53].Text);
				PrePayment = MBString.Str_Num_Val(this.Text1[54].Text);
				InvAmt = Paid + PrePayment;
				OurBal = TtlAmt2 - InvAmt; //Old Bal
				

				// The status combo follows the same balance rule as the US path, applied only to
				// saved records.
				if (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0) // only change status for existing/saved records
				{
					if (OurBal == 0 && ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) != 4)
					{
						PayInvCmb[1].Items.Clear();
						PayInvCmb[1].Items.Add("4 - Paid");
						PayInvCmb[1].SelectedIndex = 0;
					}
					else if (OurBal != 0 && ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) == 4)
					{
						PayInvCmb[1].Items.Clear();
						PayInvCmb[1].Items.Add("1 - Open");
						PayInvCmb[1].Items.Add("2 - Review");
						PayInvCmb[1].Items.Add("3 - Dispute");
						PayInvCmb[1].SelectedIndex = 0;
					}
				}
				
				Text1[58].Text = MBString.Str_Fmt_Cur(TtlAmt2);
				Text1[25].Text = MBString.Str_Fmt_Cur(TtlAmt2);
				// On paid status the form's boxes are filled and blanked in the same way as the US
				// path, and Text1[63] is also cleared.
				if (ListBoxManager.Lst_Cmb_Val(PayInvCmb[1])==4)
				{
					if (Text1[0].Text.Length == 0 || (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0)) //only change payment amounts for new or void records that are paid in full
					{
						Text1[54].Text = MBString.Str_Fmt_Cur(TtlAmt2);
						Text1[23].Text = MBString.Str_Fmt_Cur(TtlAmt2);
						Text1[55].Text = MBString.Str_Fmt_Cur(TtlAmt2);
						Text1[13].Text = MBString.Str_Fmt_Cur(TtlAmt2);
						Text1[52].Text = "";
						Text1[19].Text = "";
						Text1[53].Text = "";
						Text1[22].Text = "";
						Text1[59].Text = "";
						Text1[27].Text = "";
						Text1[32].Text = "";
						Text1[63].Text = "";
						Text1[21].Text = "";
						Text1[48].Text = "";
						return;
					}
				}
				else
				{
					Text1[59].Text = MBString.Str_Fmt_Cur(OurBal);
					Text1[27].Text = MBString.Str_Fmt_Cur(OurBal);
					Text1[32].Text = MBString.Str_Fmt_Cur(OurBal);
					if (Text1[0].Text.Length == 0) //new record - blank out the rest
					{
						Text1[53].Text = "";
						Text1[22].Text = "";
						Text1[54].Text = "";
						Text1[23].Text = "";
						Text1[55].Text = "";
						Text1[13].Text = "";
						return;
					}
				}
			}
		}

		/// <summary>
		/// Scans upward from the last row, so the bottom-most row whose column 2 contains "SALES
		/// TAX" in any letter case is returned; 0 means none matched.
		/// </summary>
		private int Sales_Tax_Row()
		{
			int l;
			int i1=0;
			for (l = UIManagement.GridManager.Fnd_Lst(Grid1); l >= 1; l += -1)
			{
				if (Grid1.get_TextMatrix(l, 2).ToUpper().IndexOf("SALES TAX") >=0)
				{
					i1 = l;
					break;
				}
			}
			return i1;
		}
		
		/// <summary>
		/// Returns 0 to let the save go on, or −1 when a matching invoice exists and the user does
		/// not answer Yes. Matching uses the invoice number padded to 20 characters with quotes
		/// doubled, the vendor number, and status below 5, excluding the record being edited.
		/// </summary>
		public int Vfy_Inv(NorveTor.SQL.Connection connection)
		{
			int returnValue=0;
			string strSQL=string.Empty;

			returnValue = 0;
			strSQL = "Select recnum " +
				"From AcpInv " +
				"Where " +
				"UCase$(InvNum) = '" + MBString.Str_Pad_Wrd(Text1[1].Text, 20, false).Replace("'", "''") + " ' " +
				"and VndNum = " + MBString.Str_Num_Val(Text1[5].Text).ToString() + " " +
				"And Status < 5"; 
			if (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0)
			{
				strSQL += " And recnum <> " + _payableInvoiceToVoid.RecordNumber.ToString();
			}
			
			ZalriRix.DataAccess.RowData readDataResult = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, strSQL);
			List<string> dataresult = readDataResult.GetFieldData();
			if (dataresult.Count > 0)
			{
				// The record number in the message is element 1 of the first result row as split
				// by ConvertToStringArray.
				if (MBMessageBox.mbMsgBox(@"This Vendor already has an invoice record (Record# " + MBString.ConvertToStringArray(dataresult[0])[1] + @") with Invoice# " + Text1[1].Text + @"." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + @"Do you want to save anyway?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question, "") != (int)DialogResult.Yes)
				{
					returnValue = -1;
				}
				else
				{
					// A Yes answer stores the vendor number and padded invoice number, joined by
					// "|", in VendorDuplicateInvoiceWarned.
					VendorDuplicateInvoiceWarned = MBString.Str_Num_Val(Text1[5].Text).ToString() + "|" + MBString.Str_Pad_Wrd(Text1[1].Text, 20, false);
				}
			}
			
			return returnValue;
		}

		/// <summary>
		/// Returns true when there is nothing to check or every check passes. Otherwise it shows a
		/// message and returns false, which stops the save.
		/// </summary>
		private bool Vfy_FrtVar_Acts(NorveTor.SQL.Connection connection)
		{
			decimal Varnc=0;
			decimal Frght=0;
			// A box's amount counts only while its back color is the window color; any other color
			// leaves the amount at 0.
			if (Text1[26].BackColor.Equals(SystemColors.Window))
			{
				Varnc = MBString.Str_Num_Val(Text1[26].Text);
			}
			if (Text1[24].BackColor.Equals(SystemColors.Window))
			{
				Frght = MBString.Str_Num_Val(Text1[24].Text);
			}
			//do nothing, but return; the case where we do not need to verify, since nothing has been entered.
			if ((Text1[26].BackColor.Equals(Text1[26].FindForm().BackColor) && Text1[24].BackColor.Equals(Text1[24].FindForm().BackColor))
				|| (Varnc == 0 && Frght == 0))
			{
				// Nothing needs checking when both boxes carry the form's back color or both
				// counted amounts are zero.
				return true;
			}
			if (!(Varnc == 0 && Frght == 0))
			{
				// Freight or variance on a record with a non-zero Text1[13] is refused.
				if (MBString.Str_Num_Val(Text1[13].Text) != 0)
				{
					MBMessageBox.mbMsgBox("Unable to save. Freight and Variance amounts cannot be added on a paid or partially paid record!");
					return false;
				}
			}
			//get the default accounts for these calculations.
			GetLgrActs(connection);
			// The checks read WipAct, DirAct, DirSub, OvrAct and OvrSub after the GetLgrActs call
			// above, and stop at the first missing account.
			if (WipAct == 0)
			{
				MBMessageBox.mbMsgBox("Unable to save. Missing WIP Cost Acct. on the Payables tab in menu 1-8, General Ledger Setup.");
				return false;
			}
			if (DirAct == 0)
			{
				MBMessageBox.mbMsgBox("Unable to save. Missing Direct Cost Acct. on the Payables tab in menu 1-8, General Ledger Setup.");
				return false;
			}
			// A subaccount is required only when the lgract record for the account has a non-zero
			// subact. Otherwise DirSub is reset to 0, so this method can change that field.
			if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", DirAct.ToString(),"recnum")) > 0)
			{
				if (DirSub == 0)
				{
					MBMessageBox.mbMsgBox("Unable to save. Missing Subaccount for Direct Cost Acct. on the Payables tab in menu 1-8, General Ledger Setup.");
					return false;
				}
			}
			else
			{
				DirSub = 0;
			}
			if (OvrAct == 0)
			{
				MBMessageBox.mbMsgBox("Unable to save. Missing O/H Cost Acct. on the Payables tab in menu 1-8, General Ledger Setup.");
				return false;
			}
			// The same subaccount rule applies to OvrAct and OvrSub.
			if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", OvrAct.ToString(),"recnum")) > 0)
			{
				if (OvrSub == 0)
				{
					MBMessageBox.mbMsgBox("Unable to save. Missing Subaccount for O/H Cost Acct. on the Payables tab in menu 1-8, General Ledger Setup.");
					return false;
				}
			}
			else
			{
				OvrSub = 0;
			}
			return true;
		}

		/// <summary>
		/// Adds four command buttons placed relative to existing buttons, then hooks the handlers.
		/// Because the buttons are added before the loops, they are wired too, and each call adds
		/// another subscription to every button.
		/// </summary>
		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAutoCost, "btnSave",
				MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveSetToPay, "btnSaveAutoCost",
				MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments",
				MBToolBar.InsertRelation.InsertBefore, false);

			foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Dta_Click;
				}
			}
			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
					item.MouseEnter += Btn_Cmd_MouseEnter;
					item.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}
			// A short-lived connection is opened only to read the current fiscal year for the
			// posting period button.
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection));
		}
		

		/// <summary>
		/// Moves focus with Frm_Nxt_Tab before testing skipBtnCmd, then dispatches on the button's
		/// Name to the matching menu handler, passing the menu item as sender. Names not listed do
		/// nothing, and only New_Rcd uses the connection.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
		{
			using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
			UIManagement.FormManager.Frm_Nxt_Tab(this);
			if (skipBtnCmd)
				return;
			switch (((System.Windows.Forms.ToolStripButton) eventSender).Name)
			{
				case "btnSave" :
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				case "btnNew" :
					New_Rcd(connection);
					break;
				case "btnRecall" :
					Mnu_Recall_Click(Mnu_Recall, eventArgs);
					break;
				case "btnFind" :
					Mnu_Find_Click(Mnu_Find, eventArgs);
					break;
				case "btnAttachments" :
					Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
					break;
				case "btnCut" :
					Mnu_Delete_Click(Mnu_Delete, eventArgs);
					break;
				case "btnCopy" :
					Mnu_Copy_Click(Mnu_Copy, eventArgs);
					break;
				case "btnPaste" :
					Mnu_Paste_Click(Mnu_Paste, eventArgs);
					break;
				case "btnPeriod" :
					Mnu_Period_Click(Mnu_Period, eventArgs);
					break;
				case "btnUserDefinedFields" :
					Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
					break;
				case "btnNotes" :
					Mnu_Notes_Click(Mnu_Notes, eventArgs);
					break;
				case "btnPrint" :
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
				case "btnSaveAutoCost" :
					Mnu_AutoCost_Click(Mnu_AutoCost, eventArgs);
					break;
				case "btnSaveSetToPay" :
					Mnu_Pay_Click(Mnu_Pay, eventArgs);
					break;
					
			}
			// On a bolted entry screen skipBtnCmd becomes true after the first dispatch, so later
			// clicks return early unless other code clears it.
			if (_udfMan.IsBoltedEntryScreen)
					skipBtnCmd= true;
			}
		}
	}
}
