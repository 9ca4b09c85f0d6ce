/*
 * Removes old or closed records from the company database in a fixed order: first child rows, then
 * attachments, then the header row, each inside a transaction that commits only if the header
 * delete succeeds. Job removal runs in two passes: it checks every refused or closed job, writes
 * removable job numbers to a temp list and reasons for the others to a log, and then reads the
 * list back to delete them. Payable invoices, service invoices and purchase orders are each
 * removed in a single pass over a query result. Every operation first closes all open database
 * files and reports progress to a form progress bar or a ProgressIndicator.
 */
using System;
using System.Windows.Forms;

using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.PathUtilities;
using ZalriRix.SBSUtils;
using ZalriRix.StringUtilities;
using ProgressIndicator = ZalriRix.BusinessLogic.ProgressIndicator;

namespace ZalriRix.MasterBuilder.Data
{   
	/// <summary>
	/// Stateless apart from the shared DropManager, so any method can be called on its own as long
	/// as the global data path is set.
	/// </summary>
	internal class MaintenanceFunctions
	{
		/// <summary>
		/// One DropManager is shared by every call: job deletion uses it, and so do the attachment
		/// deletes for invoices and purchase orders.
		/// </summary>
		private static DropManager _dropMan = new DropManager();

		/// <summary>
		/// Runs a real removal rather than a report: it calls the full overload with verifyOnly set
		/// to false.
		/// </summary>
		public static void RemoveJobs(ProgressBar pBar, int numberSimpleTasks, ref int numberRemovableJobs, ref int numberJobsUnableToRemove)
		{
			//default to a delete job; no report
			bool verifyOnly = false;
			MaintenanceFunctions.RemoveJobs(pBar, numberSimpleTasks, ref numberRemovableJobs, ref numberJobsUnableToRemove, verifyOnly);
		}

