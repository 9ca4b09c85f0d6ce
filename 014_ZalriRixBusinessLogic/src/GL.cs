/*
 * Posts general-ledger amounts to accounts and subaccounts, reverses posted ledger records,
 * applies credit invoices, and validates grid lines, inventory lines and posting accounts.
 * Dbs_Lgr_Grd splits a tab-separated grid into lines, signs each line's debit and credit by the
 * account's normal balance, and either totals the result into caller dictionaries or passes it to
 * Dbs_Lgr_Upd and Dbs_Upd_Sub. Those read a stored balance, add the amount and write it back
 * through the caller's Transaction, creating missing accounts, subaccounts and period rows on the
 * way. Lgr_Vod_Rcd replays stored lines with the opposite sign and calls Dbs_Rev_Pmt to undo
 * invoice payments.
 */
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.BusinessObjects.GL;
using NorveTor.DB.Constants.GL.Enums;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Text;

namespace ZalriRix.BusinessLogic 
{
	public class GL
	{
        #region enum

        /// <summary>
        /// Kinds of Canada sales tax posting account checked by VerifyCanadaSalesTaxPostingAccount.
        /// Only the first five members have distinct values; every later name is an alias equal to
        /// one of them, so a switch over this enum can have a case for each of the five only.
        /// </summary>
        public enum CanadaSalesTaxPostingAccountType
        {
            PstCollected,
            QstPaid,
            GstHstCollected,
            GstHstPaid,
            RITCPaid,
            // Names the screens use for the same accounts.
            PST = PstCollected, PSTCollected = PstCollected, SalesTaxCollected = PstCollected, CanadaProvincialTaxPayableCollected = PstCollected,
            QST = QstPaid, QSTPSTPosting = QstPaid, CanadaProvincialTaxReceivablePaid = QstPaid,
            GST = GstHstCollected, GSTCollected = GstHstCollected, CanadaFederalTaxPayableCollected = GstHstCollected,
            GSTHSTPosting = GstHstPaid, CanadaTaxReceivablePaid = GstHstPaid,
            RITC = RITCPaid, Ritc = RITCPaid,
        };
        #endregion
        #region Static Class Variables
        

		/// <summary>
		/// Static, so one value is shared by every caller in the process. In this class it is read
		/// only by Dbs_Lgr_Grd, where it decides whether the missing-account message is added, so
		/// setting it for one request also affects any other posting running at the same time.
		/// </summary>
		public static bool _IsAPI;

        #endregion

        #region Static Methods

        /// <summary>
        /// Adds Amt, already signed by the account's normal balance, to subaccount Sbn of ledger
        /// account Acn. When Acn is the account held in LgrDed slot 1, 2, 4, 5, 6 or 7, the amount
        /// goes into balance fields of the row numbered Sbn in the table chosen below; any other
        /// account posts into lgrsub and its subbal period rows. PrdSet 0 posts to the year-end and
        /// opening figures; a positive PrdSet posts to that period of year.
        /// </summary>
        public static void Dbs_Upd_Sub(Transaction transaction, decimal [] LgrDed,decimal Acn, decimal Sbn, decimal Amt, int PrdSet, int year)
        {
			decimal curBalAmt, curCurAmt;
			curBalAmt = 0;
			curCurAmt = 0;
			int lngCtlTyp = 0;
			string strNewSbn = string.Empty;
			string strField = string.Empty;
			string strBalField = string.Empty;
			string strCurField = string.Empty;
			string strRtnSht = string.Empty;
			int intInvCtlAct = 0;
            string strAcctType = string.Empty;
			// The controlling account's acttyp decides below whether a new lgrsub row is named
			// from a job and whether the amount stays in one period or carries into later ones.
			strAcctType = MiddleMan.GetField(transaction,"lgract", "acttyp", Acn.ToString(),  "recnum");
			// int.Parse throws a FormatException when the text is empty or not an integer, so Acn
			// must already have a numeric acttyp when this method runs.
			intInvCtlAct = int.Parse(strAcctType);
			// Each matched LgrDed slot pairs a table (strBalField) with a beginning field
			// (strField) and a running field (strCurField); Sbn is then the recnum of a row in
			// that table, not an lgrsub row.
			if(Acn ==LgrDed [1])
			{
				strField = "begbal";
				strCurField = "endbal";
				strBalField = "actrec";
			}
			else if(Acn == LgrDed [2])
			{
				strField = "begbal";
				strCurField = "endbal";
				strBalField = "reccln";
			}
			else if(Acn == LgrDed [4])
			{
				// Slots 4, 5 and 7 all post into eqpmnt but each uses its own pair of fields, so
				// one eqpmnt row carries separate beginning and running totals for each of the
				// three accounts.
				strField ="begcap";
				strCurField = "capend";
				strBalField = "eqpmnt";
			}
			else if(Acn == LgrDed [5])
			{
				strField ="begdep";
				strCurField = "depend";
				strBalField = "eqpmnt";
			}
			else if(Acn == LgrDed [6])
			{
				strField = "begbal";
				strCurField = "endbal";
				strBalField = "actpay";
			}
			else if(Acn == LgrDed [7])
			{
				strField ="beglon";
				strCurField = "lonend";
				strBalField = "eqpmnt";
			}
			else
			{
				// lgrsub rows are keyed by recnum and ctract together, so the same subaccount
				// number can exist under different controlling accounts; the same criteria are
				// reused by the beginning and ending balance updates below.
				Dictionary<string, string> findCriteria = new Dictionary<string, string>();
				findCriteria.Add("recnum", Sbn.ToString());
				findCriteria.Add("ctract", Acn.ToString());

				// A missing subaccount is created before any balance changes, because
				// CreateNewLedgerSubaccountBalanceRecord links new subbal rows to this lgrsub
				// row's _idnum.
				if (!MiddleMan.RecordExists(transaction, "lgrsub",findCriteria))
				{
					// For an Asset3 controlling account the new subaccount is named from
					// actrec.jobnme of the same number; an empty name falls back to Unassigned.
					if(intInvCtlAct == (int)AcctType.Asset3)
					{
						strRtnSht = MiddleMan.GetField(transaction, "actrec", "jobnme", Sbn.ToString(), "recnum");
						if(strRtnSht.Length == 0)
						{
							strRtnSht = "Unassigned";
						}
					}
					else
					{
						// For other types, a controlling account whose subact is 2 names the
						// subaccount from dptmnt.dptnme; any other subact value leaves the name
						// empty, which then becomes Unassigned.
						lngCtlTyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact", Acn.ToString(), "recnum"));
						if(lngCtlTyp == 2)
						{
							strRtnSht = MiddleMan.GetField(transaction, "dptmnt", "dptnme", Sbn.ToString(), "recnum");
						}
						
						if(strRtnSht.Length == 0)
						{
							strRtnSht = "Unassigned";
						}
					}
					// Short and long names both get the looked-up name; the returned row GUID is
					// not kept because later lookups go through recnum and ctract.
					List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
					lstRow.Add(new RecordDataInfo("recnum", Sbn.ToString()));
					lstRow.Add(new RecordDataInfo("shtnme", strRtnSht));
					lstRow.Add(new RecordDataInfo("lngnme", strRtnSht));
					lstRow.Add(new RecordDataInfo("ctract", Acn.ToString()));
					string strRowGuid = string.Empty;
					MiddleMan.AddNewParentRecord(transaction, "lgrsub", lstRow, out strRowGuid);
				}

				// Types from Equity upward (by AcctType's numeric order) keep per-period amounts,
				// so a period posting touches only that period's subbal row. Lower types hold
				// running balances, so a posting is added to that period and every later one.
				if (intInvCtlAct >= (int)AcctType.Equity)
				{
					if(PrdSet > 0)
					{
						// A result of 0 means no subbal row exists for this period;
						// UpdateTemporaryLedgerSubaccountPeriodBalance then creates one holding
						// Amt.
						decimal curTemporaryBalanceRecnum = GetLedgerSubaccountPeriodBalanceRecord(transaction,Acn, Sbn, year, PrdSet);
						UpdateTemporaryLedgerSubaccountPeriodBalance(transaction,curTemporaryBalanceRecnum, Acn, Sbn, year, PrdSet, Amt);
						UpdateSubaccountEndingBalance(transaction, findCriteria, Amt);
					}
					else
					{
						// PrdSet 0 for these types lands only in period 12 of year; lgrsub begbal
						// and endbal are not changed.
						UpdateLedgerSubaccountLastYearPeriod12Balance(transaction,Acn, Sbn, year, Amt); 
					}
				}
				else if(PrdSet > 0)
				{
					// The list covers periods PrdSet..12 of year and 1..12 of each later year up
					// to the highest posting year, with placeholders for rows that do not exist
					// yet. Example: PrdSet 10 with one later year gives 3 + 12 = 15 updates or
					// inserts.
					List<LedgerSubaccountBalance> lstLedSubBals = PopulateLedgerSubaccountBalanceList(transaction,Acn, Sbn, year, PrdSet);
					UpdateLedgerSubaccountBalances(transaction, lstLedSubBals, Amt);
					UpdateSubaccountEndingBalance(transaction, findCriteria, Amt);
				}
				else
				{
					// PrdSet 0 on a running-balance subaccount moves begbal, every period of year
					// + 1 onward, endbal and period 12 of year by the same Amt, so the closing
					// figure of year and the opening figures after it shift together.
					UpdateSubaccountBeginningBalance(transaction, findCriteria, Amt);
					List<LedgerSubaccountBalance> lstLedSubBals = PopulateLedgerSubaccountBalanceList(transaction, Acn, Sbn, year + 1, PrdSet);
					UpdateLedgerSubaccountBalances(transaction, lstLedSubBals, Amt);
					UpdateSubaccountEndingBalance(transaction, findCriteria, Amt);
					UpdateLedgerSubaccountLastYearPeriod12Balance(transaction,Acn, Sbn, year, Amt); 
				}
				// Returning here keeps lgrsub postings from reaching the table update below, which
				// serves only the six matched slots.
				return;
			}
			// Nothing is written when Sbn has no row in the chosen table; no row is created on
			// this path.
			if(MiddleMan.RecordExists(transaction,strBalField, Sbn.ToString(), "recnum"))
			{
				List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
				Dictionary<string, string> findCriteria = new Dictionary<string, string>();
 
				findCriteria.Add("recnum",Sbn.ToString());

				//0 in the PrdSet means period 0 or fiscal year 
				if(PrdSet < 1)
				{
					curBalAmt = MBString.Str_Num_Val(MiddleMan.GetField(transaction,strBalField , strField, Sbn.ToString(), "recnum")) + Amt;
					lstRow.Add(new RecordDataInfo(strField, curBalAmt.ToString()));
				}

				// Every posting, period 0 or not, moves the running field. Example: endbal 500 and
				// Amt -120 write 380.
				curCurAmt = MBString.Str_Num_Val(MiddleMan.GetField(transaction,strBalField , strCurField, Sbn.ToString(), "recnum")) + Amt;
				lstRow.Add(new RecordDataInfo(strCurField, curCurAmt.ToString()));

				// When the slot 7 running field lands on exactly 0 the row's paymnt is cleared as
				// well; any other result leaves paymnt as it was.
				if (Acn == LgrDed[7] && curCurAmt == 0)
				{
					lstRow.Add(new RecordDataInfo("paymnt", "0"));
				}

				// All changed fields go out in one update keyed by recnum alone, since these
				// tables are not split by controlling account.
				MiddleMan.IsUpdatedRecord(transaction, strBalField, lstRow, findCriteria);
			}
			return;
		}
		/// <summary>
		/// Creates the lgrsub row for subAccount under controllingAccount with the same naming
		/// rules as Dbs_Upd_Sub, but posts no amount. Dbs_Lgr_Grd calls it in totaling mode so the
		/// row exists before its balances are written later. Accounts in LgrDed slots 1, 2, 4, 5, 6
		/// and 7 are skipped because their subaccounts are rows of other tables.
		/// </summary>
		public static void CreateMissingSubaccount(Transaction transaction, decimal [] LgrDed,decimal controllingAccount, decimal subAccount)
		{
			int intInvCtlAct = 0;
			int lngCtlTyp = 0;
			string strRtnSht = string.Empty;
			string strAcctType = string.Empty;

			strAcctType = MiddleMan.GetField(transaction, "lgract", "acttyp", controllingAccount.ToString(), "recnum");
			intInvCtlAct = (int)MBString.Str_Num_Val(strAcctType);
			if(controllingAccount !=LgrDed [1] && controllingAccount != LgrDed [2] &&
				controllingAccount != LgrDed [4] && controllingAccount != LgrDed [5] &&
				controllingAccount != LgrDed [6] && controllingAccount != LgrDed [7])
			{
				Dictionary<string, string> findCriteria = new Dictionary<string, string>();
				findCriteria.Add("recnum", subAccount.ToString());
				findCriteria.Add("ctract", controllingAccount.ToString());
				if (!MiddleMan.RecordExists(transaction, "lgrsub",findCriteria))
				{
					if(intInvCtlAct == (int)AcctType.Asset3)
					{
						strRtnSht = MiddleMan.GetField(transaction, "actrec", "jobnme", subAccount.ToString(), "recnum");
						if(strRtnSht.Length == 0)
						{
							strRtnSht = "Unassigned";
						}
					}
					else
					{
						lngCtlTyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact", controllingAccount.ToString(), "recnum"));
						if(lngCtlTyp == 2)
						{
							strRtnSht = MiddleMan.GetField(transaction, "dptmnt", "dptnme", subAccount.ToString(), "recnum");
						}
						if(strRtnSht.Length == 0)
						{
							strRtnSht = "Unassigned";
						}
					}
					List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
					lstRow.Add(new RecordDataInfo("recnum", subAccount.ToString()));
					lstRow.Add(new RecordDataInfo("shtnme", strRtnSht));
					lstRow.Add(new RecordDataInfo("lngnme", strRtnSht));
					lstRow.Add(new RecordDataInfo("ctract", controllingAccount.ToString()));
					string strRowGuid = string.Empty;
					MiddleMan.AddNewParentRecord(transaction, "lgrsub", lstRow, out strRowGuid);
				}
			}
		}

        /// <summary>
        /// Adds amount to one lgrbal row. A record number of 0, as returned by
        /// GetLedgerAccountPeriodBalanceRecord when nothing matches, creates a row for
        /// ledgerAccount, year and period holding amount. A positive number whose row no longer
        /// exists changes nothing.
        /// </summary>
        private static void UpdateTemporaryLedgerAccountPeriodBalance(Transaction transaction, decimal ledgerAccountPeriodBalanceRecord, decimal ledgerAccount, int year, int period, decimal amount)
        {
            if(ledgerAccountPeriodBalanceRecord > 0)
            {
                if (MiddleMan.RecordExists(transaction, "lgrbal", ledgerAccountPeriodBalanceRecord.ToString(), "recnum"))
                {
					// The stored balance is read just before adding; e.g. 250 plus amount -40
					// writes 210.
					decimal balnce = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgrbal", "balnce", ledgerAccountPeriodBalanceRecord.ToString(), "recnum"));
                    balnce += amount;
					List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
					lstRow.Add(new RecordDataInfo("balnce", balnce.ToString()));
					Dictionary<string, string> findCriteria = new Dictionary<string, string>();
					findCriteria.Add("recnum", ledgerAccountPeriodBalanceRecord.ToString());
					MiddleMan.IsUpdatedRecord(transaction, "lgrbal", lstRow, findCriteria);
                }
            }
            else
            {
                CreateNewLedgerAccountBalanceRecord(transaction, ledgerAccount, year, period, amount);
            }
        }

        /// <summary>
        /// Returns the recnum of the lgrbal row for glAccount, year and period, or 0 when there is
        /// none; when several rows match, the first one read wins. Dbs_Lgr_Upd passes the result to
        /// UpdateTemporaryLedgerAccountPeriodBalance, where 0 means create a row.
        /// </summary>
        public static decimal GetLedgerAccountPeriodBalanceRecord(Transaction transaction, decimal glAccount, int year, int period)
        {
            decimal recnum = 0;
            string strSelect = string.Empty;
            string strFld = string.Empty;
            strFld = "recnum";
            strSelect = "Select " + strFld + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();
			string[] me = new string[2];
			RowData rowData = MiddleMan.ReadData(transaction, strSelect);

			if (rowData.Count() > 0)
			{
				List<string> lstRows = rowData.GetFieldData();
				foreach (string row in lstRows)
				{
					// Columns are read from index 1 upward in select-list order, so me[1] is
					// recnum.
					me = MBString.ConvertToStringArray(row);
					recnum = MBString.Str_Num_Val(me[1]);
                    break;
				}
			}
			else
			{
				recnum = 0;
			}
            return recnum;
        }

