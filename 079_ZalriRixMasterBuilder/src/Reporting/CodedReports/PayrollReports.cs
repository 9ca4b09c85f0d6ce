/*
 * Prints payroll checks from payroll records in one of two modes. Normally it numbers checks
 * upward from a starting number. When GlobalValues.RptCk1 is 1, it reprints already-numbered
 * checks with asterisks and the text "Non-negotiable". Rpt05020421 gets the starting number, the
 * date and the checking account from the CheckPrintingVariables dialog, then loads records with
 * the SQL in GlobalValues.RptSql. For each record it prints the RptLns lines, a two-column
 * deduction list and the check fields in GlobalValues.VarDta, then starts a new page. After new
 * checks go to a printer, it shows PostChecks and posts check numbers and the account's next check
 * number in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VbFunctions;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIControlsEnhanced;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Providers.GlobalProvider;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UserMessages;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
		/// <summary>
		/// RptLns[1] is printed once per record, RptLns[2] above the deduction list and RptLns[3]
		/// for each deduction row. Every early exit sets PrintingStopLight.IsRed so that the caller
		/// shows printing as stopped.
		/// </summary>
		public static void Rpt05020421(string[] RptLns)
		{
			using (Connection g_DBConn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string wwstring_Dim1 = "";
				// True selects reprint mode: only records that already have a check number are
				// loaded, and no posting happens afterwards.
				var phsCrr = GlobalValues.RptCk1 == 1;
				string v_Inp_Daf = "";
				string wwstring_Dim2 = "";
				string wwstring_Dim3 = "";
				bool wwboolean = false;
				int v_Idx_Typ = 0;
				string v_Cot_Nme = "";
				string wwstring_Dim4 = "";
				int v_Cot_Typ = 0;
				string v_Cot_Val = "";
				string wwstring_Dim5 = "";
				int wwinteger = 0;
				decimal wwdouble = 0;
				decimal wwdouble_Dim2 = 0;
				int wwinteger_Dim2 = 0;
				int v_Idx_Max = 0;
				string v_Hrd_Cmd = "";
				int wwinteger_Dim3 = 0;
				string stringLoc_Dim3 = "";
				string stringLoc_Dim4 = "";
				int v_Fld_Cnt = 0;
				int v_Bnk_Cnt = 0;
				int v_Chq_Ndx = 0;
				string v_Chq_Num = "";
				string wwstring = "";
				string wwstring_Dim12 = "";
				decimal wwdouble_Dim3 = 0;
				decimal wwdouble_Dim4 = 0;
				int v_Acc_Num = 0;
				string chknumNdx = "";
				int v_Rec_Num = 0;
				int chkdtNdx = 0;
				int v_Tot_Ndx = 0;
				int v_Tot_Var = 0;
				string v_Lst_Chk = "";
				string v_Pay_Typ = "";
				// Fourteen slots, so that indices 1 to 13 can be used; the thirteen names placed
				// in VarLst below fill that range. Slot 0 is left unused.
				GlobalValues.VarDta = new string[14];
				for (int i = 0; i <= GlobalValues.VarDta.Length - 1; i++)
				{
					GlobalValues.VarDta[i] = "";
				}
				string[] stringLoc_Arr1_Dim1 = new string[10];
				string[] v_Oth_Ded = new string[10];
				GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],SplAmt[*],Check21Amt[*],ChqFmt[*],";
				GlobalValues.VarLst += "DirectDepositAccountNumber1[*],DirectDepositAccountNumber2[*],DirectDepositAccountNumber3[*],DirectDepositAccountNumber4[*]";
				// The page height minus the printable height gives the non-printable margin, which
				// is subtracted when measuring the detail object.
				int long_Mgn_Hgt = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
				v_Fld_Cnt = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
				v_Bnk_Cnt = GlobalValues.ObjDta[v_Fld_Cnt].Height - GlobalValues.ObjDta[v_Fld_Cnt].Top - long_Mgn_Hgt;

				var checkType = "check";
				var checkTypeTxt = "Check";
				var checkingAcctType = "Checking";
				var checkingAcctTypeLcase = "checking";
				// The Canadian edition uses the equivalent cheque terms.
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					checkType = "cheque";
					checkTypeTxt = "Cheque";
					checkingAcctType = "Chequing";
					checkingAcctTypeLcase = "chequing";
				}

				// Cleared here because the loop below sets ChkAsg to the last check number
				// printed, and posting relies on that value.
				GlobalConstants.ChkAsg = 0;
				if (phsCrr == false)
				{
					// ***** GET PAYROLL CHECK NUMBER *****

					GlobalConstants.ShwPayAct = -1;
					FormManager.Frm_Shw_Frm(CheckPrintingVariables.DefInstance, 1);

					// The dialog leaves "Cancel" in slot 1. It is blanked so the word cannot be
					// read as a check number later.
					if (GlobalValues.VarDta[1] == "Cancel")
					{
						GlobalValues.VarDta[1] = "";
						PrintingStopLight.IsRed = true;
						return;
					}

					if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "" || GlobalConstants.DlgTxt == "")
					{
						MBMessageBox.mbMsgBox(("Starting " + checkType + " number, " + checkType + " date and " + checkingAcctTypeLcase + " account are required!"));
						PrintingStopLight.IsRed = true; // Make Printing Stop Light show red (maintain state).
						return;
					}

					// DlgTxt holds the checking account's ledger record number. The value is
					// cleared so a later run must supply it again.
					wwdouble_Dim4 = MBString.Str_Num_Val(GlobalConstants.DlgTxt);
					GlobalConstants.DlgTxt = "";
					// Looks up the account's short name to build a label such as "1020 - name" for
					// the confirmation message.
					wwstring_Dim2 = MiddleMan.GetField(g_DBConn, "lgract", "shtnme", (wwdouble_Dim4 + ""), "recnum");
					wwstring_Dim1 = wwdouble_Dim4.ToString().Trim() + " - " + wwstring_Dim2;

					wwdouble_Dim3 = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
					// Normalises the number through a numeric round trip; for example, "00123"
					// becomes 123 and is stored as "123".
					GlobalValues.VarDta[1] = wwdouble_Dim3.ToString("###############");
				}//** End If phsCrr
				 //*****************************
				 //*******LOAD RECORDS
				v_Pay_Typ = GlobalValues.RptSql;
				if (phsCrr)
				{
					// Unassigned checks carry the literal '0000 ' in chknum, so this filter
					// separates reprints from new checks.
					v_Pay_Typ += " And payrec.chknum != '0000 ' ";
				}
				else
				{
					v_Pay_Typ += " And payrec.chknum = '0000 ' ";
				}

				// Any other RptOpt value adds no ORDER BY clause, so the rows come back in
				// whatever order the query returns them.
				switch (GlobalValues.RptOpt)
				{
					case 1:
						v_Pay_Typ += " order by payrec.recnum";
						break;
					case 2:
						v_Pay_Typ += " order by employ.lstnme,employ.fstnme,payrec.recnum";
						break;
					case 3:
						v_Pay_Typ += " order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum";
						break;
				}

				// v_Inp_Daf receives the comma-separated field list of the result. Later steps use
				// it to locate columns and to name the fields passed to Rpt_Usg_Str.
				RowData TableData = g_DBConn.ReadData(v_Pay_Typ, false, out v_Inp_Daf, false, false);
				List<string> ReportRecords = TableData.GetFieldData();

				int recordCount = ReportRecords.Count;
				//** Field Compare Count (for getting payrec records individually)
				int v_Fld_Mtx = MBString.Str_Ins_Cnt(v_Inp_Daf, ",") + 1;

				// **** get pay info
				//***figure out relative paylocation in actual record
				string[] aryRecordItemArray = new string[v_Fld_Mtx + 1];

				// Finds the column positions of the record number, the employee key, the total,
				// the check number and the check date in v_Inp_Daf. A result of -1 ends the run
				// before anything is printed. This check runs even when no rows were found.
				if (Vfy_Pyr_Chk(v_Inp_Daf, ref v_Rec_Num, ref v_Acc_Num, ref v_Tot_Ndx, ref v_Chq_Ndx, ref v_Idx_Max) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				if (recordCount == 0)
				{
					MBMessageBox.mbMsgBox("No matching records found!");
					PrintingStopLight.IsRed = true;
					return;
				}

				//*****************************
				//*******VALIDATE CHECK
				string[] stringLoc_Arr4_Dim1 = new string[3];
				if (phsCrr == false)
				{
					// Warn if check number exists.
					v_Chq_Num = MBString.Str_Pad_Wrd(GlobalValues.VarDta[1], 20, false);
					chknumNdx = "lgrtrn.trnnum,lgrtrn.recnum";
					wwstring = "Select " + chknumNdx + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + wwdouble_Dim4 + " and lgrtrn.status < 3"
							   + " And UCase$(lgrtrn.trnnum) = '" + v_Chq_Num + " '";

					RowData TableData_Dim2 = g_DBConn.ReadData(wwstring);
					List<string> ReportRecords_Dim2 = TableData_Dim2.GetFieldData();
					if (ReportRecords_Dim2.Count > 0)
					{
						stringLoc_Arr4_Dim1 = MBString.ConvertToStringArray(ReportRecords_Dim2[0]);
						wwstring_Dim3 += checkTypeTxt + "# " + stringLoc_Arr4_Dim1[1] + "\t\tLedger Record# " + stringLoc_Arr4_Dim1[2] + GlobalConstants.CrtLnf;
					}

					// Yes/No with the second button as default; 7 = No
					if ((wwstring_Dim3 != "") && (MBMessageBox.mbMsgBox(("Warning: The starting " + checkType + " number already exists in the General Ledger:" + GlobalConstants.CrtLnf + wwstring_Dim3 + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?"), 4 + 256) == MBMessageBox.mbNo))
					{
						PrintingStopLight.IsRed = true; // Make Printing Stop Light show red (maintain state).
						return;
					}

					if (ZalriRix.ReportManager.GlobalValues.IsPrinterOutput == false)
					{
						wwstring_Dim4 = "Reminder: Printing to screen will not update " + checkType + " numbers!";
					}

					// OK/Cancel with information icon; 2 = Cancel
					if (MBMessageBox.mbMsgBox(("Reminder: " + recordCount + " " + checkType + "(s) will be printed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "First " + checkType + " form: " + GlobalValues.VarDta[1] + GlobalConstants.CrtLnf + checkingAcctType + " account " + wwstring_Dim1 + GlobalConstants.CrtLnf + "Date on " + checkType + "(s): " + GlobalValues.VarDta[9] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + wwstring_Dim4), 1 + 64) == MBMessageBox.mbCancel)
					{
						PrintingStopLight.IsRed = true; // Make Printing Stop Light show red (maintain state).
						return;
					}
				}//** End If phsCrr

				//*****************************
				//*******BUILD DETAIL SECTION

				decimal[] wwintegerART = new decimal[recordCount + 1];
				string[] wwstringART = new string[recordCount + 1];
				GlobalValues.GlbFld = v_Inp_Daf;

				var PaymentCurrencyId = AppInit.GateKeeper.GetProductEdition();
				// True for the Canadian edition. It switches the check-date format to dd/MM/yyyy
				// and takes direct-deposit accounts from the eftact column.
				var isFrench = (int)PaymentCurrencyId == (int)ProductEdition.Canada;
				int yearValue = (int)MBString.Str_Num_Val(MiddleMan.GetField(g_DBConn, "dbprps", "pryear", "", ""));
				for (int i = 0; i < ReportRecords.Count; i++)
				{
					stringLoc_Arr4_Dim1 = MBString.ConvertToStringArray(ReportRecords[i]);
					// DoEvents lets the user stop printing between checks. If the stop light
					// turned red, the loop ends without finishing the report or posting anything.
					System.Windows.Forms.Application.DoEvents();
					if (PrintingStopLight.IsRed)
						return;
					chkdtNdx = chkdtNdx + 1;

					// Takes the record number from the row itself. decimal.Parse throws if that
					// column is not numeric.
					wwintegerART[chkdtNdx] = decimal.Parse(stringLoc_Arr4_Dim1[v_Rec_Num]); // get record number from actual record instead of query

					if (phsCrr)
					{
						// In reprint mode the stored check number and date come from each row and
						// replace the dialog values. Slot 9 keeps the unformatted date.
						GlobalValues.VarDta[1] = stringLoc_Arr4_Dim1[v_Chq_Ndx];
						GlobalValues.VarDta[2] = stringLoc_Arr4_Dim1[v_Idx_Max];
						GlobalValues.VarDta[9] = GlobalValues.VarDta[2];
						if (isFrench && ZalriRix.DateUtilities.MBDate.MbIsDate(GlobalValues.VarDta[2]))
						{
							var dte = ZalriRix.DateUtilities.MBDate.Parse(GlobalValues.VarDta[2]);
							GlobalValues.VarDta[2] = dte.ToString("dd/MM/yyyy");
						}
					}
					wwstringART[chkdtNdx] = GlobalValues.VarDta[1];

					// Copies the row into GlbDta with matching indices; index 0 is left null
					// because the fields start at 1.
					GlobalValues.GlbDta = new string[stringLoc_Arr4_Dim1.GetUpperBound(0) + 1];
					for (int v_Lop_Var = 1; v_Lop_Var <= stringLoc_Arr4_Dim1.GetUpperBound(0); v_Lop_Var++)
					{
						GlobalValues.GlbDta[v_Lop_Var] = stringLoc_Arr4_Dim1[v_Lop_Var];
					}
					ReportUtilities.Rpt_Usg_Str(g_DBConn, v_Inp_Daf, RptLns[1], stringLoc_Arr4_Dim1, ref v_Hrd_Cmd, ref wwinteger, ref GlobalValues.RptHdr);

					v_Cot_Nme = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum,payded.clctyp";
					RowData TableData_Dim3 = new RowData();

					// Checks dated before the current payroll year (dbprps.pryear) read their
					// quarter-to-date deductions from the snapshot tables for that year instead of
					// the live tables.
					int checkYear = DateUtilities.MBDate.GetYearValue(stringLoc_Arr4_Dim1[v_Idx_Max]);
					if (checkYear < yearValue)
					{
						wwstring = "Select Distinct " + v_Cot_Nme +
						" from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] " +
						"Where [payded].[dspchk] = 1 And [empqtd].[recnum] = " + MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Acc_Num]) +
						" And [empqtd].[payrollyear] = " + checkYear +
						" Order By [empqtd].[clcnum]";

						TableData_Dim3 = MiddleMan.ReadData_FromSnapShot_NoSecurity(g_DBConn, wwstring, v_Cot_Nme);
					}
					else
					{
						wwstring = "Select " + v_Cot_Nme + " from empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum where payded.dspchk = 1 And empqtd.recnum = " + MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Acc_Num]) + " order by empqtd.clcnum";
						TableData_Dim3 = g_DBConn.ReadData(wwstring);
					}

					string[] wwstring2DART = new string[7];
					List<string> ReportRecords_Dim3 = TableData_Dim3.GetFieldData();
					v_Idx_Typ = ReportRecords_Dim3.Count;
					wwdouble = 0;
					wwdouble_Dim2 = 0;
					v_Cot_Typ = 0;

					if (v_Idx_Typ > 0)
					{
						// The deduction heading prints only when the employee has at least one
						// deduction flagged to display on checks (dspchk = 1).
						ReportUtilities.Rpt_Usg_Str(g_DBConn, v_Inp_Daf, RptLns[2], stringLoc_Arr4_Dim1, ref v_Hrd_Cmd, ref wwinteger, ref GlobalValues.RptHdr);
						string[] wwstringRM = new string[v_Idx_Typ + 1];
						foreach (string item in ReportRecords_Dim3)
						{
							wwstring2DART = MBString.ConvertToStringArray(item);
							// The four quarter columns are summed into a yearly total. This total
							// keeps a deduction listed even when the check itself has no amount
							// for it.
							wwdouble = MBString.Str_Num_Val(wwstring2DART[1]) + MBString.Str_Num_Val(wwstring2DART[2]) + MBString.Str_Num_Val(wwstring2DART[3]) + MBString.Str_Num_Val(wwstring2DART[4]);
							v_Cot_Val = "payded.recnum,payded.clctyp,tmcddd.amount,tmcddd.ytdamt";
							wwstring = "Select " + v_Cot_Val + " from tmcddd,payded,tmcddd inner join payded on tmcddd.clcnum = payded.recnum where payded.recnum = " +
							MBString.Str_Num_Val(wwstring2DART[5]) + " And tmcddd.recnum = " + MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Rec_Num]) +
							" And (tmcddd.amount <> 0 Or tmcddd.ytdamt <> 0)";

							stringLoc_Arr1_Dim1 = new string[5];
							RowData TableData_Dim5 = g_DBConn.ReadData(wwstring);
							List<string> ReportRecords_Dim5 = TableData_Dim5.GetFieldData();
							v_Tot_Var = ReportRecords_Dim5.Count;
							if (v_Tot_Var > 0)
							{
								foreach (string item2 in ReportRecords_Dim5)
								{
									stringLoc_Arr1_Dim1 = MBString.ConvertToStringArray(item2);
									wwdouble_Dim2 = MBString.Str_Num_Val(stringLoc_Arr1_Dim1[4]);
									// A line is added when the current amount, the year-to-date
									// amount or the quarter total is nonzero. Its last column uses
									// ytdamt when that is nonzero and falls back to the quarter
									// total otherwise.
									if ((MBString.Str_Num_Val(stringLoc_Arr1_Dim1[3]) != 0) || (wwdouble_Dim2 != 0) || (wwdouble != 0))
									{
										v_Cot_Typ++;
										if (wwdouble_Dim2 != 0)
										{
											wwstring_Dim5 = MBString.Str_Fmt_Cur(wwdouble_Dim2);
										}
										else
										{
											wwstring_Dim5 = MBString.Str_Fmt_Cur(wwdouble);
										}
										stringLoc_Dim3 = MiddleMan.GetField(g_DBConn, "payded", "clcnme", stringLoc_Arr1_Dim1[1], "recnum");
										wwinteger_Dim2 = (int)(MBString.Str_Num_Val(stringLoc_Arr1_Dim1[2]));
										// Maps clctyp codes 1 to 5 to the short labels printed in
										// the type column.
										switch (wwinteger_Dim2)
										{
											case 1:
												stringLoc_Dim4 = "Ded";
												break;
											case 2:
												stringLoc_Dim4 = "Add";
												break;
											case 3:
												stringLoc_Dim4 = "Acc";
												break;
											case 4:
												stringLoc_Dim4 = "A/D";
												break;
											case 5:
												stringLoc_Dim4 = "Hrs";
												break;
										}
										wwstringRM[v_Cot_Typ] = stringLoc_Dim3 + "\t" + stringLoc_Dim4 + "\t" + stringLoc_Arr1_Dim1[3] + "\t" + wwstring_Dim5;
									}
								}
								// When this check has tmcddd rows for the deduction, the fallback
								// line below is skipped.
								continue;
							}
							else if (wwdouble != 0)
							{
								// With no entry on this check but a nonzero yearly total, the
								// deduction is still listed, with a current amount of 0.00.
								v_Cot_Typ++;
								wwstring_Dim5 = MBString.Str_Fmt_Cur(wwdouble);
								stringLoc_Dim3 = MiddleMan.GetField(g_DBConn, "payded", "clcnme", wwstring2DART[5], "recnum");
								wwinteger_Dim2 = (int)(MBString.Str_Num_Val(wwstring2DART[6]));
								switch (wwinteger_Dim2)
								{
									case 1:
										stringLoc_Dim4 = "Ded";
										break;
									case 2:
										stringLoc_Dim4 = "Add";
										break;
									case 3:
										stringLoc_Dim4 = "Acc";
										break;
									case 4:
										stringLoc_Dim4 = "A/D";
										break;
									case 5:
										stringLoc_Dim4 = "Hrs";
										break;
								}
								wwstringRM[v_Cot_Typ] = stringLoc_Dim3 + "\t" + stringLoc_Dim4 + "\t0.00\t" + wwstring_Dim5;
							}
						}

						//*make sure there are an even number of tabbed strings array
						if (v_Cot_Typ % 2 != 0)
						{
							v_Cot_Typ++;
							if (wwstringRM.Length <= v_Cot_Typ + 1)
								System.Array.Resize<string>(ref wwstringRM, v_Cot_Typ + 1);
							wwstringRM[v_Cot_Typ] = "\t\t\t\t";
						}

						v_Cot_Val = "tmcddd*clcnme,payded*clctyp,tmcddd*amount,empqtd*ytd,tmcddd*clcnm2,payded*clcty2,tmcddd*amoun2,empqtd*yrttl";
						wwinteger_Dim3 = 0;
						// Finds the last filled entry and trims trailing empty slots. The blank
						// padding entry counts as filled because it is "\t\t\t\t", not "\t".
						for (int jj = wwstringRM.GetUpperBound(0); jj >= 1; jj--)
						{
							if (!string.IsNullOrEmpty(wwstringRM[jj]) && wwstringRM[jj] != "\t")
							{
								wwinteger_Dim3 = jj;
								break;
							}
						}
						System.Array.Resize<string>(ref wwstringRM, wwinteger_Dim3 + 1);
						// Pairs the first half of the list with the second half on each row. With
						// four entries, the rows are 1 with 3 and 2 with 4, so the left column
						// reads down before the right column.
						string[] wwstringRM_2 = new string[wwstringRM.GetUpperBound(0) / 2 + 1];
						for (int i2 = 1; i2 <= wwstringRM_2.GetUpperBound(0); i2++)
						{
							if ((wwstringRM.GetUpperBound(0) / 2) + i2 > wwstringRM.GetUpperBound(0))
							{
								wwstringRM_2[i2] = wwstringRM[i2];
							}
							else
							{
								wwstringRM_2[i2] = wwstringRM[i2] + "\t" + wwstringRM[(wwstringRM.GetUpperBound(0) / 2) + i2];
							}
						}
						for (int i2 = 1; i2 <= wwstringRM_2.GetUpperBound(0); i2++)
						{
							stringLoc_Arr1_Dim1 = new string[9];
							for (int i3 = 1; i3 <= 8; i3++)
							{
								// Str_Nxt_Str removes the next tab-separated token from the row
								// string. Eight calls split the row into left name, type, amount
								// and year-to-date, then the same four fields for the right
								// column, in the order named in v_Cot_Val.
								stringLoc_Arr1_Dim1[i3] = MBString.Str_Nxt_Str(1, ref wwstringRM_2[i2], "\t");
							}
							// The flag is set before each call and read afterwards. When the call
							// clears it and more than one row remains, the rest of the list is
							// replaced by a single "** other deductions" line.
							wwboolean = true;
							ReportUtilities.Rpt_Usg_Str(g_DBConn, v_Cot_Val, RptLns[3], stringLoc_Arr1_Dim1, ref v_Hrd_Cmd, ref wwinteger, ref GlobalValues.RptHdr, ref wwboolean);
							if (wwboolean == false && (wwstringRM_2.GetUpperBound(0) - i2) > 1)
							{
								v_Oth_Ded[1] = "** other deductions";
								wwboolean = true;
								ReportUtilities.Rpt_Usg_Str(g_DBConn, v_Cot_Val, RptLns[3], v_Oth_Ded, ref v_Hrd_Cmd, ref wwinteger, ref GlobalValues.RptHdr, ref wwboolean);
								break;
							}
						}
					}

					//*****************************
					//*******PRINT DETAIL LINES

					//***** OUTPUT CHECK *****

					if (GlobalValues.VarDta[1].Length < 7)
					{
						GlobalValues.VarDta[5] = "C" + (new string('0', 6 - GlobalValues.VarDta[1].Length)) + GlobalValues.VarDta[1] + "C";
					}
					else
					{
						GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
					}
					GlobalValues.VarDta[6] = "B" + (new string('0', 10 - MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Tot_Ndx]).ToString().Trim().Length)) + MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Tot_Ndx]).ToString().Trim() + "B";
					if (phsCrr)
					{
						GlobalValues.VarDta[3] = new string('*', 12);
						GlobalValues.VarDta[4] = new string('*', 12);
						GlobalValues.VarDta[8] = new string('*', 12);
						GlobalValues.VarDta[7] = "Non-negotiable";
					}
					else
					{
						// A zero total prints as a void check instead of an amount.
						if (MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Tot_Ndx]) == 0)
						{
							GlobalValues.VarDta[3] = "0";
							GlobalValues.VarDta[4] = "**VOID**";
							GlobalValues.VarDta[8] = "**VOID**";
						}
						else
						{
							wwstring_Dim3 = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Tot_Ndx]));
							GlobalValues.VarDta[3] = wwstring_Dim3;
							// Left-fills the amount with asterisks. For example, "1,234.56" has
							// length 8, so 12 - 5 = 7 asterisks are added, giving
							// "*******$1,234.56".
							GlobalValues.VarDta[4] = new string('*', 12 - (wwstring_Dim3.Length - 3)) + "$" + wwstring_Dim3;
							GlobalValues.VarDta[8] = "*" + wwstring_Dim3;
						}
						// Fills slots 10 to 13 with the masked numbers of the employee's
						// direct-deposit accounts 1 to 4, looked up in ddpnet by record number and
						// index.
						for (int ddpIdx = 1; ddpIdx <= 4; ddpIdx++)
						{

							var arrayParams = new Dictionary<string, string> {
								{ "recnum", MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Rec_Num]).ToString() }
								, { "idxnum", ddpIdx.ToString() }
							};

							var phsEft = "actnum";
							// FRENCH CANADA coding
							if (isFrench) { phsEft = "eftact"; }
							GlobalValues.VarDta[9 + ddpIdx] = MBString.GetMaskedAccountNumber(MiddleMan.GetField(g_DBConn, "ddpnet", phsEft, arrayParams));

						}//Next
						MBString.Rpt_Num_Str(MBString.Str_Num_Val(stringLoc_Arr4_Dim1[v_Tot_Ndx]), ref wwstring_Dim12);
						GlobalValues.VarDta[7] = wwstring_Dim12;
					}
					// Each record ends its own page, so every check prints on a separate form.
					ReportUtilities.Rpt_New_Pge(g_DBConn, ref v_Hrd_Cmd, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
					// wwinteger carries line state between the Rpt_Usg_Str calls for one check, so
					// it is reset before the next check.
					wwinteger = 0;
					stringLoc_Arr4_Dim1 = new string[stringLoc_Arr4_Dim1.GetUpperBound(0) + 1];
					// Advances the check number for the next record; ChkAsg ends as the last
					// number printed. For example, starting at 100 with three records gives 101,
					// then 102, and ChkAsg stays at 102 after the third check.
					if (chkdtNdx < ReportRecords.Count)
					{
						stringLoc_Arr4_Dim1 = MBString.ConvertToStringArray(ReportRecords[chkdtNdx]);
						GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
						GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
					}
					else if (GlobalConstants.ChkAsg == 0)
					{
						GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
					}

				}// End Next

				ReportUtilities.Rpt_End_Rpt(g_DBConn, ref v_Hrd_Cmd);


				//***** UPDATE "LASTCHK" *****
				if (phsCrr == false && GlobalValues.IsPrinterOutput && (GlobalConstants.ChkAsg > 0))
				{
					ReportInitializer printer = new ReportInitializer();
					printer.OutputReport(null, null, GlobalValues.RptFnm);
					PrintingStopLight.IsRed = true; // Make Printing Stop Light show red (maintain state).

					// *******POST CHECKS*************
					int Trn_Wng_Cnt = 0;
					// We want to do post checks after every print run, to be consistent with UI modules.
					PostChecks.DefInstance.TypeOfCheck = PostChecks.CheckType.PayrollChecks;
					// The PostChecks dialog can change ChkAsg. Zero means post every check; a
					// positive value means post up to and including that number.
					FormManager.Frm_Shw_Frm(PostChecks.DefInstance, 1);

					int wwwinteger;
					if (GlobalConstants.ChkAsg == 0)
					{
						// User didn't enter values for either StartCheckNumber & StopCheckNumber, so print all.
						try
						{
							using (Transaction dbTrans = g_DBConn.BeginTransaction())
							{
								// Posts every printed check and remembers the last non-empty
								// number, which is then stored as nxtchk on the account record
								// wwdouble_Dim4.
								for (wwwinteger = 1; wwwinteger <= wwintegerART.GetUpperBound(0); wwwinteger++)
								{
									Upd_Trn_Num(dbTrans, wwintegerART[wwwinteger], wwstringART[wwwinteger], GlobalValues.VarDta[9], ref Trn_Wng_Cnt);
									// Capture last check posted
									if (wwstringART[wwwinteger] != "")
									{
										v_Lst_Chk = wwstringART[wwwinteger];
									}
								}
								if (MBString.Str_Num_Val(v_Lst_Chk) < Int64.MaxValue)
								{
									MiddleMan.IsUpdatedField(dbTrans, "lgract", "nxtchk", v_Lst_Chk, wwdouble_Dim4.ToString(), "recnum", false);
								}
								// The commit runs only after all postings and the nxtchk update.
								// An SQL error skips the commit, logs the exception, shows the
								// message and ends the run.
								dbTrans.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException ex)
						{
							Log.Exception(ex);
							MessageStrings.ShowSQLErrorMessage(ex.Message);
							PrintingStopLight.IsRed = true; // Make Printing Stop Light show red (maintain state).
							return;
						}
					}
					else if ((GlobalConstants.ChkAsg > 0) && (GlobalConstants.ChkAsg <= MBString.Str_Num_Val(GlobalValues.VarDta[1])))
					{
						// User did enter value for StopCheckNumber, so only post up to that one.
						try
						{
							using (Transaction dbTrans = g_DBConn.BeginTransaction())
							{
								for (wwwinteger = 1; wwwinteger <= wwintegerART.GetUpperBound(0); wwwinteger++)
								{
									// Because numbers rise in print order, the loop stops at the
									// first check numbered above the stop number. For example,
									// stop 102 after printing 100 to 104 posts 100 to 102.
									if (MBString.Str_Num_Val(wwstringART[wwwinteger]) > GlobalConstants.ChkAsg)
									{
										break;
									}
									Upd_Trn_Num(dbTrans, wwintegerART[wwwinteger], wwstringART[wwwinteger], GlobalValues.VarDta[9], ref Trn_Wng_Cnt);
								}
								if (GlobalConstants.ChkAsg < Int64.MaxValue)
								{
									MiddleMan.IsUpdatedField(dbTrans, "lgract", "nxtchk", GlobalConstants.ChkAsg.ToString(), wwdouble_Dim4.ToString(), "recnum", false);
								}
								dbTrans.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException ex)
						{
							Log.Exception(ex);
							MessageStrings.ShowSQLErrorMessage(ex.Message);
							PrintingStopLight.IsRed = true; // Make Printing Stop Light show red (maintain state).
							return;
						}
					}
					// Upd_Trn_Num counts postings that raised a warning. Any nonzero count is
					// reported after the transactions.
					if (Trn_Wng_Cnt > 0)
					{
						ShowMessageForPossibleAuditErrorDueToCheckDateChange(g_DBConn, Trn_Wng_Cnt);
					}
				}
			}
		}

    }
}