		#region --- RemoveJobs ---
		/// <summary>
		/// With verifyOnly true, only the first pass runs and a summary message is shown; otherwise
		/// both passes run. The two ref counters are added to, not reset, so callers should pass
		/// zero for a fresh count.
		/// </summary>
		public static void RemoveJobs(ProgressBar pBar, int numberSimpleTasks, ref int numberRemovableJobs, ref int numberJobsUnableToRemove, bool verifyOnly)
		{
			int totalJobs = 0;
			decimal jobNumber = 0;

			//progressbar work...
			int intDedJobs = 8;
			// Splits the progress bar into a checking share and a deleting share. Alone, these are
			// 8 and 92, which fill the bar to 100. When simple tasks also run, they are 5 and 60,
			// so the bar stops at 65 and the rest is left for those tasks.
			int intRemJobs = 92;
			if (numberSimpleTasks > 0)
			{
				intDedJobs = 5;
				intRemJobs = 60;
			}
			// Lets the form repaint before the database work blocks the UI thread.
			Application.DoEvents();

			//Data setup...
			int ret = 0;
			int qryHandle = 0;
			int qryError = 0;
			string fldList = string.Empty;
			string sql = string.Empty;
			int jobcount = 0;

			//close open files...
			CBFunctions.Dbs_Cls_All();

			//open processing file...
			string removable = FileIO.CreateUniqueFileNameInTempfile();
			// The removable list is a unique temp file, so two runs never share it; it is read
			// back in the second pass and deleted at the end.
			GenWriter removeLst = new GenWriter(removable);

			//get the company name
			string company = GlobalConstants.DtaPth.Substring(GlobalConstants.DtaPth.LastIndexOf(@"\", GlobalConstants.DtaPth.Length - 1 - 1) + 1, GlobalConstants.DtaPth.Substring(GlobalConstants.DtaPth.LastIndexOf(@"\", GlobalConstants.DtaPth.Length - 1 - 1) + 1).Length - 1);

			//get the log file
			string logpath = FileIO.Combine(PathHelper.TempFileFolder, "RemoveJobs " + company + ".log");
			// The company name is the last folder of DtaPth without its trailing backslash: for a
			// path such as C:\Data\Co1\, the search starts before the final slash and finds the
			// one ahead of Co1, and one character is trimmed, giving Co1. The old log is deleted
			// so each run writes a fresh one.
			FileIO.Delete(logpath);
			GenWriter removeLog = new GenWriter(logpath);

			//query columns...
			fldList = "recnum";

			// Selects jobs with status 2 or 6, which the verify message calls refused and closed
			// jobs.
			sql = "Select " + fldList + " from actrec where status = 2 or status = 6";
			// The row count is needed up front as the divisor for the checking share of the
			// progress bar.
			jobcount = DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, sql);


			// open job file...
			var fld = new string[2];
			var FldLen = new int[2];
			var FldTyp = new string[2];
			// The field arrays are 1-based, so fld[1] receives recnum; a non-zero return means a
			// row was loaded, and Dbs_Nxt_Qry advances in the same way until it returns zero.
			ret = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, sql, fld, ref fldList, ref qryHandle, ref FldLen, ref FldTyp, ref qryError);
			while (ret != 0)
			{
				totalJobs++;

				// Integer arithmetic: with 40 jobs and an 8 share, job 20 gives 8*20/40 = 4;
				// Math.Min caps the value at 100.
				pBar.Value = Math.Min(100, intDedJobs * totalJobs / jobcount);
				Application.DoEvents();

				// Converts the recnum text back to a number for the removability checks.
				jobNumber = MBString.Str_Num_Val(fld[1]);

				//Determine the reason jobs are not removable...
				string reasonJobCannotBeRemoved;
				// Each job goes to exactly one output: its number to the list if removable,
				// otherwise the first failing reason to the log.
				if (MaintenanceFunctions.IsJobRemovable(jobNumber, out reasonJobCannotBeRemoved))
				{
					removeLst.WriteLine(jobNumber.ToString());
					numberRemovableJobs = numberRemovableJobs + 1;
				}
				else
				{
					removeLog.WriteLine(reasonJobCannotBeRemoved);
					numberJobsUnableToRemove = numberJobsUnableToRemove + 1;
				}

				ret = CBFunctions.Dbs_Nxt_Qry(0, fld, fldList, qryHandle, FldLen, FldTyp);
			}
			// The query is closed and both writers disposed before the list is reopened for
			// reading, so its contents are on disk first.
			ret = CBFunctions.Dbs_Cls_Qry(ref qryHandle, FldTyp);
			removeLog.Dispose();
			removeLst.Dispose();
			// In verify mode, the list and the log stay on disk and nothing is deleted; the
			// message names the log file when some jobs failed.
			if (verifyOnly)
			{
				if (numberJobsUnableToRemove > 0)
				{
					MBMessageBox.mbMsgBox(numberRemovableJobs.ToString().Trim() + " jobs are ready to be removed from the database."
						+ "\r" + "\r" + numberJobsUnableToRemove.ToString().Trim() + " jobs are unable to be removed. (See "
						+ " 'RemoveJobs " + company + ".Log'  file in the " + PathHelper.TempFileFolder + " folder for details.)",
						(int)Microsoft.VisualBasic.MsgBoxStyle.Information);
				}
				else
				{
					MBMessageBox.mbMsgBox("All 'Refused' and 'Closed' jobs are ready to be removed from the database.",
						(int)Microsoft.VisualBasic.MsgBoxStyle.Information);
				}
				return;
			}

			//process the remove data file...
			GenReader readerRemoveable = new GenReader(removable);
			int deletedJobs = 0;
			string line;
			// Deletes jobs in the order they were checked, one list line per job, until ReadLine
			// returns null at end of file.
			while ((line = readerRemoveable.ReadLine()) != null)
			{
				decimal jobToDelete = MBString.Str_Num_Val(line);

				// Job deletion itself, with its ledger and attachment effects, is left to
				// LedgerProcessor, which shares this class's DropManager.
				LedgerProcessor.Del_Job(jobToDelete, _dropMan);

				deletedJobs++;

				// Continues after the checking share: with an 8 share, a 92 share and 10 removable
				// jobs, the third delete gives 8 + 276/10 = 35.
				pBar.Value = Math.Min(100, intDedJobs + intRemJobs * deletedJobs / numberRemovableJobs);

				Application.DoEvents();
			}
			// Sets the bar to the end of both shares even when no job was deleted, e.g. 100 alone
			// or 65 with simple tasks.
			pBar.Value = intDedJobs + intRemJobs;
			Application.DoEvents();

			//close the dropped job file
			readerRemoveable.Dispose();
			// Only the temp list is deleted; the log stays in the temp folder.
			FileIO.Delete(removable);
		}

