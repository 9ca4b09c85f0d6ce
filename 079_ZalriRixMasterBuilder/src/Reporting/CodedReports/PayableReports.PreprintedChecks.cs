/*
 * Prints preprinted accounts-payable checks from the rows selected for the report, then posts the
 * printed checks to the ledger. The work runs in two passes over one open connection. The first
 * pass walks the rows vendor by vendor and builds payment entries: one per vendor, one per invoice
 * for vendors marked for separate checks, and one per split payee. The second pass lays each entry
 * out as a check, fills the shared GlobalValues.VarDta slots that the check form reads, advances
 * the check number and records a posting line. Posting runs only for printer output, after the
 * PostChecks form, inside one transaction.
 */
using System;
using System.Text;
using Sage.Diagnostics;
using NorveTor.Database;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class PayableReports
	{
		/// <summary>
		/// Entry point for the one-check-a-page layout with a stub; it passes ChkPge 1 so invoice
		/// lines print on the stub and can overflow onto void checks.
		/// </summary>
		public static void Rpt04030522(string[] RptLns)
		{
			Prt_AP_Chk(RptLns, 1);
		}

		/// <summary>
		/// The preprinted AP checks: one check a page with its stub (04030522), or ChkPge checks a
		/// page with no stub (04030521, 3 up), each laid out by Rpt_Nxt_Chk.
		/// </summary>
		private static void Prt_AP_Chk(string[] RptLns, int ChkPge)
		{
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection()) {
				string NxtChk = string.Empty;
				string PyrLin = string.Empty;
				string tDta = string.Empty;
				string MICRLine = string.Empty;
				string tLyr = string.Empty;
				int ChkLyr = 0;
				int ChkPos = 0;
				string ChkBgn = string.Empty;
				int CkcNbr = 0;
				int ChkKnt = 0;
				string tLin = string.Empty;
				decimal DscTot = 0;
				decimal ChkTot = 0;
				string SplPye = string.Empty;
				string TckVnm = string.Empty;
				string VndRmt = string.Empty;
				int ChkSck = 0;
				string Fst1 = string.Empty;
				string PayLns = string.Empty;
				int PyrCnt = 0;
				string Frs1 = string.Empty;
				string TrnNbr = string.Empty;
				string ChkPad = string.Empty;
				// Record number of the last invoice handled, so repeated rows for the same invoice
				// from the joined query are counted once.
				decimal PrvInv = 0;
				int TotChk = 0;
				int PayCnt = 0;
				StringBuilder pStr1 = new StringBuilder();
				pStr1.Append(string.Empty);
				decimal Pte1 = 0;
				string SelStr = string.Empty;
				string SelFld = string.Empty;
				decimal setAmt = 0;
				decimal InvBal = 0;
				decimal InvPay = 0;
				string VndLns = string.Empty;
				int LinCnt = 0;
				decimal VndAmt = 0;
				decimal CurVnd = 0;
				decimal InvDsc = 0;
				decimal InvPad = 0;
				decimal InvTtl = 0;
				string InvFld = string.Empty;
				decimal InvRec = 0;
				int SepChk = 0;
				decimal PrcVnm = 0;
				int ChkCnt = 0;
				int LinHgt = 0;
				string Str1 = string.Empty;
				int Ln_Bot = 0;
				int DetIdx = 0;
				int Ln_Mx = 0;
				string RmdTxt = string.Empty;
				int ColNme = 0;
				int ColVnd = 0;
				int ColRec = 0;
				int ColPay = 0;
				int ColDsc = 0;
				int FldCnt = 0;
				int RowCnt = 0;
				string WhrFld = string.Empty;
				string ClcFld = string.Empty;
				string TotFld = string.Empty;
				string FldLst = string.Empty;
				int LedPst = 0;
				string RptSql = string.Empty;
				decimal Sm1 = 0;
				string VarTxt = string.Empty;
				string Itms = string.Empty;
				int ActTyp = 0;
				decimal ChkAct = 0;

				// The code below fills VarDta[1] through VarDta[11], so the array is sized 12 and
				// index 0 is left unused.
				GlobalValues.VarDta = new string[12];
				// Parallel 1-based arrays, one slot per payment entry: invoice lines, vendor
				// number, split payee name and amount. Array.Resize grows them from null as
				// entries are added.
				decimal[] pVnm = null;
				string[] pPye = null;
				decimal[] pAmt = null;
				string[] pLns = null;
				string[] vbTmp = new string[3];
				string RmtNme = string.Empty;
				GlobalValues.VarLst = "ChkNbr[*],ChkDat[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],ChkSpl[*],ScdPye[*],Payees[*],Check21Amt[*],ChqFmt[*];";

				// Stays 0 until a check number is assigned; the posting step later tests it for a
				// value above 0.
				GlobalConstants.ChkAsg = 0;
				String ckLwc = "check";
				String ckUpc = "Check";
				String chkAct = "Checking";
				String chkActLower = "checking";

				// This edition uses the "cheque" spelling in every message and label built below.
				if (GateKeeper.GetProductEdition() == ProductEdition.ProRun)
				{
					ckLwc = "cheque"; ckUpc = "Cheque"; chkAct = "Chequing";
					chkActLower = "chequing";
				}

				// The form fills VarDta and DlgTxt, which are read back after it closes; a
				// VarDta[1] of "Cancel" means the user backed out.
				GlobalConstants.ShwGnrlAct = -1;
				FormManager.Frm_Shw_Frm(CheckPrintingVariables.DefInstance, 1);
				if (GlobalValues.VarDta[1] == "Cancel")
				{
					GlobalValues.VarDta[1] = "";
					PrintingStopLight.IsRed = true;
					return;
				}

				if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "" || GlobalConstants.DlgTxt == "")
				{
					MBMessageBox.mbMsgBox("Starting " + ckLwc + " number, " + ckLwc + " date and "+ chkActLower + " account are required!");
					PrintingStopLight.IsRed = true;
					return;
				}

				// Get account number.
				ChkAct = MBString.Str_Num_Val(GlobalConstants.DlgTxt);
				GlobalConstants.DlgTxt = "";
				// The account must have type 1 in lgract, or printing stops before any row is
				// read.
				ActTyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgract", "acttyp", ChkAct.ToString(), "recnum"));
				if (ActTyp != 1)
				{
					MBMessageBox.mbMsgBox("The " + chkAct + " account you entered is not valid.");
					PrintingStopLight.IsRed = true;
					return;
				}

				Itms = MiddleMan.GetField(conn, "lgract", "shtnme", ChkAct.ToString(), "recnum");
				// Account number and short name, shown in the confirmation dialog before printing.
				VarTxt = ChkAct.ToString().Trim() + " - " + Itms;

				Sm1 = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
				// The starting check number is reduced to a plain integer string, for example
				// "00125" becomes "125", so it can be zero-padded and incremented later.
				GlobalValues.VarDta[1] = Sm1.ToString("###############");

				// Get the selected field list.
				RptSql = GlobalValues.RptSql.Substring(6).Trim();
				// The leading "Select" (six characters) is dropped, then everything before FROM is
				// kept as the field list. For example, "Select a.x,b.y from t" gives "a.x,b.y".
				LedPst = RptSql.ToUpper().IndexOf("FROM") + 1;
				FldLst = RptSql.Substring(0, Math.Min(RptSql.Length, LedPst - 1)).Trim();
				GlobalValues.GlbFld = FldLst;

				string ScrFld = GlobalValues.RptSql;
				// Option 2 keeps invoices with no job number and option 3 keeps only job invoices.
				switch (GlobalValues.RptOpt)
				{
					case 2:
						//"Purchases invoices only"
						ScrFld = ScrFld + " and acpinv.jobnum = 0";
						break;
					case 3:
						//"Job costing invoices only"
						ScrFld = ScrFld + " and acpinv.jobnum <> 0";
						break;
				}

				// Sorting by vendor name or vendor number keeps each vendor's rows together, which
				// the grouping loop below relies on. The second key is invoice number or record
				// number.
				if (GlobalValues.RptCk2 == 1)
				{
					if (GlobalValues.RptCk4 == 1){
						ScrFld = ScrFld + " order by actpay.vndnme,acpinv.invnum";
					}
					else {
						ScrFld = ScrFld + " order by actpay.vndnme,acpinv.recnum";
					}
				}
				else
				{
					if (GlobalValues.RptCk4 == 1){
						ScrFld = ScrFld + " order by acpinv.vndnum,acpinv.invnum";
					}
					else{
						ScrFld = ScrFld + " order by acpinv.vndnum,acpinv.recnum";
					}
				}

				TotFld = GlobalValues.AllFld;
				TotFld += ",acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,scdpay.paynme,scdpay.setpay,lgrtrn.trnnum,lgrtrn.recnum";
				TotFld += ",lgtnln.lgract,vndrmt.rmtnme";
				ClcFld = StandardReports.Rpt_Fld_Clc();
				WhrFld = StandardReports.Rpt_Whr_Fld();
				TotFld = TotFld + ClcFld + WhrFld;

				// Rpt_Chk_Scr returning -1 aborts the run before the query executes.
				if (StandardReports.Rpt_Chk_Scr(ref TotFld) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				// ReadData replaces FldLst with the field list of the rows actually returned. Fld
				// is sized one past the field count because rows are indexed from 1.
				var data = conn.ReadData(ScrFld, false, out FldLst, false, false);
				var fldData = data.GetFieldData();
				RowCnt = fldData.Count;
				FldCnt = MBString.Str_Ins_Cnt(FldLst, ",") + 1;
				string[] Fld = new string[FldCnt + 1];

				// Vfy_AP_Chk finds the discount, pay, record, vendor and name columns in FldLst;
				// -1 aborts.
				if (Vfy_AP_Chk(FldLst, ref ColDsc, ref ColPay, ref ColRec, ref ColVnd, ref ColNme) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				if (RowCnt == 0)
				{
					MBMessageBox.mbMsgBox("No matching records found!");
					PrintingStopLight.IsRed = true;
					return;
				}

				// Screen output still lays out checks, but the reminder warns that check numbers
				// won't be updated.
				if (!GlobalValues.IsPrinterOutput)
				{
					RmdTxt = "Reminder: Printing to screen will not update " + ckLwc + " numbers!";
				}

				// Ln_Mx is the unprintable margin: the printer's full height minus its printable
				// area height.
				Ln_Mx = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
				DetIdx = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);// Detail band object index
				Ln_Bot = GlobalValues.ObjDta[DetIdx].Height - GlobalValues.ObjDta[DetIdx].Top - Ln_Mx;
				Str1 = RptLns[1];

				LinHgt = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Str1, "\t"));
				// Lines that fit on a stub: the usable detail height divided by the line height
				// plus one, minus one. For example, Ln_Bot 3000 and LinHgt 239 give
				// floor(3000/240) - 1 = 11.
				ChkCnt = (int)Math.Floor(Ln_Bot / (double)(LinHgt + 1)) - 1;
				// Checks with no stub print no invoice lines, so none overflow onto void checks.
				int StbOvr = GlobalValues.RptCk1;
				if (ChkPge > 1)
				{
					ChkCnt = 0;
					StbOvr = 0;
				}
				// Column of acpinv.retain, blanked later on split payee checks.
				int RtnCol = MBString.Str_Ins_Col(FldLst.ToLower(), "acpinv.retain", ",");

				// The reservations last for the whole using block, which covers printing and
				// posting.
				using (var invLocks = new ReservationHost<string>(DatabaseConnection.singleton.Database, "acpinv.recnum"))
				{
					// Lock each invoice so no one else can build a check out of it.
					if (GlobalValues.IsPrinterOutput)
					{
						// Every selected invoice is reserved before any check is built; nothing is
						// reserved for screen output.
						foreach (string selRow in fldData)
						{
							Fld = MBString.ConvertToStringArray(selRow);
							string invRecnum = Fld[ColRec];
							invLocks.Reserve(invRecnum);
						}
					}

					int RowIdx = 0;
					// The outer loop handles one vendor group per pass, and the inner loop
					// consumes rows while the vendor number stays the same.
					while (RowIdx < fldData.Count)
					{
						Fld = MBString.ConvertToStringArray(fldData[RowIdx]);
						System.Windows.Forms.Application.DoEvents();
						if (PrintingStopLight.IsRed) return;

						PrcVnm = MBString.Str_Num_Val(Fld[ColVnd]);
						SepChk = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "actpay", "sepchk", PrcVnm.ToString(), "recnum"));
						InvRec = MBString.Str_Num_Val(Fld[ColRec]);
						InvFld = MiddleMan.GetField(conn, "acpinv", "invttl,amtpad,dsctkn", InvRec.ToString(), "recnum");
						InvTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref InvFld, "\t"));
						InvPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref InvFld, "\t"));
						InvDsc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref InvFld, "\t"));
						CurVnd = PrcVnm;
						VndAmt = 0;
						LinCnt = 0;
						VndLns = "";

						while (CurVnd == PrcVnm)
						{
							if (MBString.Str_Num_Val(Fld[ColRec]) != PrvInv)
							{
								// The amount paid includes the discount taken, and it is compared
								// with the open balance. For example, total 100, paid 20 and no
								// prior discount give a balance of 80; paying 79 plus 2 discount
								// gives 81, a difference of -1, which stops the run. The half-cent
								// tolerance absorbs rounding.
								InvPay = MBString.Str_Num_Val(Fld[ColPay]) + MBString.Str_Num_Val(Fld[ColDsc]);
								InvBal = InvTtl - InvPad - InvDsc;
								if (InvPay > 0 && (double)InvBal - (double)InvPay < -0.005 || InvPay < 0 && (double)InvBal - (double)InvPay > 0.005)
								{
									MBMessageBox.mbMsgBox("Unable to print. Invoice record# " + InvRec.ToString() + " set to pay more than balance!");
									PrintingStopLight.IsRed = true;
									return;
								}

								if (InvPay != 0 && GlobalValues.IsPrinterOutput)
								{
									string invPeriod = string.Empty;
									string payPeriod = string.Empty;
									// Checked only for non-zero payments sent to the printer: the
									// posting period APPrd of APPostingYear must not fall before
									// the invoice's period.
									if (LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(conn, InvRec, "acpinv", APPrd, APPostingYear, out invPeriod, out payPeriod))
									{
										string periodMsg = "Unable to continue. Payments cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
										periodMsg = periodMsg + "You selected " + payPeriod + " for posting the payment, but invoice record " + InvRec.ToString() + " for vendor " + PrcVnm.ToString() + " is posted to " + invPeriod;
										periodMsg = periodMsg + ". The selected period needs to be " + invPeriod + " or later.";
										MBMessageBox.mbMsgBox(periodMsg);
										PrintingStopLight.IsRed = true;
										return;
									}
								}

								setAmt = MBString.Str_Num_Val(Fld[ColPay]);
								SelFld = "scdpay.paynme,scdpay.setpay";
								SelStr = "Select " + SelFld + " from scdpay Where recnum = " + InvRec.ToString();
								vbTmp = new string[3];
								var payeeData = conn.ReadData(SelStr).GetFieldData();
								// Each scheduled payee with a set amount is split off while money
								// remains. For example, a pay of 500 with a 200 payee gives a 200
								// entry for that payee and leaves 300 for the vendor line. The row
								// is copied with the pay column replaced by the payee amount.
								foreach (string payeeRow in payeeData)
								{
									vbTmp = MBString.ConvertToStringArray(payeeRow);
									Pte1 = MBString.Str_Num_Val(vbTmp[2]); //setpay
									if (Pte1 > 0 && setAmt > 0)
									{
										// Split payee gets a check of its own.
										setAmt -= Pte1;
										pStr1 = new StringBuilder("");
										for (int J = 1; J <= ColPay - 1; J++)
										{
											pStr1.Append(Fld[J] + "\t");
										}
										pStr1.Append(MBString.Str_Fmt_Num(Pte1, 0) + "\t");
										for (int J = ColPay + 1; J <= Fld.GetUpperBound(0); J++)
										{
											pStr1.Append(Fld[J] + "\t");
										}
										PayCnt++;
										TotChk++;
										LinCnt = 0;
										Array.Resize(ref pLns, PayCnt + 1);
										Array.Resize(ref pVnm, PayCnt + 1);
										Array.Resize(ref pPye, PayCnt + 1);
										Array.Resize(ref pAmt, PayCnt + 1);
										pLns[PayCnt] = pStr1.ToString();
										pVnm[PayCnt] = PrcVnm;
										pPye[PayCnt] = vbTmp[1];
										pAmt[PayCnt] = Pte1;
									}
								}

								// Whatever pay remains after splits joins the vendor's running
								// total and adds a line to VndLns, with the pay column set to that
								// remainder.
								VndAmt += setAmt;
								if (setAmt != 0)
								{
									LinCnt++;
									// With stub overflow on, each run of lines beyond ChkCnt adds
									// one void overflow check to the count shown to the user.
									if (LinCnt > ChkCnt && StbOvr == 1 && VndAmt != 0)
									{
										TotChk++;
										LinCnt = 0;
									}
									for (int J = 1; J <= ColPay - 1; J++)
									{
										VndLns = VndLns + Fld[J] + "\t";
									}
									VndLns = VndLns + MBString.Str_Fmt_Num(setAmt, 0) + "\t";
									for (int J = ColPay + 1; J <= Fld.GetUpperBound(0); J++)
									{
										VndLns = VndLns + Fld[J] + "\t";
									}

									// Vendor wants a separate check for each invoice.
									if (SepChk == 1)
									{
										// A zero amount still gets its own entry when RptCk3 is
										// set; the vendor total and lines then restart for the
										// next invoice.
										if (VndAmt > 0 || GlobalValues.RptCk3 == 1 && VndAmt == 0)
										{
											PayCnt++;
											TotChk++;
											LinCnt = 0;
											Array.Resize(ref pLns, PayCnt + 1);
											Array.Resize(ref pVnm, PayCnt + 1);
											Array.Resize(ref pPye, PayCnt + 1);
											Array.Resize(ref pAmt, PayCnt + 1);
											pLns[PayCnt] = VndLns;
											pVnm[PayCnt] = PrcVnm;
											pPye[PayCnt] = "";
											pAmt[PayCnt] = VndAmt;
											VndAmt = 0;
											VndLns = "";
										}
									}
								}
								PrvInv = InvRec;
							}

							// Get next invoice line.
							Fld = new string[Fld.GetUpperBound(0) + 1];
							RowIdx++;
							if (RowIdx == fldData.Count)
							{
								CurVnd = 0;
							}
							else
							{
								Fld = MBString.ConvertToStringArray(fldData[RowIdx]);
								if (MBString.Str_Num_Val(Fld[ColRec]) != PrvInv)
								{
									CurVnd = MBString.Str_Num_Val(Fld[ColVnd]);
									InvRec = MBString.Str_Num_Val(Fld[ColRec]);
									// The fields are requested in a different order here, and the
									// reads below follow that order.
									InvFld = MiddleMan.GetField(conn, "acpinv", "amtpad,invttl,dsctkn", InvRec.ToString(), "recnum");
									InvPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref InvFld, "\t"));
									InvTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref InvFld, "\t"));
									InvDsc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref InvFld, "\t"));
								}
							}
						}

						// Records the vendor's remaining lines, unless separate checks already
						// emitted them and left VndLns empty.
						if ((VndAmt > 0 || GlobalValues.RptCk3 == 1 && VndAmt == 0) && !(SepChk == 1 && VndLns == ""))
						{
							PayCnt++;
							TotChk++;
							Array.Resize(ref pLns, PayCnt + 1);
							Array.Resize(ref pVnm, PayCnt + 1);
							Array.Resize(ref pPye, PayCnt + 1);
							Array.Resize(ref pAmt, PayCnt + 1);
							pLns[PayCnt] = VndLns;
							pVnm[PayCnt] = PrcVnm;
							pPye[PayCnt] = "";
							pAmt[PayCnt] = VndAmt;
						}
					}

					// Cancelling this summary stops the run before anything is printed or posted.
					if (MBMessageBox.mbMsgBox("Reminder: " + TotChk.ToString() + " " + ckLwc + "(s) will be printed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
						"First " + ckLwc + " form: " + GlobalValues.VarDta[1] + GlobalConstants.CrtLnf +
						chkAct + " account " + VarTxt + GlobalConstants.CrtLnf +
						"Date on " + ckLwc + "(s): " + GlobalValues.VarDta[11] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + RmdTxt, 65) == MBMessageBox.mbCancel)
					{
						PrintingStopLight.IsRed = true;
						return;
					}

					// Look for the starting check number in the ledger.
					ChkPad = MBString.Str_Pad_Wrd(GlobalValues.VarDta[1], 20, false);
					TrnNbr = "lgrtrn.trnnum,lgrtrn.recnum";
					SelStr = "Select " + TrnNbr + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ChkAct.ToString() + " and lgrtrn.status < 3 And UCase$(lgrtrn.trnnum) = '" + ChkPad + " '";

					vbTmp = new string[3];
					var selData = conn.ReadData(SelStr).GetFieldData();
					if (selData.Count > 0)
					{
						vbTmp = MBString.ConvertToStringArray(selData[0]);
						Frs1 = Frs1 + ckUpc + "# " + vbTmp[1] + "\t\t" + "Ledger Record# " + vbTmp[2] + GlobalConstants.CrtLnf;
					}
					if (Frs1 != "")
					{
						// Declining the duplicate-number warning stops the run; accepting it
						// prints anyway.
						if (MBMessageBox.mbMsgBox("Warning: The starting "+ckLwc+" number already exists in the General Ledger:" + GlobalConstants.CrtLnf + Frs1 + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 260) == MBMessageBox.mbNo)
						{
							PrintingStopLight.IsRed = true;
							return;
						}
					}

					string[] Pyr = null;
					// Negative entries, and zero entries without RptCk3, are skipped and consume
					// no check number.
					for (int I = 1; pVnm != null && I <= pVnm.GetUpperBound(0); I++)
					{
						if (pAmt[I] > 0 || (pAmt[I] == 0 && GlobalValues.RptCk3 == 1))
						{
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed) return;

							PyrCnt++;
							Array.Resize(ref Pyr, PyrCnt + 1);

							PayLns = pLns[I];
							// The first stored line is unpacked back into Fld; the rest stay in
							// PayLns for the loops below.
							for (int J = 1; J <= Fld.GetUpperBound(0); J++)
							{
								Fld[J] = MBString.Str_Nxt_Str(1, ref PayLns, "\t");
							}

							// Split payee.
							if (pPye[I] != "")
							{
								GlobalValues.VarDta[8] = pPye[I] + " And";
								Fst1 = "    And    " + pPye[I];
								Fld[ColDsc] = "";
								Fld[RtnCol] = "";
							}
							else
							{
								GlobalValues.VarDta[8] = "";
								Fst1 = "";
							}

							// Setting -1 forces at least one pass of the line loop even when
							// PayLns is already empty after the first line.
							ChkSck = -1;
							PrcVnm = MBString.Str_Num_Val(Fld[ColVnd]);
							InvRec = MBString.Str_Num_Val(Fld[ColRec]);

							// Handle remittance name.
							VndRmt = MiddleMan.GetField(conn, "vndrmt", "rmtnme", PrcVnm.ToString(), "recnum");
							TckVnm = Fld[ColNme];

							// The remittance name, when present, replaces the name from the
							// invoice row on the check and in posting.
							if (VndRmt != "")
							{
								GlobalValues.VarDta[9] = VndRmt + Fst1;
								RmtNme = VndRmt;
							}
							else
							{
								GlobalValues.VarDta[9] = TckVnm + Fst1;
								RmtNme = TckVnm;
							}

							SplPye = pPye[I];
							CurVnd = pVnm[I];
							ChkTot = 0;
							DscTot = 0;
							tLin = "";
							ChkKnt = 0;

							// Stub mode: one check per page. Lines past ChkCnt are not printed on
							// the stub but are queued in tLyr for void checks that follow.
							if (StbOvr == 1)
							{
								CkcNbr = 0;
								while (PayLns.Length > 0 || ChkSck == -1)
								{
									ChkSck = 0;
									CkcNbr++;
									ChkTot = ChkTot + MBString.Str_Num_Val(Fld[ColPay]);
									DscTot = DscTot + MBString.Str_Num_Val(Fld[ColDsc]);
									// Each invoice adds record number, pay and discount, separated
									// by CHR165 and ended by a tab; the string goes into the
									// posting line.
									tLin = tLin + Fld[ColRec] + MBString.CHR165 + Fld[ColPay] + MBString.CHR165 + Fld[ColDsc] + "\t";

									if (CkcNbr <= ChkCnt)
									{
										ReportUtilities.Rpt_Usg_Str(conn, FldLst, RptLns[1], Fld, ref ChkBgn, ref ChkLyr, ref GlobalValues.RptHdr);
									}
									else
									{
										for (int J = 1; J <= Fld.GetUpperBound(0); J++)
										{
											tLyr += Fld[J] + "\t";
										}
									}

									// Save the data for later
									GlobalValues.GlbDta = new string[Fld.GetUpperBound(0) + 1];
									for (int J = 1; J <= Fld.GetUpperBound(0); J++)
									{
										GlobalValues.GlbDta[J] = Fld[J];
									}

									// Get next invoice line.
									Fld = new string[Fld.GetUpperBound(0) + 1];
									// The loop leaves here once the last line is used. Unpacking a
									// line sets ChkSck to -1, so the loop runs again for that line
									// even after PayLns empties.
									if (PayLns.Length == 0) break;
									for (int J = 1; J <= Fld.GetUpperBound(0); J++)
									{
										Fld[J] = MBString.Str_Nxt_Str(1, ref PayLns, "\t");
										ChkSck = -1;
									}
								}

								// Print the check from data collected above
								if (GlobalValues.VarDta[1].Length < 7)
								{
									GlobalValues.VarDta[5] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
								}
								else
								{
									GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
								}
								MICRLine = MBString.Str_Stp_Chr(MBString.Str_Fmt_NoC(ChkTot), ".");

								// More than ten digits exceeds 99,999,999.99, so the check prints
								// as void with no invoice lines posted.
								if (MICRLine.Length > 10)
								{
									MBMessageBox.mbMsgBox("Unable to print " + ckLwc + " number " + GlobalValues.VarDta[1] + " for vendor " + GlobalValues.VarDta[9] + ".  The " + ckLwc + " amount of " + MBString.Str_Fmt_Cur(ChkTot) + " is greater than the limit of 99,999,999.99.  This " + ckLwc + " number will be printed as a voided " + ckLwc + " and the invoice(s) will remain unpaid.");
									ChkTot = 0;
									MICRLine = "";
									tLin = "";
								}

								// The amount digits are left-padded with zeros to ten. For
								// example, "123450" gives "B0000123450B".
								GlobalValues.VarDta[6] = "B" + new string('0', 10 - MICRLine.Length) + MICRLine + "B";

								// A zero total, whether from zero-amount entries or the over-limit
								// case, prints as a void check.
								if (ChkTot == 0)
								{ // This is a void check.
									GlobalValues.VarDta[3] = "0";
									GlobalValues.VarDta[4] = "**VOID**";
									GlobalValues.VarDta[10] = "**VOID**";
									GlobalValues.VarDta[7] = "0";
								}
								else
								{
									tDta = MBString.Str_Fmt_Cur(ChkTot);
									GlobalValues.VarDta[3] = tDta;
									// Asterisks fill the amount field: 12 - (length - 3) stars.
									// For example, an 8-character amount gets 7 stars before "$".
									GlobalValues.VarDta[4] = new string('*', 12 - (tDta.Length - 3)) + "$" + tDta;
									GlobalValues.VarDta[10] = "*" + tDta;
									GlobalValues.VarDta[7] = ChkTot.ToString();
								} // End print of normal check.

								ChkLyr = 0;
								ReportUtilities.Rpt_New_Pge(conn, ref ChkBgn, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
								// Posting line: check number, total, discount, vendor, remit name,
								// split payee, then the invoice triples. The next check number is
								// then stored in ChkAsg and VarDta[1].
								Pyr[PyrCnt] = GlobalValues.VarDta[1] + "\t" + ChkTot.ToString().Trim() + "\t" + DscTot.ToString().Trim() + "\t" + CurVnd.ToString().Trim() + "\t" + RmtNme + "\t" + SplPye + "\t" + tLin;
								GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
								GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
								tLin = "";

								// Lines that did not fit go on void checks that follow.
								while (tLyr.Length > 0)
								{
									GlobalValues.VarDta[3] = "0";
									GlobalValues.VarDta[4] = "**VOID**";
									GlobalValues.VarDta[10] = "**VOID**";
									GlobalValues.VarDta[7] = "0";

									LinCnt = 0;
									while (LinCnt < ChkCnt && tLyr.Length > 0)
									{
										LinCnt++;
										for (int J = 1; J <= Fld.GetUpperBound(0); J++)
										{
											Fld[J] = MBString.Str_Nxt_Str(1, ref tLyr, "\t");
										}

										ReportUtilities.Rpt_Usg_Str(conn, FldLst, RptLns[1], Fld, ref ChkBgn, ref ChkLyr, ref GlobalValues.RptHdr);
									}

									ChkLyr = 0;
									ReportUtilities.Rpt_New_Pge(conn, ref ChkBgn, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
									PyrCnt++;
									Array.Resize(ref Pyr, PyrCnt + 1);
									Pyr[PyrCnt] = GlobalValues.VarDta[1] + "\t" + "0" + "\t" + "0" + "\t" + CurVnd.ToString().Trim() + "\t" + RmtNme + "\t" + SplPye + "\t" + tLin;
									GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
									GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
								}
							}
							else if (StbOvr == 0)
							{
								while (PayLns.Length > 0 || ChkSck == -1)
								{
									ChkSck = 0;
									ChkTot = ChkTot + MBString.Str_Num_Val(Fld[ColPay]);
									DscTot = DscTot + MBString.Str_Num_Val(Fld[ColDsc]);
									tLin = tLin + Fld[ColRec] + MBString.CHR165 + Fld[ColPay] + MBString.CHR165 + Fld[ColDsc] + "\t";
									ChkKnt++;

									if (ChkKnt == ChkCnt)
									{
										ReportUtilities.Rpt_Usg_Str(conn, FldLst, RptLns[2], Fld, ref ChkBgn, ref ChkLyr, ref GlobalValues.RptHdr);
									}
									else if (ChkKnt <= ChkCnt)
									{
										ReportUtilities.Rpt_Usg_Str(conn, FldLst, RptLns[1], Fld, ref ChkBgn, ref ChkLyr, ref GlobalValues.RptHdr);
									}

									// Save the data for later
									GlobalValues.GlbDta = new string[Fld.GetUpperBound(0) + 1];
									for (int J = 1; J <= Fld.GetUpperBound(0); J++)
									{
										GlobalValues.GlbDta[J] = Fld[J];
									}

									// Get next invoice line.
									Fld = new string[Fld.GetUpperBound(0) + 1];
									if (PayLns.Length == 0) break;
									for (int J = 1; J <= Fld.GetUpperBound(0); J++)
									{
										Fld[J] = MBString.Str_Nxt_Str(1, ref PayLns, "\t");
										ChkSck = -1;
									}
								}

								// Print the check from data collected above
								if (GlobalValues.VarDta[1].Length < 7)
								{
									GlobalValues.VarDta[5] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
								}
								else
								{
									GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
								}
								MICRLine = MBString.Str_Stp_Chr(MBString.Str_Fmt_NoC(ChkTot), ".");

								if (MICRLine.Length > 10)
								{
									MBMessageBox.mbMsgBox("Unable to print " + ckLwc + " number " + GlobalValues.VarDta[1] + " for vendor " + GlobalValues.VarDta[9] + ".  The " + ckLwc + " amount of " + MBString.Str_Fmt_Cur(ChkTot) + " is greater than the limit of 99,999,999.99.  This " + ckLwc + " number will be printed as a voided " + ckLwc + " and the invoice(s) will remain unpaid.");
									ChkTot = 0;
									MICRLine = "";
									tLin = "";
								}

								GlobalValues.VarDta[6] = "B" + new string('0', 10 - MICRLine.Length) + MICRLine + "B";

								if (ChkTot == 0)
								{ // This is a void check.
									GlobalValues.VarDta[3] = "0";
									GlobalValues.VarDta[4] = "**VOID**";
									GlobalValues.VarDta[10] = "**VOID**";
									GlobalValues.VarDta[7] = "0";
								}
								else
								{
									tDta = MBString.Str_Fmt_Cur(ChkTot);
									GlobalValues.VarDta[3] = tDta;
									GlobalValues.VarDta[4] = new string('*', 12 - (tDta.Length - 3)) + "$" + tDta;
									GlobalValues.VarDta[10] = "*" + tDta;
									GlobalValues.VarDta[7] = ChkTot.ToString();
								} // End print of normal check.

								// Several checks a page are positioned by Rpt_Nxt_Chk using
								// ChkPos; a single check ends its page.
								if (ChkPge > 1)
								{
									Rpt_Nxt_Chk(conn, FldLst, RptLns[1], ChkPge, Ln_Bot, ref ChkPos, ref ChkBgn, ref ChkLyr);
								}
								else
								{
									ChkLyr = 0;
									ReportUtilities.Rpt_New_Pge(conn, ref ChkBgn, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
								}
								Pyr[PyrCnt] = GlobalValues.VarDta[1] + "\t" + ChkTot.ToString().Trim() + "\t" + DscTot.ToString().Trim() + "\t" + CurVnd.ToString().Trim() + "\t" + RmtNme + "\t" + SplPye + "\t" + tLin;
								GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
								GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
							}
						}
					}

					// End report and clear the report page.
					ReportUtilities.Rpt_End_Rpt(conn, ref ChkBgn);

					// Display the report and post the printed checks.
					if (GlobalValues.IsPrinterOutput && GlobalConstants.ChkAsg > 0)
					{
						var rptInit = new ReportInitializer();
						rptInit.OutputReport(null, null, GlobalValues.RptFnm);
						PostChecks.DefInstance.TypeOfCheck = PostChecks.CheckType.APChecks;
						FormManager.Frm_Shw_Frm(PostChecks.DefInstance, 1);

						// ChkAsg is read again after the PostChecks form closes. At 0, every
						// posting line is posted and the account's nxtchk is set from the last
						// line's check number.
						if (GlobalConstants.ChkAsg == 0)
						{
							try
							{
								// Perform all database modifications
								// within a single local transaction
								using (var transaction = conn.BeginTransaction())
								{
									for (int i = 1; i <= Pyr.GetUpperBound(0); i++)
									{
										PyrLin = Pyr[i];
										NxtChk = MBString.Str_Nxt_Str(1, ref PyrLin, "\t");
										decimal nxtPst = LedgerProcessor.Lgr_Pst_Vnd_Chk(transaction, Pyr[i], GlobalValues.VarDta[11], ChkAct, APPrd, APPostingYear);
										HandleVendorCheckPostingDateAlert(transaction, APPostingYear, APPrd, GlobalValues.VarDta[11], nxtPst);
									}
									if (MBString.Str_Num_Val(NxtChk) < long.MaxValue){
										MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", NxtChk, ChkAct.ToString(), "recnum", false);
									}
									transaction.Commit();
								}
							}
							catch (SQLException x)
							{
								Log.Exception(x, "", "");
								MessageStrings.ShowSQLErrorMessage(x.Message);
								PrintingStopLight.IsRed = true;
								return;
							}
							MBMessageBox.mbMsgBox(ckUpc + " Posting is Complete!");
						}
						else if (GlobalConstants.ChkAsg > 0 && GlobalConstants.ChkAsg <= MBString.Str_Num_Val(GlobalValues.VarDta[1]))
						{
							// Post only the checks up to the last assigned number.
							try
							{
								// Perform all database modifications within a single local transaction
								using (var transaction = conn.BeginTransaction())
								{
									for (int i = 1; i <= Pyr.GetUpperBound(0); i++)
									{
										PyrLin = Pyr[i];
										NxtChk = MBString.Str_Nxt_Str(1, ref PyrLin, "\t");
										if (MBString.Str_Num_Val(NxtChk) > GlobalConstants.ChkAsg) break;
										decimal nxtPst = LedgerProcessor.Lgr_Pst_Vnd_Chk(transaction, Pyr[i], GlobalValues.VarDta[11], ChkAct, APPrd, APPostingYear);
										HandleVendorCheckPostingDateAlert(transaction, APPostingYear, APPrd, GlobalValues.VarDta[11], nxtPst);
									}

									if (GlobalConstants.ChkAsg < long.MaxValue){
										MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", GlobalConstants.ChkAsg.ToString(), ChkAct.ToString(), "recnum", false);
									}

									transaction.Commit();
								}
							}
							catch (SQLException x)
							{
								Log.Exception(x, "", "");
								MessageStrings.ShowSQLErrorMessage(x.Message);
								PrintingStopLight.IsRed = true;
								return;
							}
							MBMessageBox.mbMsgBox(ckUpc + " Posting is Complete!");
						}

						// An open set-to-pay form is refreshed so it reflects the posted invoices.
						if (Frm4_3_2.HasInstance())
						{
							Frm4_3_2.DefInstance.UpdateSetToPayList(conn);
						}

						PrintingStopLight.IsRed = true;
					}
					return;
				}
			}
		}
	}
}
