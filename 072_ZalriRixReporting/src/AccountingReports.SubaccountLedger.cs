/*
 * Builds the subaccount ledger report. Each subaccount row from lgrsub is listed under its parent
 * account, with a beginning balance, its posted transactions for a period range and a running
 * balance, followed by subaccount subtotals and grand totals. The period range and the subaccount
 * filter come either from the report's own selection fields or from a drill-down WHERE clause.
 * Subaccounts are first written to a temp file ordered by account. The loop then runs one
 * transaction query per subaccount and feeds each printed row to the report writer along with cell
 * formulas. Those formulas chain the report's cell GUIDs, so the running balance and the totals
 * recalculate inside the report output.
 */
namespace ZalriRix.Reporting
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using ZalriRix.DB;
	using ZalriRix.DrillDown;
	using ZalriRix.FileUtilities;
	using ZalriRix.PrintingUtilities;
	using ZalriRix.ReportManager;
	using ZalriRix.StringUtilities;

	public partial class AccountingReports
	{

		/// <summary>
		/// RptLns holds the line layouts used below: 1 for the account heading, 2 for blank
		/// spacing, 3 for the subaccount opening row, 4 for detail, 5 and 6 for the subtotal, 7 and
		/// 8 for the grand total, and 9 for the blocked-records note. drillDownController is kept
		/// for the drill-down links attached to printed rows.
		/// </summary>
		public static void Rpt02040051(string[] RptLns, Controller drillDownController)
		{
			int[] queryFieldInfo = new int[11];
			string[] queryRow = new string[10];
			string[] queryBuffer = new string[11];
			string[] printLine = new string[8];
			string fieldList = "";
			string whereFields = "";
			string calcFields = "";
			int startPeriod = 0;
			int endPeriod = 0;
			string reportText = "";
			string headerRemaining = "";
			int lineWidth = 0;
			int accountType = 0;
			string transactionSql = "";
			int queryHandle = 0;
			int queryRecordCount = 0;
			int queryStatus = 0;
			decimal runningBalance = 0;
			int database = 0;
			string tempFile = "";
			int fileRecordCount = 0;
			int fileHandle = 0;
			int fileStatus = 0;
			decimal accountNumber = 0;
			decimal debitTotal = 0;
			decimal creditTotal = 0;
			string savedRepSel = "";
			string savedDataField1 = "";
			string savedDataField2 = "";
			bool dataFieldsSaved = false;
			string whereClause = "";
			string accountInfo = "";
			string accountName = "";
			int debitCredit = 0;
			decimal subAccountNumber = 0;
			decimal beginningBalance = 0;
			decimal endingBalance = 0;
			string queryFields = "";
			decimal lastAccountNumber = 0;
			int status = 0;
			decimal grandDebitTotal = 0;
			decimal grandCreditTotal = 0;
			decimal grandBalanceTotal = 0;
			string bottomRows = "";
			int detailRow = 0;
			string drillDownWhere = "";
			int periodPosition = 0;
			string periodCriteria = "";
			string periodFrom = "";
			string periodTo = "";
			// Stored in the class field so that every CodedReportMiracleWorker call below attaches
			// its drill-down links to the same controller.
			mDrillDownController = drillDownController;
			try
			{
				int startYear = 0;
				int endYear = 0;
				string selectFields = "recnum,lngnme,ctract,begbal,endbal";
				GlobalValues.RptSql = "Select " + selectFields + " From lgrsub";
				// On a normal run the period range and filters come from the selection screen. On
				// a drill-down run they are parsed back out of GlobalValues.RepWhr.
				if (!DDManager.IsDrillDownInEffect())
				{
					// A nonzero result from the period check ends the report before anything is
					// saved or changed. That is why the finally block skips the restore when
					// dataFieldsSaved is false.
					if (StandardReports.Rpt_Vfy_Prd(0) != 0)
					{
						return;
					}
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out startPeriod, out startYear);
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out endPeriod, out endYear);
					periodFrom = ReportObjects.PeriodYearSelection1;
					periodTo = ReportObjects.PeriodYearSelection2;
					savedRepSel = GlobalValues.RepSel;
					savedDataField1 = ReportObjects.DataField1[2];
					savedDataField2 = ReportObjects.DataField2[2];
					dataFieldsSaved = true;
					// The range fields are pointed at lgrsub.ctract only while the WHERE clause is
					// built. RepSel is restored right after, and the data fields are restored in
					// the finally, however the report ends.
					ReportObjects.DataField1[2] = "lgrsub.ctract";
					ReportObjects.DataField2[2] = "lgrsub.ctract";
					ReportUtilities.Rpt_Whr_Rpt("lgrsub.ctract,lgrsub.recnum", ref whereClause);
					GlobalValues.RepSel = savedRepSel;
					// An empty clause leaves the query unfiltered, and the empty whereClause is
					// also what PopulateSubBalList receives.
					if (whereClause != "")
					{
						GlobalValues.RptSql = GlobalValues.RptSql + " Where " + whereClause;
					}
				}
				else
				{
					drillDownWhere = GlobalValues.RepWhr;
					// IndexOf plus one turns the match into a 1-based position, so zero means no
					// period criterion was found. Example: "lgrtrn.actprd Between P1 And P2" gives
					// position 1. Substring(14) gives "Between P1 And P2". Skipping seven more
					// characters leaves " P1 And P2".
					periodPosition = drillDownWhere.ToLower().IndexOf("lgrtrn.actprd") + 1;
					if (periodPosition > 0)
					{
						periodCriteria = drillDownWhere.Substring(periodPosition + 13);
						periodFrom = periodCriteria.Substring(7);
						// Cutting at the first AND leaves " P1 " in the example, untrimmed. If no
						// AND follows, IndexOf gives -1, Substring throws, and the general catch
						// wraps the error.
						periodFrom = periodFrom.Substring(0, periodFrom.ToUpper().IndexOf("AND"));
						ReportUtilities.GetPeriodAndYearFromCriteria(periodFrom, out startPeriod, out startYear);
						ReportObjects.PeriodYearSelection1 = periodFrom;
						periodTo = periodCriteria.Substring(periodCriteria.ToUpper().IndexOf("AND") + 3);
						if (periodTo.ToUpper().Contains("AND"))
						{
							periodTo = periodTo.Substring(0, periodTo.ToUpper().IndexOf("AND"));
						}
						ReportUtilities.GetPeriodAndYearFromCriteria(periodTo, out endPeriod, out endYear);
						periodTo = periodTo.Trim();
					}
					if (GlobalValues.RepWhr != "")
					{
						// The period test is removed from RepWhr before that clause filters
						// lgrsub, because the period is applied later to each transaction query.
						GlobalValues.RepWhr = ReportUtilities.StripDrillDownPeriod(GlobalValues.RepWhr, "lgrtrn.actprd");
						GlobalValues.RptSql = GlobalValues.RptSql + " Where " + GlobalValues.RepWhr;
						whereClause = GlobalValues.RepWhr;
					}
					ReportUtilities.Reset_Report_CheckBoxes_Option();
				}
				GlobalValues.RptSql = GlobalValues.RptSql + " Order By lgrsub.ctract, lgrsub.recnum";
				// When no period was found in either path, the report covers periods 1 to 12 of
				// the current fiscal year.
				if (startPeriod == 0)
				{
					startYear = ReportUtilities.GetCurrentFiscalYear();
					endYear = startYear;
					startPeriod = 1;
					endPeriod = 12;
					periodFrom = ReportUtilities.SetPeriodYearSelection(1);
					periodTo = ReportUtilities.SetPeriodYearSelection(12);
				}
				reportText = GlobalValues.RptHdr;
				headerRemaining = GlobalValues.RptHdr;
				// Walks the header one line at a time. For each line it adds a numeric value taken
				// from the tab-separated fields to lineWidth, then consumes the rest of the line
				// up to the line break.
				while (headerRemaining.Length > 0)
				{
					lineWidth = (int)(lineWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref headerRemaining, "\t")));
					MBString.Str_Nxt_Str(2, ref headerRemaining, GlobalValues.CrtLnf);
				}
				fieldList = GlobalValues.AllFld;
				fieldList += ",lgrsub.ctract,lgract.acttyp,lgract.lngnme,lgract.dbtcrd,lgrsub.begbal";
				if (GlobalValues.RptCk3 == 1)
				{
					fieldList += ",lgtnln.dscrpt";
				}
				else
				{
					fieldList += ",lgrtrn.dscrpt";
				}
				fieldList += ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum";
				calcFields = StandardReports.Rpt_Fld_Clc();
				whereFields = StandardReports.Rpt_Whr_Fld();
				fieldList = fieldList + calcFields + whereFields;
				// A result of -1 sets the stop light, which skips the whole report body. The
				// finally block still runs.
				if (StandardReports.Rpt_Chk_Scr(ref fieldList) == -1)
				{
					PrintingStopLight.IsRed = true;
				}
				else
				{
					List<LedgerSubBalance> subBalances = PopulateSubBalList(whereClause, startYear - 1, endYear, false);
					// The stop light is checked again here, so a stop raised while the balances
					// load skips the query.
					if (!PrintingStopLight.IsRed)
					{
						string tableName = "lgrsub";
						fileRecordCount = CBFunctions.Dbs_Qry_Fil("T", database, DataFunctions.GetDataPath(), ref tableName, ref GlobalValues.RptSql, ref selectFields, ref tempFile);
						string[] fileRow = new string[6];
						// With no matching subaccounts, the temp file is deleted and
						// NoRecordsFoundException propagates unchanged through the catch that
						// rethrows it.
						if (fileRecordCount == 0)
						{
							MBFile.Fil_Kil_Fle(tempFile);
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}
						fileStatus = DataFunctions.Dbs_Fst_Fil(tempFile, out fileHandle, fileRow);
						bool newAccount = false;
						string grandDebitFormula = "";
						string grandCreditFormula = "";
						string grandBalanceFormula = "";
						int blockedCount = 0;
						bool stopped = false;
						// Each pass handles one subaccount row from the temp file. fileRow[1], [2]
						// and [3] hold recnum, lngnme and ctract, in the order of selectFields.
						while (fileStatus != 0)
						{
							// DoEvents lets the user interface process a stop request between
							// subaccounts. The stop light is then checked before any output for
							// the next row.
							Application.DoEvents();
							if (PrintingStopLight.IsRed)
							{
								stopped = true;
								break;
							}
							accountNumber = MBString.Str_Num_Val(fileRow[3]);
							accountInfo = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "lngnme,acttyp,dbtcrd,jobsub", accountNumber.ToString(), "recnum");
							accountName = MBString.Str_Nxt_Str(1, ref accountInfo, "\t");
							accountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref accountInfo, "\t"));
							debitCredit = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref accountInfo, "\t"));
							// The fourth field, jobsub, is consumed here only so that accountInfo
							// is fully parsed. Its value is not used.
							MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref accountInfo, "\t"));
							subAccountNumber = MBString.Str_Num_Val(fileRow[1]);
							beginningBalance = 0;
							endingBalance = 0;
							// For account types 11 and above, both balances are accumulated over
							// the range. Other types take point-in-time balances: the beginning
							// balance from the period just before startPeriod, and the ending
							// balance from endPeriod. A start at period 1 wraps to period 12 of
							// startYear - 1.
							if (accountType >= 11)
							{
								beginningBalance = AccumulateSubAccountBeginningBalance(subBalances, accountNumber, subAccountNumber, startPeriod, startYear);
								endingBalance = AccumulateSubAccountEndingBalance(subBalances, accountNumber, subAccountNumber, startPeriod, endPeriod, startYear, endYear);
							}
							else
							{
								if (startPeriod == 1)
								{
									beginningBalance = GetSubAccountPeriodBalance(subBalances, accountNumber, subAccountNumber, 12, startYear - 1);
								}
								else
								{
									beginningBalance = GetSubAccountPeriodBalance(subBalances, accountNumber, subAccountNumber, startPeriod - 1, startYear);
								}
								endingBalance = GetSubAccountPeriodBalance(subBalances, accountNumber, subAccountNumber, endPeriod, endYear);
							}
							if (GlobalValues.RptCk3 == 1)
							{
								queryFields = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum,lgtnln.dscrpt,lgrtrn.lgrrec,lgrtrn.srcnum";
							}
							else
							{
								queryFields = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum,lgrtrn.dscrpt,lgrtrn.lgrrec,lgrtrn.srcnum";
							}
							string periodBetween = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", periodFrom, periodTo);
							// One query per subaccount selects its transactions with status below
							// 3 inside the period range. queryRow[1] through queryRow[9] follow
							// the order of queryFields.
							transactionSql = "Select " + queryFields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + accountNumber.ToString() + " And lgtnln.SubAct = " + subAccountNumber.ToString() + " And lgrtrn.status < 3 And " + periodBetween;
							if (GlobalValues.RptOpt == 2)
							{
								transactionSql += " order by lgrtrn.trndte";
							}
							else
							{
								transactionSql += " order by lgrtrn.recnum";
							}
							queryStatus = CBFunctions.Dbs_Opn_Qry(database, DataFunctions.GetDataPath(), transactionSql, queryRow, ref queryFields, ref queryHandle, ref queryFieldInfo, ref queryBuffer, ref queryRecordCount, true);
							if (((GlobalValues.RptCk1 == 0) || (queryStatus != 0)) && ((GlobalValues.RptCk2 == 0) || (beginningBalance != 0) || (endingBalance != 0)))
							{
								// The account heading and its drill-down link are written only
								// when the account changes from the previous printed subaccount.
								// Later subaccounts of the same account get just a spacer line.
								if (accountNumber != lastAccountNumber)
								{
									ReportUtilities.Rpt_Usg_Str("", RptLns[2], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
									printLine[1] = accountNumber.ToString().Trim() + "  " + accountName;
									ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
									ReportUtilities.Rpt_Usg_Str("lgract*actnme", RptLns[1], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
									bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, reportText, ref detailRow);
									ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRows, mDrillDownController, ref detailRow, "lgract.recnum", "lgract*actnme", "", "", false);
									ReportUtilities.Rpt_Usg_Str("", RptLns[2], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
									lastAccountNumber = accountNumber;
								}
								else
								{
									ReportUtilities.Rpt_Usg_Str("", RptLns[2], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								}
								bool blocked = false;
								// Job-level security is checked against the ledger record in
								// queryRow[8] of the current query row. Any hit counts toward the
								// blocked note at the end of the report.
								if (GlobalValues.UserSubjectToJobLevelSecurity)
								{
									decimal ledgerRecord = MBString.Str_Num_Val(queryRow[8]);
									if (DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(ledgerRecord, true))
									{
										blocked = true;
									}
									else
									{
										blocked = LedgerRecordViolatesJobSecurity(accountNumber, subAccountNumber, ledgerRecord);
									}
								}
								string balanceGuid = "";
								string firstDebitGuid = "";
								string lastDebitGuid = "";
								string firstCreditGuid = "";
								string lastCreditGuid = "";
								string horizontalFormula = "";
								if (blocked)
								{
									blockedCount += 1;
								}
								else
								{
									printLine[1] = subAccountNumber.ToString().Trim() + "  " + fileRow[2];
									printLine[2] = MBString.Str_Fmt_Cur(beginningBalance);
								}
								// Writes the subaccount's opening row with its beginning balance.
								// The GUID of that row's balance cell becomes balanceGuid, which
								// the first detail row's running-balance formula refers to.
								ReportUtilities.Rpt_Usg_Str("lgrsub*actnme,lgrsub*begbal", RptLns[3], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, "lgrsub*begbal");
								balanceGuid = ReportUtilities.GetLastReportGUID();
								bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, reportText, ref detailRow);
								ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomRows, mDrillDownController, ref detailRow, "lgrsub.recnum", "lgrsub*actnme", "", accountNumber.ToString(), false);
								ReportUtilities.Rpt_Usg_Str("", RptLns[2], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								// The running balance starts from the beginning balance.
								// newAccount marks that the next printed detail row is the first
								// one for this subaccount.
								runningBalance = beginningBalance;
								newAccount = true;
								// Loops over the already opened query rows until Dbs_Nxt_Qry
								// returns zero. The security check repeats for each transaction
								// row.
								while (queryStatus != 0)
								{
									if (GlobalValues.UserSubjectToJobLevelSecurity)
									{
										decimal transactionRecord = MBString.Str_Num_Val(queryRow[8]);
										if (DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(transactionRecord, true))
										{
											blocked = true;
										}
										else
										{
											blocked = LedgerRecordViolatesJobSecurity(accountNumber, subAccountNumber, transactionRecord);
										}
									}
									if (blocked)
									{
										blockedCount += 1;
									}
									else
									{
										printLine[1] = queryRow[6];
										printLine[2] = queryRow[4];
										printLine[3] = queryRow[5];
										status = (int)MBString.Str_Num_Val(queryRow[3]);
										string rowFormula = "";
										switch (status)
										{
											case 1:
											case 2:
												printLine[4] = queryRow[7];
												// Debit-normal accounts (debitCredit 1) add debits
												// and subtract credits, and other accounts do the
												// reverse. Example: a beginning balance of 100 with
												// a debit of 50 and a credit of 20 gives 130 on a
												// debit-normal account and 70 otherwise. The cell
												// formula mirrors this arithmetic, starting from the
												// previous balance cell.
												if (debitCredit == 1)
												{
													runningBalance = runningBalance + MBString.Str_Num_Val(queryRow[1]) - MBString.Str_Num_Val(queryRow[2]);
													// In these formula strings, CHR164 separates a
													// column name from its formula, CHR167 wraps a cell
													// GUID reference, and CHR177 separates the formulas
													// of different columns.
													rowFormula = "lgrsub*endamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + balanceGuid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "lgrsub*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgrsub*crdamt" + GlobalValues.CHR167;
													printLine[5] = queryRow[1];
													printLine[6] = queryRow[2];
												}
												else
												{
													runningBalance = runningBalance - MBString.Str_Num_Val(queryRow[1]) + MBString.Str_Num_Val(queryRow[2]);
													rowFormula = "lgrsub*endamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + balanceGuid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgrsub*dbtamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "lgrsub*crdamt" + GlobalValues.CHR167;
													printLine[5] = queryRow[1];
													printLine[6] = queryRow[2];
												}
												debitTotal = debitTotal + MBString.Str_Num_Val(queryRow[1]);
												creditTotal = creditTotal + MBString.Str_Num_Val(queryRow[2]);
												break;
											// Rows with status 3 print "Void" with empty amounts
											// and leave the running balance unchanged.
											case 3:
												printLine[4] = "Void";
												printLine[5] = "";
												printLine[6] = "";
												break;
										}
										printLine[7] = MBString.Str_Fmt_Cur(runningBalance);
										ReportUtilities.Rpt_Usg_Str("lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[4], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", rowFormula);
										if (rowFormula.Length > 0)
										{
											horizontalFormula = ReportUtilities.GetLastHorizontalFormula();
										}
										// GetLastReportGUIDs(3) returns the debit, credit and
										// balance cells of the row just written. The first row
										// after a subaccount's opening row fixes the start of the Sum
										// ranges, and every later row moves the end. balanceGuid
										// always moves forward so the next row's formula refers to
										// this row.
										if (newAccount)
										{
											string firstRowGuids = ReportUtilities.GetLastReportGUIDs(3);
											firstDebitGuid = MBString.Str_Nxt_Stx(ref firstRowGuids, ",");
											lastDebitGuid = firstDebitGuid;
											firstCreditGuid = MBString.Str_Nxt_Stx(ref firstRowGuids, ",");
											lastCreditGuid = firstCreditGuid;
											balanceGuid = MBString.Str_Nxt_Stx(ref firstRowGuids, ",");
											newAccount = false;
										}
										else
										{
											string rowGuids = ReportUtilities.GetLastReportGUIDs(3);
											lastDebitGuid = MBString.Str_Nxt_Stx(ref rowGuids, ",");
											lastCreditGuid = MBString.Str_Nxt_Stx(ref rowGuids, ",");
											balanceGuid = MBString.Str_Nxt_Stx(ref rowGuids, ",");
										}
										// Links the printed detail row to its lgrtrn.recnum for
										// drill-down.
										bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, reportText, ref detailRow);
										ReportUtilities.CodedReportMiracleWorker(RptLns[4], bottomRows, mDrillDownController, ref detailRow, "lgrtrn.recnum", "lgrtrn.recnum", "", "", false);
									}
									queryStatus = CBFunctions.Dbs_Nxt_Qry(database, queryRow, queryFields, queryHandle, queryFieldInfo, queryBuffer);
								}
								// The query is closed once for each subaccount that printed, after
								// all of its rows are read.
								queryStatus = CBFunctions.Dbs_Cls_Qry(ref queryHandle, queryBuffer);
								ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
								printLine[1] = MBString.Str_Fmt_Cur(debitTotal);
								printLine[2] = MBString.Str_Fmt_Cur(creditTotal);
								printLine[3] = MBString.Str_Fmt_Cur(runningBalance);
								ReportUtilities.Rpt_Usg_Str("", RptLns[5], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								string subtotalFormula = "";
								// The first and last GUIDs are empty when no detail row printed
								// for this subaccount, because they are declared inside the
								// subaccount block. In that case the debit and credit Sum ranges
								// are left out of the formula.
								if (firstDebitGuid.Length > 0)
								{
									string debitSum = "Sum(" + GlobalValues.CHR167 + firstDebitGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastDebitGuid + GlobalValues.CHR167 + ")";
									subtotalFormula = "lgrsub*dbtamt" + GlobalValues.CHR164 + debitSum;
								}
								if (firstCreditGuid.Length > 0)
								{
									string creditSum = "Sum(" + GlobalValues.CHR167 + firstCreditGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastCreditGuid + GlobalValues.CHR167 + ")";
									subtotalFormula = subtotalFormula + GlobalValues.CHR177 + "lgrsub*crdamt" + GlobalValues.CHR164 + creditSum;
								}
								if (horizontalFormula.Length > 0)
								{
									subtotalFormula = subtotalFormula + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + horizontalFormula;
								}
								else
								{
									subtotalFormula = subtotalFormula + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + balanceGuid + GlobalValues.CHR167;
								}
								ReportUtilities.Rpt_Usg_Str("lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", subtotalFormula);
								// Subtotals roll into the grand totals and are then reset to zero
								// for the next subaccount. The grand balance is the sum of each
								// subaccount's final running balance.
								grandDebitTotal += debitTotal;
								grandCreditTotal += creditTotal;
								grandBalanceTotal += runningBalance;
								debitTotal = 0;
								creditTotal = 0;
								string subtotalGuids = ReportUtilities.GetLastReportGUIDs(3);
								string debitGuid = MBString.Str_Nxt_Stx(ref subtotalGuids, ",");
								string creditGuid = MBString.Str_Nxt_Stx(ref subtotalGuids, ",");
								string balanceTotalGuid = MBString.Str_Nxt_Stx(ref subtotalGuids, ",");
								// Each subtotal cell GUID is appended with a leading plus sign, so
								// the grand formulas become a chain of references to every
								// subaccount's subtotal cell.
								grandDebitFormula = grandDebitFormula + "+" + GlobalValues.CHR167 + debitGuid + GlobalValues.CHR167;
								grandCreditFormula = grandCreditFormula + "+" + GlobalValues.CHR167 + creditGuid + GlobalValues.CHR167;
								grandBalanceFormula = grandBalanceFormula + "+" + GlobalValues.CHR167 + balanceTotalGuid + GlobalValues.CHR167;
							}
							else
							{
								queryStatus = CBFunctions.Dbs_Cls_Qry(ref queryHandle, queryBuffer);
							}
							fileStatus = DataFunctions.Dbs_Nxt_Fil(tempFile, fileHandle, ref fileRow);
						}
						// A stop by the user skips the grand totals, the blocked note and
						// Rpt_End_Rpt, leaving the report unfinished.
						if (!stopped)
						{
							printLine[1] = MBString.Str_Fmt_Cur(grandDebitTotal);
							printLine[2] = MBString.Str_Fmt_Cur(grandCreditTotal);
							printLine[3] = MBString.Str_Fmt_Cur(grandBalanceTotal);
							ReportUtilities.Rpt_Usg_Str("", RptLns[2], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Wid_Orp("7,8", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
							ReportUtilities.Rpt_Usg_Str("", RptLns[7], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
							string totalFormula = "";
							if (grandDebitFormula.Length > 0)
							{
								totalFormula = "lgrsub*dbtamt" + GlobalValues.CHR164 + grandDebitFormula;
							}
							if (grandCreditFormula.Length > 0)
							{
								totalFormula = totalFormula + GlobalValues.CHR177 + "lgrsub*crdamt" + GlobalValues.CHR164 + grandCreditFormula;
							}
							if (grandBalanceFormula.Length > 0)
							{
								totalFormula = totalFormula + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + grandBalanceFormula;
							}
							ReportUtilities.Rpt_Usg_Str("lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[8], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", totalFormula);
							// The note is printed only when at least one row was blocked, and it
							// uses the singular wording for exactly one row.
							if (blockedCount > 0)
							{
								string blockedText = "";
								if (blockedCount > 1)
								{
									blockedText = " ledger records were ";
								}
								else
								{
									blockedText = " ledger record was ";
								}
								printLine[1] = "* " + blockedCount.ToString() + blockedText + "blocked due to job security access.";
								ReportUtilities.Rpt_Usg_Str("jobscr*blkmsg", RptLns[9], printLine, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
							}
							ReportUtilities.Rpt_End_Rpt(ref reportText);
						}
					}
				}
			}
			catch (CustomErrorException)
			{
				throw;
			}
			catch (NoRecordsFoundException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CustomErrorException("Error in Rpt02040051. " + ex.Message);
			}
			finally
			{
				if (dataFieldsSaved)
				{
					ReportObjects.DataField1[2] = savedDataField1;
					ReportObjects.DataField2[2] = savedDataField2;
				}
			}
		}

		/// <summary>
		/// Forwards to the two-argument Rpt02040031 overload with no drill-down controller.
		/// </summary>
		public static void Rpt02040031(string[] RptLns)
		{
			Rpt02040031(RptLns, null);
			return;
		}

	}

}