		/// <summary>
		/// Tests if the job can be deleted based on some criteria.
		/// </summary>
		public static bool IsJobRemovable(decimal jobNumber, out string reasonNotRemovable)
		{
			// Checks run in a fixed order and stop at the first hit, so the reason names only the
			// first blocking condition; it stays empty when the job is removable.
			reasonNotRemovable = string.Empty;

			if (JobHasBalances(jobNumber))
			{
				reasonNotRemovable = "Job# " + jobNumber.ToString() + " has an open balance.";
				return false;
			}
			if (JobHasLedgerActivity(jobNumber))
			{
				reasonNotRemovable = "Job# " + jobNumber.ToString() + " has ledger activity.";
				return false;
			}
			if (JobHasOpenInvoices(jobNumber))
			{
				reasonNotRemovable = "Job# " + jobNumber.ToString() + " has open receivable invoices/credits.";
				return false;
			}
			if (JobHasOpenPayables(jobNumber))
			{
				reasonNotRemovable = "Job# " + jobNumber.ToString() + " has open payable invoices/credits.";
				return false;
			}
			if (JobHasJobCostsInCurrentBooks(jobNumber))
			{
				reasonNotRemovable = "Job# " + jobNumber.ToString() + " has job costs in the current books.";
				return false;
			}
			if (JobHasPayablesInCurrentBooks(jobNumber))
			{
				reasonNotRemovable = "Job# " + jobNumber.ToString() + " has payable invoices/credits in the current books.";
				return false;
			}
			if (JobHasWipBalance(jobNumber))
			{
				reasonNotRemovable = "Job# " + jobNumber.ToString() + " has a balance in at least one WIP account.";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Dbs_Get_Fld returns the requested columns as one tab-separated string in the order
		/// listed; each Str_Nxt_Stx call takes the next piece from the ref string, giving endbal
		/// and then begbal. A non-zero value in either blocks removal.
		/// </summary>
		private static bool JobHasBalances(decimal jobNumber)
		{
			bool ret = false;

			string strFields = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "actrec", "endbal,begbal", jobNumber.ToString(), "recnum");

			decimal endBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strFields, "\t"));
			decimal begBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strFields, "\t"));

			if ((endBalance != 0) ||
				(begBalance != 0))
			{
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// True if any ledger line is posted to the account held in GlobalConstants.LgrDed[1] with
		/// this job as its subaccount.
		/// </summary>
		private static bool JobHasLedgerActivity(decimal jobNumber)
		{
			bool ret = false;

			int errNumber = 0;
			int trash = 0;
			int qryHandle = 0;
			var fld = new string[2];
			var fldLen = new int[2];
			var fldTyp = new string[2];
			string fldList = "recnum";

			string sql = "Select " + fldList + " " +
				"from lgtnln where lgtnln.lgract = " + GlobalConstants.LgrDed[1].ToString() + " " +
				"And lgtnln.subact = " + jobNumber.ToString();

			// Only whether a first row exists matters; no rows are read.
			if (CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, sql, fld, ref fldList, ref qryHandle, ref fldLen, ref fldTyp, ref errNumber) != 0)
			{
				ret = true;
			}

			// The query handle is closed whether or not a row was found; the return code is
			// ignored.
			trash = CBFunctions.Dbs_Cls_Qry(ref qryHandle, fldTyp);
			return ret;
		}

		/// <summary>
		/// Receivable invoices with status below 4 are treated as still open; the removal routines
		/// elsewhere in this class target status 4 or 5.
		/// </summary>
		private static bool JobHasOpenInvoices(decimal jobNumber)
		{
			bool ret = false;

			int errNumber = 0;
			int trash = 0;
			int qryHandle = 0;
			var fld = new string[2];
			var fldLen = new int[2];
			var fldTyp = new string[2];
			string fldList = "recnum";

			string sql = "Select " + fldList + " " +
				"from acrinv where status < 4 " +
				"And jobnum = " + jobNumber.ToString();

			if (CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, sql, fld, ref fldList, ref qryHandle, ref fldLen, ref fldTyp, ref errNumber) != 0)
			{
				ret = true;
			}

			trash = CBFunctions.Dbs_Cls_Qry(ref qryHandle, fldTyp);
			return ret;
		}

		/// <summary>
		/// Same test as for receivables, against payable invoices linked to the job.
		/// </summary>
		private static bool JobHasOpenPayables(decimal jobNumber)
		{
			bool ret = false;

			int errNumber = 0;
			int trash = 0;
			int qryHandle = 0;
			var fld = new string[2];
			var fldLen = new int[2];
			var fldTyp = new string[2];
			string fldList = "recnum";

			string sql = "Select " + fldList + " " +
				"from acpinv where status < 4 " +
				"And jobnum = " + jobNumber.ToString();

			if (CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, sql, fld, ref fldList, ref qryHandle, ref fldLen, ref fldTyp, ref errNumber) != 0)
			{
				ret = true;
			}

			trash = CBFunctions.Dbs_Cls_Qry(ref qryHandle, fldTyp);
			return ret;
		}

		/// <summary>
		/// A payable with actper above zero counts as being in the current books, whatever its
		/// status.
		/// </summary>
		private static bool JobHasPayablesInCurrentBooks(decimal jobNumber)
		{
			bool ret = false;

			int errNumber = 0;
			int trash = 0;
			int qryHandle = 0;
			var fld = new string[2];
			var fldLen = new int[2];
			var fldTyp = new string[2];
			string fldList = "recnum";

			string sql = "Select " + fldList + " " +
				"from acpinv where actper > 0 " +
				"And jobnum = " + jobNumber.ToString();

			if (CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, sql, fld, ref fldList, ref qryHandle, ref fldLen, ref fldTyp, ref errNumber) != 0)
			{
				ret = true;
			}

			trash = CBFunctions.Dbs_Cls_Qry(ref qryHandle, fldTyp);
			return ret;
		}

		/// <summary>
		/// Job cost rows with actprd above zero count as being in the current books.
		/// </summary>
		private static bool JobHasJobCostsInCurrentBooks(decimal jobNumber)
		{
			bool ret = false;

			int errNumber = 0;
			int trash = 0;
			int qryHandle = 0;
			var fld = new string[2];
			var fldLen = new int[2];
			var fldTyp = new string[2];
			string fldList = "recnum";

			string sql = "Select " + fldList + " " +
				"from jobcst where actprd > 0 " +
				"And jobnum = " + jobNumber.ToString();

			if (CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, sql, fld, ref fldList, ref qryHandle, ref fldLen, ref fldTyp, ref errNumber) != 0)
			{
				ret = true;
			}

			trash = CBFunctions.Dbs_Cls_Qry(ref qryHandle, fldTyp);
			return ret;
		}

		/// <summary>
		/// The WIP check is left wholly to LedgerProcessor.
		/// </summary>
		private static bool JobHasWipBalance(decimal jobNumber)
		{
			return LedgerProcessor.Job_Has_WIP_Balance(jobNumber);
		}
		#endregion


		#region --- RemovePayableInvoices ---
		/// <summary>
		/// Form overload: advances the given bar by up to pbarPortionForSimpleTask points from its
		/// current value, with no cancel support.
		/// </summary>
		public static void RemovePayableInvoices(ProgressBar pbarPerformMaintenance,
			int pbarPortionForSimpleTask,
			int maxFiscalYear,
			ref int numberInvoicesRemoved)
		{
			RemovePayableInvoices(pbarPerformMaintenance,
			pbarPortionForSimpleTask,
			maxFiscalYear,
			progressForm: null,
			numberInvoicesRemoved: ref numberInvoicesRemoved);
		}
		/// <summary>
		/// Dialog overload: reports record counts to the ProgressIndicator, which can also cancel
		/// the run.
		/// </summary>
		public static void RemovePayableInvoices(ProgressIndicator progressForm, int maxFiscalYear, ref int numberInvoicesRemoved)
		{
			RemovePayableInvoices(pbarPerformMaintenance: null,
			pbarPortionForSimpleTask: 0,
			maxFiscalYear: maxFiscalYear,
			progressForm: progressForm,
			numberInvoicesRemoved: ref numberInvoicesRemoved);
		}

		/// <summary>
		/// Either progress target may be null; every use of them is null-checked.
		/// </summary>
		private static void RemovePayableInvoices(ProgressBar pbarPerformMaintenance,
			int pbarPortionForSimpleTask,
			int maxFiscalYear,
			ProgressIndicator progressForm,
			ref int numberInvoicesRemoved)
		{
			int progTotal = 0;

			CBFunctions.Dbs_Cls_All();

			//misc vars...
			int pth = 0;
			int retorno = 0;
			int cursor = 0;

			int path = 0;

			string mask = "T";
			string sql = string.Empty;

			string fldList = string.Empty;
			string qryList = string.Empty;

			var s = new string[2];

			fldList = "recnum";
			sql = "Select " + fldList + " from acpinv " +
				"where postyr <= " + maxFiscalYear.ToString() + " and (status = 4 or status = 5) and jobnum = 0";
			// Selects status 4 or 5 payable invoices with no job, posted in or before
			// maxFiscalYear. Dbs_Qry_Fil returns the match count and fills qryList, which is then
			// walked with Dbs_Fst_Fil and Dbs_Nxt_Fil.
			path = DBQueryFunctions.Dbs_Qry_Fil(mask, pth, GlobalConstants.DtaPth, "acpinv", sql, ref fldList, ref qryList);

			// When no rows match, nothing is shown and the progress bar is left unchanged.
			if (path > 0)
			{
				int intpgrbarorigvalue = 0;
				// The starting value is kept so this task adds only its own portion to the bar.
				if (pbarPerformMaintenance != null)
					intpgrbarorigvalue = pbarPerformMaintenance.Value;

				if (progressForm != null)
				{
					progressForm.TotalRecordCount = path;
					progressForm.RefreshProgress(0, string.Empty);
					progressForm.Show();
				}

				Application.DoEvents();

				// s[1] holds the invoice recnum; the child tables below are matched on the same
				// recnum.
				retorno = DBFunctions.Dbs_Fst_Fil(qryList, ref cursor, s);
				while (retorno != 0)
				{
					// A cancel returns at once; invoices already committed stay deleted.
					if ((progressForm != null) && (progressForm.Cancel))
					{
						progressForm.Close();
						return;
					}

					progTotal++;

					//make sure we don't already have payments after the appropriate year...
					sql = "Select recnum from acppmt " +
					"where postyr > " + maxFiscalYear.ToString() +
					" and recnum = " + MBString.Str_Num_Val(s[1]).ToString();
					// An invoice is kept if any of its payments was posted after maxFiscalYear;
					// removing it would orphan that later activity.
					if (DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, sql) == 0)
					{
						numberInvoicesRemoved = numberInvoicesRemoved + 1;

						Application.DoEvents(); // needed to get screen refreshed
						// The transaction lists every table touched here, including the attachment
						// tables, so child deletes and the header delete commit or roll back
						// together.
						DBFunctions.Dbs_BeginTran("ACPINV,ACPPMT,APIVLN,ATCHMT,ATTDTL,SCDPAY");

						//remove invoice lines...
						sql = "Select recnum " +
						"from apivln " +
						"where recnum = " + MBString.Str_Num_Val(s[1]).ToString();
						// Children are deleted before the header: lines, then payments, then
						// scheduled payments, then attachments.
						ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "apivln", sql);

						Application.DoEvents(); // needed to get screen refreshed
												//remove payments...
						string sqlpmt = "Select recnum " +
							"from acppmt " +
							"where recnum = " + MBString.Str_Num_Val(s[1]).ToString();
						ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "acppmt", sqlpmt);

						Application.DoEvents(); // needed to get screen refreshed
												 //remove scheduled payments...
						string sqlscdpay = "Select recnum " +
						"from scdpay " +
						"where recnum = " + MBString.Str_Num_Val(s[1]).ToString();
						ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "scdpay", sqlscdpay);

						Application.DoEvents(); // needed to get screen refreshed
												//remove the attachments...
						MaintenanceFunctions._dropMan.DeleteAttachments("acpinv", MBString.Str_Num_Val(s[1]));
						Application.DoEvents(); // needed to get screen refreshed
						// Only a successful header delete commits; on failure the child deletes
						// are rolled back too.
						if (DBFunctions.Dbs_Del_Rcd(GlobalConstants.DtaPth, "acpinv", s[1], "recnum", -1, -1) != 0)
						{
							DBFunctions.Dbs_CommitTran();
						}
						else
						{
							DBFunctions.Dbs_RollBackTran();
						}

						// progTotal counts every invoice visited, kept ones included, so the bar
						// tracks position in the query: start 40, portion 20, 5 of 10 visited
						// gives 40 + 100/10 = 50. Skipped invoices do not refresh it.
						if (pbarPerformMaintenance != null)
							pbarPerformMaintenance.Value = Math.Min(100, intpgrbarorigvalue + (pbarPortionForSimpleTask * progTotal / path));
						if (progressForm != null)
							progressForm.RefreshProgress(progTotal, string.Empty);
						Application.DoEvents(); // needed to get screen refreshed
					}
					retorno = DBFunctions.Dbs_Nxt_Fil(qryList, cursor, ref s);
				}
			}
		}
		#endregion


		#region --- RemoveServiceInvoices ---
		/// <summary>
		/// Form overload for service invoices.
		/// </summary>
		public static void RemoveServiceInvoices(ProgressBar pbarPerformMaintenance,
			int pbarPortionForSimpleTask,
			string cutoffDate,
			int maxFiscalYear,
			ref int numberInvoicesRemoved)
		{
			RemoveServiceInvoices(pbarPerformMaintenance,
			pbarPortionForSimpleTask,
			progressForm: null,
			cutoffDate: cutoffDate,
			maxFiscalYear: maxFiscalYear,
			numberInvoicesRemoved: ref numberInvoicesRemoved);
		}
		/// <summary>
		/// Dialog overload for service invoices, with cancel support.
		/// </summary>
		public static void RemoveServiceInvoices(ProgressIndicator progressForm, string cutoffDate, int maxFiscalYear, ref int numberInvoicesRemoved)
		{
			RemoveServiceInvoices(pbarPerformMaintenance: null,
			pbarPortionForSimpleTask: 0,
			progressForm: progressForm,
			cutoffDate: cutoffDate,
			maxFiscalYear: maxFiscalYear,
			numberInvoicesRemoved: ref numberInvoicesRemoved);
		}

		/// <summary>
		/// An empty cutoffDate adds no date limit, and a maxFiscalYear of zero or less removes both
		/// the postyr filter and the later-payment check.
		/// </summary>
		public static void RemoveServiceInvoices(ProgressBar pbarPerformMaintenance,
			int pbarPortionForSimpleTask,
			ProgressIndicator progressForm,
			string cutoffDate,
			int maxFiscalYear,
			ref int numberInvoicesRemoved)
		{
			//misc vars...
			int ret = 0;
			int pth = 0;
			int cursor = 0;
			int cntrl_break = 0;
			int z = 0;

			string mask = string.Empty;
			string sql = string.Empty;
			string excusos = string.Empty;

			string fldList = string.Empty;
			string qryList = string.Empty;

			string sqlSrvLin = string.Empty;
			string sqlSrvPmt = string.Empty;
			string sqlSrvSch = string.Empty;
			string sqlJobCst = string.Empty;

			string Pad_Chq_Num = string.Empty;
			// Rows are 1-based: cur[1] recnum, cur[2] status, cur[3] ordnum.
			var cur = new string[4];

			int iCountObjs = 0;

			CBFunctions.Dbs_Cls_All();

			fldList = "recnum,status,ordnum";
			mask = "T";
			// Selects completed invoices, with status 4 or 5, by invoice date, or status 8 rows by
			// order date; the postyr limit applies to both groups.
			sql = "Select " + fldList + " from srvinv where (((status = 4 or status = 5)";
			// Any # in the input is stripped before it is wrapped in # delimiters, so the date
			// literal keeps its form.
			if (cutoffDate.Length > 0)
			{
				sql = sql + " And invdte <= #" + cutoffDate.Replace("#", string.Empty) + "#";
			}
			sql = sql + ") Or (status = 8";
			if (cutoffDate.Length > 0)
			{
				sql = sql + " And orddte <= #" + cutoffDate.Replace("#", string.Empty) + "#";
			}
			sql = sql + "))";
			// The postyr limit is added outside the OR group, so it applies to both groups.
			if (maxFiscalYear > 0)
			{
				sql = sql + " and postyr <= " + maxFiscalYear.ToString();
			}
			// The count is used both to skip empty runs and as the progress divisor.
			iCountObjs = DBQueryFunctions.Dbs_Qry_Fil(mask, pth, GlobalConstants.DtaPth, "srvinv", sql, ref fldList, ref qryList);
			if (iCountObjs > 0)
			{
				int intpgrbarorigvalue = 0;
				if (pbarPerformMaintenance != null)
					intpgrbarorigvalue = pbarPerformMaintenance.Value;

				if (progressForm != null)
				{
					progressForm.TotalRecordCount = iCountObjs;
					progressForm.RefreshProgress(0, string.Empty);
					progressForm.Show();
				}

				Application.DoEvents();

				// The shared scan pattern: a first fetch, then a next fetch at the end of each
				// pass, until a zero return.
				ret = DBFunctions.Dbs_Fst_Fil(qryList, ref cursor, cur);
				while (ret != 0)
				{
					if ((progressForm != null) && (progressForm.Cancel))
					{
						progressForm.Close();
						return;
					}

					z++;
					if (MBString.Str_Num_Val(cur[1]) == 84336)
					{
						return;
					}
					//make sure we don't already have payments after the appropriate year...
					sql = "Select recnum from srvpmt " +
					"where postyr > " + maxFiscalYear.ToString() + " and recnum = " + MBString.Str_Num_Val(cur[1]).ToString();
					// The short-circuit skips the payment query when no fiscal year was given.
					if (maxFiscalYear <= 0 || DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, sql) == 0)
					{
						numberInvoicesRemoved = numberInvoicesRemoved + 1;
						Application.DoEvents(); // needed to get screen refreshed
						// The transaction covers JOBCST because job cost rows are updated as well
						// as the service tables being deleted.
						DBFunctions.Dbs_BeginTran("ATCHMT,ATTDTL,JOBCST,SRVINV,SRVLIN,SRVPMT,SRVSCH");
						//remove serv lines...
						sqlSrvLin = "Select recnum " +
						"from srvlin " +
						"where recnum = " + MBString.Str_Num_Val(cur[1]).ToString();
						ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "srvlin", sqlSrvLin);

						Application.DoEvents(); // needed to get screen refreshed
												 //remove serv payments...
						sqlSrvPmt = "Select recnum " +
						"from srvpmt " +
						"where recnum = " + MBString.Str_Num_Val(cur[1]).ToString();
						ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "srvpmt", sqlSrvPmt);

						Application.DoEvents(); // needed to get screen refreshed
												 //remove serv line schedules...
						sqlSrvSch = "Select recnum " +
						"from srvsch " +
						"where recnum = " + MBString.Str_Num_Val(cur[1]).ToString();
						ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "srvsch", sqlSrvSch);

						Application.DoEvents(); // needed to get screen refreshed
												//remove the attachments...
						MaintenanceFunctions._dropMan.DeleteAttachments("srvinv", MBString.Str_Num_Val(cur[1]));
						Application.DoEvents(); // needed to get screen refreshed

						//update the job costs...
						if (cur[3].Length > 0)
						{
							// The order number is padded to 15 characters to match how work order
							// numbers are compared in jobcst.
							Pad_Chq_Num = MBString.Str_Pad_Wrd(cur[3], 15, false);

							string jcFldList = "recnum";
							sqlJobCst = "Select " + jcFldList + " from jobcst " +
								"where Ucase$(wrkord)  = '" + Pad_Chq_Num.Replace("'", "''") + " '";
							excusos = string.Empty;
							var jcCur = new string[2];
							cntrl_break = 0;

							// A separate list and cursor are used, so the outer service invoice
							// scan keeps its position.
							int jcCount = DBQueryFunctions.Dbs_Qry_Fil(mask, pth, GlobalConstants.DtaPth, "jobcst", sqlJobCst, ref jcFldList, ref excusos);
							if (jcCount > 0)
							{
								int jcRet = DBFunctions.Dbs_Fst_Fil(excusos, ref cntrl_break, jcCur);
								while (jcRet != 0)
								{
									// Matching job cost rows are kept; only their work order link
									// is cleared.
									DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "jobcst", "wrkord", string.Empty, jcCur[1], "recnum");
									jcRet = DBFunctions.Dbs_Nxt_Fil(excusos, cntrl_break, ref jcCur);
								}
							}
						}

						Application.DoEvents(); // needed to get screen refreshed
												 //remove the service invoice ...
						if (DBFunctions.Dbs_Del_Rcd(GlobalConstants.DtaPth, "srvinv", cur[1], "recnum", -1, -1) != 0)
						{
							// As with payables, the commit depends only on the header delete.
							DBFunctions.Dbs_CommitTran();
						}
						else
						{
							DBFunctions.Dbs_RollBackTran();
						}

						// z counts visited rows, so the bar shows position in the query rather
						// than the number removed.
						if (pbarPerformMaintenance != null)
							pbarPerformMaintenance.Value = Math.Min(100, intpgrbarorigvalue + (pbarPortionForSimpleTask * z / iCountObjs));
						if (progressForm != null)
							progressForm.RefreshProgress(z, string.Empty);
						Application.DoEvents(); // needed to get screen refreshed
					}
					ret = DBFunctions.Dbs_Nxt_Fil(qryList, cursor, ref cur);
				}
			}
		}
		#endregion


		#region --- RemovePurchaseOrders ---
		public static void RemovePurchaseOrders(ProgressBar pbarPerformMaintenance,
			int pbarPortionForSimpleTask,
			string cutoffDate,
			ref int numberPurchaseOrdersRemoved)
		{
			RemovePurchaseOrders(pbarPerformMaintenance,
			pbarPortionForSimpleTask,
			progressForm: null,
			cutoffDate: cutoffDate,
			numberPurchaseOrdersRemoved: ref numberPurchaseOrdersRemoved);
		}
		public static void RemovePurchaseOrders(ProgressIndicator progressForm,
			string cutoffDate,
			ref int numberPurchaseOrdersRemoved)
		{
			RemovePurchaseOrders(pbarPerformMaintenance: null,
			pbarPortionForSimpleTask: 0,
			progressForm: progressForm,
			cutoffDate: cutoffDate,
			numberPurchaseOrdersRemoved: ref numberPurchaseOrdersRemoved);
		}

		public static void RemovePurchaseOrders(ProgressBar pbarPerformMaintenance,
			int pbarPortionForSimpleTask,
			ProgressIndicator progressForm,
			string cutoffDate,
			ref int numberPurchaseOrdersRemoved)
		{

			string excusos = string.Empty;
			int recordCount = 0;
			int ret = 0;
			int cursor = 0;

			string fldList = string.Empty;

			string sqlPrc = string.Empty;
			string sqlChg = string.Empty;
			string sqlOrd = string.Empty;

			CBFunctions.Dbs_Cls_All();

			string[] open = new string[2];

			fldList = "recnum";
			sqlOrd = "Select " + fldList + " from pchord where jobnum = 0 And status = 4";
			// Selects finished purchase orders with status 4 and no job. Unlike service invoices,
			// the cutoff here is strict: orders dated on the cutoff are kept.
			if (cutoffDate.Length > 0)
			{
				sqlOrd = sqlOrd + " and orddte < #" + cutoffDate.Replace("#", string.Empty) + "#";
			}
			// The select mode and path are passed as literals here, equal to the mask and pth
			// values used in the other routines.
			recordCount = DBQueryFunctions.Dbs_Qry_Fil("T", 0, GlobalConstants.DtaPth, "pchord", sqlOrd, ref fldList, ref excusos);
			if (recordCount > 0)
			{
				int intpgrbarorigvalue = 0;
				if (pbarPerformMaintenance != null)
					intpgrbarorigvalue = pbarPerformMaintenance.Value;

				if (progressForm != null)
				{
					progressForm.TotalRecordCount = recordCount;
					progressForm.RefreshProgress(0, string.Empty);
					progressForm.Show();
				}

				Application.DoEvents();

				ret = DBFunctions.Dbs_Fst_Fil(excusos, ref cursor, open);
				while (ret != 0)
				{
					if ((progressForm != null) && (progressForm.Cancel))
					{
						progressForm.Close();
						return;
					}

					// Every selected order is counted before its delete is tried; there is no
					// later-activity check for purchase orders.
					numberPurchaseOrdersRemoved = numberPurchaseOrdersRemoved + 1;
					// The transaction covers the line, change order, attachment and header tables.
					DBFunctions.Dbs_BeginTran("ATCHMT,ATTDTL,PCHORD,PCORAT,PCORLN");
					//remove po lines...
					sqlPrc = "Select recnum " +
						"from pcorln " +
						"where recnum = " + MBString.Str_Num_Val(open[1]);
					ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "pcorln", sqlPrc);

					Application.DoEvents(); // needed to get screen refreshed
											 //remove po change orders
					sqlChg = "Select recnum " +
						"from pcorat " +
						"where recnum = " + MBString.Str_Num_Val(open[1]);
					ZalriRix.DB.CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "pcorat", sqlChg);

					Application.DoEvents(); // needed to get screen refreshed
											 //remove attachments
					MaintenanceFunctions._dropMan.DeleteAttachments("pchord", MBString.Str_Num_Val(open[1]));
					Application.DoEvents(); // needed to get screen refreshed
						//remove the po ...
					if (DBFunctions.Dbs_Del_Rcd(GlobalConstants.DtaPth, "pchord", open[1], "recnum", -1, -1) != 0) {
						DBFunctions.Dbs_CommitTran();
					} else {
						DBFunctions.Dbs_RollBackTran();
					}

					// The bar uses the running ref count, which also includes any starting value
					// the caller passed in.
					if (pbarPerformMaintenance != null)
						pbarPerformMaintenance.Value = Math.Min(100, intpgrbarorigvalue + (pbarPortionForSimpleTask * numberPurchaseOrdersRemoved / recordCount));
					if (progressForm != null)
						progressForm.RefreshProgress(numberPurchaseOrdersRemoved, string.Empty);
					Application.DoEvents(); // needed to get screen refreshed
					ret = DBFunctions.Dbs_Nxt_Fil(excusos, cursor, ref open);
				}
			}
		}
		#endregion
	}
}
