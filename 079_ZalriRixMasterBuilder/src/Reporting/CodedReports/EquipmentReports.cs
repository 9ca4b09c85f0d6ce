/*
 * Prints two grid-based equipment reports and an equipment check run that can post the printed
 * checks to the general ledger. The two reports read rows from a form's Grid1, total some columns,
 * and write detail lines, a line from template 2 and a total line through ReportUtilities. The
 * check run gathers settings from a dialog into GlobalValues.VarDta and validates the checking
 * account and the equipment payment cost code. It then fills VarDta and starts a report page for
 * each grid row that has an amount. After printer output and a posting dialog, it posts the chosen
 * checks through PostEquipCheck inside one transaction. Shared state lives in static GlobalValues
 * and GlobalConstants fields and in EqpPrd and EqpPostingYear, which are read here but never
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Equipment;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public class EquipmentReports
    {
        #region  Instance ~ Variables
        /// <summary>
        /// Posting period passed to PostEquipCheck for every posted check; nothing in this class
        /// assigns it.
        /// </summary>
        public static int EqpPrd;
        /// <summary>
        /// Posting year passed to PostEquipCheck and also read directly there for the post-date
        /// mismatch alert.
        /// </summary>
        public static int EqpPostingYear;
        /// <summary>
        /// Set to true only for the duration of the CheckPrintingVariables dialog call in
        /// Rpt08050021, so code running during that call can see that an equipment check run opened
        /// it.
        /// </summary>
        public static bool pblnIsEquipmentCheck;
        #endregion

        /// <summary>
        /// Rpt08040021 - Job equipment charges report.
        /// </summary>
        /// <param name="RptLns"> rprt line </param>
		public static void Rpt08040021(String[] RptLns)
		{
			// One connection serves every ReportUtilities call in this report and is disposed when
			// the report ends.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				String strCstDta = String.Empty;
				// Running total of the column widths read from the report header, passed by ref to
				// every line-writing call.
				int strCstLen = 0;
				String RptLin = String.Empty;

				decimal dlbWrkTal = 0.0M;
				decimal dlbTtlIde = 0.0M;
				decimal dlbTtlOpr = 0.0M;

				int lstRow = 0;
				// Slot 0 is never used; detail rows fill slots 1 to 9 and the total row reuses
				// slots 1 to 3.
				String[] RptVar = new String[11];

				Form rp4 = null;
				// The grid is read from the Frm8_4 instance found through the ReportPrinting
				// parent handle. If no such form is found, the report cannot run, so the user is
				// told to restart and the stop flag is raised.
				rp4 = FormManager.GetFormRefByHandle(ReportPrinting.DefInstance.mlngRptParentHandle, "Frm8_4",
					"ReportPrinting");

				if (rp4 == null)
				{
					MBMessageBox.mbMsgBox("Unable to process report." + "\n\n" + "Solution: Restart " +
						AppInit.GateKeeper.FullProdName + " and try again." + "\n\n" +
						"Contact Technical Support if you are still unable to process this report.");
					// Every early exit in this file sets PrintingStopLight.IsRed before returning.
					PrintingStopLight.IsRed = true;
					return;
				}

				// RptLin starts as the header text, while strCstDta is a second copy that the
				// width loop below consumes.
				RptLin = GlobalValues.RptHdr;
				strCstDta = GlobalValues.RptHdr;

				// Each pass adds the numeric value of the third tab-separated field of the current
				// header entry to strCstLen, then moves strCstDta past that entry's line break.
				// The loop ends once the copy is used up, so an empty header leaves the width at
				// 0.
				while (strCstDta.Length > 0)
				{
					strCstLen += (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strCstDta, "\t"));
					MBString.Str_Nxt_Str(2, ref strCstDta, GlobalConstants.CrtLnf);
				}

				//Job Equipment Charges
				MBGrid Grid1 = TypeResolver.GetReflectedFieldFromForm<MBGrid>(rp4, "Grid1");
				// Fnd_Lst supplies the last row to read, and data rows are taken from 1 through
				// that row; a result of 0 skips both the detail loop and the totals.
				lstRow = GridManager.Fnd_Lst(Grid1);

				for (int nxtRow = 1; nxtRow <= lstRow; nxtRow++)
				{
					RptVar[1] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 1)); //-Date
					RptVar[2] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 7)); //-Equipment ID
					//-Job # + Key Name
					if (MBString.Str_Num_Val(Convert.ToString(Grid1.get_TextMatrix(nxtRow, 3))) > 0.0M)
					{
						RptVar[3] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 3)); //-Job #
					}
					else
					{
						RptVar[3] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 5)); //-Job # + Key Name
					}
					RptVar[4] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 4)); //-Phase
					RptVar[5] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 6)); //-CN
					RptVar[6] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 8)); //-Unit
					RptVar[7] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 9)); //-Hours
					// Hours, standby and amount are summed as each row is read, so the totals
					// match exactly the rows that were printed.
					dlbTtlOpr = dlbTtlOpr + MBString.Str_Num_Val(RptVar[7]);
					RptVar[8] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 10)); //-StandBy
					dlbTtlIde = dlbTtlIde + MBString.Str_Num_Val(RptVar[8]);
					RptVar[9] = Convert.ToString(Grid1.get_TextMatrix(nxtRow, 11)); //-Amount
					dlbWrkTal = dlbWrkTal + MBString.Str_Num_Val(RptVar[9]);

					// Line template 1 is used for every detail row; RptLin and strCstLen are
					// passed by ref so output continues to accumulate across rows.
					ReportUtilities.Rpt_Usg_Str(connection, "eqpmnt*trndte,eqpmnt*opreqp,eqpmnt*jobeqp,eqpmnt*jobphs,eqpmnt*cstcde,eqpmnt*cstunt,eqpmnt*opr,eqpmnt*stb,eqpmnt*idl", RptLns[1], RptVar,
						ref RptLin, ref strCstLen, ref GlobalValues.RptHdr);
				}

				// Totals are written only when at least one detail row was printed.
				if (lstRow > 0)
				{
					// The total row reuses RptVar slots 1 to 3 as hours, standby and amount, each
					// formatted by Str_Fmt_Num with 0 as its second argument.
					RptVar[1] = MBString.Str_Fmt_Num(dlbTtlOpr, 0);
					RptVar[2] = MBString.Str_Fmt_Num(dlbTtlIde, 0);
					RptVar[3] = MBString.Str_Fmt_Num(dlbWrkTal, 0);

					// Templates 2 and 3 are passed together to Rpt_Wid_Orp ahead of the line-2 and
					// total-line writes.
					ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, GlobalConstants.RptHdr, ref RptLin,
						ref strCstLen);
					ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], RptVar, ref RptLin, ref strCstLen,
						ref GlobalValues.RptHdr);
					// The total line is tagged TotLinTyp so the page object treats it as a totals
					// row.
					ReportUtilities.Rpt_Usg_Str(connection, "eqpmnt*opr,eqpmnt*stb,eqpmnt*idl", RptLns[3], RptVar,
						ref RptLin, ref strCstLen, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.TotLinTyp);
				}

				// The report is always closed here, including when there were no rows.
				ReportUtilities.Rpt_End_Rpt(connection, ref RptLin);
			}
		}


        /// <summary>
		/// Rpt08050021 - Print Equipment checks Report.
		/// </summary>
		public static void Rpt08050021()
		{
			// This connection serves the lookups, the cost-code save and the final posting
			// transaction.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string RptLin = string.Empty;
				int CkNmbr = 0;
				string EqpDta = string.Empty;
				decimal ChkDsc = 0.0M;
				decimal ChkAmt = 0.0M;
				decimal ChkNum = 0.0M;
				decimal ChkAct = 0.0M;
				decimal VndNum = 0.0M;
				decimal LonAmt = 0.0M;
				decimal LonRte = 0.0M;
				int LonTyp = 0;
				string RptSql = string.Empty;
				string LgrSql = string.Empty;
				string VndDta = string.Empty;
				string VndPay = string.Empty;
				string strChkDta = string.Empty;
				int intLstRow = 0;
				int DrpTrs = 0;
				int intNxtRow = 0;
				string InfLst = string.Empty;
				RowData rowdata = null;
				List<string> RecordData;
				string strGrdDta = string.Empty;

				// The report SQL is only used further down if it is longer than 19 characters; it
				// is then extended with a Where clause for each equipment record.
				RptSql = GlobalValues.RptSql;

				// VarDta gets 14 slots so that indices 1 to 13 line up with the 13 names in
				// VarLst, leaving slot 0 unused. Slot 1 carries the current check number and slot
				// 13 the check date that is shown and posted.
				GlobalValues.VarDta = new string[14];
				GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkNmc[*],ChkAmc[*],ChkTot[*],ChkAmt[*],EqpNum[*],EqpNme[*],LonNum[*],MalLbl[*],ChkSpl[*],Check21Amt[*],ChqFmt[*]";

				// ChkAsg is reset so the later test "ChkAsg > 0" only passes if at least one check
				// page was produced in this run.
				GlobalConstants.ChkAsg = 0;

				GlobalConstants.ShwGnrlAct = -1;

				pblnIsEquipmentCheck = true;
				FormManager.Frm_Shw_Frm(CheckPrintingVariables.DefInstance, 1);
				pblnIsEquipmentCheck = false;

				// The dialog signals cancel by writing "Cancel" into VarDta[1]; the slot is
				// cleared so the marker does not carry into a later run.
				if (GlobalValues.VarDta[1] == "Cancel")
				{
					GlobalValues.VarDta[1] = "";
					PrintingStopLight.IsRed = true;
					return;
				}

				// These words feed every user message; the Canada edition switches them to the
				// cheque spellings.
				string chnum = "checks", check = "check", Check = "Check", checking = "checking", Checking = "Checking";

				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					chnum = "cheques";
					check = "cheque";
					Check = "Cheque";
					checking = "chequing";
					Checking = "Chequing";
				}
				// The starting number (VarDta[1]), VarDta[2] and the checking account returned in
				// DlgTxt must all be non-empty before any lookup happens.
				if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "" || GlobalConstants.DlgTxt == "")
				{
					MBMessageBox.mbMsgBox("Starting " + check + " number, " + check + " date and " + checking + " account are required!");
					PrintingStopLight.IsRed = true;
					return;
				}

				//Checking Account

				ChkAct = MBString.Str_Num_Val(GlobalConstants.DlgTxt);
				// DlgTxt is cleared after it is read so its value does not carry over to later
				// dialogs.
				GlobalConstants.DlgTxt = "";

				// The account's lgract acttyp must equal 1; any other value stops the run with a
				// message.
				DrpTrs = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", ChkAct.ToString(), "recnum"));

				if (DrpTrs != 1)
				{
					MBMessageBox.mbMsgBox("The " + Checking + " account you entered is not valid");
					PrintingStopLight.IsRed = true;
					return;
				}

				// The short name is only used for display, for example account 1020 shows as "1020
				// - " followed by its shtnme.
				string NsfAct = MiddleMan.GetField(connection, "lgract", "shtnme", ChkAct.ToString(), "recnum");

				string strBnkAct = ChkAct.ToString().Trim() + " - " + NsfAct;
				// Converting through a number and the "###############" format drops leading zeros
				// and any decimals, so "000125" becomes "125".
				ChkNum = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
				GlobalValues.VarDta[1] = ChkNum.ToString("###############");

				//Equipment Payment Cost Code
				String TmpStr = "EqpPay";
				// The cost code is stored in MscTbl under the key "EqpPay" padded to 150
				// characters and upper-cased, and read from its dtanme field.
				TmpStr = MBString.Str_Pad_Wrd(TmpStr, 150, false).ToUpper();
				VndPay = MiddleMan.GetField(connection, "MscTbl", "DtaLin", TmpStr, "dtanme");

				// If no cost code is stored, the user must supply one. A reply that converts to -1
				// cancels the run. A reply that converts to 0 prompts again until the user gives a
				// non-zero code or cancels.
				if (VndPay == "")
				{
					GlobalConstants.DlgRtn = "";
					FormManager.Frm_Shw_Frm(EquipmentPaymentCostCode.DefInstance, 1);
					VndPay = MBString.Str_Num_Val(GlobalConstants.DlgRtn).ToString();

					GlobalConstants.DlgRtn = "";

					if (VndPay == "-1")
					{
						PrintingStopLight.IsRed = true;
						return;
					}

					while (VndPay == "0")
					{
						MBMessageBox.mbMsgBox("Please re-enter the default Cost Code (assigned to Equipment Cost records.)");

						FormManager.Frm_Shw_Frm(EquipmentPaymentCostCode.DefInstance, 1);
						VndPay = MBString.Str_Num_Val(GlobalConstants.DlgRtn).ToString();
						GlobalConstants.DlgRtn = "";

						if (VndPay == "-1")
						{
							PrintingStopLight.IsRed = true;
							return;
						}
					}

					TmpStr = "EqpPay";
					TmpStr = MBString.Str_Pad_Wrd(TmpStr, 150, false);

					// The chosen code is saved in its own short transaction. A SQLException is
					// only logged, and the run continues with the code just entered.
					try
					{
						using (Transaction transaction = connection.BeginTransaction())
						{
							MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", VndPay, TmpStr, "dtanme");
							transaction.Commit();
						}
					}
					catch (SQLException exception)
					{
						Log.Exception(exception, "", "");
					}
				}

				ChkNum = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
				GlobalValues.VarDta[1] = ChkNum.ToString("###############");

				//Grid1 Equipment List
				MBGrid Grid1 = TypeResolver.GetReflectedFieldFromForm<MBGrid>(Frm8_5.DefInstance, "Grid1");
				intLstRow = GridManager.Fnd_Lst(Grid1);

				for (int intCurRow = 1; intCurRow <= intLstRow; intCurRow++)
				{
					//Grid Contains Checks to be Created
					if (Grid1.get_TextMatrix(intCurRow, 5).Length > 0)
					{
						intNxtRow = intNxtRow + 1;
					}
				}	

				// intNxtRow is the number of checks to be printed, and zero stops the run before
				// anything is printed.
				if (intNxtRow == 0)
				{
					MBMessageBox.mbMsgBox("No equipment " + chnum + " to print.");
					PrintingStopLight.IsRed = true;
					return;
				}

				String f = "";
				// Screen output only adds a reminder to the confirmation; posting later requires
				// IsPrinterOutput.
				if (!GlobalValues.IsPrinterOutput)
				{
					f = "Reminder: Printing to screen will not update " + check + " numbers!";
				}

				// The confirmation is shown with the flags 1 + 64, and answering Cancel stops the
				// run.
				if (MBMessageBox.mbMsgBox("Reminder: " + intNxtRow + " " + check + "(s) will be printed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "First " + check + " form: " + GlobalValues.VarDta[1] + GlobalConstants.CrtLnf + Checking + " account " + strBnkAct + GlobalConstants.CrtLnf + "Date on " + check + "(s): " + GlobalValues.VarDta[13] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + f, 1 + 64) == MBMessageBox.mbCancel)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				// The interest-account check runs only for printer output, since only that path
				// can post.
				if (GlobalValues.IsPrinterOutput && EquipmentInterestAccountIsInactive(connection, Grid1 , intLstRow))
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				// The starting number is padded to 20 characters and single quotes are doubled
				// before it goes into the lookup. The lookup finds ledger transactions with status
				// below 3 on this checking account whose number matches.
				strChkDta = MBString.Str_Pad_Wrd(GlobalValues.VarDta[1], 20, false);
				strGrdDta = "lgrtrn.trnnum,lgrtrn.recnum";
				LgrSql = "Select " + strGrdDta + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + (ChkAct.ToString()) + " and lgrtrn.status < 3 And UCase$(lgrtrn.trnnum) = '" + strChkDta.Replace("'", "''") + " '";
				rowdata = MiddleMan_Extensions.ReadData(connection, LgrSql);
				RecordData = rowdata.GetFieldData();

				// Only the first matching row is listed in the warning.
				if (RecordData.Count > 0)
				{
					string[] strLgrInf = MBString.ConvertToStringArray(RecordData[0]);
					InfLst = InfLst + Check + "# " + strLgrInf[1] + "\t\tLedger Record# " + strLgrInf[2] + GlobalConstants.CrtLnf;
				}

				if (InfLst != "")
				{
					// The warning is shown with the flags 4 + 256, and answering No stops the run.
					if (MBMessageBox.mbMsgBox("Warning: The starting " + check + " number already exists in the General Ledger:" + GlobalConstants.CrtLnf + InfLst + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 4 + 256) == MBMessageBox.mbNo)
					{
						PrintingStopLight.IsRed = true;
						return;
					}
				}

				// Both lists hold intNxtRow + 1 entries with slot 0 unused; slots 1 to intNxtRow
				// receive the printed checks in grid order, and every slot starts as an empty
				// string.
				string[] ChkNbrLst = new string[intNxtRow + 1];
				int k = ChkNbrLst.Length;
				for (int i = 0; i < k; i++)
				{
					ChkNbrLst[i] = string.Empty;
				}

				string[] ChkDtaLst = new string[intNxtRow + 1];
				int l = ChkDtaLst.Length;
				for (int i = 0; i < l; i++)
				{
					ChkDtaLst[i] = string.Empty;
				}

				for (int intCurRow = 1; intCurRow <= intLstRow; intCurRow++)
				{
					//Grid Contains Checks to be Created
					if (Grid1.get_TextMatrix(intCurRow, 5).Length > 0) 
					{
						// The check number is wrapped in "C" markers and left-padded with zeros to
						// 6 digits when it is shorter than 7, so "125" becomes "C000125C"; longer
						// numbers are wrapped unpadded.
						if (GlobalValues.VarDta[1].Length < 7)
						{
							GlobalValues.VarDta[3] = "C" + new string('0', 6 - (GlobalValues.VarDta[1].Length)) + GlobalValues.VarDta[1] + "C";
						}
						else
						{
							GlobalValues.VarDta[3] = "C" + GlobalValues.VarDta[1] + "C";
						}

						GlobalValues.VarDta[7] = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCurRow, 1)).ToString();

						// The eqpmnt fields come back tab-separated in the order requested. The
						// name goes to VarDta[8], lonnum to VarDta[9], then loan type and rate,
						// and the fifth field, lonend, is read into LonAmt.
						EqpDta = MiddleMan.GetField(connection, "eqpmnt", "eqpnme,lonnum,lontyp,intrte,lonend", GlobalValues.VarDta[7], "recnum");
						GlobalValues.VarDta[8] = MBString.Str_Nxt_Str(1, ref EqpDta, "\t");
						GlobalValues.VarDta[9] = MBString.Str_Nxt_Str(1, ref EqpDta, "\t");
						LonTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpDta, "\t"));
						LonRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpDta, "\t"));
						LonAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpDta, "\t"));

						VndNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCurRow, 2));
						// VarDta[10] becomes the mailing block: name, first address line, second
						// address line only if non-empty, then city, state and zip joined by
						// spaces.
						VndDta = MiddleMan.GetField(connection, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde", VndNum.ToString(), "recnum");
						GlobalValues.VarDta[10] = MBString.Str_Nxt_Str(1, ref VndDta, "\t") + GlobalConstants.CrtLnf;
						GlobalValues.VarDta[10] = GlobalValues.VarDta[10] + MBString.Str_Nxt_Str(1, ref VndDta, "\t") + GlobalConstants.CrtLnf;

						TmpStr = MBString.Str_Nxt_Str(1, ref VndDta, "\t");

						if (TmpStr.Length > 0)
						{
							GlobalValues.VarDta[10] = GlobalValues.VarDta[10] + TmpStr + GlobalConstants.CrtLnf;
						}

						GlobalValues.VarDta[10] = GlobalValues.VarDta[10] + MBString.Str_Nxt_Str(1, ref VndDta, "\t") + " " + MBString.Str_Nxt_Str(1, ref VndDta, "\t") + " " + MBString.Str_Nxt_Str(1, ref VndDta, "\t");

						// For loan type 2, the check pays the grid amount plus one month of
						// interest, computed as LonAmt × rate ÷ 1200 and rounded to 2 places. For
						// example, 12000 at 6 gives 60.00, so a grid amount of 500 prints a check
						// for 560.00. Other types print the grid amount alone.
						if (LonTyp == 2)
						{
							ChkDsc = LonAmt * LonRte / 1200.0M;
							ChkDsc = MBNumber.Rnd_Num(ChkDsc, 2);
							ChkAmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCurRow, 5)) + ChkDsc;

							TmpStr = MBString.Str_Fmt_Cur(ChkAmt);
							// This slot is "B" plus zeros plus the amount plus "B", padded to a
							// 10-character core; in this branch the padding uses the plain ChkAmt
							// text rather than the formatted one.
							GlobalValues.VarDta[4] = "B" + new string('0', 10 - (ChkAmt.ToString().Trim().Length)) + ChkAmt.ToString().Trim() + "B";
						}
						else
						{
							ChkAmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCurRow, 5));
							TmpStr = MBString.Str_Fmt_Cur(ChkAmt);
							GlobalValues.VarDta[4] = "B" + new string('0', 10 - (TmpStr.Length)) + TmpStr + "B";
						}

						GlobalValues.VarDta[5] = TmpStr;
						GlobalValues.VarDta[11] = ChkAmt.ToString();
						// VarDta[6] is filled with asterisks ahead of "$" and the formatted
						// amount. For example, if TmpStr is "560.00" (length 6), 12 − 3 = 9
						// asterisks come first.
						GlobalValues.VarDta[6] = new string('*', 12 - (TmpStr.Length - 3)) + "$" + TmpStr;
						GlobalValues.VarDta[12] = "*" + TmpStr;
						// ChkAsg always holds the number of the check page being produced, so
						// after the loop it holds the last number printed.
						GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]);

						CkNmbr = CkNmbr + 1;
						ChkNbrLst[CkNmbr] = GlobalValues.VarDta[1];
						// Each entry holds seven tab-separated fields: vendor, grid amount,
						// equipment record, equipment name, loan type, rate and LonAmt.
						// PostEquipCheck reads them back in this same order. The grid amount is
						// stored without the type 2 interest, which PostEquipCheck computes again.
						ChkDtaLst[CkNmbr] = VndNum.ToString() + "\t" + Grid1.get_TextMatrix(intCurRow, 5) + "\t" + GlobalValues.VarDta[7] + "\t" + GlobalValues.VarDta[8] + "\t" + LonTyp.ToString() + "\t" + LonRte.ToString() + "\t" + LonAmt.ToString();

						//Report data for the equipment record
						if (RptSql.Length > 19)
						{
							string GlbFld = string.Empty;
							// Only the first returned row is copied into GlbDta, from index 1 up;
							// index 0 is left unset, and GlbFld receives the field list returned
							// by the read.
							RowData GlbRow = MiddleMan_Extensions.ReadData(connection, RptSql + " Where eqpmnt.recnum = " + GlobalValues.VarDta[7], false, out GlbFld, false, false);
							List<string> GlbLst = GlbRow.GetFieldData();

							if (GlbLst.Count > 0)
							{
								GlobalValues.GlbFld = GlbFld;
								string[] GlbVal = MBString.ConvertToStringArray(GlbLst[0]);
								GlobalValues.GlbDta = new string[GlbVal.GetUpperBound(0) + 1];

								for (int intGlbCol = 1; intGlbCol <= GlbVal.GetUpperBound(0); intGlbCol++)
								{
									GlobalValues.GlbDta[intGlbCol] = GlbVal[intGlbCol];
								}
							}
						}

						// Each qualifying row starts a new page built from the current VarDta. The
						// check number then advances to ChkAsg + 1, so pages are numbered
						// consecutively, for example 125, 126, 127.
						ReportUtilities.Rpt_New_Pge(connection, ref RptLin, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
						GlobalValues.VarDta[1] = (GlobalConstants.ChkAsg + 1).ToString();
					}
				}

				ReportUtilities.Rpt_End_Rpt(connection, ref RptLin);
				
				// Posting is offered only after printer output that produced at least one check.
				// The report is sent to the file in RptFnm before the PostChecks dialog is shown,
				// and the value that dialog leaves in ChkAsg decides what is posted.
				if (GlobalValues.IsPrinterOutput && GlobalConstants.ChkAsg > 0)
				{
                    ReportInitializer crystalObj = new ReportInitializer();
                    crystalObj.OutputReport(null, null, GlobalValues.RptFnm);

					PostChecks.DefInstance.TypeOfCheck = PostChecks.CheckType.EquipmentChecks;
					FormManager.Frm_Shw_Frm(PostChecks.DefInstance, 1);

					// A ChkAsg of 0 posts every printed check. The next branch posts up to ChkAsg
					// when it lies between 1 and the next unused number. Any other value posts
					// nothing.
					if (GlobalConstants.ChkAsg == 0)
					{
						try
						{
							using (Transaction transaction = connection.BeginTransaction())
							{
								// All checks are posted in one transaction. A SQLException is
								// logged and shown, and the method returns before the completion
								// message.
								for (int CurRow = 1; CurRow <= ChkNbrLst.GetUpperBound(0); CurRow++)
								{
									PostEquipCheck(transaction, ChkDtaLst[CurRow], ChkNbrLst[CurRow], GlobalValues.VarDta[13], EqpPrd, ChkAct, VndPay, EqpPostingYear);
								}

								// lgract nxtchk is set to the last printed check number, taken
								// from ChkNbrLst[intNxtRow].
								if (MBString.Str_Num_Val(ChkNbrLst[intNxtRow]) < Int64.MaxValue)
								{
									MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", ChkNbrLst[intNxtRow], ChkAct.ToString(), "recnum", false);
								}

								transaction.Commit();

								// Messages gathered by the transaction are shown only after the
								// commit.
								if (transaction.HasMessages())
								{
									using (ScrollableMessage scrollablemessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
									{
										scrollablemessage.Show(transaction.CreateConcatenatedMessage(), 
											ScrollableMessage.MsgBoxIcon.Information,
											ScrollableMessage.MsgBoxButtons.OK,
											ScrollableMessage.MsgBoxDefaultButton.Button1);
									}
								}
							}

						}
						catch (SQLException exception)
						{
							Log.Exception(exception, "", "");
							MessageStrings.ShowSQLErrorMessage(exception.Message);
							PrintingStopLight.IsRed = true;
							return;
						}

						MBMessageBox.mbMsgBox(Check + " Posting is Complete!");

					}
					else if (GlobalConstants.ChkAsg > 0 && GlobalConstants.ChkAsg <= MBString.Str_Num_Val(GlobalValues.VarDta[1]))
					{
						try
						{
							using (Transaction transaction = connection.BeginTransaction())
							{
								for (int CurRow = 1; CurRow <= ChkNbrLst.GetUpperBound(0); CurRow++)
								{
									// Check numbers in the list rise in grid order, so the loop
									// posts only the leading checks up to ChkAsg. For example,
									// with checks 125 to 128 printed and ChkAsg 126, checks 125
									// and 126 are posted and nxtchk becomes 126.
									if (MBString.Str_Num_Val(ChkNbrLst[CurRow]) > GlobalConstants.ChkAsg)
									{
										break;
									}

									PostEquipCheck(transaction, ChkDtaLst[CurRow], ChkNbrLst[CurRow], GlobalValues.VarDta[13], EqpPrd, ChkAct, VndPay, EqpPostingYear);
								}

								if (GlobalConstants.ChkAsg < Int64.MaxValue)
								{
									MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", (GlobalConstants.ChkAsg.ToString()), ChkAct.ToString(), "recnum", false);
								}

								transaction.Commit();

								if(transaction.HasMessages())
								{
									using(ScrollableMessage scrollablemessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
									{
										scrollablemessage.Show(transaction.CreateConcatenatedMessage(),
										ScrollableMessage.MsgBoxIcon.Information,
										ScrollableMessage.MsgBoxButtons.OK,
										ScrollableMessage.MsgBoxDefaultButton.Button1);
									}
								}
							}
						}
						catch (SQLException exception)
						{
							Log.Exception(exception, "", "");
							MessageStrings.ShowSQLErrorMessage(exception.Message);
							PrintingStopLight.IsRed = true;
							return;
						}

						MBMessageBox.mbMsgBox(Check + " Posting is Complete!");
					}
					
					// Both posting paths, and the case where nothing is posted, end with the stop
					// flag raised; screen output skips this block and leaves the flag unchanged.
					PrintingStopLight.IsRed = true;
					return;
				}
			}
		}
		
		/// <summary>
		/// Checks every row with an amount in column 5 and returns true when its interest expense
		/// setup would block payment; a message explains each problem found. Interest is considered
		/// used for loan types 1 and 2 when LonAmt × rate ÷ 1200, rounded to 2 places, is positive,
		/// and always for type 3. The inactive-account, invalid-department and inactive-department
		/// cases stop at the first failing row. The missing-department case sets the result but
		/// keeps checking later rows.
		/// </summary>
		private static bool EquipmentInterestAccountIsInactive(Connection connection, MBGrid Grid1, int lstRow)
		{
				bool retValue = false;	
                for (int intCurRow = 1; intCurRow <= lstRow; intCurRow++)
				{
					//Grid Contains Checks to be Created
					if (Grid1.get_TextMatrix(intCurRow, 5).Length > 0) 
					{
						string strEqpDta = MiddleMan.GetField(connection, "eqpmnt", "lontyp,intrte,lonend,intact,depmnt",
							MBString.Str_Num_Val(Grid1.get_TextMatrix(intCurRow, 1)).ToString(),
							"recnum");

						// Fields are read in the requested order: loan type, rate, lonend (used as
						// the loan amount), interest account and department.
						int intLonTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strEqpDta, "\t"));
						decimal dlbLonRte = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strEqpDta, "\t"));
						decimal dlbLonAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strEqpDta, "\t"));
						decimal dlbIntAcc = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strEqpDta, "\t"));
						decimal dlbSubAct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strEqpDta, "\t"));
						decimal dlbIntAmt = 0M;
						bool blnCheck = false;

							switch (intLonTyp)
							{
								case 1:
									// For example, 12000 at a rate of 6 gives 60.00, so an
									// interest account must be checked.
									dlbIntAmt = dlbLonAmt * dlbLonRte / 1200.0M;
									dlbIntAmt = MBNumber.Rnd_Num(dlbIntAmt, 2);

									if (dlbIntAmt > 0.0M)
									{
										blnCheck = true;
									}
									break;
								case 2:
									dlbIntAmt = dlbLonAmt * dlbLonRte / 1200.0M;
									dlbIntAmt = MBNumber.Rnd_Num(dlbIntAmt, 2);

									if(dlbIntAmt > 0.0M)
									{
										blnCheck = true;
									}	
									break;
								case 3:
									blnCheck = true;
									break;
							}

							// An interest account of 0 skips all of the checks below for that row.
							if (blnCheck && dlbIntAcc>0.0M)
							{
								if ( MiddleMan.RecordIsInactive(connection, "lgract", dlbIntAcc.ToString(), "recnum") ) //  is inactive
								{	
									MBMessageBox.mbMsgBox("Unable to pay. The designated Interest Expense account " + dlbIntAcc.ToString() + " for equipment " + Grid1.get_TextMatrix(intCurRow, 1) + " on line# " + intCurRow.ToString() + " is inactive.");
									retValue = true;
									break;
								} 
								else
								{
									//Department required
									if(MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", dlbIntAcc.ToString(), "recnum")) == 2.0M)
									{
										if(dlbSubAct > 0.0M)
										{
											Dictionary<string, string> Parameters = new Dictionary<string, string>();
											Parameters.Add("recnum", dlbSubAct.ToString());
											Parameters.Add("ctract", dlbIntAcc.ToString());

											if (!MiddleMan.RecordExists(connection, "lgrsub", Parameters))
											{
												MBMessageBox.mbMsgBox("Unable to pay. The designated Interest Expense account " + dlbIntAcc.ToString() + " for equipment " + Grid1.get_TextMatrix(intCurRow, 1) + " on line# " + intCurRow.ToString() + " requires a valid Department.");
												retValue = true;
												break;
											}
											else
											{
												if (MiddleMan.RecordIsInactive(connection, "lgrsub", Parameters))
												{
													MBMessageBox.mbMsgBox("Unable to pay. The Department designated for posting interest expenses for equipment " + Grid1.get_TextMatrix(intCurRow, 1) + " on line# " + intCurRow.ToString() + " is inactive.");
													retValue = true;
													break;
												}
											}
											
										}
										else
										{
											MBMessageBox.mbMsgBox("Unable to pay. The equipment "  + Grid1.get_TextMatrix(intCurRow, 1) + " on line# " + intCurRow.ToString() + " is missing a required Department.");
											retValue = true;
										}
									}
								}
							}
					}
				}

				return retValue;

        }
		/// <summary>
		/// Posts one printed check inside the caller's transaction. It writes a ledger header, then
		/// the ledger lines for the loan type, advances the equipment's next payment date by a
		/// month, adds an EqpCst row for interest on type 14 accounts, and raises an alert on a
		/// post-date mismatch.
		/// </summary>
		private static void PostEquipCheck( Transaction transaction, string strCheckData, string strGLChkNum, string strTranDate, int intEqpPrd, decimal ChkAct, string EqpPay, int postingYear)
		{
							int intLonTyp = 0;
							int intActTyp = 0;
							string strPmtDte = string.Empty;
							string strNxtPmt = string.Empty;
							string strTranExn = string.Empty;
							decimal dlbPmtAmt = 0.0M;
							decimal dlbVndNum = 0.0M;
							decimal dlbIntAcc = 0.0M;
							decimal dlbIntRcd = 0.0M;
							decimal dlbLgrRcd = 0.0M;
							decimal dlbLgrNum = 0.0M;
							string strVndDta = string.Empty;
							string strVndNme = string.Empty;
							string strVndAd1 = string.Empty;
							string strVndAd2 = string.Empty;
							string strVndCty = string.Empty;
							string strVndStd = string.Empty;
							string strVndZip = string.Empty;
							decimal dlbLonRte = 0.0M;
							decimal dlbLonAmt = 0.0M;
							string strCstDta = string.Empty;
							string strPstRcd = String.Empty;
							decimal dlbEquipId = 0.0M;
							decimal dlbDepRcd = 0.0M;

							String strCheckDta = String.Empty;
							//Extract Key Information
							strCheckDta = strCheckData;
                            // Each entry built by Rpt08050021 has seven fields, so one pass of
                            // this loop uses it up.
                            while (strCheckDta.Length > 0)
							{
								
								dlbVndNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCheckDta, "\t"));
								dlbPmtAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCheckDta, "\t"));
								dlbEquipId = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCheckDta, "\t"));
								// The equipment name field lands in strCstDta; the loan-type
								// switch below replaces that value with the ledger lines.
								strCstDta = MBString.Str_Nxt_Str(1, ref strCheckDta, "\t");
								intLonTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCheckDta, "\t"));
								dlbLonRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCheckDta, "\t"));
								dlbLonAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCheckDta, "\t"));
								
								strVndDta =  MiddleMan.GetField(transaction, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde", dlbVndNum.ToString(), "recnum");
								strVndNme = MBString.Str_Nxt_Str(1, ref strVndDta, "\t");
								strVndAd1 = MBString.Str_Nxt_Str(1, ref strVndDta, "\t");
								strVndAd2 = MBString.Str_Nxt_Str(1, ref strVndDta, "\t");
								strVndCty = MBString.Str_Nxt_Str(1, ref strVndDta, "\t");
								strVndStd = MBString.Str_Nxt_Str(1, ref strVndDta, "\t");
								strVndZip = MBString.Str_Nxt_Str(1, ref strVndDta, "\t");
								// The ledger header is a tab-separated list of field name and
								// value pairs, with source 20 and status 1, and the checking
								// transaction number set to the printed check number.
								strTranExn = "trnnum" + "\t" + strGLChkNum + "\t"; //1
								strTranExn = (strTranExn + "trndte" + "\t" + strTranDate) + "\t"; //2
								strTranExn = (strTranExn + "dscrpt" + "\t" + "Equip Payment") + "\t"; //3
								strTranExn = (strTranExn + "status" + "\t" + "1") + "\t"; //4
								strTranExn = (strTranExn + "srcnum" + "\t" + "20") + "\t"; //5
								strTranExn = (strTranExn + "actprd" + "\t" + intEqpPrd.ToString()) + "\t"; //6
								strTranExn = (strTranExn + "postyr" + "\t" + postingYear.ToString()) + "\t"; //7
								strTranExn = (strTranExn + "entdte" + "\t" + MBDate.CurDte()) + "\t"; //8
								strTranExn = (strTranExn + "payee1" + "\t" + strVndNme) + "\t"; //9
								strTranExn = (strTranExn + "addrs1" + "\t" + strVndAd1) + "\t"; //10
								strTranExn = (strTranExn + "addrs2" + "\t" + strVndAd2) + "\t"; //11
								strTranExn = (strTranExn + "ctynme" + "\t" + strVndCty) + "\t"; //12
								strTranExn = (strTranExn + "state_" + "\t" + strVndStd) + "\t"; //13
								strTranExn = (strTranExn + "zipcde" + "\t" + strVndZip) + "\t"; //14
								strTranExn = (strTranExn + "usrnme" + "\t" + GlobalConstants.CurUsr) + "\t"; //15
								strTranExn = (strTranExn + "vndnum" + "\t" + dlbVndNum.ToString()) + "\t"; //16

								String glAcct = string.Empty;

								//Update Ledger
								dlbLgrRcd = GL.Dbs_Lgr_Rcd(transaction, strTranExn, ref dlbLgrNum, out glAcct);

								//Extract Interest Expense Account and Department 
								dlbIntAcc = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "eqpmnt", "intact", dlbEquipId.ToString(), "recnum"));

								// A department is posted only when the equipment has an interest
								// account whose subact is 2; otherwise it is 0.
								if (dlbIntAcc > 0.0M)
								{
									if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact", dlbIntAcc.ToString(), "recnum")) == 2.0M)
									{
										dlbDepRcd = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "eqpmnt", "depmnt", dlbEquipId.ToString(), "recnum"));
									}
									else
									{
										dlbDepRcd = 0;
									}	 
								}
								else
								{
									dlbDepRcd = 0;
								}
								
								//Calculate Loan Payment
								switch (intLonTyp)
								{
									case 1:
										dlbIntRcd = dlbLonAmt * dlbLonRte / 1200.0M;
										dlbIntRcd = MBNumber.Rnd_Num(dlbIntRcd, 2);

										if (dlbIntRcd > 0.0M)
										{
											strCstDta = "Interest" + "\t" + dlbIntAcc.ToString() + "\t"
												+ dlbDepRcd.ToString() + "\t"
												+ dlbIntRcd.ToString() + "\t"
												+ "\r";
											strCstDta = strCstDta + "Interest" + "\t" + ChkAct.ToString() + "\t" + "\t" + "\t"
												+ dlbIntRcd.ToString() + "\r";
											// For type 1 the interest is taken out of the payment.
											// For example, 560.00 with 12000 at 6 posts 60.00
											// interest and 500.00 principal.
											dlbPmtAmt = dlbPmtAmt - dlbIntRcd;
											strCstDta = strCstDta + "Principal" + "\t" + LedgerProps.LgrDed[7].ToString() + "\t" + dlbEquipId.ToString() + "\t"
												+ dlbPmtAmt.ToString() + "\t"
												+ "\r";
											strCstDta = strCstDta + "Principal" + "\t" + ChkAct.ToString() + "\t" + "\t" + "\t"
												+ dlbPmtAmt.ToString() + "\r";

										}
										else
										{
											strCstDta = "Principal" + "\t" + LedgerProps.LgrDed[7].ToString() + "\t" + dlbEquipId.ToString() + "\t"
												+ dlbPmtAmt.ToString() + "\t"
												+ "\r";
											strCstDta = strCstDta + "Principal" + "\t" + ChkAct.ToString() + "\t" + "\t" + "\t"
												+ dlbPmtAmt.ToString() + "\r";

										}
										break;
									case 2:
										dlbIntRcd = dlbLonAmt * dlbLonRte / 1200.0M;
										dlbIntRcd = MBNumber.Rnd_Num(dlbIntRcd, 2);

										if (dlbIntRcd > 0.0M)
										{
											strCstDta = "Interest" + "\t" + dlbIntAcc.ToString() + "\t"
												+ dlbDepRcd.ToString() + "\t"
												+ dlbIntRcd.ToString() + "\t"
												+ "\r";
											strCstDta = strCstDta + "Interest" + "\t" + ChkAct.ToString() + "\t" + "\t" + "\t"
												+ dlbIntRcd.ToString() + "\r";

											// For type 2 the full grid amount posts as principal
											// and the interest posts on top, matching the printed
											// check amount. For example, a grid amount of 500 with
											// 60.00 interest matches the 560.00 check.
											strCstDta = strCstDta + "Principal" + "\t" + LedgerProps.LgrDed[7].ToString() + "\t" + dlbEquipId.ToString() + "\t"
												+ dlbPmtAmt.ToString() + "\t"
												+ "\r";
											strCstDta = strCstDta + "Principal" + "\t" + ChkAct.ToString() + "\t" + "\t" + "\t"
												+ dlbPmtAmt.ToString() + "\r";

										}
										else
										{
											strCstDta = "Principal" + "\t" + LedgerProps.LgrDed[7].ToString() + "\t" + dlbEquipId.ToString() + "\t"
												+ dlbPmtAmt.ToString() + "\t"
												+ "\r";
											strCstDta = strCstDta + "Principal" + "\t" + ChkAct.ToString() + "\t" + "\t" + "\t"
												+ dlbPmtAmt.ToString() + "\r";
										}
										break;
									case 3:
										// For a lease, the whole payment goes to the interest
										// account and department, and dlbIntRcd takes the full
										// amount so the EqpCst row below records it.
										dlbIntRcd = dlbPmtAmt;
										strCstDta = "Lease" + "\t" + dlbIntAcc.ToString() + "\t"
											+ dlbDepRcd.ToString() + "\t"
											+ dlbPmtAmt.ToString() + "\t"
											+ "\r";
										strCstDta = strCstDta + "Lease" + "\t" + ChkAct.ToString() + "\t" + "\t" + "\t"
											+ dlbPmtAmt.ToString() + "\r";
										break;
								}

								//Create GL Transaction Records
								GL.Dbs_Lgr_Grd(transaction, glAcct, strCstDta, dlbLgrRcd, intEqpPrd, postingYear, LedgerProps.LgrDed);

								//Update Equipment Record with incremented payment date
								strPmtDte = MiddleMan.GetField(transaction, "eqpmnt", "nxtpay", dlbEquipId.ToString(), "recnum");
								// The next payment date advances by exactly one month from its
								// stored value.
								strNxtPmt = DateFunctions.Dte_Nxt_Dte(strPmtDte, DateAdvance.Month, 1);
								MiddleMan.IsUpdatedField(transaction, "eqpmnt", "nxtpay", strNxtPmt, dlbEquipId.ToString(), "recnum", false);

								// An EqpCst row is added only when some interest or lease amount
								// was posted and the interest account's acttyp is 14. It uses the
								// stored equipment payment cost code with cost type 3.
								if (dlbIntRcd != 0.0M)
								{
									intActTyp = (int) MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "acttyp", dlbIntAcc.ToString(), "recnum"));

									if (intActTyp == 14)
									{
										List<RecordDataInfo> recordDataInfo = new List<RecordDataInfo>();
										recordDataInfo.Add(new RecordDataInfo("eqpnum", dlbEquipId.ToString()));
										recordDataInfo.Add(new RecordDataInfo("trnnum", strGLChkNum));
										recordDataInfo.Add(new RecordDataInfo("dscrpt", "Equip Pay"));
										recordDataInfo.Add(new RecordDataInfo("trndte", strTranDate));
										recordDataInfo.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
										recordDataInfo.Add(new RecordDataInfo("actprd", intEqpPrd.ToString()));
										recordDataInfo.Add(new RecordDataInfo("srcnum", "20"));
										recordDataInfo.Add(new RecordDataInfo("status", "1"));
										recordDataInfo.Add(new RecordDataInfo("cstcde", EqpPay));
										recordDataInfo.Add(new RecordDataInfo("csttyp", "3"));
										recordDataInfo.Add(new RecordDataInfo("vndnum", dlbVndNum.ToString()));
										recordDataInfo.Add(new RecordDataInfo("cstamt", dlbIntRcd.ToString()));
										recordDataInfo.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
										recordDataInfo.Add(new RecordDataInfo("lgrrec", dlbLgrNum.ToString()));
										recordDataInfo.Add(new RecordDataInfo("postyr", postingYear.ToString()));
										
										strPstRcd = string.Empty;
										MiddleMan.AddNewParentRecord(transaction, "EqpCst", recordDataInfo, out strPstRcd);
									}
								}



								// A mismatch between the check date and the period and year raises
								// a program alert that points at the new lgrtrn record.
								bool PostDateMismatch = DateFunctions.AlertPostDateMismatch(transaction, intEqpPrd, EqpPostingYear, strTranDate);

								if (PostDateMismatch)
								{
									ProgramAlertManager.ProgramAlert PgmAlerts = ProgramAlertManager.InitializeAlert();
									PgmAlerts.RecordNumber = dlbLgrRcd;
									PgmAlerts.DrillTable = "lgrtrn";
									PgmAlerts.TransactionSource = 20;
									PgmAlerts.TransactionEnteredBy = GlobalConstants.CurUsr;
									PgmAlerts.PostDateMismatch = PostDateMismatch;
									PgmAlerts.PostingYear = EqpPostingYear;
									PgmAlerts.Period = intEqpPrd;
									PgmAlerts.TransactionDate = strTranDate;
									ProgramAlertManager.SendProgamAlerts(transaction, PgmAlerts);
								}

			}
		}

		/// <summary>
		/// Prints the equipment depreciation list from Grid1 on Frm8_6. Each row prints five
		/// columns, and the capital, accumulated depreciation, balance and current depreciation
		/// totals are formatted as currency. Unlike the job charges report, the template-2 line and
		/// the total line are written even when the grid has no rows.
		/// </summary>
		public static void Rpt08060021(String[] RptLns)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal dlbAccDpc = 0.0M;
				decimal dlbCurDpc = 0.0M;
				decimal dlbCptAmt = 0.0M;
				decimal dlbDpcBal = 0.0M;
				string RptLin = string.Empty;
				int strCstLen = 0;
				string strCstDta = string.Empty;
				String[] RptVar = new String[6];

				strCstDta = GlobalValues.RptHdr;
				RptLin = GlobalValues.RptHdr;

				// Each header entry adds the numeric value of its third tab-separated field to
				// strCstLen before the rows are written.
				while (strCstDta.Length > 0)
				{
					strCstLen += (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strCstDta, "\t"));
					MBString.Str_Nxt_Str(2, ref strCstDta, GlobalConstants.CrtLnf);
				}

				MBGrid Grid1 = TypeResolver.GetReflectedFieldFromForm<MBGrid>(Frm8_6.DefInstance, "Grid1");
				int lstRow = GridManager.Fnd_Lst(Grid1);

				for (int nxtRow = 1; nxtRow <= lstRow; nxtRow++)
				{
					RptVar[1] = Grid1.get_TextMatrix(nxtRow, 1); //-Equipment Name
					RptVar[2] = Grid1.get_TextMatrix(nxtRow, 2); //-Capital Cost
					RptVar[3] = Grid1.get_TextMatrix(nxtRow, 3); //-Accumulated Depreciation
					RptVar[4] = Grid1.get_TextMatrix(nxtRow, 4); //-Depreciation Balance
					RptVar[5] = Grid1.get_TextMatrix(nxtRow, 5); //-Current Depreciation
					// Totals are summed from the grid's text as each row is printed, so they match
					// the printed detail.
					dlbCptAmt = dlbCptAmt + MBString.Str_Num_Val(RptVar[2]);
					dlbAccDpc = dlbAccDpc + MBString.Str_Num_Val(RptVar[3]);
					dlbDpcBal = dlbDpcBal + MBString.Str_Num_Val(RptVar[4]);
					dlbCurDpc = dlbCurDpc + MBString.Str_Num_Val(RptVar[5]);
					ReportUtilities.Rpt_Usg_Str(connection, "eqpmnt*eqpnme,eqpmnt*captal,eqpmnt*accdpc,eqpmnt*dpcbal,eqpmnt*curdpc", RptLns[1], RptVar, ref RptLin, ref strCstLen, ref GlobalValues.RptHdr);

				}

				ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, GlobalValues.RptHdr, ref RptLin, ref strCstLen);
				// This line is written before the totals are placed in RptVar, so it still sees
				// the last detail row's values.
				ReportUtilities.Rpt_Usg_Str(connection,"", RptLns[2], RptVar, ref RptLin, ref strCstLen, ref GlobalConstants.RptHdr);

				RptVar[1] = MBString.Str_Fmt_Cur(dlbCptAmt);
				RptVar[2] = MBString.Str_Fmt_Cur(dlbAccDpc);
				RptVar[3] = MBString.Str_Fmt_Cur(dlbDpcBal);
				RptVar[4] = MBString.Str_Fmt_Cur(dlbCurDpc);

				// The total row reuses RptVar slots 1 to 4 for the currency-formatted totals and
				// is tagged TotLinTyp.
				ReportUtilities.Rpt_Usg_Str(connection, "eqpmnt*captal,eqpmnt*accdpc,eqpmnt*dpcbal,eqpmnt*curdpc", RptLns[3], RptVar, ref RptLin, ref strCstLen, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.TotLinTyp);

				ReportUtilities.Rpt_End_Rpt(connection, ref RptLin);
			}
		}

	}
}