        /// <summary>
        /// Adds amount to lgract.endbal by reading, adding and writing back. Dbs_Lgr_Upd calls
        /// Upd_Lgr_FndLgrAct first on every path, so the account row exists by the time this runs.
        /// </summary>
        private static void UpdateAccountEndingBalance(Transaction transaction, decimal account, decimal amount)
		{
			decimal balnce = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "endbal", account.ToString(), "recnum"));
			balnce += amount;
			List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
			lstRow.Add(new RecordDataInfo("endbal", balnce.ToString()));
			Dictionary<string, string> findCriteria = new Dictionary<string, string>();
			findCriteria.Add("recnum", account.ToString());
			MiddleMan.IsUpdatedRecord(transaction, "lgract", lstRow, findCriteria);

		}

		/// <summary>
		/// Applies amount to each entry built by PopulateLedgerAccountBalanceList. Existing rows
		/// are written as the Balance captured when the list was built plus amount, so the list has
		/// to be built right before this call; entries with RecordNumber 0 become new lgrbal rows
		/// holding amount.
		/// </summary>
		private static void UpdateLedgerAccountBalances(Transaction transaction, List<LedgerAccountBalance> ledgerAccountBalances, decimal amount)
		{
			decimal balnce = 0;
			foreach (LedgerAccountBalance ledgerAccountBalance in ledgerAccountBalances)
			{
				if(ledgerAccountBalance.RecordNumber > 0)
				{
					// A listed row that no longer exists is skipped, not recreated.
					if (MiddleMan.RecordExists(transaction, "lgrbal", ledgerAccountBalance.RecordNumber.ToString(), "recnum"))
					{
						balnce = ledgerAccountBalance.Balance + amount;
						List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
						lstRow.Add(new RecordDataInfo("balnce", balnce.ToString()));
						Dictionary<string, string> findCriteria = new Dictionary<string, string>();
						findCriteria.Add("recnum", ledgerAccountBalance.RecordNumber.ToString());
						MiddleMan.IsUpdatedRecord(transaction, "lgrbal", lstRow, findCriteria);
					}
				}
				else
				{
					CreateNewLedgerAccountBalanceRecord(transaction, ledgerAccountBalance.LedgerAccount, ledgerAccountBalance.Year, ledgerAccountBalance.Period, amount);
				}
			}
		}

		/// <summary>
		/// Adds amount to lgract.begbal. It is called only on the period 0 paths of Dbs_Lgr_Upd,
		/// each time followed by UpdateAccountEndingBalance with the same amount, so begbal and
		/// endbal move together.
		/// </summary>
		private static void UpdateAccountBeginningBalance(Transaction transaction, decimal account, decimal amount)
		{
			decimal balnce = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "begbal", account.ToString(), "recnum"));
			balnce += amount;
			List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
			lstRow.Add(new RecordDataInfo("begbal", balnce.ToString()));
			Dictionary<string, string> findCriteria = new Dictionary<string, string>();
			findCriteria.Add("recnum", account.ToString());
			MiddleMan.IsUpdatedRecord(transaction, "lgract", lstRow, findCriteria);

		}

		/// <summary>
		/// Reads the fiscal year field of the lgrset setup row, looked up with an empty key, and
		/// turns it into a year number through MBDate.GetYearValue. GetHighestAvailablePostingYear
		/// falls back to this when prdsts gives no year.
		/// </summary>
		public static int GetCurrentFiscalYear(Transaction transaction)
		{
			string fiscalYear = MiddleMan.GetField(transaction, "lgrset", "fscyrd", string.Empty, string.Empty);
			return MBDate.GetYearValue(fiscalYear);
		}

		/// <summary>
		/// Builds one entry per period from period of year through period 12 of the highest posting
		/// year. Rows found in lgrbal carry their recnum and balance; missing periods get
		/// placeholders with RecordNumber 0 and balance 0, which UpdateLedgerAccountBalances
		/// inserts. Example: year Y, period 11, highest year Y + 1 gives periods 11-12 of Y and
		/// 1-12 of Y + 1, 14 entries. A year beyond the highest posting year gives an empty list.
		/// </summary>
		public static List<LedgerAccountBalance> PopulateLedgerAccountBalanceList(Transaction transaction, decimal ledgerAccount, int year, int period)
		{
			int lngEndPrd = GetHighestAvailablePostingYear(transaction);
			List<LedgerAccountBalance> lstLedgerAccountBalances = new List<LedgerAccountBalance>();
			string curSqlBalStr = string.Empty;
			string strSelect = string.Empty;

			// Period 0 has no lgrbal row of its own, so the list starts at period 1; callers pass
			// year + 1 in that case so the carry-forward begins in the next year.
			if (period == 0)
			{
				period = 1;
			}

			for (int i = year; i <= lngEndPrd; i++)
			{
				int lngBeg = 0;
				if (i == year)
				{
					lngBeg = period;
				}
				else
				{
					lngBeg = 1;
				}

				strSelect = "recnum,postyr,actprd,balnce";
				// Only periods lngBeg..12 are read, so periods before the starting one in the
				// first year are never changed.
				curSqlBalStr = "Select " + strSelect + " from lgrbal Where lgract = " + ledgerAccount.ToString() + " And postyr = " + i.ToString() + " And actprd Between " + lngBeg.ToString() + " And 12";
				string[] me = new string[5];
				RowData rowData = MiddleMan.ReadData(transaction, curSqlBalStr);
				List<int> periodList = new List<int>();

				List<string> lstRows = rowData.GetFieldData();
				foreach (string row in lstRows)
				{
					me = MBString.ConvertToStringArray(row);
					int newPeriod = (int)MBString.Str_Num_Val(me[3]);

					// periodList records which periods already have rows so the gap filler adds
					// placeholders only for the others; two rows with the same period are both
					// kept in the result.
					if (!periodList.Contains(newPeriod))
					{
						periodList.Add(newPeriod);
					}

					LedgerAccountBalance ledAcctBal = new LedgerAccountBalance(MBString.Str_Num_Val(me[1]), ledgerAccount, newPeriod, (int)MBString.Str_Num_Val(me[2]), MBString.Str_Num_Val(me[4]), 0);
					lstLedgerAccountBalances.Add(ledAcctBal);

				}

				// Each period in lngBeg..12 with no row gets a placeholder for year i with
				// RecordNumber 0 and balance 0.
				for (int j = lngBeg; j <= 12; j++)
				{
					if (!periodList.Contains(j))
					{
						LedgerAccountBalance ledAcctBal = new LedgerAccountBalance(0, ledgerAccount, j, i, 0,  0);
						lstLedgerAccountBalances.Add(ledAcctBal);
					}
				}
			}

			return lstLedgerAccountBalances;
		}

		/// <summary>
		/// Adds amount to period 12 of year for glAccount. Every matching lgrbal row is updated if
		/// more than one exists; with none, a period 12 row holding amount is created.
		/// </summary>
		private static void UpdateLedgerAccountLastYearPeriod12Balance(Transaction transaction, decimal glAccount, int year, decimal amount)
		{
			decimal balnce = 0;
            string strSelect = string.Empty;
            string strFld = string.Empty;
			string[] me = new string[2];
			strFld = "recnum,balnce";
			strSelect = "Select " + strFld + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = 12";

			RowData rowData = MiddleMan.ReadData(transaction, strSelect);

			if (rowData.Count() > 0)
			{
				List<string> lstRows = rowData.GetFieldData();

				foreach (string row in lstRows)
				{
					me = MBString.ConvertToStringArray(row);
					decimal recnum = MBString.Str_Num_Val(me[1]);
					// Each row's own stored balance is the base; e.g. 900 plus amount 100 writes
					// 1000.
					decimal newAmt = MBString.Str_Num_Val(me[2]) + amount;

					List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
					lstRow.Add(new RecordDataInfo("balnce", newAmt.ToString()));
					Dictionary<string, string> findCriteria = new Dictionary<string, string>();
					findCriteria.Add("recnum", recnum.ToString());
					MiddleMan.IsUpdatedRecord(transaction, "lgrbal", lstRow, findCriteria);
				}
			}
			else
			{
				CreateNewLedgerAccountBalanceRecord(transaction, glAccount, year, 12, amount);
			}
		}

		/// <summary>
		/// When Acn has no lgract row, inserts a placeholder named Unassigned with zero balances,
		/// no subsidiary or cost type, and the given type and debit/credit flag. parentGuid gets
		/// the new row's GUID, or stays empty when the account already existed. Dbs_Lgr_Upd calls
		/// it before any balance write so the account row and the parent of new lgrbal rows exist.
		/// </summary>
		private static void Upd_Lgr_FndLgrAct(Transaction transaction,decimal Acn, int ActTyp, int DbtCrd, out string parentGuid)
		{
			parentGuid = string.Empty;

			if (!MiddleMan.RecordExists(transaction, "lgract", Acn.ToString(), "recnum"))
			{
				List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
				lstRow.Add(new RecordDataInfo("recnum", Acn.ToString()));
				lstRow.Add(new RecordDataInfo("shtnme",  "Unassigned"));
				lstRow.Add(new RecordDataInfo("lngnme",  "Unassigned"));
				lstRow.Add(new RecordDataInfo("subact",  "0"));
				lstRow.Add(new RecordDataInfo("csttyp",  "0"));
				lstRow.Add(new RecordDataInfo("begbal", "0"));
				lstRow.Add(new RecordDataInfo("endbal", "0"));
				lstRow.Add(new RecordDataInfo("acttyp", ActTyp.ToString()));
				lstRow.Add(new RecordDataInfo("dbtcrd", DbtCrd.ToString()));
				MiddleMan.AddNewParentRecord(transaction, "lgract", lstRow, out parentGuid);
			}
		}
		/// <summary>
		/// Posts Amt, already signed by the account's normal balance, to ledger account Acn for
		/// PrdSet of year. A positive PrdSet posts to that period; PrdSet 0 posts to period 12 of
		/// year and carries the amount into the opening of year + 1. Types from Equity upward hand
		/// that carry-forward to the LgrDed slot 9 account instead of Acn, with Expense1 and higher
		/// negated first.
		/// </summary>
		public static void Dbs_Lgr_Upd(Transaction transaction,decimal [] LgrDed,decimal Acn, decimal Amt, int PrdSet, int year)
		{
			int DbtCrd = 0;
			int ActTyp = 0;
			decimal curInvCtrlAcct;
			string strAcctType = string.Empty;
			// An acttyp of 0 means the account is missing or untyped; Lgr_Acn_Uns then derives the
			// type and debit/credit side from the setup ranges so a placeholder account can be
			// created with them.
			strAcctType = MiddleMan.GetField(transaction,"LgrAct", "acttyp", Acn.ToString(), "Recnum");

			ActTyp = (int)MBString.Str_Num_Val(strAcctType);
			if(ActTyp == 0)
			{
				Lgr_Acn_Uns(transaction, Acn, ref ActTyp,ref DbtCrd);
			}
			// The LgrDed slot 9 account receives the year-end carry-forward for the types handled
			// in the first two period 0 branches.
			curInvCtrlAcct = LgrDed [9];
			string strAcctRecordGuid = string.Empty;
			string strInvAcctRecordGuid = string.Empty;
			if (PrdSet == 0)
			{

				// Expense1 and higher: the amount goes to period 12 of year on Acn, then its
				// negation opens year + 1 on the slot 9 account. Example: Amt 300 posts +300 to
				// Acn and -300 to slot 9's begbal, every period of year + 1 onward, and endbal.
				if(ActTyp >= (int)AcctType.Expense1)
				{
					Upd_Lgr_FndLgrAct(transaction, Acn, ActTyp, DbtCrd, out strAcctRecordGuid);

					UpdateLedgerAccountLastYearPeriod12Balance(transaction, Acn, year, Amt);

					Amt = -Amt;
					// A missing slot 9 account is created with Acn's type and debit/credit flag.
					Upd_Lgr_FndLgrAct(transaction, curInvCtrlAcct, ActTyp, DbtCrd, out strInvAcctRecordGuid);

					List<LedgerAccountBalance> lstLedAcctBal = PopulateLedgerAccountBalanceList(transaction, curInvCtrlAcct, year + 1, PrdSet);
					UpdateAccountBeginningBalance(transaction,curInvCtrlAcct, Amt);
					UpdateLedgerAccountBalances(transaction, lstLedAcctBal, Amt);
					UpdateAccountEndingBalance(transaction, curInvCtrlAcct, Amt);
				}
				else if(ActTyp >= (int)AcctType.Equity)
				{
					Upd_Lgr_FndLgrAct(transaction, Acn, ActTyp, DbtCrd, out strAcctRecordGuid);

					UpdateLedgerAccountLastYearPeriod12Balance(transaction, Acn, year, Amt);

					Upd_Lgr_FndLgrAct(transaction, curInvCtrlAcct, ActTyp, DbtCrd, out strInvAcctRecordGuid);

					List<LedgerAccountBalance> lstLedAcctBal = PopulateLedgerAccountBalanceList(transaction, curInvCtrlAcct, year + 1, PrdSet);
					UpdateAccountBeginningBalance(transaction,curInvCtrlAcct, Amt);
					UpdateLedgerAccountBalances(transaction, lstLedAcctBal, Amt);
					UpdateAccountEndingBalance(transaction, curInvCtrlAcct, Amt);
				}
				else
				{
					// Lower types carry the amount forward on Acn itself: period 12 of year,
					// begbal, every period of year + 1 onward, and endbal.
					Upd_Lgr_FndLgrAct(transaction, Acn, ActTyp, DbtCrd, out strAcctRecordGuid);

					UpdateLedgerAccountLastYearPeriod12Balance(transaction, Acn, year, Amt);

					List<LedgerAccountBalance> lstLedAcctBal = PopulateLedgerAccountBalanceList(transaction, Acn, year+1, PrdSet);
					UpdateAccountBeginningBalance(transaction,Acn, Amt);
					UpdateLedgerAccountBalances(transaction, lstLedAcctBal, Amt);
					UpdateAccountEndingBalance(transaction, Acn, Amt);
				}
				return;
			}

			// With a positive period, Equity and higher change only that period's lgrbal row and
			// endbal; lower types change that period and every later one through the highest
			// posting year, plus endbal.
			if(ActTyp >= (int)AcctType.Equity)
			{
				Upd_Lgr_FndLgrAct(transaction, Acn, ActTyp, DbtCrd, out strAcctRecordGuid);

				decimal curTemporaryBalanceRecnum = GetLedgerAccountPeriodBalanceRecord(transaction,Acn, year, PrdSet);
				UpdateTemporaryLedgerAccountPeriodBalance(transaction, curTemporaryBalanceRecnum, Acn, year, PrdSet, Amt);

				UpdateAccountEndingBalance(transaction, Acn, Amt);
			}
			else
			{
				Upd_Lgr_FndLgrAct(transaction, Acn, ActTyp, DbtCrd, out strAcctRecordGuid);

				List<LedgerAccountBalance> lstLedAcctBal = PopulateLedgerAccountBalanceList(transaction, Acn, year, PrdSet);
				UpdateLedgerAccountBalances(transaction,lstLedAcctBal, Amt);
				UpdateAccountEndingBalance(transaction,Acn, Amt);
			}
			return;
		}
		/// <summary>
		/// Derives an account type and debit/credit side for ExistAcn from the seventeen number
		/// ranges in the ledger setup, tested in order so the first range containing ExistAcn wins;
		/// both ends of a range are inclusive. If setup cannot be read nothing changes. If no range
		/// matches, ActTyp and DbtCrd keep the caller's values and a message naming the account is
		/// added to the transaction.
		/// </summary>
		public static void Lgr_Acn_Uns(Transaction transaction, decimal ExistAcn, ref int ActTyp, ref int DbtCrd)
		{
                string strField = string.Empty;
                string strSetFld = string.Empty;
                string strAcctFld = string.Empty;
                string curSqlAcctStr = string.Empty;
                decimal[] LgrDED = new decimal[LedgerSetup.LgrDed.Length];
			decimal[] lngBeg = new decimal[18];
            decimal[] lngEnd = new decimal[18];
			string curLocStr = string.Empty;
			int intFscDay =0;
			int intFscMth=0;
			decimal curDedAmt =0;
			decimal curUseAmt=0;
			int intDedMax=0;
			int intPrdAct=0;
			decimal curPrdAmt=0;
			decimal Lgr_Ovh=0;
			decimal Lgr_DblOvt=0;
			decimal Lgr_OvtDef=0;
			decimal Lgr_Mult=0;
			decimal curProGls =0;
			decimal curCstGls=0;
			decimal curExpDlt=0;
            // GetLedgerSetUp fills many ref values; only lngBeg and lngEnd are used here.
            bool lngGetResult = LedgerSetup.GetLedgerSetUp(transaction, ref LgrDED, ref curLocStr, ref intFscDay, ref intFscMth, ref lngBeg, ref lngEnd, ref curDedAmt, ref curUseAmt, ref Lgr_Ovh,
													  ref Lgr_DblOvt, ref Lgr_OvtDef, ref intDedMax, ref Lgr_Mult, ref curProGls, ref curCstGls, ref curExpDlt, ref curPrdAmt, ref intPrdAct);
            if (lngGetResult)
            {
				// Ranges 1-5 map to Asset1-5, 6-10 to Liability1-5, 11 to Equity, 12 to Income and
				// 13-17 to Expense1-5.
				if(ExistAcn >= lngBeg [1] && ExistAcn <= lngEnd [1])
				{
					ActTyp = (int)AcctType.Asset1;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [2] && ExistAcn <= lngEnd [2])
				{
					ActTyp = (int)AcctType.Asset2;
					DbtCrd =(int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [3] && ExistAcn <= lngEnd [3])
				{
					ActTyp = (int)AcctType.Asset3;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [4] && ExistAcn <= lngEnd [4])
				{
					ActTyp =(int) AcctType.Asset4;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [5] && ExistAcn <= lngEnd [5])
				{
					ActTyp = (int)AcctType.Asset5;
					DbtCrd =(int) DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [6] && ExistAcn <= lngEnd [6])
				{
					ActTyp = (int)AcctType.Liability1;
					DbtCrd = (int)DebitCredit.Credit;
				}
				else if(ExistAcn >= lngBeg [7] && ExistAcn <= lngEnd [7])
				{
					ActTyp = (int)AcctType.Liability2;
					DbtCrd = (int)DebitCredit.Credit;
				}
				else if(ExistAcn >= lngBeg [8] && ExistAcn <= lngEnd [8])
				{
					ActTyp = (int)AcctType.Liability3;
					DbtCrd =(int) DebitCredit.Credit;
				}
				else if(ExistAcn >= lngBeg [9] && ExistAcn <= lngEnd [9])
				{
					ActTyp = (int)AcctType.Liability4;
					DbtCrd = (int)DebitCredit.Credit;
				}
				else if(ExistAcn >= lngBeg [10] && ExistAcn <= lngEnd [10])
				{
					ActTyp = (int)AcctType.Liability5;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [11] && ExistAcn <= lngEnd [11])
				{
					ActTyp = (int)AcctType.Equity;
					DbtCrd = (int)DebitCredit.Credit;
				}
				else if(ExistAcn >= lngBeg [12] && ExistAcn <= lngEnd [12])
				{
					ActTyp = (int)AcctType.Income;
					DbtCrd = (int)DebitCredit.Credit;
				}
				else if(ExistAcn >= lngBeg [13] && ExistAcn <= lngEnd [13])
				{
					ActTyp = (int)AcctType.Expense1;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [14] && ExistAcn <= lngEnd [14])
				{
					ActTyp = (int)AcctType.Expense2;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [15] && ExistAcn <= lngEnd [15])
				{
					ActTyp = (int)AcctType.Expense3;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [16] && ExistAcn <= lngEnd [16])
				{
					ActTyp = (int)AcctType.Expense4;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else if(ExistAcn >= lngBeg [17] && ExistAcn <= lngEnd [17])
				{
					ActTyp = (int)AcctType.Expense5;
					DbtCrd = (int)DebitCredit.Debit;
				}
				else
				{
					// The account number is appended to the fixed message key, so the key differs
					// for each missing account.
					transaction.AddMessage("DED74015-6A9B-4BC2-92C1-3A17A1EF42C6¦" + ExistAcn.ToString().Trim(), "This posting process encountered a missing ledger account, which was created by the system as Account '" + ExistAcn.ToString().Trim() + " - Unassigned'. This account number might not be valid.\n\nContact Technical Support for assistance if necessary.");
				}
            }
		}
		/// <summary>
		/// Posts a ledger grid directly, without collecting totals.
		/// </summary>
		public static int Dbs_Lgr_Grd(Transaction transaction, string parentGuid, string ledgerGrid, decimal ledgerRecord, int period, int year, decimal [] LgrDed)
		{
			return Dbs_Lgr_Grd(transaction, parentGuid, ledgerGrid, ledgerRecord, period, year, LgrDed, null, null);
		}

		/// <summary>
		/// Walks the tab-separated ledger grid one line at a time, writes each line as an lgtnln
		/// child of parentGuid numbered from 1, and posts its signed amount. With accounts null
		/// each amount posts at once through Dbs_Lgr_Upd; with subaccounts null each subaccount
		/// amount posts through Dbs_Upd_Sub. Otherwise amounts are summed into the dictionaries for
		/// the caller to post later, and only missing subaccounts are created now. Always returns
		/// 0.
		/// </summary>
		public static int Dbs_Lgr_Grd(Transaction transaction, string parentGuid, string ledgerGrid, decimal ledgerRecord, int period, int year, decimal [] LgrDed, Dictionary<decimal, decimal> accounts, Dictionary<string, decimal> subaccounts)
		{
			decimal Amt, CrdAmt,DbtAmt;
			decimal Acn, Sbn;
			Amt = 0;
			CrdAmt =0;
			DbtAmt=0;
			Acn=0;
			Sbn=0;
			int DbtCrd = 0;
			int x = 0;
			int n = 0;
			string strAcctType = string.Empty;
			// Grd_Lin shortens ledgerGrid through its ref argument on each pass, so the loop ends
			// when the grid text is used up; fields used are 1 description, 2 account, 3
			// subaccount, 4 debit, 5 credit and 6 user field.
			while(ledgerGrid.Length > 0)
			{
				string[] me = new string[7];
				MBString.Grd_Lin(ref n, ref ledgerGrid, me);
				x++;	
				strAcctType = MiddleMan.GetField(transaction, "LgrAct", "dbtcrd", me[2], "recnum");
				DbtCrd = (int)MBString.Str_Num_Val(strAcctType);
				// A dbtcrd of 0 for a positive account number means the account is missing or
				// unset; the side is derived from setup so the amount can still be signed.
				if(DbtCrd == 0 && MBString.Str_Num_Val(me[2]) > 0)
				{
					int ActTyp = 0;
					Lgr_Acn_Uns(transaction, MBString.Str_Num_Val(me[2]), ref ActTyp, ref DbtCrd);
					if (!_IsAPI)
					{
						// The message is added only when a range matched and the account still has
						// no lgract row; if this line then posts a nonzero amount directly,
						// Dbs_Lgr_Upd creates the account afterwards.
						if (DbtCrd > 0 && !MiddleMan.RecordExists(transaction, "lgract", MBString.Str_Num_Val(me[2]).ToString(), "recnum"))
						{
                            transaction.AddMessage("730BF252-5141-4E54-B81C-09341328FE5E¦" + MBString.Str_Num_Val(me[2]).ToString().Trim(), "This posting process encountered a missing ledger account, which was created by the system as Account '" + MBString.Str_Num_Val(me[2]).ToString().Trim() + " - Unassigned'.");
                        }
					}
				}
				CrdAmt = MBString.Str_Num_Val(me[5]);
				DbtAmt = MBString.Str_Num_Val(me[4]);

				// Negative entries move to the opposite column so both stored amounts end up
				// non-negative. Example: debit -50 and credit 20 become debit 0 and credit 70.
				if(DbtAmt < 0)
				{
					CrdAmt += (decimal)Math.Abs ((double) DbtAmt);
					DbtAmt=0;
				}
				if(CrdAmt < 0)
				{
					DbtAmt += (decimal)Math.Abs ((double) CrdAmt);
					CrdAmt =0;
				}
				Amt = 0;

				// The amount is signed by normal balance: debit 100 and credit 30 give +70 on a
				// debit account and -70 on a credit account. A dbtcrd still 0 matches neither
				// case, so Amt stays 0 and nothing posts, though the line is still written.
				switch(DbtCrd)
				{
					case (int)DebitCredit.Debit:
						Amt = DbtAmt - CrdAmt;
						break;
					
					case (int)DebitCredit.Credit:
						Amt = CrdAmt - DbtAmt;
						break;
				}

				// Lines whose debit equals credit post nothing but are still stored below.
				if(Amt != 0)
				{
					Acn = MBString.Str_Num_Val(me[2]);
					Sbn = MBString.Str_Num_Val(me[3]);
					if (accounts != null)
					{
						if (accounts.ContainsKey(Acn))
						{
							accounts[Acn] = accounts[Acn] + Amt;
						}
						else
						{
							accounts.Add(Acn, Amt);
						}
					}
					else
					{
						Dbs_Lgr_Upd(transaction, LgrDed, Acn, Amt, period, year);
					}
					if(Sbn > 0)
					{
						if (subaccounts != null)
						{
							// Subaccount totals are keyed by account and subaccount joined with a
							// tab, because the same subaccount number can appear under different
							// accounts.
							string key = Acn.ToString() + "\t" + Sbn.ToString();
							if (subaccounts.ContainsKey(key))
							{
								subaccounts[key] += Amt;
							}
							else
							{
								// Only the first appearance of a key creates the lgrsub row, so
								// each subaccount is checked once per grid.
								subaccounts.Add(key, Amt);

								// create the missing subaccount
								CreateMissingSubaccount(transaction, LgrDed, MBString.Str_Num_Val(me[2]), MBString.Str_Num_Val(me[3]));
							}
						}
						else
						{
							Dbs_Upd_Sub(transaction, LgrDed, MBString.Str_Num_Val(me[2]), MBString.Str_Num_Val(me[3]), Amt, period, year);
						}
					}
				}
				// Each line is stored with its normalized debit and credit, not the raw grid
				// values.
				List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
				lstRow.Add(new RecordDataInfo("_idref", parentGuid));
				lstRow.Add(new RecordDataInfo("recnum", ledgerRecord.ToString()));
				lstRow.Add(new RecordDataInfo("linnum", x.ToString()));
				lstRow.Add(new RecordDataInfo("dscrpt", me[1]));
				lstRow.Add(new RecordDataInfo("lgract", me[2]));
				lstRow.Add(new RecordDataInfo("subact", me[3]));
				lstRow.Add(new RecordDataInfo("dbtamt", DbtAmt.ToString()));
				lstRow.Add(new RecordDataInfo("crdamt", CrdAmt.ToString()));
				lstRow.Add(new RecordDataInfo("usrdf1", me[6]));
				MiddleMan.AddNewChildRecord(transaction, "lgtnln", lstRow);
			}
			return 0;
		}
		/// <summary>
		/// Inserts the lgrtrn header for a ledger entry. ledgerReference is replaced by the
		/// transaction's next ledger reference and stored as lgrrec; FldDta holds field names and
		/// values alternating with tabs, e.g. 'trnnum\t123\tdscrpt\tRent\t' adds two fields.
		/// Returns what AddNewParentRecord returns, and recordGuid is the new row's GUID for the
		/// grid lines that follow.
		/// </summary>
		public static decimal Dbs_Lgr_Rcd(Transaction transaction, string FldDta, ref decimal ledgerReference, out string recordGuid)
		{
			ledgerReference = transaction.GetNextLedgerRef();

			List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
			lstRow.Add(new RecordDataInfo("lgrrec", ledgerReference.ToString()));

			while(FldDta.Length > 0)
			{
				// C# evaluates arguments left to right, so each pass takes a field name first and
				// then its value.
				lstRow.Add(new RecordDataInfo(MBString.Str_Nxt_Str(1, ref FldDta, "\t"), MBString.Str_Nxt_Str(1, ref FldDta, "\t")));
			}
			bool isSecondPayeeNew = false;

			return MiddleMan.AddNewParentRecord(transaction, "lgrtrn", lstRow, out recordGuid, out isSecondPayeeNew);
		}

        /// <summary>
        /// Subaccount version of UpdateLedgerAccountLastYearPeriod12Balance: adds amount to every
        /// subbal row for glAccount, subAccount and period 12 of year, or creates one holding
        /// amount when none exists.
        /// </summary>
        private static void UpdateLedgerSubaccountLastYearPeriod12Balance(Transaction transaction, decimal glAccount, decimal subAccount, int year, decimal amount)
        {
            decimal balnce = 0;
            string strSelect = string.Empty;
            string strFld = string.Empty;
            string[] me = new string[2];
            strFld = "recnum,balnce";
            strSelect = "Select " + strFld + " from subbal Where ctract = " + glAccount.ToString() + " And subact = " + subAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = 12";

            RowData rowData = MiddleMan.ReadData(transaction, strSelect);

            if (rowData.Count() > 0)
            {
                List<string> lstRows = rowData.GetFieldData();

                foreach (string row in lstRows)
                {
                    me = MBString.ConvertToStringArray(row);
                    decimal recnum = MBString.Str_Num_Val(me[1]);
                    // Each row's own stored balance is the base for the new value.
                    decimal newAmt = MBString.Str_Num_Val(me[2]) + amount;

                    List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
                    lstRow.Add(new RecordDataInfo("balnce", newAmt.ToString()));
                    Dictionary<string, string> findCriteria = new Dictionary<string, string>();
                    findCriteria.Add("recnum", recnum.ToString());
                    MiddleMan.IsUpdatedRecord(transaction, "subbal", lstRow, findCriteria);
                }
            }
            else
            {
                CreateNewLedgerSubaccountBalanceRecord(transaction, glAccount, subAccount, year, 12, amount);
            }
        }

        /// <summary>
        /// Adds amount to lgrsub.endbal for the row matched by searchCriteria, which Dbs_Upd_Sub
        /// builds from recnum and ctract.
        /// </summary>
        private static void UpdateSubaccountEndingBalance(Transaction transaction, Dictionary<string, string> searchCriteria, decimal amount)
        {
            decimal balnce = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgrsub", "endbal", searchCriteria));
            balnce += amount;
            List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
            lstRow.Add(new RecordDataInfo("endbal", balnce.ToString()));
            MiddleMan.IsUpdatedRecord(transaction, "lgrsub", lstRow, searchCriteria);

        }

        /// <summary>
        /// Adds amount to lgrsub.begbal for the row matched by searchCriteria; only the period 0
        /// running-balance path of Dbs_Upd_Sub calls it, before the matching endbal update.
        /// </summary>
        private static void UpdateSubaccountBeginningBalance(Transaction transaction, Dictionary<string, string> searchCriteria, decimal amount)
        {
            decimal balnce = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgrsub", "begbal", searchCriteria));
            balnce += amount;
            List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
            lstRow.Add(new RecordDataInfo("begbal", balnce.ToString()));
            MiddleMan.IsUpdatedRecord(transaction, "lgrsub", lstRow, searchCriteria);

        }

        /// <summary>
        /// Inserts an lgrbal row for one account, year and period with balance amount and budget 0,
        /// linked to its lgract row through _idref copied from that row's _idnum; the account row
        /// therefore has to exist first.
        /// </summary>
        private static void CreateNewLedgerAccountBalanceRecord(Transaction transaction, decimal ledgerAccount, int year, int period , decimal amount)
        {
            string strRowGuid = MiddleMan.GetField(transaction, "lgract", "_idnum", ledgerAccount.ToString(), "recnum");

            List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
            lstRow.Add(new RecordDataInfo("_idref", strRowGuid));
            lstRow.Add(new RecordDataInfo("lgract", ledgerAccount.ToString()));
            lstRow.Add(new RecordDataInfo("postyr", year.ToString()));
            lstRow.Add(new RecordDataInfo("actprd", period.ToString()));
            lstRow.Add(new RecordDataInfo("balnce", amount.ToString()));
            lstRow.Add(new RecordDataInfo("budget", "0"));
            MiddleMan.AddNewChildRecord(transaction, "lgrbal", lstRow);
        }

        /// <summary>
        /// Inserts a subbal row linked to the lgrsub row for ledgerAccount and subaccount. subbal
        /// stores the subaccount in subact and the controlling account in ctract, while lgrsub
        /// stores the subaccount in recnum.
        /// </summary>
        private static void CreateNewLedgerSubaccountBalanceRecord(Transaction transaction, decimal ledgerAccount, decimal subaccount, int year, int period, decimal amount)
        {
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            searchCriteria.Add("ctract", ledgerAccount.ToString());
            searchCriteria.Add("recnum", subaccount.ToString());
            string strRowGuid = MiddleMan.GetField(transaction, "lgrsub", "_idnum", searchCriteria);

            List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
            lstRow.Add(new RecordDataInfo("_idref", strRowGuid));
            lstRow.Add(new RecordDataInfo("subact", subaccount.ToString()));
            lstRow.Add(new RecordDataInfo("ctract", ledgerAccount.ToString()));
            lstRow.Add(new RecordDataInfo("postyr", year.ToString()));
            lstRow.Add(new RecordDataInfo("actprd", period.ToString()));
            lstRow.Add(new RecordDataInfo("balnce", amount.ToString()));
            lstRow.Add(new RecordDataInfo("budget", "0"));
            MiddleMan.AddNewChildRecord(transaction, "subbal", lstRow);
        }

        /// <summary>
        /// Subaccount version of PopulateLedgerAccountBalanceList: the same period range and the
        /// same RecordNumber 0 placeholders, read from subbal by ctract and subact.
        /// </summary>
        public static List<LedgerSubaccountBalance> PopulateLedgerSubaccountBalanceList(Transaction transaction, decimal ledgerAccount, decimal subAccount, int year, int period)
        {
            int lngEndPrd = GetHighestAvailablePostingYear(transaction);
            List<LedgerSubaccountBalance> lstLedgerSubaccountBalances = new List<LedgerSubaccountBalance>();
            string curSqlBalStr = string.Empty;
            string strSelect = string.Empty;

            // Period 0 starts the list at period 1, as in the account version.
            if (period == 0)
            {
                period = 1;
            }

            for (int i = year; i <= lngEndPrd; i++)
            {
                int lngBeg = 0;
                if (i == year)
                {
                    lngBeg = period;
                }
                else
                {
                    lngBeg = 1;
                }

                strSelect = "recnum,postyr,actprd,balnce";
                // Only periods lngBeg..12 of year i are read for this account and subaccount pair.
                curSqlBalStr = "Select " + strSelect + " from subbal Where ctract = " + ledgerAccount.ToString() + " And subact = " + subAccount.ToString() + " And postyr = " + i.ToString() + " And actprd Between " + lngBeg.ToString() + " And 12";
                string[] me = new string[5];
                RowData rowData = MiddleMan.ReadData(transaction, curSqlBalStr);
                List<string> lstRows = rowData.GetFieldData();
                List<int> periodList = new List<int>();

                foreach (string row in lstRows)
                {
                    me = MBString.ConvertToStringArray(row);
                    int newPeriod = (int)MBString.Str_Num_Val(me[3]);

                    if (!periodList.Contains(newPeriod))
                    {
                        periodList.Add(newPeriod);
                    }

                    LedgerSubaccountBalance ledSubBal = new LedgerSubaccountBalance(MBString.Str_Num_Val(me[1]), ledgerAccount, subAccount, newPeriod, (int)MBString.Str_Num_Val(me[2]), MBString.Str_Num_Val(me[4]), 0);
                    lstLedgerSubaccountBalances.Add(ledSubBal);

                }

                // Any period in lngBeg..12 without a row gets a placeholder with RecordNumber 0
                // and balance 0 for year i.
                for (int j = lngBeg; j <= 12; j++)
                {
                    if (!periodList.Contains(j))
                    {
                        LedgerSubaccountBalance ledSubBal = new LedgerSubaccountBalance(0, ledgerAccount, subAccount, j, i, 0, 0);
                        lstLedgerSubaccountBalances.Add(ledSubBal);
                    }
                }
            }

            return lstLedgerSubaccountBalances;
        }

		/// <summary>
		/// Returns the last postyr read from prdsts in ascending order, which is the largest year
		/// present. With no rows, or a last year of 0, it falls back to the current fiscal year
		/// from lgrset. The result bounds how far the balance lists carry a posting forward.
		/// </summary>
		public static int GetHighestAvailablePostingYear(Transaction transaction)
		{
			int lngEndPrd = 0;
			string strFld = "postyr";
			string curSqlBalStr = "Select " + strFld + " from prdsts Order By prdsts.postyr";
			string[] me = new string[2];
            bool isAscending = true;
            RowData rowData = MiddleMan.ReadData(transaction, curSqlBalStr, isAscending);
            if (rowData.Count() > 0)
			{
				List<string> lstRows = rowData.GetFieldData();
				// The loop overwrites lngEndPrd on every row, so the final row's year is the one
				// returned.
				foreach (string row in lstRows)
				{
					me = MBString.ConvertToStringArray(row);
					lngEndPrd = (int)MBString.Str_Num_Val(me[1]);
				}
			}

			if (lngEndPrd == 0)
			{
				lngEndPrd = GetCurrentFiscalYear(transaction);
			}
			return lngEndPrd;
		}

        /// <summary>
        /// Applies amount to each entry built by PopulateLedgerSubaccountBalanceList, using the
        /// Balance captured in the list plus amount for rows that exist and inserting a subbal row
        /// holding amount for each placeholder.
        /// </summary>
        private static void UpdateLedgerSubaccountBalances(Transaction transaction, List<LedgerSubaccountBalance> ledgerSubaccountBalances, decimal amount)
        {
            decimal balnce = 0;
            foreach (LedgerSubaccountBalance LedgerSubaccountBalance in ledgerSubaccountBalances)
            {
                if (LedgerSubaccountBalance.RecordNumber > 0)
                {
                    if (MiddleMan.RecordExists(transaction, "subbal", LedgerSubaccountBalance.RecordNumber.ToString(), "recnum"))
                    {
                        // Example: a listed balance of 75 and amount 25 write 100.
                        balnce = LedgerSubaccountBalance.Balance + amount;
                        List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
                        lstRow.Add(new RecordDataInfo("balnce", balnce.ToString()));
                        Dictionary<string, string> findCriteria = new Dictionary<string, string>();
                        findCriteria.Add("recnum", LedgerSubaccountBalance.RecordNumber.ToString());
                        MiddleMan.IsUpdatedRecord(transaction, "subbal", lstRow, findCriteria);
                    }
                }
                else
                {
                    CreateNewLedgerSubaccountBalanceRecord(transaction, LedgerSubaccountBalance.LedgerControllingAccount, LedgerSubaccountBalance.LedgerSubaccount, LedgerSubaccountBalance.Year, LedgerSubaccountBalance.Period, amount);
                }
            }
        }

        /// <summary>
        /// Adds amount to one subbal row; a record number of 0 creates a row for the account,
        /// subaccount, year and period holding amount, and a positive number whose row no longer
        /// exists changes nothing.
        /// </summary>
        private static void UpdateTemporaryLedgerSubaccountPeriodBalance(Transaction transaction, decimal ledgerSubaccountPeriodBalanceRecord, decimal ledgerAccount, decimal subaccount, int year, int period, decimal amount)
        {
            if (ledgerSubaccountPeriodBalanceRecord > 0)
            {
                if (MiddleMan.RecordExists(transaction, "subbal", ledgerSubaccountPeriodBalanceRecord.ToString(), "recnum"))
                {
                    decimal balnce = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "subbal", "balnce", ledgerSubaccountPeriodBalanceRecord.ToString(), "recnum"));
                    balnce += amount;
                    List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
                    lstRow.Add(new RecordDataInfo("balnce", balnce.ToString()));
                    Dictionary<string, string> findCriteria = new Dictionary<string, string>();
                    findCriteria.Add("recnum", ledgerSubaccountPeriodBalanceRecord.ToString());
                    MiddleMan.IsUpdatedRecord(transaction, "subbal", lstRow, findCriteria);
                }
            }
            else
            {
                CreateNewLedgerSubaccountBalanceRecord(transaction, ledgerAccount, subaccount, year, period, amount);
            }
        }

        /// <summary>
        /// Returns the recnum of the subbal row for subaccount, glAccount, year and period, or 0
        /// when there is none; the first row read wins if several match.
        /// </summary>
        public static decimal GetLedgerSubaccountPeriodBalanceRecord(Transaction transaction, decimal glAccount, decimal subaccount, int year, int period)
        {
            decimal recnum = 0;
            string strSelect = string.Empty;
            string strFld = string.Empty;
            strFld = "recnum";
            strSelect = "Select " + strFld + " from subbal Where subact = " + subaccount.ToString() + " And ctract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();
            string[] me = new string[2];
            RowData rowData = MiddleMan.ReadData(transaction, strSelect);

            if (rowData.Count() > 0)
            {
                List<string> lstRows = rowData.GetFieldData();
                foreach (string row in lstRows)
                {
                    me = MBString.ConvertToStringArray(row);
                    recnum = MBString.Str_Num_Val(me[1]);
                    break;
                }
            }
            else
            {
                recnum = 0;
            }
            return recnum;
        }

        /// <summary>
        /// Applies credit invoice parentInvoiceRecord against referencedInvoiceRecord in the same
        /// table, then records the application as two rows in paymentTable. The credit invoice is
        /// closed (status 4, balances zero, dsctkn and ttlpad set to its invttl); the referenced
        /// invoice's dsctkn drops by that invttl and its balance fields are recomputed. Returns
        /// false only when the credit invoice cannot be read.
        /// </summary>
        public static bool ApplyInvoice(Transaction transaction, string table, string paymentTable, decimal parentInvoiceRecord, decimal referencedInvoiceRecord, int period, int postingYear)
		{
            bool isSuccessful = false;
            decimal retain, amtPad, balNce, subTkn, dscAvl, setPay, msaFee, retainer, setRetainerFee, expense;
            retain = amtPad = balNce = subTkn = dscAvl = setPay = msaFee = retainer = setRetainerFee = expense = 0;
            isSuccessful = true;
            string apCkNum = string.Empty;
            string apCkDte = string.Empty;
            string apFileKey = string.Empty;
            string arCkNum = string.Empty;
            decimal trnNum = 0;
            string arFileKey = string.Empty;
            string apRecGuid = string.Empty;
            string arRecGuid = string.Empty;

            // Values come back tab-separated in list order and are read into locals in the same
            // order below, so the list and the reads have to change together.
            string invoiceFieldList = "invnum,refnum,invttl,invdte,dscavl,_idnum,lgrrec";
            bool isAcrOrAcpInv = false;
            // Table names compare through ToUpper, so case does not matter; only acrinv and acpinv
            // carry retain, and only acpinv carries setpay.
            if (table.ToUpper() == "ACRINV" || table.ToUpper() == "ACPINV")
            {
                invoiceFieldList += ",retain";
                isAcrOrAcpInv = true;
            }

            string medat = MiddleMan.GetField(transaction, table, invoiceFieldList, parentInvoiceRecord.ToString(), "recnum");
            if (medat.Length > 0)
            {
                // Each Str_Nxt_Stx call takes the next value from medat: invnum, refnum, invttl,
                // invdte, dscavl, _idnum, lgrrec, then retain.
                arCkNum = MBString.Str_Nxt_Stx(ref medat, "\t");
                apCkNum = MBString.Str_Nxt_Stx(ref medat, "\t");
                trnNum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref medat, "\t"));
                apCkDte = MBString.Str_Nxt_Stx(ref medat, "\t");
                expense = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref medat, "\t"));
                apRecGuid = MBString.Str_Nxt_Stx(ref medat, "\t");
                apFileKey = MBString.Str_Nxt_Stx(ref medat, "\t");
                if (isAcrOrAcpInv)
                {
                    retainer = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref medat, "\t"));
                }

                // The credit invoice is closed out: status 4, no balance, net or available
                // discount, and retain and setpay cleared where the table has them.
                List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
                lstRow.Add(new RecordDataInfo("status", "4"));
                lstRow.Add(new RecordDataInfo("dsctkn", trnNum.ToString()));
                lstRow.Add(new RecordDataInfo("invbal", "0"));
                lstRow.Add(new RecordDataInfo("invnet", "0"));
                lstRow.Add(new RecordDataInfo("ttlpad", trnNum.ToString()));
                lstRow.Add(new RecordDataInfo("dscavl", "0"));
                if (isAcrOrAcpInv)
                {
                    lstRow.Add(new RecordDataInfo("retain", "0"));
                }
                if (table.ToUpper() == "ACPINV")
                {
                    lstRow.Add(new RecordDataInfo("setpay", "0"));
                }

                Dictionary<string, string> findCriteria = new Dictionary<string, string>();
                findCriteria.Add("recnum", parentInvoiceRecord.ToString());
                MiddleMan.IsUpdatedRecord(transaction, table, lstRow, findCriteria);

                // Referenced invoice values: dsctkn, invttl, amtpad, _idnum, lgrrec, then retain
                // and dscavl for acrinv and acpinv, then setpay for acpinv, read back in that
                // order.
                string referenceFieldList = "dsctkn,invttl,amtpad,_idnum,lgrrec";
                if (isAcrOrAcpInv)
                {
                    referenceFieldList += ",retain";
                    referenceFieldList += ",dscavl";
                }
                if (table.ToUpper() == "ACPINV")
                {
                    referenceFieldList += ",setpay";
                }

                string referenceInvoice = MiddleMan.GetField(transaction, table, referenceFieldList, referencedInvoiceRecord.ToString(), "recnum");
				
                if(referenceInvoice.Length > 0)
                {
					// subTkn is the referenced invoice's dsctkn minus the credit's invttl; e.g.
					// dsctkn 0 and a credit invttl of -200 give 200.
					subTkn = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref referenceInvoice, "\t")) - trnNum;
					balNce = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref referenceInvoice, "\t"));
					amtPad = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref referenceInvoice, "\t"));
                    arRecGuid = MBString.Str_Nxt_Stx(ref referenceInvoice, "\t");
                    arFileKey = MBString.Str_Nxt_Stx(ref referenceInvoice, "\t");
                    if (isAcrOrAcpInv)
                    {
                        retain = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref referenceInvoice, "\t"));
                        dscAvl = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref referenceInvoice, "\t"));
                    }
                    setPay = 0;
                    if (table.ToUpper() == "ACPINV")
                    {
                        setPay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref referenceInvoice, "\t"));
                    }

                    lstRow = new List<RecordDataInfo>();
					lstRow.Add(new RecordDataInfo("dsctkn", subTkn.ToString()));
					lstRow.Add(new RecordDataInfo("ttlpad", (subTkn + amtPad).ToString()));

					// Within half a cent, subTkn plus amtPad covers the invoice total, so the
					// referenced invoice is closed like the credit. Example: invttl 1000, subTkn
					// 200 and amtPad 800 close it.
					if(Math.Abs(balNce - (subTkn + amtPad)) < .005M)
					{
						lstRow.Add(new RecordDataInfo("invnet", "0"));
						lstRow.Add(new RecordDataInfo("invbal", "0"));
						lstRow.Add(new RecordDataInfo("dscavl", "0"));
						lstRow.Add(new RecordDataInfo("status", "4"));
                        if (isAcrOrAcpInv)
                        {
                            lstRow.Add(new RecordDataInfo("retain", "0"));
                        }
                        if (table.ToUpper() == "ACPINV")
                        {
                            lstRow.Add(new RecordDataInfo("setpay", "0"));
                        }

                        findCriteria = new Dictionary<string, string>();
						findCriteria.Add("recnum", referencedInvoiceRecord.ToString());
						MiddleMan.IsUpdatedRecord(transaction, table, lstRow, findCriteria);
					}
					else
					{
						// Otherwise the open balance is invttl minus (subTkn + amtPad); e.g. 1000
						// - (200 + 300) = 500.
						decimal invBal = balNce - (subTkn + amtPad);
						lstRow.Add(new RecordDataInfo("invbal", invBal.ToString()));

                        if (table.ToUpper() == "ACRINV" || table.ToUpper() == "ACPINV")
                        {
                            // The credit's retain and dscavl are added to the referenced invoice's
                            // own values before they are clamped.
                            retain += retainer;
                            dscAvl += expense;
                            // overage starts as the open balance; for acpinv the open balance of
                            // its scdpay rows is taken out first.
                            decimal overage = invBal;

                            if (table.ToUpper() == "ACPINV")
                            {
                                decimal ttlAmt, ttlPad, ttlBal;
                                ttlAmt = ttlPad = ttlBal = 0;
                                // setRetainerFee receives the scdpay setpay total, used in the fee
                                // calculation below; only ttlBal feeds overage.
                                GetSecondaryPayeeTotals(transaction, referencedInvoiceRecord, ref ttlAmt, ref ttlPad, ref ttlBal, ref setRetainerFee);
                                overage -= ttlBal;
                            }

                            // A positive overage clamps retain to 0..overage and then dscAvl to
                            // 0..(overage - retain). Example: overage 500, retain 600 and dscAvl
                            // 50 become retain 500 and dscAvl 0.
                            if (overage > 0)
                            {
                                if (retain < 0)
                                {
                                    retain = 0;
                                }
                                else if (retain > overage)
                                {
                                    retain = overage;
                                }

                                if (dscAvl < 0)
                                {
                                    dscAvl = 0;
                                }
                                else if (dscAvl > (overage - retain))
                                {
                                    dscAvl = overage - retain;
                                }
                            }
                            else
                            {
                                // A zero or negative overage mirrors the clamp: retain is kept
                                // within overage..0 and dscAvl within (overage - retain)..0.
                                if (retain > 0)
                                {
                                    retain = 0;
                                }
                                else if (retain < overage)
                                {
                                    retain = overage;
                                }

                                if (dscAvl > 0)
                                {
                                    dscAvl = 0;
                                }
                                else if (dscAvl < (overage - retain))
                                {
                                    dscAvl = overage - retain;
                                }
                            }
                            lstRow.Add(new RecordDataInfo("retain", retain.ToString()));

                            lstRow.Add(new RecordDataInfo("dscavl", dscAvl.ToString()));

							// invnet is the invoice total less dsctkn, amtpad and the clamped
							// retain; e.g. 1000 - (200 + 300 + 50) = 450.
							lstRow.Add(new RecordDataInfo("invnet", (balNce - (subTkn + amtPad + retain)).ToString()));
                            if (table.ToUpper() == "ACPINV")
                            {
                                // msaFee is the referenced invoice's setpay less the scdpay setpay
                                // total, then clamped against what remains after retain and
                                // dscAvl.
                                msaFee = setPay - setRetainerFee;

                                // For a positive invoice total the fee is kept within 0..(overage
                                // - retain - dscAvl) and stored with the scdpay total added back;
                                // otherwise it is kept within that bound..0 and stored without it.
                                if (balNce > 0)
                                {
                                    if (msaFee > (overage - retain - dscAvl))
                                    {
                                        msaFee = (overage - retain - dscAvl);
                                    }

                                    if (msaFee < 0)
                                    {
                                        msaFee = 0;
                                    }
                                    lstRow.Add(new RecordDataInfo("setpay", (msaFee + setRetainerFee).ToString()));
                                }
                                else
                                {
                                    if (msaFee < (overage - retain - dscAvl))
                                    {
                                        msaFee = (overage - retain - dscAvl);
                                    }

                                    if (msaFee > 0)
                                    {
                                        msaFee = 0;
                                    }

                                    lstRow.Add(new RecordDataInfo("setpay", msaFee.ToString()));
                                }
                            }

                            findCriteria = new Dictionary<string, string>();
                            findCriteria.Add("recnum", referencedInvoiceRecord.ToString());
                            MiddleMan.IsUpdatedRecord(transaction, table, lstRow, findCriteria);
                        }
                        else
                        {
							// Tables other than acrinv and acpinv carry no retain, so invnet
							// equals the open balance.
							lstRow.Add(new RecordDataInfo("invnet", (balNce - (subTkn + amtPad)).ToString()));
							findCriteria = new Dictionary<string, string>();
							findCriteria.Add("recnum", referencedInvoiceRecord.ToString());
							MiddleMan.IsUpdatedRecord(transaction, table, lstRow, findCriteria);
						}					
					}
				}

                // Two payment rows record the application: one for the credit invoice with aplcrd
                // equal to its invttl and one for the referenced invoice with the negation, both
                // with lgrrec 0 and the credit's invdte as the check date. They are written
                // whether or not the referenced invoice was found.
                List<RecordDataInfo> rows = new List<RecordDataInfo>();
                rows.Add(new RecordDataInfo("_idref", apRecGuid));
                rows.Add(new RecordDataInfo("recnum", parentInvoiceRecord.ToString()));
                rows.Add(new RecordDataInfo("dscrpt", "Credit"));
                rows.Add(new RecordDataInfo("chknum", apCkNum));
                rows.Add(new RecordDataInfo("chkdte", apCkDte));
                rows.Add(new RecordDataInfo("actper", period.ToString()));
                rows.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                rows.Add(new RecordDataInfo("aplcrd", trnNum.ToString()));
                rows.Add(new RecordDataInfo("lgrrec", "0"));
                MiddleMan.AddNewChildRecord(transaction,paymentTable, rows);

                rows.Clear();
                rows.Add(new RecordDataInfo("_idref", arRecGuid));
                rows.Add(new RecordDataInfo("recnum", referencedInvoiceRecord.ToString()));
                rows.Add(new RecordDataInfo("dscrpt", "Credit"));
                rows.Add(new RecordDataInfo("chknum", arCkNum));
                rows.Add(new RecordDataInfo("chkdte", apCkDte));
                rows.Add(new RecordDataInfo("actper", period.ToString()));
                rows.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                rows.Add(new RecordDataInfo("aplcrd", (-trnNum).ToString()));
                rows.Add(new RecordDataInfo("lgrrec", "0"));
                MiddleMan.AddNewChildRecord(transaction, paymentTable, rows);

            }
            else
            {
                isSuccessful = false;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Sums amount, amtpad, balnce and setpay over every scdpay row for curInvRecNum into the
        /// ref totals. The totals are reset to 0 first, so an invoice with no rows gives all zeros.
        /// </summary>
        public static void GetSecondaryPayeeTotals(Transaction transaction, decimal curInvRecNum, ref decimal curAmountTotal, ref decimal curAmtPadTotal, ref decimal curBalnceTotal, ref decimal curSetPayTotal)
        {
            string[] me = new string[5];
            curAmountTotal = 0;
            curAmtPadTotal = 0;
            curBalnceTotal = 0;
            curSetPayTotal = 0;

            string strSqlCommand = "amount, amtpad, balnce, setpay";

            // Every scdpay line of that invoice is included; curInvRecNum goes into the SQL text
            // as its decimal string.
            string strSelect = "Select " + strSqlCommand + " from scdpay where recnum = " + curInvRecNum.ToString();

            RowData rowData = MiddleMan.ReadData(transaction, strSelect);

            if (rowData.Count() > 0)
            {
                List<string> lstRows = rowData.GetFieldData();
                foreach (string row in lstRows)
                {
                    me = MBString.ConvertToStringArray(row);
                    curAmountTotal = curAmountTotal + MBString.Str_Num_Val(me[1]);
                    curAmtPadTotal = curAmtPadTotal + MBString.Str_Num_Val(me[2]);
                    curBalnceTotal = curBalnceTotal + MBString.Str_Num_Val(me[3]);
                    curSetPayTotal = curSetPayTotal + MBString.Str_Num_Val(me[4]);
                }
            }
        }

		/// <summary>
		/// Undoes the invoice payments posted under ledger record LgrRec: each payment row's amount
		/// and discounts are taken back off its invoice, the invoice's status and balances are
		/// recomputed, and the payment rows are then deleted. Source numbers 10 and 30 handle
		/// acrpmt against acrinv and srvpmt against srvinv; any other source handles acppmt against
		/// acpinv and, when strSecondPayee is given, the matching scdpay row. Always returns 0.
		/// </summary>
		public static int Dbs_Rev_Pmt(Transaction transaction, decimal LgrRec, int SrcNum, string strSecondPayee, ProductEdition productEdition)
		{
			string strSelect = string.Empty;
			decimal amtPad, ttlPad, retain, dscTkn, invBal, invNet, trnNum, ckNum, ckLinNm, pdrAmt, scdBal;
			amtPad = ttlPad = retain = dscTkn = invBal = invNet = trnNum = ckNum = ckLinNm = pdrAmt = scdBal = 0;
			string[] me = new string[5];
			string curNameStr = string.Empty;
			string strSecPayeeTmp = string.Empty;
			string strSecondPayeePad = string.Empty;
            string arFileKey = string.Empty;
            string apFileKey = string.Empty;
            string apRecGuid = string.Empty;
            string arRecGuid = string.Empty;
            // Source numbers 10 and 30 take the receivables path; every other number takes the
            // payables path.
            if (SrcNum == 10 || SrcNum == 30)
			{
				// Payment columns: 1 invoice recnum, 2 amount, 3 discount taken, 4 applied credit.
				strSelect = "Select recnum,amount,dsctkn,aplcrd from acrpmt Where lgrrec = " + LgrRec.ToString();
				me = new string[5];
				RowData rowData = MiddleMan.ReadData(transaction, strSelect);
				List<string> lstRows = rowData.GetFieldData();

				foreach (string row in lstRows)
				{
					me = MBString.ConvertToStringArray(row);
					trnNum += MBString.Str_Num_Val(me[2]);
					decimal recnum = MBString.Str_Num_Val(me[1]);

					if (MiddleMan.RecordExists(transaction, "acrinv", recnum.ToString(),  "recnum"))
					{
						// invttl is read into invBal; the new open balance is that total less the
						// amounts paid and discounts taken after reversal.
						string medat = MiddleMan.GetField(transaction, "acrinv", "amtpad,ttlpad,dsctkn,invttl,retain", recnum.ToString(), "recnum");
						amtPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						ttlPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						dscTkn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						invBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						retain = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));

						// Reversal arithmetic: amtpad loses the amount, ttlpad loses amount,
						// discount and applied credit, and dsctkn loses discount and applied
						// credit. Example: invttl 1000, amtpad 600, ttlpad 650, dsctkn 50 and a
						// payment of 200 with discount 10 give amtpad 400, ttlpad 440, dsctkn 40,
						// open balance 560 and status 1.
						amtPad = amtPad - MBString.Str_Num_Val(me[2]);
						ttlPad = ttlPad - MBString.Str_Num_Val(me[2]) - MBString.Str_Num_Val(me[3]) - MBString.Str_Num_Val(me[4]);
						dscTkn = dscTkn - MBString.Str_Num_Val(me[3]) - MBString.Str_Num_Val(me[4]);
						invNet = amtPad + dscTkn;
						invBal = invBal - invNet;
						scdBal = invBal - retain;

						List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
						// Status 4 is set only when the open balance is exactly 0; anything else
						// sets 1.
						if (invBal == 0)
						{
							lstRow.Add(new RecordDataInfo("status", "4"));
						}
						else
						{
							lstRow.Add(new RecordDataInfo("status", "1"));
						}

						lstRow.Add(new RecordDataInfo("amtpad", amtPad.ToString()));
						lstRow.Add(new RecordDataInfo("ttlpad", ttlPad.ToString()));
						// dscavl is set to the discount being reversed, so that discount is
						// available on the invoice again.
						lstRow.Add(new RecordDataInfo("dscavl", MBString.Str_Num_Val(me[3]).ToString()));
						lstRow.Add(new RecordDataInfo("dsctkn", dscTkn.ToString()));
						lstRow.Add(new RecordDataInfo("invbal", invBal.ToString()));
						// invnet stores the open balance less retain.
						lstRow.Add(new RecordDataInfo("invnet", scdBal.ToString()));
                        Dictionary<string, string> findCriteria = new Dictionary<string, string>();
                        findCriteria.Add("recnum", recnum.ToString());
						MiddleMan.IsUpdatedField(transaction, "acrinv",lstRow, findCriteria, false);
					}
				}
				// DeleteRecords is given the same select text that found the payment rows, so the
				// rows just reversed are the ones targeted.
				MiddleMan.DeleteRecords(transaction, strSelect);

				// Service receivable payments under the same ledger record are reversed next in
				// the same way; srvinv has no retain field.
				strSelect = "Select recnum,amount,dsctkn,aplcrd from srvpmt Where lgrrec = " + LgrRec.ToString();
				me = new string[5];
                RowData rowData1 = MiddleMan.ReadData(transaction, strSelect);
				List<string> lstRows1 = rowData1.GetFieldData();

				foreach (string row in lstRows1)
				{
					me = MBString.ConvertToStringArray(row);
					trnNum += MBString.Str_Num_Val(me[2]);
					decimal recnum = MBString.Str_Num_Val(me[1]);

					if (MiddleMan.RecordExists(transaction, "srvinv", recnum.ToString(),  "recnum"))
					{
						string medat = MiddleMan.GetField(transaction, "srvinv", "amtpad,ttlpad,dsctkn,invttl", recnum.ToString(), "recnum");
						amtPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						ttlPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						dscTkn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						invBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));

						amtPad = amtPad - MBString.Str_Num_Val(me[2]);
						ttlPad = ttlPad - MBString.Str_Num_Val(me[2]) - MBString.Str_Num_Val(me[3]) - MBString.Str_Num_Val(me[4]);
						dscTkn = dscTkn - MBString.Str_Num_Val(me[3]) - MBString.Str_Num_Val(me[4]);
						invNet = amtPad + dscTkn;
						invBal = invBal - invNet;
						// Outside the Canada edition srvinv's invnet is the open balance less the
						// reversed discount; the Canada edition stores the open balance itself.
						if (productEdition != ProductEdition.Canada)
						{
							scdBal = invBal - MBString.Str_Num_Val(me[3]);
						}
						else
						{
							scdBal = invBal;
						}

						List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
						if (invBal == 0)
						{
							lstRow.Add(new RecordDataInfo("status", "4"));
						}
						else
						{
							lstRow.Add(new RecordDataInfo("status", "1"));
						}

						lstRow.Add(new RecordDataInfo("amtpad", amtPad.ToString()));
						lstRow.Add(new RecordDataInfo("ttlpad", ttlPad.ToString()));
						lstRow.Add(new RecordDataInfo("dscavl", MBString.Str_Num_Val(me[3]).ToString()));
						lstRow.Add(new RecordDataInfo("dsctkn", dscTkn.ToString()));
						lstRow.Add(new RecordDataInfo("invbal", invBal.ToString()));
						lstRow.Add(new RecordDataInfo("invnet", scdBal.ToString()));
                        Dictionary<string, string> findCriteria = new Dictionary<string, string>();
                        findCriteria.Add("recnum", recnum.ToString());
                        MiddleMan.IsUpdatedField(transaction, "srvinv",lstRow, findCriteria, false);
					}
				}

				MiddleMan.DeleteRecords(transaction, strSelect);
			}
			else
			{
				// Payables payments are reversed the same way as receivables, against acpinv with
				// its retain.
				strSelect = "Select recnum,amount,dsctkn,aplcrd from acppmt Where lgrrec = " + LgrRec.ToString();
				me = new string[5];
                RowData rowData = MiddleMan.ReadData(transaction, strSelect);
				List<string> lstRows = rowData.GetFieldData();

				foreach (string row in lstRows)
				{
					me = MBString.ConvertToStringArray(row);
					// ckNum ends up as the invoice recnum from the last payment row read, which
					// the second-payee lookup below uses.
					ckNum = MBString.Str_Num_Val(me[1]);
					trnNum += MBString.Str_Num_Val(me[2]);
					decimal recnum = MBString.Str_Num_Val(me[1]);

					if (MiddleMan.RecordExists(transaction, "acpinv", recnum.ToString(),  "recnum"))
					{
						string medat = MiddleMan.GetField(transaction, "acpinv", "amtpad,ttlpad,dsctkn,invttl,retain", recnum.ToString(), "recnum");
						amtPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						ttlPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						dscTkn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						invBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
						retain = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));

						amtPad = amtPad - MBString.Str_Num_Val(me[2]);
						ttlPad = ttlPad - MBString.Str_Num_Val(me[2]) - MBString.Str_Num_Val(me[3]) - MBString.Str_Num_Val(me[4]);
						dscTkn = dscTkn - MBString.Str_Num_Val(me[3]) - MBString.Str_Num_Val(me[4]);
						invNet = amtPad + dscTkn;
						invBal = invBal - invNet;
						scdBal = invBal - retain;

						List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
						if (invBal == 0)
						{
							lstRow.Add(new RecordDataInfo("status", "4"));
						}
						else
						{
							lstRow.Add(new RecordDataInfo("status", "1"));
						}

						lstRow.Add(new RecordDataInfo("amtpad", amtPad.ToString()));
						lstRow.Add(new RecordDataInfo("ttlpad", ttlPad.ToString()));
						lstRow.Add(new RecordDataInfo("dscavl", MBString.Str_Num_Val(me[3]).ToString()));
						lstRow.Add(new RecordDataInfo("dsctkn", dscTkn.ToString()));
						lstRow.Add(new RecordDataInfo("invbal", invBal.ToString()));
						lstRow.Add(new RecordDataInfo("invnet", scdBal.ToString()));
                        Dictionary<string, string> findCriteria = new Dictionary<string, string>();
                        findCriteria.Add("recnum", recnum.ToString());
                        MiddleMan.IsUpdatedField(transaction, "acpinv",lstRow, findCriteria, false);
					}
				}

				MiddleMan.DeleteRecords(transaction, strSelect);

				if (strSecondPayee.Length > 0)
				{
                    // The payee name is padded to 50 characters to match the stored paynme width,
                    // and single quotes are doubled before it goes into the SQL text.
                    strSecondPayeePad = MBString.Str_Pad_Wrd(strSecondPayee, 50, false);
                    strSelect = "linnum,amount,amtpad";
                    string curSqlSecPyeStr = "Select " + strSelect + " From scdpay Where recnum  = " + ckNum.ToString() + " And UCase$(paynme) = '" + strSecondPayeePad.Replace("'", "''") + " '";
                    RowData rowData1 = MiddleMan.ReadData(transaction, curSqlSecPyeStr);
                    List<string> lstRows1 = rowData1.GetFieldData();

                    if (lstRows1.Count > 0)
					{
						// Only the first matching scdpay row is updated.
						me = MBString.ConvertToStringArray(lstRows1[0]);
						ckLinNm = MBString.Str_Num_Val(me[1]);
						// The second payee's amtpad drops by the total of every reversed payment
						// amount, and balnce becomes amount less the new amtpad. Example: amount
						// 500, amtpad 300 and a reversed total of 200 give amtpad 100 and balnce
						// 400.
						pdrAmt = MBString.Str_Num_Val(me[3]) - trnNum;
						scdBal = MBString.Str_Num_Val(me[2]) - pdrAmt;

                        List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
                        lstRow.Add(new RecordDataInfo("amtpad", pdrAmt.ToString()));
                        lstRow.Add(new RecordDataInfo("balnce", scdBal.ToString()));
                        Dictionary<string, string> findCriteria = new Dictionary<string, string>();
                        findCriteria.Add("recnum", ckNum.ToString());
                        findCriteria.Add("linnum", ckLinNm.ToString());
                        MiddleMan.IsUpdatedField(transaction, "scdpay", lstRow, findCriteria, false);
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns lgrset.invmth as the inventory valuation method and puts lgrset.invofs into
		/// strOffSetAct. Lgr_Vfy_Prt rejects method 0, values at average cost for method 1, and
		/// uses cost layers for methods above 1, with 2 taking the newest layers first.
		/// </summary>
		public static int Lgr_Inv_Method(Transaction transaction, ref string strOffSetAct)
		{
			string curLocStr = string.Empty;
			string strFld = string.Empty;
			// Both fields come back in one tab-separated string, method first.
			string strOffSet = MiddleMan.GetField(transaction, "lgrset", "invmth,invofs", "", "");
			int val = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strOffSet, "\t"));
			strOffSetAct = MBString.Str_Nxt_Stx(ref strOffSet, "\t");
			return val;
		}
		/// <summary>
		/// Reads the method and discards the offset account.
		/// </summary>
		public static int Lgr_Inv_Method(Transaction transaction)
		{
			string me = string.Empty;
			return Lgr_Inv_Method(transaction, ref me);
		}
		/// <summary>
		/// Runs the read in a new transaction on connection and commits it before returning.
		/// </summary>
		public static int Lgr_Inv_Method(Connection connection)
		{
			string me = string.Empty;
			using (Transaction transaction = connection.BeginTransaction())
			{
				int retVal = Lgr_Inv_Method(transaction, ref me);
				transaction.Commit();
				return retVal;
			}			
		}
		public static int Lgr_Inv_Method(Connection connection, ref string strOffSetAct)
		{
			strOffSetAct = string.Empty;
			using (Transaction transaction = connection.BeginTransaction())
			{
				int retVal = Lgr_Inv_Method(transaction, ref strOffSetAct);
				transaction.Commit();
				return retVal;
			}
		}

		/// <summary>
		/// True when job curJobNumber has actrec.pstwip 1 and, under some lgract account with
		/// acttyp 3 and jobsub 1, its subaccount has a nonzero balance or any lgtnln line. Stops at
		/// the first account that qualifies; a job without pstwip 1 returns false without querying
		/// accounts.
		/// </summary>
		public static bool Job_Has_WIP_BalanceOrActivity(Transaction transaction, decimal curJobNumber)
		{
			bool blnActTotBal = false;
			string strWIPAccountList = string.Empty;
			string strWIPAccount = string.Empty;
			if(MBString.Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "pstwip", curJobNumber.ToString(), "recnum")) == 1)
			{
				strWIPAccountList = Get_WIP_Accounts_Posting_Job_Subaccounts(transaction);
				while(strWIPAccountList.Length > 0)
				{
					strWIPAccount = MBString.Str_Nxt_Str(1, ref strWIPAccountList, "\t");
					if(WIP_Subaccount_Has_Balance(transaction, curJobNumber, strWIPAccount))
					{
						blnActTotBal = true;
						break;
					}
					else if(WIP_Subaccount_Has_Activity(transaction, curJobNumber, strWIPAccount))
					{
						blnActTotBal = true;
						break;
					}
				}
			}
			return blnActTotBal;
		}
		/// <summary>
		/// Returns the recnums of lgract accounts with acttyp 3 and jobsub 1, each followed by a
		/// tab, or an empty string when none match.
		/// </summary>
		public static string Get_WIP_Accounts_Posting_Job_Subaccounts(Transaction transaction)
		{
			StringBuilder strWIPAccountList = new StringBuilder();

			strWIPAccountList.Append(string.Empty);

			strWIPAccountList = new StringBuilder("");
			string curSqlAcctStr = "Select recnum from lgract where acttyp = 3 And jobsub = 1";
			string[] me = new string[2];
			RowData rowData = MiddleMan.ReadData(transaction, curSqlAcctStr);
			List<string> lstRows = rowData.GetFieldData();

			foreach (string row in lstRows)
			{
				me = MBString.ConvertToStringArray(row);
				strWIPAccountList.Append(me [1]  + "\t");
			}
			return strWIPAccountList.ToString();
		}
		
		
		/// <summary>
		/// True when the lgrsub row for the job under strWIPAccount has a nonzero begbal, endbal or
		/// strbal; strWIPAccount is placed in the SQL text as given.
		/// </summary>
		public static bool WIP_Subaccount_Has_Balance(Transaction transaction, decimal curJobNumber, string strWIPAccount)
		{
			bool blnJobWIP = false;
			string curSqlAcctStr = "Select recnum from lgrsub where recnum = " + curJobNumber.ToString() + " and ctract = " + strWIPAccount + " and (begbal <> 0 or endbal <> 0 or strbal <> 0)";
			string[] me = new string[2];
			RowData rowData = MiddleMan.ReadData(transaction, curSqlAcctStr);
			List<string> lstRows = rowData.GetFieldData();

			if (lstRows.Count > 0)
			{
				blnJobWIP = true;
			}
			return blnJobWIP;
		}


		/// <summary>
		/// True when any lgtnln line posts to strWIPAccount with the job as its subaccount,
		/// whatever the amounts.
		/// </summary>
		public static bool WIP_Subaccount_Has_Activity(Transaction transaction, decimal curJobNumber, string strWIPAccount)
		{
			bool blnJobWIP = false;
			string curSqlAcctStr = "Select recnum from lgtnln where subact = " + curJobNumber.ToString() + " and lgract = " + strWIPAccount;
			string[] me = new string[2];
			RowData rowData = MiddleMan.ReadData(transaction, curSqlAcctStr);
			List<string> lstRows = rowData.GetFieldData();

			if (lstRows.Count > 0)
			{
				blnJobWIP = true;
			}
			return blnJobWIP;
		}


		/// <summary>
		/// Validates one inventory grid line and, when valid, appends its movement to Igd and adds
		/// its value to InvTtl and curInvAmt. Returns -1 at the first failed check, with a message
		/// box for screens or apiErrorMessage for API calls, else 0. Opr 23 always counts as
		/// inventory, 22 only when a location is given, and 11, 12, 13 and 26 only when Act is the
		/// LgrDed slot 3 account.
		/// </summary>
		public static int Lgr_Vfy_Prt(Connection connection, bool isAPI, decimal [] LgrDed, int Opr, int Rvers, decimal PartNum, decimal Act, decimal Srclocat, decimal Dstlocat, ref decimal PartQty, ref string SerNum, ref string Igd, int Lnm, decimal InvCst, ref decimal curInvLinValue, ref decimal curInvWACValue, ref decimal InvTtl, bool blnInvWarn, ref decimal [] curInv_Part, ref decimal [] curInv_QtyRmn, ref decimal [] curInv_Price, int intInvMethod, ref decimal curArcInv, ref decimal curInvAmt, out string apiErrorMessage)
		{
			apiErrorMessage = string.Empty;
			string curSqlBalStr = string.Empty;
			decimal varParam = 0;
			bool lngTypFnd=false;
			decimal dblOprChk;
			int row = 0;
			decimal curFstLoc=0;
			// Rvers 0 leaves quantities as entered; any other value multiplies PartQty in the
			// 11/12/13/26 and 22 cases, e.g. Rvers -1 turns a receipt of 5 into an issue of -5.
			if((Rvers == 0))
			{
				dblOprChk = 1;
			}
			else
			{
				dblOprChk = Rvers;
			}
			// Opr 22 without any location is refused when the part's reqivt is 1 and otherwise
			// treated as a non-inventory line.
			switch(Opr)
			{
				case 22:
					if((Srclocat > 0) || (Dstlocat > 0))
					{
						lngTypFnd = true;
					}
					else if(MiddleMan.GetField(connection, "tkfprt", "reqivt", PartNum.ToString(), "recnum") == "1")
					{
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox("Unable to save. Missing inventory Location on line " + Lnm.ToString() + ", which is required for Part# " + PartNum.ToString() + ".");
						}
						else
						{
							apiErrorMessage = "Unable to save: Missing inventory Location, which is required for Part# " + PartNum.ToString() + ".";
						}

						return -1;
					}
					break;
				
				case 23:
					lngTypFnd = true;
					break;
				case 11:
				case 12:
				case 13:
				case 26:
					if(Act == LgrDed [3])
					{
						lngTypFnd = true;
					}
					break;
			}
			// Inventory lines need a valuation method, a stock part, enough quantity at the source
			// and valid locations before any value is computed.
			if(lngTypFnd)
			{
				if(intInvMethod == 0)
				{
					apiErrorMessage = "Unable to save: Inventory valuation method must first be selected on screen 1-8 General Ledger Setup.";
					if (!isAPI)
					{
						MBMessageBox.mbMsgBox(apiErrorMessage);
					}

					return -1;
				}

				// A stkitm of 0 covers both a part that does not exist and a non-stock part; the
				// record check picks the message.
				if(MBString.Str_Num_Val(MiddleMan.GetField(connection, "tkfprt", "stkitm", PartNum.ToString(), "recnum")) == 0)
				{
                    if (!MiddleMan.RecordExists(connection, "tkfprt", PartNum.ToString(), "recnum"))
                    {
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox("Unable to save. Part# " + PartNum.ToString() + " on line " + Lnm.ToString() + " was not found in the database.");
						}
						else
						{
							apiErrorMessage = "Unable to save: Invalid Part#. Part# " + PartNum.ToString() + " was not found in the database.";
						}
					}
					else
					{
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox("Unable to save. Part# on line " + Lnm.ToString() + " needs to be marked as a stock item in option 9-2.");
						}
						else
						{
							apiErrorMessage = "Unable to save: Invalid Part#. Part# " + PartNum.ToString() + " must be marked as a stock item in option 9-2.";
						}
					}

					return -1;
				}

				if((Srclocat > 0))
				{
					// Vfy_Ivt checks the absolute quantity at the source location, with blnInvWarn
					// passed through.
					if (InventoryProcessor.Vfy_Ivt(connection, isAPI, out apiErrorMessage, Math.Abs(PartQty), PartNum, Srclocat, blnInvWarn) != 0)
					{
						return -1;
					}
				}
				switch(Opr)
				{
					case 11:
					case 12:
					case 13:
					case 26:
						// The sum is used as the one location to check, which equals whichever
						// location is set when the other is 0.
						curFstLoc = Dstlocat + Srclocat;
						if (!MiddleMan.RecordExists(connection, "invloc", curFstLoc.ToString(), "recnum"))
						{
							if (!isAPI)
							{
								MBMessageBox.mbMsgBox("Unable to save. Inventory Location# " + curFstLoc.ToString() + " on line " + Lnm.ToString() + " was not found in the database.");
							}
							else
							{
								apiErrorMessage = "Unable to save: Invalid inventory Location#. Location# " + curFstLoc.ToString() + " was not found in the database.";
							}

							return -1;
						}

						PartQty = PartQty * dblOprChk;
						// A positive quantity is a receipt into Dstlocat at InvCst per unit and
						// adds nothing to InvTtl; a zero or negative quantity is an issue from
						// Srclocat.
						if((PartQty > 0))
						{
							Igd =  Igd + PartNum.ToString() + "\t0\t" + Dstlocat.ToString() + "\t" + SerNum + "\t" + Math.Abs(PartQty).ToString() + "\t" + InvCst.ToString() + "\r";
						}
						else
						{
							// Average-cost value of the issue, rounded to 2 places and negative
							// because PartQty is; e.g. PartQty -4 and avgcst 12.50 give -50.00.
							curInvWACValue = MBNumber.Rnd_Num(PartQty *  MBString.Str_Num_Val(MiddleMan.GetField(connection, "tkfprt", "avgcst", PartNum.ToString(), "recnum")), 2);
							// Methods above 1 value the issue from cost layers instead; the
							// layered value comes back positive, so it is negated to match the
							// sign of the average-cost value.
							if(intInvMethod > 1)
							{
								curInvLinValue = Lgr_Inv_Value(connection, PartNum, Math.Abs(PartQty), ref curInv_Part, ref curInv_QtyRmn, ref curInv_Price, intInvMethod);
								if (InventoryProcessor.Vfy_Valid_Line_Value(isAPI, out apiErrorMessage, curInvLinValue, PartNum)) { return -1; }
								curInvLinValue = curInvLinValue * - 1;
							}
							else
							{
								curInvLinValue = curInvWACValue;
							}

							InvTtl = InvTtl + curInvLinValue;
							// Issue line: part, source, destination 0, serial, absolute quantity
							// and unit cost with six decimals; -50.00 over -4 gives 12.500000.
							Igd =  Igd + PartNum.ToString() + "\t" + Srclocat.ToString() + "\t0\t" + SerNum + "\t" + Math.Abs(PartQty).ToString() + "\t" + Math.Abs(curInvLinValue/PartQty).ToString("###########0.000000\r");
							curInvAmt = curInvAmt + Math.Abs(curInvLinValue);
						}
						break;
					case 22:
						curFstLoc = Dstlocat + Srclocat;
						if((curFstLoc > 0))
						{
							if (!MiddleMan.RecordExists(connection, "invloc", curFstLoc.ToString(), "recnum"))
							{
								if (!isAPI)
								{
									MBMessageBox.mbMsgBox("Unable to save. Inventory Location# " + curFstLoc.ToString() + " on line " + Lnm.ToString() + " was not found in the database.");
								}
								else
								{
									apiErrorMessage = "Unable to save: Invalid inventory Location#. Location# " + curFstLoc.ToString() + " was not found in the database.";
								}

								return -1;
							}
						}
						// For code 22 the directions are the other way round: a positive quantity
						// is an issue from Srclocat and a negative one a receipt into Dstlocat at
						// average cost.
						PartQty = PartQty * dblOprChk;
						varParam = MBString.Str_Num_Val(MiddleMan.GetField(connection, "tkfprt", "avgcst", PartNum.ToString(), "recnum"));
						curInvWACValue = MBNumber.Rnd_Num(PartQty *  varParam, 2);

                        if (PartQty > 0)
						{
							if(intInvMethod > 1)
							{
								curInvLinValue = Lgr_Inv_Value(connection, PartNum, PartQty, ref curInv_Part, ref curInv_QtyRmn, ref curInv_Price, intInvMethod);
								if (InventoryProcessor.Vfy_Valid_Line_Value(isAPI, out apiErrorMessage, curInvLinValue, PartNum))
								{
									return -1;
								}
							}
							else
							{
								curInvLinValue = curInvWACValue;
							}

							Igd = Igd + PartNum.ToString() + "\t" + Srclocat.ToString() + "\t0\t" + SerNum + "\t" + PartQty.ToString() + "\t" + (curInvLinValue/PartQty).ToString("###########0.000000") + "\r";
							curInvAmt = curInvAmt + Math.Abs(curInvLinValue);
                        }
						else
						{
							// Receipts here are valued at avgcst, so an avgcst of 0 is refused.
							if(varParam == 0)
							{
								if (!isAPI)
								{
									MBMessageBox.mbMsgBox("Unable to save. Part# " + PartNum.ToString() + " on line " + Lnm.ToString() + " has no Average Cost.");
								}
								else
								{
									apiErrorMessage = "Unable to save: Part# " + PartNum.ToString() + " has no Average Cost.";
								}

								return -1;
							}
							curInvLinValue = curInvWACValue;

                            Igd = Igd + PartNum.ToString() + "\t0\t" + Dstlocat.ToString() + "\t" + SerNum + "\t" + Math.Abs(PartQty).ToString() + "\t" + Math.Abs(curInvLinValue / PartQty).ToString("###########0.000000") + "\r";
                        }
						// Both directions add the signed value to InvTtl, but only issues add to
						// curInvAmt.
						InvTtl = InvTtl + curInvLinValue;
						break;

					// Each location given must exist. A source without a destination is an
					// outgoing line valued from layers or average cost with row -1; a destination
					// alone is an incoming line valued at PartQty times InvCst with row 1; with
					// both, row stays 0 and InvTtl does not change.
					case 23:
						if(Dstlocat > 0)
						{
							if (!MiddleMan.RecordExists(connection, "invloc", Dstlocat.ToString(), "recnum"))
							{
								if (!isAPI)
								{
									MBMessageBox.mbMsgBox("Unable to save. Inventory Location# " + Dstlocat.ToString() + " on line " + Lnm.ToString() + " was not found in the database.");
								}
								else
								{
									apiErrorMessage = "Unable to save: Invalid inventory Location#. Location# " + Dstlocat.ToString() + " was not found in the database.";
								}

								return -1;
							}
						}
						if(Srclocat > 0)
						{
							if (!MiddleMan.RecordExists(connection, "invloc", Srclocat.ToString(), "recnum"))
							{
								if (!isAPI)
								{
									MBMessageBox.mbMsgBox("Unable to save. Inventory Location# " + Srclocat.ToString() + " on line " + Lnm.ToString() + " was not found in the database.");
								}
								else
								{
									apiErrorMessage = "Unable to save: Invalid inventory Location#. Location# " + Srclocat.ToString() + " was not found in the database.";
								}

								return -1;
							}
							// The average-cost value here uses the line's own InvCst rather than
							// the part's avgcst.
							curInvWACValue = MBNumber.Rnd_Num(PartQty * InvCst, 2);
							if(Dstlocat == 0)
							{
								row = -1;
								if(intInvMethod > 1)
								{
									curInvLinValue = Lgr_Inv_Value(connection, PartNum, Math.Abs(PartQty), ref curInv_Part, ref curInv_QtyRmn, ref curInv_Price, intInvMethod);
									if (InventoryProcessor.Vfy_Valid_Line_Value(isAPI, out apiErrorMessage, curInvLinValue, PartNum))
									{
										return -1;
									}

									// The layered value comes back positive and takes the sign of
									// PartQty here.
									if(PartQty < 0)
									{
										curInvLinValue = curInvLinValue * - 1;
									}
								}
								else
								{
									curInvLinValue = curInvWACValue;
								}
							}

							// InvCst becomes the unit value used for the line, which is written
							// into Igd below.
							InvCst = curInvLinValue/PartQty;
						}
						else
						{
							row = 1;
							curInvWACValue = MBNumber.Rnd_Num(PartQty * InvCst, 2);
							curInvLinValue = curInvWACValue;
						}

						Igd = Igd + PartNum.ToString() + "\t" + Srclocat.ToString() + "\t" + Dstlocat.ToString() + "\t" + SerNum + "\t" + Math.Abs(PartQty).ToString() + "\t" + Math.Abs(InvCst).ToString("###########0.000000") + "\r";
						// row sets the direction; e.g. destination only, PartQty 3 and InvCst 10
						// add 30 to InvTtl.
						InvTtl = InvTtl + curInvLinValue * row;
						break;
				}
				// Serialized parts need a serial and a quantity of exactly 1 or -1; parts without
				// serials must have no serial on the line.
				if(MBString.Str_Num_Val(MiddleMan.GetField(connection, "tkfprt", "serinv", PartNum.ToString(), "recnum")) != 0)
				{
					if((SerNum.Length == 0))
					{
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox("Unable to save. Missing Serial# on line " + Lnm.ToString() + ". This part requires Serial numbers.");
						}
						else
						{
							apiErrorMessage = "Unable to save: Missing Serial# for Part# " + PartNum.ToString() + ". This part requires Serial numbers.";
						}

						return -1;
					}
					if(Math.Abs(PartQty) != 1)
					{
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox("Unable to save. The Quantity on line " + Lnm.ToString() + " is not valid. (Serialized parts require a Quantity of 1.)");
						}
						else
						{
							apiErrorMessage = "Unable to save: Invalid Quantity for Part# " + PartNum.ToString() + " (Serialized parts require a Quantity of 1.)";
						}

						return -1;
					}
					if(Srclocat > 0)
					{
						// SerNum is padded to 30 and upper-cased in place, and being ref, the
						// caller keeps that form.
						SerNum = MBString.Str_Pad_Wrd(SerNum, 30, false).ToUpper();
						// A serial taken out of stock must already exist at the source location.
						curSqlBalStr = "Select recnum from invser where recnum = " + PartNum.ToString() + " and locnum = " + Srclocat.ToString() + " and Ucase$(sernum) = '" + SerNum.Replace("'", "''") + " '";
						if(MiddleMan.Dbs_Qry_Cnt(connection, curSqlBalStr) == 0)
						{
							if (!isAPI)
							{
								MBMessageBox.mbMsgBox("Unable to save. The Serial# on line " + Lnm.ToString() + " was not found at this location! Use the window lookup to locate a valid serial number.");
							}
							else
							{
								apiErrorMessage = "Unable to save: Serial# for Part# " + PartNum.ToString() + " was not found at this location! Use the window lookup to locate a valid serial number.";
							}

							return -1;
						}
					}
					else if(Dstlocat > 0)
					{
						// A serial brought into stock by these codes must not already exist for
						// the part at any location.
						switch(Opr)
						{
							case 11:
							case 12:
							case 13:
							case 23:
							case 26:
								SerNum = MBString.Str_Pad_Wrd(SerNum, 30, false).ToUpper();
								curSqlBalStr = "Select recnum from invser where recnum = " + PartNum.ToString() + " And Ucase$(sernum) = '" + SerNum.Replace("'", "''") + " '";
								if(MiddleMan.Dbs_Qry_Cnt(connection, curSqlBalStr) > 0)
								{
									if (!isAPI)
									{
										MBMessageBox.mbMsgBox("Unable to save. The Serial# on line " + Lnm.ToString() + " already exists in stock for the part. You need to enter a unique serial number.");
									}
									else
									{
										apiErrorMessage = "Unable to save: Serial# for Part# " + PartNum.ToString() + " already exists in stock for the part. You must enter a unique serial number.";
									}

									return -1;
								}
								break;
						}
					}
				}
				else
				{
					if (SerNum.Length > 0)
					{
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox("Unable to save. Serial# is not allowed on line " + Lnm.ToString() + ". This part does not support Serial numbers.");
						}
						else
						{
							apiErrorMessage = "Unable to save: Serial# for Part# " + PartNum.ToString() + " not allowed. This part does not support Serial numbers.";
						}

						return -1;
					}
				}
			}
			else if((Dstlocat > 0) || (Srclocat > 0))
			{
				// A line not treated as inventory must not name any location.
				if (!isAPI)
				{
					MBMessageBox.mbMsgBox("Unable to save. Inventory Location is not allowed on non-inventory line " + Lnm.ToString());
				}
				else
				{
					apiErrorMessage = "Unable to save: Inventory Location for Part# " + PartNum.ToString() + " is not allowed on non-inventory part.";
				}

				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Values curPartQty of a part by consuming cost layers held in three parallel arrays,
		/// starting at index lngPrtFnd and moving forward while the part number matches. Consumed
		/// quantity is subtracted from curInv_QtyRmn, so later lines of the same grid see only what
		/// is left. Example: layers 3 at 10 and 5 at 12 and quantity 4 give 3 x 10 + 1 x 12 = 42,
		/// leaving 0 and 4.
		/// </summary>
		private static decimal Lgr_Inv_Value_Line(ref int lngPrtFnd, decimal curPartNum, decimal curPartQty, decimal[] curInv_Part, decimal[] curInv_QtyRmn, decimal[] curInv_Price)
		{
            decimal curInvLinValue =0;
			decimal curLinInvRmn = curPartQty;
			if (lngPrtFnd == 0)
			{
				// lngPrtFnd 0 means no position yet, so the part's first layer is searched for.
				lngPrtFnd = MBNumber.Sch_Num_Cur(1, curInv_Part, curPartNum, curInv_Part.GetUpperBound(0));
			}
			while ((curLinInvRmn != 0) && (curInv_Part[lngPrtFnd] == curPartNum))
			{
				// A layer holding less than what is still owed is used up; otherwise only what is
				// owed is taken from it.
				if (curLinInvRmn > curInv_QtyRmn[lngPrtFnd])
				{

					curLinInvRmn = curLinInvRmn - curInv_QtyRmn[lngPrtFnd];
					curInvLinValue = curInvLinValue + (curInv_QtyRmn[lngPrtFnd] * curInv_Price[lngPrtFnd]);
					curInv_QtyRmn[lngPrtFnd] = 0;
				}
				else
				{
					curInvLinValue = curInvLinValue + (curLinInvRmn * curInv_Price[lngPrtFnd]);
					curInv_QtyRmn[lngPrtFnd] = curInv_QtyRmn[lngPrtFnd] - curLinInvRmn;
					curLinInvRmn = 0;
				}
				// If the part's last layer is used up and quantity is still owed, the value
				// is set to 0. The caller checks the value through Vfy_Valid_Line_Value and
				// returns -1 when that check is true.
				if ((curInv_Part.GetUpperBound(0) == lngPrtFnd || curInv_Part[lngPrtFnd + 1] != curPartNum) && curLinInvRmn > 0)
				{
					curInvLinValue = 0;
					break;
				}
				else if (curInv_Part.GetUpperBound(0) > lngPrtFnd)
				{
					// Move to the next layer only while one exists; the loop test stops at a layer
					// of another part.
					lngPrtFnd = lngPrtFnd + 1;
				}
			}
			return MBNumber.Rnd_Num(curInvLinValue, 2);
		}
		
		/// <summary>
		/// Returns the layered value of curPartQty for a part, loading its layers into the arrays
		/// the first time the part is seen. Layers come from invbal rows with quantity left,
		/// ordered by transaction date and time; method 2 appends them newest first, any other
		/// method oldest first, and Lgr_Inv_Value_Line consumes them in array order.
		/// </summary>
		private static decimal Lgr_Inv_Value(Connection connection, decimal curPartNum, decimal curPartQty, ref decimal[] curInv_Part, ref decimal[] curInv_QtyRmn, ref decimal[] curInv_Price, int intInvMethod)
		{
			string curSqlBalStr = string.Empty;
			string strFld = string.Empty;
			int x = 0;
			string[] succVals = new string[1];

			string[] me = new string[3];
			// A search result of 0 is treated as the part having no layers loaded yet.
			int lngPrtFnd = MBNumber.Sch_Num_Cur(1, curInv_Part, curPartNum, curInv_Part.GetUpperBound(0));

			if(lngPrtFnd == 0)
			{
				strFld = "qtyrmn,prtprc";
				curSqlBalStr = "Select " + strFld + " from invbal Where invbal.prtnum = " + curPartNum.ToString() + " And invbal.qtyrmn > 0 Order by invbal.trndte,invbal.trntme";
				RowData rowData = MiddleMan.ReadData(connection.Database, curSqlBalStr);
				List<string> lstRows = rowData.GetFieldData();

				foreach (string row in lstRows)
				{
					me = MBString.ConvertToStringArray(row);
					x++;
					// succVals grows by one slot per row and index 0 stays unused, so the layers
					// occupy 1..x.
					string[] tmpArr = new string[x + 1];
					Array.Copy(succVals, tmpArr, Math.Min(succVals.Length, tmpArr.Length));
					succVals = tmpArr;
					succVals [x] = me [1]  + "\t" + me [2] ;
				}

				if(intInvMethod == 2)
				{
					for(x = succVals.GetUpperBound(0); x >= 1; x--)
					{
						Lgr_Inv_Value_Add(curPartNum, succVals [x] , ref curInv_Part, ref curInv_QtyRmn, ref curInv_Price);
					}
				}
				else
				{
					for(x = 1; x <= succVals.GetUpperBound(0); x++)
					{
						Lgr_Inv_Value_Add(curPartNum, succVals [x] , ref curInv_Part, ref curInv_QtyRmn, ref curInv_Price);
					}
				}
			}
			// lngPrtFnd is still 0 after a fresh load, so Lgr_Inv_Value_Line searches for the new
			// layers itself.
			return Lgr_Inv_Value_Line(ref lngPrtFnd, curPartNum, curPartQty, curInv_Part, curInv_QtyRmn, curInv_Price);
		}
		
		/// <summary>
		/// Grows the three arrays by one slot each, keeping them the same length, and stores the
		/// part, the remaining quantity and the price from strSortBal ('qty\tprice') in the new
		/// last slot.
		/// </summary>
		private static void Lgr_Inv_Value_Add(decimal curPartNum, string strSortBal, ref decimal[] curInv_Part, ref decimal[] curInv_QtyRmn, ref decimal[] curInv_Price)
		{
			int UBoundTemp = curInv_Part.GetUpperBound(0);
			decimal[] tmpArr = new decimal[UBoundTemp + 1 + 1];
			Array.Copy(curInv_Part, tmpArr, Math.Min(curInv_Part.Length, tmpArr.Length));
			curInv_Part = tmpArr;

			tmpArr = new decimal[UBoundTemp + 1 + 1];
			Array.Copy(curInv_QtyRmn, tmpArr, Math.Min(curInv_QtyRmn.Length, tmpArr.Length));
			curInv_QtyRmn = tmpArr;

			tmpArr = new decimal[UBoundTemp + 1 + 1];
			Array.Copy(curInv_Price, tmpArr, Math.Min(curInv_Price.Length, tmpArr.Length));
			curInv_Price = tmpArr;

			curInv_Part[curInv_Part.GetUpperBound(0)] = curPartNum;
			curInv_QtyRmn[curInv_Part.GetUpperBound(0)] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSortBal, "\t"));
			curInv_Price[curInv_Part.GetUpperBound(0)] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSortBal, "\t"));
		}
		
		/// <summary>
		/// Tracks part and serial pairs already used in a grid or request. The key is the part
		/// number padded to 15 characters followed by the serial padded to 30, compared exactly, so
		/// serials differing only in case count as different. A new pair is added and true
		/// returned; a repeat returns false with a message.
		/// </summary>
		public static bool Lgr_Vfy_Is_Unique_Serial_Number(bool isAPI, out string apiErrorMessage, int Lnm, decimal partNumber, string serialNumber, ref List<string> partSerialNumberCombinations)
		{
			bool isUniqueSerialNumber = false;
			apiErrorMessage = string.Empty;
			string strPartSerial = MBString.Str_Pad_Str(partNumber.ToString(), " ", 15) + MBString.Str_Pad_Wrd(serialNumber, 30, false);
			if (partSerialNumberCombinations.Contains(strPartSerial))
			{
				if (!isAPI)
				{
					MBMessageBox.mbMsgBox("Unable to save. Serial# on line " + Lnm.ToString() + " already exists in the grid for the part. You need to enter a unique serial number.");
				}
				else
				{
					apiErrorMessage = "Serial# " + serialNumber.Trim() + " for Part# " + partNumber.ToString() + " already exists in the API request for the part.";
				}
			}
			else
			{
				partSerialNumberCombinations.Add(strPartSerial);
				isUniqueSerialNumber = true;
			}
			return isUniqueSerialNumber;
		}
		
		/// <summary>
		/// Checks with messages on and no tax code.
		/// </summary>
		public static bool VerifyCanadaSalesTaxPostingAccount(Connection connection, string salesTaxProvince, decimal account, CanadaSalesTaxPostingAccountType accountType)
		{
			bool noMessaging = false;
			return VerifyCanadaSalesTaxPostingAccount(connection, salesTaxProvince, account, accountType, noMessaging);
		}
		
		/// <summary>
		/// Uses tax code 0, so messages name the province instead.
		/// </summary>
		public static bool VerifyCanadaSalesTaxPostingAccount(Connection connection, string salesTaxProvince, decimal account, CanadaSalesTaxPostingAccountType accountType, bool noMessaging)
		{
			int taxCode = 0;
			return VerifyCanadaSalesTaxPostingAccount(connection, salesTaxProvince, account, accountType, noMessaging, taxCode);
		}

		/// <summary>
		/// API-capable check without a tax code.
		/// </summary>
		public static bool VerifyCanadaSalesTaxPostingAccount(Connection connection, string salesTaxProvince, decimal account, CanadaSalesTaxPostingAccountType accountType, bool noMessaging, bool isAPI, out string apiErrorMessage)
		{
			int taxCode = 0;
			return VerifyCanadaSalesTaxPostingAccount(connection, salesTaxProvince, account, accountType, noMessaging, taxCode, isAPI, out apiErrorMessage);
		}
		
		/// <summary>
		/// Screen check: messages go to a message box.
		/// </summary>
		public static bool VerifyCanadaSalesTaxPostingAccount(Connection connection, string salesTaxProvince, decimal account, CanadaSalesTaxPostingAccountType accountType, bool noMessaging, int taxCode)
		{
			string apiErrorMessage = string.Empty;
			return VerifyCanadaSalesTaxPostingAccount(connection, salesTaxProvince, account, accountType, noMessaging, taxCode, false, out apiErrorMessage);
		}

		/// <summary>
		/// Checks a Canada sales tax posting account in three steps: it must be nonzero, exist in
		/// lgract and have subact 0. Returns false at the first failure. noMessaging suppresses
		/// both the message box and apiErrorMessage; otherwise isAPI chooses between them, and a
		/// taxCode above 0 names the tax code in place of the province.
		/// </summary>
		public static bool VerifyCanadaSalesTaxPostingAccount(Connection connection, string salesTaxProvince, decimal account, CanadaSalesTaxPostingAccountType accountType, bool noMessaging, int taxCode, bool isAPI, out string apiErrorMessage)
		{
			string accountTypeForMessaging = string.Empty;
			string accountDefinition = string.Empty;
			apiErrorMessage = string.Empty;
			// accountType only picks the wording of messages; a value not listed leaves both
			// strings empty.
			switch (accountType)
			{
				case CanadaSalesTaxPostingAccountType.PstCollected:
					accountTypeForMessaging = "collected PST";
					accountDefinition = "PST Collected Account";
					break;
				case CanadaSalesTaxPostingAccountType.QstPaid:
					accountTypeForMessaging = "paid QST";
					accountDefinition = "QST Paid Account";
					break;
				case CanadaSalesTaxPostingAccountType.GstHstCollected:
					accountTypeForMessaging = "collected GST/HST";
					accountDefinition = "GST/HST Collected Account";
					break;
				case CanadaSalesTaxPostingAccountType.GstHstPaid:
					accountTypeForMessaging = "paid GST/HST";
					accountDefinition = "GST/HST Paid Account";
					break;
				case CanadaSalesTaxPostingAccountType.RITCPaid:
					accountTypeForMessaging = "paid RITC";
					accountDefinition = "RITC Paid Account";
					break;
			}

			// An account of 0 means none was declared for this kind.
			if (account == 0)
			{
				if (!noMessaging)
				{
					if (taxCode > 0)
					{
						apiErrorMessage = "Unable to continue: " + accountDefinition + " for Tax Code " + taxCode.ToString() + " is not declared in the Canada Sales Tax Setup.";
					}
					else
					{
						apiErrorMessage = "Unable to continue: " + accountDefinition + " for " + salesTaxProvince + " is not declared in the Canada Sales Tax Setup.";
					}

					if (!isAPI)
					{
						MBMessageBox.mbMsgBox(apiErrorMessage);
					}
				}
				return false;
			}

			//Check if account is a valid account
			if (!MiddleMan.RecordExists(connection, "lgract", account.ToString(), "recnum"))
			{
				if (!noMessaging)
				{
					apiErrorMessage = "Unable to continue: Account " + account.ToString() + " is designated as the " + accountDefinition + " in the Canada Sales Tax Setup but does not exist in the chart of accounts.";
					if (!isAPI)
					{
						MBMessageBox.mbMsgBox(apiErrorMessage);
					}
				}
				return false;
			}

			// Canada editions need to verify that this account that will be used to post both sales and use tax does not use subsidiary ledgers. They use a value of 0 = None.
			int requiredSubact = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", account.ToString(), "recnum"));
			// Any subact above 0 means subaccounts or departments, and either is refused.
			if (requiredSubact > 0)
			{
				if (!noMessaging)
				{
					if (!isAPI)
					{
						StringBuilder strMessage = new StringBuilder();
						strMessage.Append("Unable to continue. Posting accounts specified in the Canada Sales Tax Setup cannot use subsidiary ledgers. ");
						strMessage.Append("This entry is posting the " + accountTypeForMessaging + " to account " + account + " which has a subsidiary ledger.");
						strMessage.Append(MBString.CrtLnf);
						strMessage.Append(MBString.CrtLnf);
						strMessage.Append("To resolve this issue, either change the Subsidiary Type for the account to 0-None in Ledger Accounts (menu 1-7) - if the field is not locked - ");
						strMessage.Append("or select a different " + accountDefinition + " in the Canada Sales Tax Setup in General Ledger Setup (menu 1-8).");
						MBMessageBox.mbMsgBox(strMessage.ToString());
					}
					else
					{
						apiErrorMessage = "Posting accounts specified in the Canada Sales Tax Setup cannot use subsidiary ledgers. ";
					}
				}

				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Screen version: messages go to a message box.
		/// </summary>
		public static bool VerifyPostingAccount(Connection connection, decimal accountNumber, int requiredSubactValue, string accountDefinition, string accountPostingDescription)
		{
			bool isAPI = false;
			string apiErrorMessage = string.Empty;
			return VerifyPostingAccount(connection, accountNumber, requiredSubactValue, accountDefinition, accountPostingDescription, isAPI, out apiErrorMessage);
		}

		/// <summary>
		/// Checks that accountNumber exists in lgract and, when requiredSubactValue is 0, 1 or 2,
		/// that its subact equals it: none, subaccounts or departments, by the messages below. Any
		/// other value, such as -1, skips the subact check. Returns false with a message at the
		/// first failure.
		/// </summary>
		public static bool VerifyPostingAccount(Connection connection, decimal accountNumber, int requiredSubactValue, string accountDefinition, string accountPostingDescription, bool isAPI, out string apiErrorMessage)
		{
			apiErrorMessage = string.Empty;
			//Check if account is a valid account
			if (!MiddleMan.RecordExists(connection, "lgract", accountNumber.ToString(), "recnum"))
			{
				if (!isAPI)
				{
					MBMessageBox.mbMsgBox("Unable to continue. Account " + accountNumber.ToString() + " is designated as the " + accountDefinition + " in the General Ledger Setup but does not exist in the chart of accounts.");
				}
				else
				{
					apiErrorMessage = "Account " + accountNumber.ToString() + " is designated as the " + accountDefinition + " in the General Ledger Setup but does not exist in the chart of accounts.";
				}

				return false;
			}

			// Only 0, 1 and 2 are compared; the stored subact is read only in that case.
			if (requiredSubactValue >= 0 && requiredSubactValue <= 2)
			{
				int acctSubact = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", accountNumber.ToString(), "recnum"));
				if (requiredSubactValue != acctSubact)
				{
					if (requiredSubactValue == 0)
					{
						if (!isAPI)
						{
							StringBuilder strMessage = new StringBuilder();
							strMessage.Append("Unable to continue. The posting account specified for " + accountDefinition + " cannot use a subsidiary ledger or departments. ");
							strMessage.Append("This entry is posting the " + accountPostingDescription + " to  account " + accountNumber.ToString() + " which has a subsidiary ledger or uses departments.");
							strMessage.Append(MBString.CrtLnf);
							strMessage.Append(MBString.CrtLnf);
							strMessage.Append("To resolve this issue, either change the Subsidiary Type for the account to 0-None in Ledger Accounts (menu 1-7) - if the field is not locked - ");
							strMessage.Append("or select a different " + accountDefinition + " in the Posting Accounts tab of General Ledger Setup (menu 1-8).");
							MBMessageBox.mbMsgBox(strMessage.ToString());
						}
						else
						{
							apiErrorMessage = "The posting account specified for " + accountDefinition + " cannot use a subsidiary ledger or departments. ";
						}

						return false;
					}
					else if (requiredSubactValue == 1)
					{
						if (!isAPI)
						{
							StringBuilder strMessage = new StringBuilder();
							strMessage.Append("Unable to continue. The posting account specified for " + accountDefinition + " needs to use a subsidiary ledger. ");
							strMessage.Append("This entry is posting the " + accountPostingDescription + " to account " + accountNumber.ToString() + " which does not have a subsidiary ledger.");
							strMessage.Append(MBString.CrtLnf);
							strMessage.Append(MBString.CrtLnf);
							strMessage.Append("To resolve this issue, either change the Subsidiary Type for the account to 1-Subaccounts in Ledger Accounts (menu 1-7) - if the field is not locked - ");
							strMessage.Append("or select a different " + accountDefinition + " in the Posting Accounts tab of General Ledger Setup (menu 1-8).");
							MBMessageBox.mbMsgBox(strMessage.ToString());
						}
						else
						{
							apiErrorMessage = "The posting account specified for " + accountDefinition + " must use a subsidiary ledger. ";
						}

						return false;
					}
					else if (requiredSubactValue == 2)
					{
						if (!isAPI)
						{
							StringBuilder strMessage = new StringBuilder();
							strMessage.Append("Unable to continue. The posting account specified for " + accountDefinition + " needs to use departments. ");
							strMessage.Append("This entry is posting the " + accountPostingDescription + " to account " + accountNumber.ToString() + " which does not use departments.");
							strMessage.Append(MBString.CrtLnf);
							strMessage.Append(MBString.CrtLnf);
							strMessage.Append("To resolve this issue, either change the Subsidiary Type for the account to 2-Departments in Ledger Accounts (menu 1-7) - if the field is not locked - ");
							strMessage.Append("or select a different " + accountDefinition + " in the Posting Accounts tab of General Ledger Setup (menu 1-8).");
							MBMessageBox.mbMsgBox(strMessage.ToString());
						}
						else
						{
							apiErrorMessage = "The posting account specified for " + accountDefinition + " must use departments. ";
						}

						return false;
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Returns -1 when any jobcst row tied to LgrRec has a nonzero acrinv, so the record must
		/// not be voided; otherwise 0. Payroll matches jobcst.payrec instead of lgrrec.
		/// apiErrorMessage is set on failure in every mode; the message box appears only for
		/// non-API calls that are not uncomputing payroll.
		/// </summary>
		public static int Vfy_Cst_Vod(Connection connection, decimal LgrRec, bool Payroll, bool isAPI, bool isUncomputingPayroll, out string apiErrorMessage)
		{
			int retVal = 0;
			string strSelect = string.Empty;
			string strFld=string.Empty;
			apiErrorMessage = string.Empty;

			strFld = "jobcst.jobnum";
			if (Payroll)
			{
				strSelect = "Select " + strFld + " from jobcst where payrec = " + LgrRec.ToString() + " and acrinv <> 0";
			}
			else
			{
				strSelect = "Select " + strFld + " from jobcst where lgrrec = " + LgrRec.ToString() + " and acrinv <> 0";
			}

			if (MiddleMan.Dbs_Qry_Cnt(connection, strSelect) > 0)
			{
				apiErrorMessage = "Unable to void: This record has job costs on posted T&M invoices.";

				if (!isAPI && !isUncomputingPayroll)
				{
					MBMessageBox.mbMsgBox(apiErrorMessage);
				}
				retVal = -1;
			}
			return retVal;
		}

		/// <summary>
		/// Screen check without payroll uncomputing.
		/// </summary>
		public static int Vfy_Cst_Vod(Connection connection, decimal LgrRec, bool Payroll)
		{
			string apiErrorMessage = string.Empty;
			return Vfy_Cst_Vod(connection, LgrRec, Payroll, false, false, out apiErrorMessage);
		}
		
		/// <summary>
		/// Matches on lgrrec.
		/// </summary>
		public static int Vfy_Cst_Vod(Connection connection, decimal LgrRec)
		{
			return Vfy_Cst_Vod(connection, LgrRec, false);
		}
		
		/// <summary>
		/// Sets status 2, plus bllsts 2 on jobcst, on cost rows linked to LgrRec. Opr 1 matches on
		/// lgrrec across jobcst, eqpcst and eqprvw; Opr 2 matches on payrec across jobcst and
		/// eqpcst. Any other Opr, or an LgrRec of 0 or less, changes nothing. Always returns 0.
		/// </summary>
		public static int Lgr_Vod_Jbc(Transaction transaction, int Opr, decimal LgrRec)
		{
			string strSelect = string.Empty;
			if((LgrRec > 0))
			{
				List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
				lstRow.Add(new RecordDataInfo("status", "2"));
				lstRow.Add(new RecordDataInfo("bllsts", "2"));
				Dictionary<string, string> findCriteria = new Dictionary<string, string>();
				switch(Opr)
				{
					case 1://'Accounts Receivable
						findCriteria.Add("lgrrec", LgrRec.ToString());
						MiddleMan.IsUpdatedField(transaction, "jobcst", lstRow, findCriteria, false);

						// The equipment tables are written with status only.
						lstRow.Clear();
						lstRow.Add(new RecordDataInfo("status", "2"));
						MiddleMan.IsUpdatedField(transaction, "eqpcst", lstRow, findCriteria, false);
						MiddleMan.IsUpdatedField(transaction, "eqprvw", lstRow, findCriteria, false);

						break;
					case 2://'Service Receivable - Allow after AR
						findCriteria.Add("payrec", LgrRec.ToString());
						MiddleMan.IsUpdatedField(transaction, "jobcst", lstRow, findCriteria, false);

						lstRow.Clear();
						lstRow.Add(new RecordDataInfo("status", "2"));
						MiddleMan.IsUpdatedField(transaction, "eqpcst", lstRow, findCriteria, false);

						strSelect = "Select recnum from jobcst where jobcst.payrec = " + LgrRec.ToString();
						break;
				}
			}
			return 0;
		}
		/// <summary>
		/// Voids without the zero-dollar-check allowance.
		/// </summary>
		public static int Lgr_Vod_Rcd(Transaction transaction, decimal [] LgrDed, decimal RcdNum, decimal LgrRec, int PrdSet, int postingYear, ProductEdition productEdition)
		{
			return Lgr_Vod_Rcd(transaction, LgrDed, RcdNum, LgrRec, PrdSet, postingYear, productEdition, false);
		}

		/// <summary>
		/// Reverses a posted ledger record found by RcdNum, or by LgrRec when RcdNum is 0 or less.
		/// A status 1 record is set to status 3 and reversed; a status 3 record is reversed only
		/// when isZeroDollarCheck is set, and keeps its status. Returns -1 when a reversal ran,
		/// else 0.
		/// </summary>
		public static int Lgr_Vod_Rcd(Transaction transaction, decimal [] LgrDed, decimal RcdNum, decimal LgrRec, int PrdSet, int postingYear, ProductEdition productEdition, bool isZeroDollarCheck)
		{
			int DbtCrd = 0;
			int inttmp1 = 0;
			int retVal = 0;
			int lngSrcNum =0;
			string medat = string.Empty;
			string strSelect = string.Empty;
			string strFldLst = string.Empty;
			string[] me = new string[5];
			string strSecPayee = string.Empty;
			strFldLst = "recnum,lgrrec,status,srcnum,payee2";

			if (RcdNum > 0)
			{
				medat = MiddleMan.GetField(transaction, "lgrtrn", strFldLst, RcdNum.ToString().Trim(), "recnum");
			}
			else
			{
				medat = MiddleMan.GetField(transaction, "lgrtrn", strFldLst, LgrRec.ToString().Trim(), "lgrrec");
			}

			// RcdNum and LgrRec are replaced with the stored values, so either key fills in both.
			RcdNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
			LgrRec = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
			inttmp1 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
			lngSrcNum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref medat, "\t"));
			strSecPayee = MBString.Str_Nxt_Str(1, ref medat, "\t");

			// Any other status, including a record that was not found, leaves everything
			// unchanged.
			if (inttmp1 == 1 || (inttmp1 == 3 && isZeroDollarCheck))
			{
				if (inttmp1 == 1)
				{
					MiddleMan.IsUpdatedField(transaction, "lgrtrn", "status", "3", RcdNum.ToString(), "recnum", false);
				}

				strSelect = "Select lgract,subact,dbtamt,crdamt from lgtnln Where recnum = " + RcdNum.ToString();
				me = new string[5];

				RowData rowData = MiddleMan.ReadData(transaction, strSelect, true);
				List<string> lstRows = rowData.GetFieldData();

				// Each stored line posts with the opposite sign from Dbs_Lgr_Grd: a debit account
				// gets credit minus debit. Example: debit 100 on a debit account, first posted as
				// +100, now posts -100. Lines whose account has dbtcrd 0 match no case and are
				// skipped.
				foreach (string row in lstRows)
				{
					me = MBString.ConvertToStringArray(row);

					string strAcctType = MiddleMan.GetField(transaction, "LgrAct", "dbtcrd", me[1], "recnum");

					DbtCrd = (int)MBString.Str_Num_Val(strAcctType);
					switch(DbtCrd)
					{
						case (int)DebitCredit.Debit:
							Dbs_Lgr_Upd(transaction, LgrDed, MBString.Str_Num_Val(me[1]), MBString.Str_Num_Val(me[4]) - MBString.Str_Num_Val(me[3]), PrdSet, postingYear);
							if(MBString.Str_Num_Val(me[2]) > 0)
							{
								Dbs_Upd_Sub(transaction, LgrDed, MBString.Str_Num_Val(me[1]), MBString.Str_Num_Val(me[2]), MBString.Str_Num_Val(me[4]) - MBString.Str_Num_Val(me[3]), PrdSet, postingYear);
							}
							break;
						case (int)DebitCredit.Credit:
							Dbs_Lgr_Upd(transaction, LgrDed, MBString.Str_Num_Val(me[1]), MBString.Str_Num_Val(me[3]) - MBString.Str_Num_Val(me[4]), PrdSet, postingYear);
							if(MBString.Str_Num_Val(me[2]) > 0)
							{
								Dbs_Upd_Sub(transaction, LgrDed, MBString.Str_Num_Val(me[1]), MBString.Str_Num_Val(me[2]), MBString.Str_Num_Val(me[3]) - MBString.Str_Num_Val(me[4]), PrdSet, postingYear);
							}
							break;
					}
				}

				// Payment sources also take the amounts back off their invoices and delete their
				// payment rows through Dbs_Rev_Pmt.
				switch(lngSrcNum)
				{
					case 10://A/R Payment
					case 14:
					case 15:
					case 25://Job Cost Line Payment
                    case 26://Equipment Billing Payment
                    case 29://WIP Billing Payment
					case 30://Service Receivables Payment
					case 34://Union Dues Payment
						Dbs_Rev_Pmt(transaction, LgrRec, lngSrcNum, strSecPayee, productEdition);
						break;
				}
				retVal = -1;
			}
			return retVal;
		}
		
		/// <summary>
		/// Screen version: messages go to a message box.
		/// </summary>
		public static int Lgr_Vfy_Act(Connection connection, decimal [] LgrDed, int Opr, decimal Act, decimal Sba, int Lnm)
		{
			string apiErrorMessage = string.Empty;
			return Lgr_Vfy_Act(connection, LgrDed, Opr, Act, Sba, Lnm, false, out apiErrorMessage);
		}

		/// <summary>
		/// Validates a grid line's account and subaccount before posting; returns -1 at the first
		/// failure. Act must be nonzero, exist, and not be the LgrDed slot 1, 2 or 6 account. An
		/// account with subact above 0 needs a subaccount, which must exist under it when subact is
		/// 1. An account without one allows a subaccount only for slots 4, 5 and 7, which require
		/// one. The slot 3 account is refused for Opr 1-6 and 28.
		/// </summary>
		public static int Lgr_Vfy_Act(Connection connection, decimal [] LgrDed, int Opr, decimal Act, decimal Sba, int Lnm, bool isAPI, out string apiErrorMessage)
		{
			string curSqlBalStr = string.Empty;
			int x = 0;
			string strFld = string.Empty;
			apiErrorMessage = string.Empty;

			if (Act == 0)
			{
				apiErrorMessage = "Missing ledger account in line# " + Lnm.ToString();
				if (!isAPI)
				{
					MBMessageBox.mbMsgBox(apiErrorMessage);
				}
				return -1;
			}
			if (!MiddleMan.RecordExists(connection, "LgrAct", Act.ToString(), "recnum"))
			{
				apiErrorMessage = "Invalid ledger account in line# " + Lnm.ToString();
				if (!isAPI)
				{
					MBMessageBox.mbMsgBox(apiErrorMessage);
				}
				return -1;
			}
			// Slots 1, 2 and 6 take postings only through their own invoice entries, never from a
			// grid.
			if (Act == LgrDed[1] || Act == LgrDed[2] || Act == LgrDed[6])
			{
				apiErrorMessage = "Posting to A/R, A/P or Service Receivables not allowed on grids!  Use a clearing account and the appropriate invoice entry for this posting.";
				if (!isAPI)
				{
					MBMessageBox.mbMsgBox(apiErrorMessage);
				}
				return -1;
			}
			
			// For subact 2 a nonzero subaccount is required but lgrsub is not checked.
			x = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "LgrAct", "SubAct", Act.ToString(), "recnum"));
			string strPoNote = string.Empty;
			// Opr 13 appends a note to the subaccount messages only.
			if (Opr == 13)// 'po in
			{
				strPoNote = " on the Purchase Order.";
			}
			if (x > 0)
			{
				if (Sba == 0)
				{
					apiErrorMessage = "Missing subaccount in line# " + Lnm.ToString() + strPoNote;
					if (!isAPI)
					{
						MBMessageBox.mbMsgBox(apiErrorMessage);
					}
					return -1;
				}
				if (x == 1)
				{
					Dictionary<string, string> findCriteria = new Dictionary<string, string>();
					findCriteria.Add("recnum", Sba.ToString());
					findCriteria.Add("ctract", Act.ToString());

					if (!MiddleMan.RecordExists(connection, "lgrsub", findCriteria))
					{
						apiErrorMessage = "Invalid ledger subaccount in line# " + Lnm.ToString() + strPoNote;
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox(apiErrorMessage);
						}
						return -1;
					}
				}
			}
			else
			{
				// For accounts without subsidiaries, slots 4, 5 and 7 are the exceptions that take
				// a subaccount and need one.
				if (Sba > 0 && Act != LgrDed[4] && Act != LgrDed[5] && Act != LgrDed[7])
				{
					apiErrorMessage = "Subaccount not allowed in line# " + Lnm.ToString() + strPoNote;
					if (!isAPI)
					{
						MBMessageBox.mbMsgBox(apiErrorMessage);
					}
					return -1;
				}
				else if (Sba == 0)
				{
					if (Act == LgrDed[4] || Act == LgrDed[5] || Act == LgrDed[7])
					{
						apiErrorMessage = "Missing equipment in line# " + Lnm.ToString();
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox(apiErrorMessage);
						}
						return -1;
					}
				}
			}

			// The slot 3 account is refused only for the listed Opr codes; others pass.
			if (Act == LgrDed[3])
			{
				switch (Opr)
				{
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					case 28:
						apiErrorMessage = "Posting to Inventory not allowed from this grid! Use option 12-2 for inventory allocation.";
						if (!isAPI)
						{
							MBMessageBox.mbMsgBox(apiErrorMessage);
						}
						return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Sets trnnum on every jobcst row whose lgrrec is LinkNum.
		/// </summary>
		public static void Lgr_Upd_Jcst_Trn(Transaction transaction, decimal LinkNum, string NewTrn)
		{
			MiddleMan.IsUpdatedField(transaction, "jobcst", "trnnum", NewTrn, LinkNum.ToString(), "lgrrec", false);
		}

		/// <summary>
		/// Sets trnnum on every eqpcst row whose lgrrec is LinkNum.
		/// </summary>
		public static void Lgr_Upd_Ecst_Trn(Transaction transaction, decimal LinkNum, string NewTrn)
		{
			MiddleMan.IsUpdatedField(transaction, "eqpcst", "trnnum", NewTrn, LinkNum.ToString(), "lgrrec", false);
		}

		/// <summary>
		/// Sets trnnum on every invhst row whose lgrrec is LinkNum.
		/// </summary>
		private static void Lgr_Upd_InvHst_Trn(Transaction transaction, decimal LinkNum, string NewTrn)
		{
			MiddleMan.IsUpdatedField(transaction, "invhst", "trnnum", NewTrn, LinkNum.ToString(), "lgrrec", false);
		}

		/// <summary>
		/// Looks up the old value from tableDotField on record Rcd.
		/// </summary>
		public static void Lgr_Upd_Trn(Transaction transaction, decimal LinkNum, decimal Rcd, int SrcNum, string newText, string tableDotField)
		{
			Lgr_Upd_Trn(transaction, LinkNum, Rcd, SrcNum, newText, tableDotField, string.Empty);
		}

		/// <summary>
		/// Copies a changed transaction or check number (newText) to rows linked to ledger record
		/// LinkNum; SrcNum picks the tables. The old value comes from OldTicket when given,
		/// otherwise from the field named by tableDotField on record Rcd, and nothing is written
		/// when it already equals newText or LinkNum is 0.
		/// </summary>
		public static void Lgr_Upd_Trn(Transaction transaction, decimal LinkNum, decimal Rcd, int SrcNum, string newText, string tableDotField, string OldTicket)
		{
			string OldTrn = string.Empty;
			string strTblNam = string.Empty;
			string strSelect = string.Empty;

			if(LinkNum == 0)
			{
				return;
			}
			// tableDotField is split by position: the first 6 characters are the table and the
			// last 6 the field, e.g. 'lgrtrn.trnnum' gives lgrtrn and trnnum.
			string tblName = tableDotField.Substring(0, Math.Min(tableDotField.Length, 6));
			string fldName = tableDotField.Substring(tableDotField.Length - Math.Min(tableDotField.Length, 6));
			if (OldTicket.Length > 0)
			{
				OldTrn = OldTicket;
			}
			else
			{
				OldTrn = MiddleMan.GetField(transaction, tblName, fldName, Rcd.ToString(), "Recnum");
			}
			if(newText != OldTrn)
			{
				// Source numbers not listed leave every table unchanged.
				switch(SrcNum)
				{
					case (int) LedgerEntries.AccountsReceivable:
					case (int) LedgerEntries.AccountsPayable:
					case (int) LedgerEntries.CanadaSalesTax:
					case (int) LedgerEntries.JobCosting:
						Lgr_Upd_Jcst_Trn(transaction, LinkNum, newText);
						Lgr_Upd_Ecst_Trn(transaction, LinkNum, newText);
						break;
					
					// Memo and manual entries also rewrite lgrtrn.trnnum along with the job and
					// equipment cost rows.
					case (int) LedgerEntries.AcctRecMemo:
					case (int) LedgerEntries.AcctPayMemo:
					case (int) LedgerEntries.SalesTaxMemo:
					case (int) LedgerEntries.GstHstMemo:
					case (int) LedgerEntries.ManualJournal:
						strSelect = newText;
						MiddleMan.IsUpdatedField(transaction, "lgrtrn", "trnnum", strSelect, LinkNum.ToString(), "lgrrec", false);
						Lgr_Upd_Jcst_Trn(transaction, LinkNum, newText);
						Lgr_Upd_Ecst_Trn(transaction, LinkNum, newText);
						break;
					
					// Receipt payments change chknum in acrpmt and srvpmt together; lgrtrn and the
					// cost tables are not touched.
					case (int) LedgerEntries.AccountsReceivablePayment: //A/R Payment
					case (int) LedgerEntries.ServiceReceivablePayment: //Service Receivables Payment
						MiddleMan.IsUpdatedField(transaction, "acrpmt", "chknum", newText, LinkNum.ToString(), "lgrrec", false);
						MiddleMan.IsUpdatedField(transaction, "srvpmt", "chknum", newText, LinkNum.ToString(), "lgrrec", false);
						break;
					
					// Inventory entries additionally rewrite invhst.
					case (int) LedgerEntries.MaterialReceived:
					case (int) LedgerEntries.InventoryInvoiced:
					case (int) LedgerEntries.InventoryMemo:
						strSelect = newText;
						MiddleMan.IsUpdatedField(transaction, "lgrtrn", "trnnum", strSelect, LinkNum.ToString(), "lgrrec", false);
						Lgr_Upd_Jcst_Trn(transaction, LinkNum, newText);
						Lgr_Upd_Ecst_Trn(transaction, LinkNum, newText);
						Lgr_Upd_InvHst_Trn(transaction, LinkNum, newText);
						break;
					
					// Payables payments change acppmt.chknum only.
					case (int) LedgerEntries.AccountsPayablePayment: //A/P Payment
					case (int) LedgerEntries.AccountsPayablePaymentPending: //A/P Payment Pending
						strSelect = "Select recnum from acppmt where lgrrec = " + LinkNum.ToString();
						MiddleMan.IsUpdatedField(transaction, "acppmt", "chknum", newText, LinkNum.ToString(), "lgrrec", false);
						break;
					
					// Equipment entries also rewrite eqprvw.
					case (int) LedgerEntries.EquipmentBilling:
					case (int) LedgerEntries.EquipmentInvoice:
						Lgr_Upd_Jcst_Trn(transaction, LinkNum, newText);
						Lgr_Upd_Ecst_Trn(transaction, LinkNum, newText);
						MiddleMan.IsUpdatedField(transaction, "eqprvw", "trnnum", newText, LinkNum.ToString(), "lgrrec", false);
						break;
					
					// Transfers rewrite lgrtrn, jobcst and invhst but not eqpcst.
					case (int) LedgerEntries.InventoryTransfer:
					case (int) LedgerEntries.InventoryTransferOther:
						strSelect = newText;
						MiddleMan.IsUpdatedField(transaction, "lgrtrn", "trnnum", strSelect, LinkNum.ToString(), "lgrrec", false);
						
						Lgr_Upd_Jcst_Trn(transaction, LinkNum, newText);
						Lgr_Upd_InvHst_Trn(transaction, LinkNum, newText);
						break;
				}
			}
		}

        /// <summary>
        /// Adds Amt to the vendor's vndytd.ytdact for postingYear. When that row is missing it is
        /// created with ytdact Amt and linked to the vendor's actpay row; if the vendor has no
        /// actpay row nothing is written. Example: ytdact 1200 and Amt 300 become 1500.
        /// </summary>
        public static void Upd_Vnd_Act(Transaction transaction, decimal Rcn, decimal Amt, int postingYear)
		{
            decimal curYTDAct = 0;
            Dictionary<string, string> findCriteria = new Dictionary<string, string>();
            findCriteria.Add("vndnum", Rcn.ToString());
            findCriteria.Add("fscyer", postingYear.ToString());
            if (MiddleMan.RecordExists(transaction, "vndytd", findCriteria))
            {
                curYTDAct = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "vndytd", "ytdact", findCriteria));
                List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
                lstRow.Add(new RecordDataInfo("ytdact", (curYTDAct + Amt).ToString()));
                MiddleMan.IsUpdatedField(transaction, "vndytd", lstRow, findCriteria, false);
			}
			else if (MiddleMan.RecordExists(transaction, "actpay", Rcn.ToString(), "recnum"))
			{
				List<RecordDataInfo> lstRow = new List<RecordDataInfo>();
				lstRow.Add(new RecordDataInfo("_idref", MiddleMan.GetField(transaction, "actpay", "_idnum",  Rcn.ToString(), "recnum")));
				lstRow.Add(new RecordDataInfo("vndnum", Rcn.ToString()));
				lstRow.Add(new RecordDataInfo("fscyer", postingYear.ToString()));
				lstRow.Add(new RecordDataInfo("ytdact", Amt.ToString()));

				MiddleMan.AddNewChildRecord(transaction, "vndytd", lstRow);
			}
		}
		#endregion
	}
}
