/*
 * Handles the invoice form's menu commands: recalculating totals from the line grid, showing help,
 * opening the contract summary, copying the record, counting records and voiding a posted invoice.
 * Recalculation walks the grid once, accumulating line, taxable and holdback totals by product
 * edition, then writes them into the Text1 fields. Voiding runs a chain of checks (rights, period,
 * payments, status, ledger link, unsaved edits, links to other billing modules), then uses one
 * transaction to reset linked job cost rows, void the ledger entry and mark the invoice status 5.
 * VerifiedSetOpenBillingStatus must be asked before the transaction opens, and Vod_Jbc then acts
 * on its answer inside it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.HelpViewer;

using LedgerProps = ZalriRix.BusinessLogic.LedgerProps;
using MiddleMan = ZalriRix.DataAccess.MiddleMan;
using Security = ZalriRix.BusinessLogic.Security;
using static ZalriRix.Messaging.MBMessageBox;
using static ZalriRix.StringUtilities.MBString;
using static ZalriRix.MasterBuilder.UIManagement.FormManager;

using Cursor = System.Windows.Forms.Cursor;
using ColorTranslator = System.Drawing.ColorTranslator;

using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	using GL = ZalriRix.BusinessLogic.GL;
	internal partial class Frm3_2 : VbxForm
	{
		public void Mnu_Calculate_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal InvTot = 0;
				decimal RetAmt = 0;
				decimal DscAmt = 0;
				decimal StxAmt = 0;
				decimal T_Tax = 0;
				decimal ChdRec = 0;
				int SubCnt = 0;
				decimal NonTxbTot = 0;
				decimal TxbTot = 0;
				decimal LinTot = 0;
				decimal ItemCst = 0;
				decimal RetPct = 0;
				decimal DscPct = 0;
				string ClnKey = string.Empty;

				decimal subTotal = 0;
				decimal holdbackTotal = 0;
				decimal PstAmt = 0;
				decimal TaxableTPRCost = 0;
				decimal taxableTotal = 0;
				decimal salesTaxTotal = 0;
				decimal holdbackTaxable = 0;
				decimal HoldbackTPRTax = 0;
				decimal pstTaxTotal = 0;

				// Only an unsaved invoice, whose record number in Text1[0] is zero, is
				// recalculated. A saved invoice gets the message at the end instead.
				if (Str_Num_Val(Text1[0].Text) == 0)
				{
					ClnKey = Frm_Fst_Str(Text1[3]);
					DscPct = Str_Num_Val(MiddleMan.GetField(connection, "ActRec", "dsccnt", ClnKey, "recnum"));
					int LstRow;

					// In the US edition the retention percent comes from the job phase when a
					// phase is entered in Text1[8]. It falls back to the client's percent when the
					// phase has none or no phase is given.
					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
					{
						if (Text1[8].Text.Length > 0)
						{
							Dictionary<string, string> PhsKey = new Dictionary<string, string>();
							PhsKey.Add("recnum", Str_Num_Val(Text1[3].Text).ToString());
							PhsKey.Add("phsnum", Str_Num_Val(Text1[8].Text).ToString());
							RetPct = Str_Num_Val(MiddleMan.GetField(connection, "jobphs", "retain", PhsKey));

							if (RetPct == 0)
							{
								ClnKey = Frm_Fst_Str(Text1[3]);
								RetPct = Str_Num_Val(MiddleMan.GetField(connection, "ActRec", "retain", ClnKey, "recnum"));
							}
						}
						else
						{
							RetPct = Str_Num_Val(MiddleMan.GetField(connection, "ActRec", "retain", ClnKey, "recnum"));
						}
					}

					// Repainting is switched off while every row's cells are rewritten and
					// switched back on after the loop.
					Grid1.Redraw = false;

					// Rows 1 through the last filled row are processed. If Fnd_Lst returns 0 the
					// loop is skipped and every total stays zero.
					LstRow = GridManager.Fnd_Lst(Grid1);
					for (int Itm = 1; Itm <= LstRow; Itm++)
					{
						// A blank column 5 next to a filled column 6 defaults to "1.0000", so the
						// line cost equals column 6. Example: blank and "250" gives ItemCst 250.
						if (Grid1.get_TextMatrix(Itm, 5).Length == 0 && Grid1.get_TextMatrix(Itm, 6).Length > 0)
						{
							Grid1.set_TextMatrix(Itm, 5, "1.0000");
						}

						ItemCst = Str_Num_Val(Grid1.get_TextMatrix(Itm, 5)) * Str_Num_Val(Grid1.get_TextMatrix(Itm, 6));

						// A product under half a cent blanks column 7, so that line adds nothing
						// to any total below.
						if (Math.Abs(ItemCst) > 0.004M)
						{
							Grid1.set_TextMatrix(Itm, 7, Str_Fmt_Cur(ItemCst));
						}
						else
						{
							Grid1.set_TextMatrix(Itm, 7, "");
						}

						// The totals are summed from the formatted cell text, not from ItemCst, so
						// they use the same rounded value the grid shows.
						LinTot += Str_Num_Val(Grid1.get_TextMatrix(Itm, 7));

						if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
						{
							// The Substring with Math.Min avoids an exception on an empty cell. An
							// empty flag compares as "" and the line counts as non-taxable.
							if (Grid1.get_TextMatrix(Itm, 8).Substring(0, Math.Min(Grid1.get_TextMatrix(Itm, 8).Length, 1)) == "Y")
							{
								TxbTot += Str_Num_Val(Grid1.get_TextMatrix(Itm, 7));
							}
							else
							{
								NonTxbTot += Str_Num_Val(Grid1.get_TextMatrix(Itm, 7));
							}
						}
						else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
						{
							// The two per-row helpers run first, so the cells read below reflect
							// whatever they write for this row.
							CalculateCanadaHoldbackForGridRow(Itm);
							CalculateCanadaSalesTaxForGridRow(Itm);

							decimal subtotalAmount = Str_Num_Val(Grid1.get_TextMatrix(Itm, 7));
							decimal holdbackAmount = Str_Num_Val(Grid1.get_TextMatrix(Itm, 10));
							// The tax bases use the amount net of holdback. Example: subtotal 1000
							// and holdback 100 add 900 to each base whose flag in column 12, 14 or
							// 16 starts with "Y".
							decimal amountAfterHoldback = subtotalAmount - holdbackAmount;

							subTotal += subtotalAmount;
							holdbackTotal += holdbackAmount;

							if (Grid1.get_TextMatrix(Itm, 12).StartsWith("Y"))
							{
								taxableTotal += amountAfterHoldback;
							}

							salesTaxTotal += Str_Num_Val(Grid1.get_TextMatrix(Itm, 13));

							if (Grid1.get_TextMatrix(Itm, 14).StartsWith("Y"))
							{
								// pstTaxTotal collects the column 13 tax of PST-flagged rows only.
								// It is used later just when isPstCompounded is set.
								PstAmt += amountAfterHoldback;
								pstTaxTotal += Str_Num_Val(Grid1.get_TextMatrix(Itm, 13));
							}

							TaxableTPRCost += Str_Num_Val(Grid1.get_TextMatrix(Itm, 15));

							if (Grid1.get_TextMatrix(Itm, 16).StartsWith("Y"))
							{
								holdbackTaxable += amountAfterHoldback;
							}

							HoldbackTPRTax += Str_Num_Val(Grid1.get_TextMatrix(Itm, 17));
						}
					}

					Grid1.Redraw = true;

					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
					{
						if (DscPct != 0)
						{
							// A client discount percent overrides the typed discount. Example:
							// LinTot 2000 at 2% gives 40. With no percent, the amount already in
							// Text1[19] is kept.
							DscAmt = LinTot * DscPct / 100;
						}
						else
						{
							DscAmt = Str_Num_Val(Text1[19].Text);
						}
					}
					else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						if (DscPct != 0)
						{
							// The Canadian discount is taken on the total net of holdback.
							// Example: 2000 less 200 holdback at 2% gives 36.
							DscAmt = (LinTot - holdbackTotal) * DscPct / 100;
						}
						else
						{
							DscAmt = Str_Num_Val(Text1[49].Text);
						}
					}

					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
					{
						// SubCnt, ChdRec and T_Tax are still zero here. The tax is computed on
						// TxbTot for the period and year selected on the toolbar.
						StxAmt = LedgerProcessor.Lgr_Clc_Stx(connection, TxbTot, Str_Num_Val(Text1[3].Text), Str_Num_Val(Text1[9].Text), "3-2", SubCnt, ChdRec, T_Tax, mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton());

						if (RetPct != 0)
						{
							// The retention is formatted as currency and parsed back, so RetAmt
							// carries the same precision as a displayed amount.
							RetAmt = decimal.Parse(Str_Fmt_Cur(LinTot * RetPct / 100));
						}
						else
						{
							RetAmt = Str_Num_Val(Text1[20].Text);
						}

						LinTot += StxAmt;
						InvTot = LinTot - RetAmt;

						// A combo value of 4 fills one group of total fields and clears the
						// discount, retention and balance fields. Any other value does the
						// reverse.
						long CntVal = ListBoxManager.Lst_Cmb_Val(ConTyp[1]);
						if (CntVal == 4)
						{
							Text1[23].Text = Str_Fmt_Cur(LinTot);
							Text1[58].Text = Str_Fmt_Cur(LinTot);
							Text1[13].Text = Str_Fmt_Cur(LinTot);
							Text1[52].Text = Str_Fmt_Cur(LinTot);
							Text1[19].Text = "";
							Text1[49].Text = "";
							Text1[20].Text = "";
							Text1[27].Text = "";
							Text1[56].Text = "";
							Text1[32].Text = "";
						}
						else
						{
							Text1[23].Text = "";
							Text1[58].Text = "";
							Text1[13].Text = "";
							Text1[52].Text = "";
							Text1[19].Text = Str_Fmt_Num(DscAmt, 0);
							Text1[49].Text = Str_Fmt_Num(DscAmt, 0);
							Text1[20].Text = Str_Fmt_Num(RetAmt, 0);
							Text1[27].Text = Str_Fmt_Cur(LinTot);
							Text1[56].Text = Str_Fmt_Cur(LinTot);
							Text1[32].Text = Str_Fmt_Cur(InvTot);
						}

						Text1[22].Text = "";
						Text1[57].Text = "";
						Text1[25].Text = Str_Fmt_Cur(LinTot);
						Text1[55].Text = Str_Fmt_Cur(LinTot);
						Text1[26].Text = Str_Fmt_Num(NonTxbTot, 0);
						Text1[24].Text = Str_Fmt_Num(TxbTot, 0);
						Text1[21].Text = Str_Fmt_Num(StxAmt, 0);
						Text1[54].Text = Str_Fmt_Num(StxAmt, 0);

						// The tax detail menu and Btn_View[3] are enabled only when the tax is not
						// effectively zero.
						if (Math.Abs(StxAmt) > 0.0004M)
						{
							Mnu_TaxDtl.Enabled = true;
							Btn_View[3].Enabled = true;
						}
						else
						{
							Mnu_TaxDtl.Enabled = false;
							Btn_View[3].Enabled = false;
						}
					}
					else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						// The three tax components are rounded to cents away from zero before they
						// are summed. Example: 12.345 becomes 12.35.
						TaxableTPRCost = Math.Round(TaxableTPRCost, 2, MidpointRounding.AwayFromZero);
						salesTaxTotal = Math.Round(salesTaxTotal, 2, MidpointRounding.AwayFromZero);
						HoldbackTPRTax = Math.Round(HoldbackTPRTax, 2, MidpointRounding.AwayFromZero);

						long CntVal = ListBoxManager.Lst_Cmb_Val(ConTyp[1]);
						if (CntVal == 4)
						{
							Text1[49].Text = "";
							Text1[19].Text = "";

							Text1[56].Text = Str_Fmt_Cur(0);
							Text1[27].Text = Str_Fmt_Cur(0);
							Text1[32].Text = Str_Fmt_Cur(0);

							// Grand total = subtotal − holdback + TaxableTPRCost + sales tax +
							// HoldbackTPRTax. Example: 1000 − 100 + 0 + 45 + 0 gives 945.
							Text1[58].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
							Text1[23].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
							Text1[52].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
							Text1[13].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
						}
						else
						{
							Text1[49].Text = Str_Fmt_Num(DscAmt, 0);
							Text1[19].Text = Str_Fmt_Num(DscAmt, 0);

							Text1[56].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
							Text1[27].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
							Text1[32].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);

							Text1[58].Text = "";
							Text1[23].Text = "";
							Text1[52].Text = "";
							Text1[13].Text = "";
						}

						Text1[41].Text = Str_Fmt_Cur(subTotal);
						Text1[42].Text = Str_Fmt_Cur(holdbackTotal);
						Text1[43].Text = "";
						Text1[44].Text = Str_Fmt_Cur(holdbackTotal);
						Text1[47].Text = Str_Fmt_Cur(taxableTotal);
						Text1[48].Text = Str_Fmt_Cur(salesTaxTotal);

						// When PST is compounded, the PST base also includes the tax already
						// collected on those rows.
						if (isPstCompounded)
						{
							Text1[45].Text = Str_Fmt_Cur(PstAmt + pstTaxTotal);
						}
						else
						{
							Text1[45].Text = Str_Fmt_Cur(PstAmt);
						}

						Text1[46].Text = Str_Fmt_Cur(TaxableTPRCost);
						Text1[50].Text = Str_Fmt_Cur(holdbackTaxable);
						Text1[51].Text = Str_Fmt_Cur(HoldbackTPRTax);
						Text1[53].Text = Str_Fmt_Cur(subTotal - holdbackTotal);
						Text1[54].Text = Str_Fmt_Cur(TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
						Text1[21].Text = Str_Fmt_Cur(TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
						Text1[55].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
						Text1[25].Text = Str_Fmt_Cur(subTotal - holdbackTotal + TaxableTPRCost + salesTaxTotal + HoldbackTPRTax);
						Text1[57].Text = "";
						Text1[22].Text = "";
					}
				}
				else
				{
					mbMsgBox("Unable to recalculate existing invoices.");
				}
			}
		}

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			using (var helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
				helpManager.ShowHelp(HelpContextID);
		}

		public void Mnu_ContractSummry_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// Reuses the view button handler, passing Btn_View[2] as the sender.
			Btn_View_Click(Btn_View[2], eventArgs);
		}

		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Holdback billings cannot be copied; the message tells the user how they are created
			// instead.
			if (IsRecordHoldbackBill)
			{
				mbMsgBox("Unable to copy holdback billing records. Holdback billings need to be generated by using the Create Holdback Billing option on the Options menu.");
				return;
			}

			// The form's text is captured in CpyTxt. Each user-defined field is rebuilt as a new
			// UDFObject, so the copy holds separate objects from _udfMan.
			CpyTxt = (Frm_Cpy_Txt(this));
			_copyUDMan = new UDFManager();
			foreach(UDFObject udf in _udfMan.UDFData)
			{
				UDFObject newUDF = new UDFObject(udf.TableDotField, udf.DisplayOrder, udf.Value, udf.IsCheckbox);
				_copyUDMan.UDFData.Add(newUDF);
			}
		}

		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int num = 0;
				// Counts the records in the table named by ThsFle.
				num = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);

				mbMsgBox(num.ToString() + " records found.");
			}
		}

		public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal LedRec = 0;
				string SavId = string.Empty;
				string InQry = string.Empty;
				decimal ARC = 0;
				string RefKey = string.Empty;
				int prd = 0;
				int pry = 0;
				int tmpPer = 0;
				int tmpPRY = 0;

				// An expired subscription blocks voiding before any other check runs.
				if (GlobalConstants.IsExpiredSubscription == true)
				{
					int EdMsg = 0;
					MasterBuilder.UserMessages.MessageStrings.Std_Msg(35, ref EdMsg, "");
					return;
				}

				// A non-supervisor can void only when FrmVoid is non-zero.
				if (Security.IsCurrentUserSupervisor == false && FrmVoid == 0)
				{
					mbMsgBox("You have not been granted rights to void records in this company!");
					return;
				}

				// prd and pry are the period and year selected on the toolbar. tmpPer and tmpPRY
				// are the ones the record was posted to.
				mbToolBar1.GetPeriodAndYearFromButton(out prd, out pry);
				tmpPer = (int)Str_Num_Val(Text1[29].Text);
				tmpPRY = (int)Str_Num_Val(Text1[39].Text);
				if (Str_Num_Val(Text1[0].Text) > 0)
				{
					LedRec = Str_Num_Val(Text1[31].Text);
					SavId = Text1[0].Text.Trim();

					// Period 0 marks a prior-year posting, which cannot be voided unless the
					// record is a holdback billing.
					if (tmpPer == 0 && !IsRecordHoldbackBill)
					{
						mbMsgBox("Entries posted to prior year cannot be voided. Create a reversing entry to void this invoice/credit.", 64, "");
						return;
					}


					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
					{
						// Any non-zero amount in the payment fields (Text1[23]/[22] in the US
						// edition, Text1[58]/[57] in Canada) blocks the void.
						if (Math.Abs(Str_Num_Val(Text1[23].Text)) > 0 || Math.Abs(Str_Num_Val(Text1[22].Text)) > 0)
						{
							mbMsgBox("Unable to void partially paid invoices!", 64, "");
							return;
						}
					}
					else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						if (Math.Abs(Str_Num_Val(Text1[58].Text)) > 0 || Math.Abs(Str_Num_Val(Text1[57].Text)) > 0)
						{
							mbMsgBox("Unable to void partially paid invoices!", 64, "");
							return;
						}
					}


					// Status entries past index 2 in ConTyp[1] cannot be voided.
					if (ConTyp[1].SelectedIndex > 2)
					{
						mbMsgBox("Can't void already paid/void invoices!", 64, "");
						return;
					}

					if (LedRec == 0)
					{
						mbMsgBox("Unable to void invoice. Ledger transaction not found.\n\nSolution: Enter a credit/invoice to reverse this entry.");
						return;
					}

					// Check that there is only one ledger transaction associated with this invoice

					if (LedgerProcessor.HasDuplicateLedgerRef(connection, LedRec, false))
					{
						return;
					}

					// Unsaved edits on the form stop the void so the form and the database agree.
					if (IsRecordChanged() != 0)
					{
						int ChgMsg = 0;
						MasterBuilder.UserMessages.MessageStrings.Std_Msg(29, ref ChgMsg, "");
						return;
					}

					// watch out for AIA transactions and UNT transactions
					RefKey = "aiafrm.recnum";
					// Looks for a progress billing row that points at this ledger record. Element
					// 1 of its first row is shown as the record number.
					InQry = "Select " + RefKey + " from aiafrm where lgrrec = " + LedRec.ToString();
					string[] arr = new string[2];

					var DrAzt = MiddleMan_Extensions.ReadData(connection, InQry);
					List<string> AzrList = DrAzt.GetFieldData();

					if(AzrList.Count > 0)
					{
						arr = MBString.ConvertToStringArray(AzrList[0]);
						string nm = "M3M7AllowDirectVoid";
						// The setting name is padded to 150 characters and uppercased before the
						// MscDta lookup. A missing value is treated as "False".
						nm = MBString.Str_Pad_Wrd(nm, 150, false).ToUpper();
						string TmpLin = MiddleMan.GetField(connection, "MscDta", "DtaLin", nm, "dtanme");

						if(TmpLin == "")
						{
							TmpLin = "False";
						}

						// Accepts "true", or any numeric text that is non-zero. Example: "1"
						// allows the direct void, "0" does not.
						bool b = TmpLin.ToLower().Equals("true") || (!TmpLin.ToLower().Equals("false") && Convert.ToBoolean(Double.Parse(TmpLin)));

						string strEFMessage = "This invoice was created from Progress Billing - record #" + arr[1] + ",";

						if(b == true)
						{
							// Style 308 asks a yes/no question, and a result of 7 (No) cancels.
							// Without the setting the void is refused outright.
							if(mbMsgBox(strEFMessage + " and should be voided in Progress Billing. (See help topic 'Voiding a Progress Bill' for more information.)\n\nContinuing to void this invoice will NOT update to Progress Billing.\n\nDo you want to continue?", 308) == 7)
							{
								return;
							}
						}
						else
						{
							mbMsgBox(strEFMessage + " and needs to be voided in Progress Billing. (See help topic 'Voiding a Progress Bill' for more information.)");
							return;
						}
					}

					RefKey = "jobcst.recnum";
					// Time and materials links are found through jobcst rows whose acrinv equals
					// this invoice's record number.
					InQry = "Select " + RefKey + " from jobcst where acrinv = " + Str_Num_Val(Text1[0].Text).ToString();

					if (MiddleMan.Dbs_Qry_Cnt(connection, InQry) > 0)
					{
						if (mbMsgBox("This invoice was created from Time and Materials Billing. (See help topic 'Voiding a Time and Materials Bill' for more information.)\n\nDo you want to continue?", 308) == 7)
						{
							return;
						}
					}


					RefKey = "untbll.recnum";
					InQry = "Select " + RefKey + " from untbll where lgrrec = " + LedRec.ToString();

          
					arr = new string[2];

					DrAzt = MiddleMan_Extensions.ReadData(connection, InQry);
					AzrList = DrAzt.GetFieldData();

					if(AzrList.Count > 0)
					{

						arr = MBString.ConvertToStringArray(AzrList[0]);
						string nmUNT = "M3M9AllowDirectVoid";
						nmUNT = MBString.Str_Pad_Wrd(nmUNT, 150, false).ToUpper();
						string TmpUnT = MiddleMan.GetField(connection, "MscDta", "DtaLin", nmUNT, "dtanme");

						if(TmpUnT == "")
						{
							TmpUnT = "False";
						}

						bool bUNT = TmpUnT.ToLower().Equals("true") || (!TmpUnT.ToLower().Equals("false") && Convert.ToBoolean(Double.Parse(TmpUnT)));

						string strEFMessage = "This invoice was created from Unitary Billing - record #" + arr[1] + ",";

						if(bUNT == true)
						{
							if(mbMsgBox(strEFMessage + " and should be voided in Unitary Billing. (See help topic 'Voiding a Unitary Bill' for more information.)\n\nContinuing to void this invoice will NOT update to Unitary Billing.\n\nDo you want to continue?", 308) == 7)
							{
								return;
							}
						}
						else
						{
							mbMsgBox(strEFMessage + " and needs to be voided in Unitary Billing. (See help topic 'Voiding a Unitary Bill' for more information.)");
							return;
						}
					}

					// A holdback billing posted to period 0 gets an explicit confirmation. Every
					// other record must pass VerifyVoid against both the posted and the current
					// period.
					if (IsRecordHoldbackBill && Str_Num_Val(Text1[29].Text) == 0)
					{
						if (mbMsgBox("You are about to void a Holdback Billing that's posted to Period 0. Voiding the record will adjust fiscal beginning balances in this company, but cannot automatically update your archive directory. You need to manually correct the archive directory to keep it properly updated.\n\nDo you want to continue?", 36) == 7)
						{
							return;
						}
					}
					else if (LedgerProcessor.VerifyVoid(connection, tmpPer, tmpPRY, prd, pry) == false)
					{
						return;
					}

					// The form is snapshot into CpyTxt before the void clears it. The snapshot is
					// dropped for Canadian holdback billings.
					CpyTxt = (Frm_Cpy_Txt(this));

					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && IsRecordHoldbackBill)
					{
						CpyTxt = string.Empty;
					}

					// A non-zero result from the job cost check aborts before any transaction
					// starts.
					if (GL.Vfy_Cst_Vod(connection, LedRec) != 0)
					{
						return;
					}

					bool CstVod;
					// The user is asked before the transaction opens, so no prompt waits while it
					// is active.
					CstVod = VerifiedSetOpenBillingStatus(connection, LedRec);

					Cursor.Current = Cursors.WaitCursor;

					try
					{
						// Job cost reset, ledger void, holdback updates and the status change all
						// share one transaction and commit together.
						using (Transaction transaction = connection.BeginTransaction())
						{
							if (CstVod)
							{
								Vod_Jbc(transaction, LedRec);
							}

							// ARC stays 0 in this method. If the ledger void returns 0, the
							// rollback also undoes any job cost rows Vod_Jbc already reset.
							if (GL.Lgr_Vod_Rcd(transaction, LedgerProps.LgrDed, ARC, LedRec, tmpPer, tmpPRY, AppInit.GateKeeper.GetProductEdition()) == 0)
							{
								Cursor.Current = Cursors.Default;
								transaction.Rollback();
								mbMsgBox("Warning! Unable to void transaction!");
								return;
							}
							GL.Lgr_Vod_Jbc(transaction, 1, LedRec);

							if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && IsRecordHoldbackBill)
							{
								bool isVoid = true;
								UpdateRelatedRecordsForHoldbackBilling(transaction, isVoid);
							}

							if (GlobalConstants.gblnQATestTransProcessing)
							{
								FormManager.TransactionQATest("updating invoice Status during a void of AR invoice");
							}

							// Sets the invoice's status to 5 and hotlst to 0. The field and value
							// lists are tab-separated and in matching order.
							MiddleMan.IsUpdatedField(transaction, "acrinv", "status\thotlst", "5\t0", SavId, "recnum", false);

							transaction.Commit();
						}
					}
					catch (SQLException ex)
					{
						Log.Exception(ex, "", "");
						ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
						Cursor.Current = Cursors.Default;
						return;
					}

					Cursor.Current = Cursors.Default;
					// After a successful void the form is reset through the New command.
					Mnu_New_Click(this.Mnu_New, eventArgs);
				}
				else
				{
					mbMsgBox("Record# is not valid.", 64, "");
				}
			}
		}

		/// <summary>
		/// Returns true only when the ledger record is positive, job cost rows reference this
		/// invoice, and the user does not answer No. Otherwise it returns false.
		/// </summary>
		private bool VerifiedSetOpenBillingStatus(Connection connection, decimal LgrRec)
		{
			 bool VerifyResult = false;
			 string enqry = string.Empty;
			 string SttRfn = string.Empty;


			 if (LgrRec > 0)
			 {
				  SttRfn = "jobcst.recnum";
				  enqry = "Select " + SttRfn + " from jobcst where jobcst.acrinv = " + Str_Num_Val(Text1[0].Text).ToString();

				  if (MiddleMan.Dbs_Qry_Cnt(connection, enqry) > 0)  
				  {
						if (mbMsgBox("Do you want to reset 'Billing Status' to Open on the job cost records?", 36) == 7)
						{
							 return false;
						}
						else
						{
							VerifyResult = true;
						}
				  }
			 }
			 return VerifyResult;
		}

		/// <summary>
		/// Reopens job cost rows billed to the invoice. editingPostedInvoice takes the invoice
		/// number from _receivableInvoiceToVoid instead of Text1[0]. All reads and writes go
		/// through the caller's transaction.
		/// </summary>
		private void Vod_Jbc(Transaction transaction, decimal LgrRec, bool editingPostedInvoice = false)
		{
			 int sts;
			 string enqry = string.Empty;
			 string SttRfn = string.Empty;
			 
			 string[] CstStr;

			 if (LgrRec > 0)
			 {

				  SttRfn = "jobcst.recnum";
				  if(!editingPostedInvoice)
				  {
						enqry = "Select " + SttRfn + " from jobcst where jobcst.acrinv = " + Str_Num_Val(Text1[0].Text).ToString();
				  }
				  else
				  {
						enqry = "Select " + SttRfn + " from jobcst where jobcst.acrinv = " + _receivableInvoiceToVoid.RecordNumber.ToString();
				  }

				  CstStr = new string[2];

				  var CmtDst = MiddleMan.ReadData(transaction, enqry);
				  List<string> CmTList = CmtDst.GetFieldData();

				  foreach(string CmLin in CmTList)
				  {
						// Element 1 of each returned row is used as the jobcst record number.
						CstStr = MBString.ConvertToStringArray(CmLin);
						sts = (int)Str_Num_Val(MiddleMan.GetField(transaction, "jobcst", "bllsts", CstStr[1], "recnum"));

						// Only rows in billing status 3 are changed: status becomes 1 and acrinv
						// is cleared. Rows in any other status are left untouched.
						if (sts == 3)
						{
							 string upd = "bllsts\tacrinv";
							 string val = "1\t";
							 MiddleMan.IsUpdatedField(transaction, "jobcst", upd, val, CstStr[1], "recnum", false);
						}
				  }
			 }
		}
	}
}
