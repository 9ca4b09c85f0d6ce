using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using DataFunctions = ZalriRix.DB.DataFunctions;

namespace ZalriRix.MasterBuilder.Data
{
	/// <summary>
	/// The data calls the windows make in the older form, with a data path first
	/// (GlobalConstants.DtaPth). The company's data is in SQL Server now, so they work on the open
	/// company database. Between Dbs_BeginTran and Dbs_CommitTran they share one transaction;
	/// outside it each call commits on its own.
	/// </summary>
	internal partial class DBFunctions
	{
		#region Shared transaction (Dbs_BeginTran / Dbs_CommitTran)

		private static Connection _tranConnection;
		private static Transaction _tranTransaction;

		/// <summary>
		/// Starts the transaction the following path calls share (the table list named the tables
		/// to lock in the file engine; SQL Server locks what is touched). One left open by an
		/// earlier caller is committed first, as the file engine had already written its changes.
		/// </summary>
		public static bool Dbs_BeginTran(string fileList)
		{
			Dbs_CommitTran();
			_tranConnection = DatabaseConnection.singleton.Database.CreateConnection();
			_tranTransaction = _tranConnection.BeginTransaction();
			return true;
		}

		public static bool Dbs_BeginTran()
		{
			return Dbs_BeginTran(string.Empty);
		}

		/// <summary>
		/// Commits the shared transaction, if one is open.
		/// </summary>
		public static bool Dbs_CommitTran()
		{
			return Dbs_EndTran(true);
		}

		/// <summary>
		/// Rolls back the shared transaction, if one is open.
		/// </summary>
		public static bool Dbs_RollBackTran()
		{
			return Dbs_EndTran(false);
		}

		private static bool Dbs_EndTran(bool commit)
		{
			if (_tranTransaction == null)
			{
				return true;
			}
			try
			{
				if (commit)
				{
					_tranTransaction.Commit();
				}
				else
				{
					_tranTransaction.Rollback();
				}
				return true;
			}
			finally
			{
				_tranTransaction.Dispose();
				_tranConnection.Dispose();
				_tranTransaction = null;
				_tranConnection = null;
			}
		}

		/// <summary>
		/// Runs work in the shared transaction when one is open, else in its own, committed at once.
		/// </summary>
		private static T InCompanyTransaction<T>(Func<Transaction, T> work)
		{
			if (_tranTransaction != null)
			{
				return work(_tranTransaction);
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Transaction transaction = connection.BeginTransaction())
			{
				T result = work(transaction);
				transaction.Commit();
				return result;
			}
		}

		/// <summary>
		/// The file engine reported its errors through here. SQL Server errors arrive as exceptions
		/// where they happen, so there is no engine error left to fetch.
		/// </summary>
		public static void Dbs_Cbs_Err(string ModNme)
		{
		}

		#endregion

		#region Field and record updates

		/// <summary>
		/// Writes the tab-separated values into the tab-separated fields of the record whose
		/// TagNme is SchStr (every record when no search value is given). -1 when written.
		/// </summary>
		public static int Dbs_Upd_Fld(string PthNme, string TblNme, string FldLst, string DtaLst, string SchStr, string TagNme)
		{
			return InCompanyTransaction(transaction =>
				MiddleMan.IsUpdatedField(transaction, TblNme, FldLst, DtaLst, SchStr, TagNme) ? -1 : 0);
		}

		/// <summary>
		/// Sets a field's library default (FldLib, keyed by "table.field" in TblFld).
		/// </summary>
		public static int Dbs_Upd_FldLib(string PthNme, string TblNme, string FldNme, string NewVal, string SchStr, string TagNme)
		{
			int result = Dbs_Upd_Fld(PthNme, TblNme, FldNme, NewVal, SchStr, TagNme);
			MiddleMan.FldPrp fieldProperties = new MiddleMan.FldPrp();
			// The cached properties of the field are read again, so the new default is used at once.
			MiddleMan.Dbs_Get_Prp(SchStr, ref fieldProperties);
			return result;
		}

		/// <summary>
		/// Writes the comma-separated values into the comma-separated fields of every record the
		/// query selects; answers how many records were changed.
		/// </summary>
		public static int Dbs_Upd_Qry(string PthNme, string SqlQry, string FldStr, string NewVal)
		{
			return InCompanyTransaction(transaction => MiddleMan.Dbs_Upd_Qry(transaction, SqlQry, FldStr, NewVal));
		}

		/// <summary>
		/// Deletes the record whose SchFld is SchStr; -1 when deleted, 0 when there was none.
		/// </summary>
		public static int Dbs_Del_Rcd(string PthNme, string TblNme, string SchStr, string SchFld, int NoFndMsg, int DelLnk)
		{
			Dictionary<string, string> criteria = new Dictionary<string, string>();
			criteria.Add(SchFld, SchStr);
			return InCompanyTransaction(transaction => MiddleMan.DeleteRecord(transaction, TblNme, criteria) ? -1 : 0);
		}

		#endregion

		#region Query result files

		/// <summary>
		/// First row of a query result file (Dbs_Qry_Fil) into FilDta; -1 when there was one.
		/// FilNum is the reader to pass to Dbs_Nxt_Fil.
		/// </summary>
		public static int Dbs_Fst_Fil(string FilNme, ref int FilNum, string[] FilDta)
		{
			return DataFunctions.Dbs_Fst_Fil(FilNme, out FilNum, FilDta);
		}

		/// <summary>
		/// Next row of the result file; 0 at the end, when the file is closed and removed.
		/// </summary>
		public static int Dbs_Nxt_Fil(string FilNme, int FilNum, ref string[] FilDta)
		{
			return DataFunctions.Dbs_Nxt_Fil(FilNme, FilNum, ref FilDta);
		}

		#endregion

		#region Field properties and lists

		/// <summary>
		/// Field properties of "table.field" as the data library describes them.
		/// </summary>
		public static void Dbs_Get_Prp(string FldNme, ref DataFunctions.FldPrp FldInf)
		{
			DataFunctions.Dbs_Get_Prp(ref FldNme, ref FldInf);
		}

		public static void Dbs_Get_Prp(string FldNme, ref MiddleMan.FldPrp FldInf)
		{
			MiddleMan.Dbs_Get_Prp(FldNme, ref FldInf);
		}

		/// <summary>
		/// The library caption of a field, or the user's own, or the Canadian one in the Canada
		/// edition.
		/// </summary>
		public static string GetUserDefOrLocalizedDataIfExists(string libraryDef, string userDef, string canadaDef)
		{
			return MBString.GetUserDefOrLocalizedDataIfExists(libraryDef, userDef, canadaDef,
				GateKeeper.GetProductEdition() == ProductEdition.Canada);
		}

		/// <summary>
		/// The table's fields as a comma-separated list of names; FldSze and FldDec get the
		/// matching sizes and decimal places.
		/// </summary>
		public static string Dbs_Fld_Lst(string PthNme, string TblNam, ref string FldSze, ref string FldDec)
		{
			List<string> names = new List<string>();
			List<string> sizes = new List<string>();
			List<string> decimals = new List<string>();
			foreach (ColumnInfo column in DataDefs.GetColumnsInfo(TblNam.ToLower(), false).Values.OrderBy(c => c.OrdinalPosition))
			{
				names.Add(column.Name);
				sizes.Add(column.CharacterMaxLength.ToString());
				MiddleMan.FldPrp fieldProperties = new MiddleMan.FldPrp();
				MiddleMan.Dbs_Get_Prp(TblNam.ToLower() + "." + column.Name, ref fieldProperties);
				decimals.Add(fieldProperties.FldDec.ToString());
			}
			FldSze = string.Join(",", sizes);
			FldDec = string.Join(",", decimals);
			return string.Join(",", names);
		}

		public static bool Dbs_Field_Exists(string PthNme, string TblNme, string FldNme)
		{
			return DataDefs.IsValidField(TblNme.ToLower() + "." + FldNme.ToLower());
		}

		/// <summary>
		/// The fields the current user may not see (GlobalConstants.ScrLst), from the field security
		/// of the user's groups.
		/// </summary>
		public static void Dbs_Scr_Lst(Connection connection)
		{
			GlobalConstants.ScrLst = Security.Dbs_Scr_Lst(connection, GlobalConstants.CurUsr, GlobalConstants.Group);
		}

		#endregion

		#region Tables and fields for the report writer

		/// <summary>
		/// The primary table and the tables related to it, each followed by a tab.
		/// </summary>
		public static string Dbs_Tbl_Lst(string primaryTable)
		{
			StringBuilder tables = new StringBuilder(primaryTable.ToLower() + "\t");
			foreach (string child in DataDefs.GetChildTables(primaryTable.ToLower()))
			{
				tables.Append(child + "\t");
			}
			return tables.ToString();
		}

		/// <summary>
		/// Fills the tree with the primary table and the tables related to it (their related
		/// tables too, unless getFirstLevelOnly). Nodes are named by table and show its description.
		/// A non-empty emailMessageTableList keeps the related tables to those it names.
		/// </summary>
		public static void Dbs_Lod_Tbl(string primaryTable, TreeView treeTables, bool getFirstLevelOnly, List<string> emailMessageTableList)
		{
			treeTables.BeginUpdate();
			try
			{
				treeTables.Nodes.Clear();
				string table = primaryTable.ToLower();
				TreeNode root = treeTables.Nodes.Add(table, GetTableDescription(table));
				AddRelatedTables(root, table, getFirstLevelOnly, emailMessageTableList ?? new List<string>(), new HashSet<string> { table });
				root.Expand();
			}
			finally
			{
				treeTables.EndUpdate();
			}
		}

		private static void AddRelatedTables(TreeNode parent, string table, bool firstLevelOnly, List<string> onlyTables, HashSet<string> shown)
		{
			foreach (string child in DataDefs.GetChildTables(table))
			{
				if ((onlyTables.Count > 0 && !onlyTables.Contains(child, StringComparer.OrdinalIgnoreCase)) || !shown.Add(child))
				{
					continue;
				}
				TreeNode node = parent.Nodes.Add(child, GetTableDescription(child));
				if (!firstLevelOnly)
				{
					AddRelatedTables(node, child, false, onlyTables, shown);
				}
			}
		}

		/// <summary>
		/// The node named key, searched through the whole tree; null when there is none.
		/// </summary>
		public static TreeNode FindNodeByKey(string key, TreeNodeCollection nodes)
		{
			TreeNode[] found = nodes.Find(key, true);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Lists the table's fields: caption, type, then "table.field".
		/// </summary>
		public static void Dbs_Load_ListView(string tableName, ListView listView, bool showRunTimeCalcFields)
		{
			string table = tableName.ToLower();
			listView.BeginUpdate();
			try
			{
				listView.Items.Clear();
				foreach (ColumnInfo column in DataDefs.GetColumnsInfo(table, false).Values.OrderBy(c => c.OrdinalPosition))
				{
					string tableDotField = table + "." + column.Name;
					MiddleMan.FldPrp fieldProperties = new MiddleMan.FldPrp();
					MiddleMan.Dbs_Get_Prp(tableDotField, ref fieldProperties);
					string caption = GetUserDefOrLocalizedDataIfExists(fieldProperties.FldDsc, fieldProperties.UsrDsc, fieldProperties.CanDsc);
					if (caption.Trim().Length == 0 || !GateKeeper.IsTableDotFieldAvailable(tableDotField))
					{
						continue;
					}
					ListViewItem item = new ListViewItem(caption.Trim());
					item.SubItems.Add(fieldProperties.FldTyp);
					item.SubItems.Add(tableDotField);
					listView.Items.Add(item);
				}
			}
			finally
			{
				listView.EndUpdate();
			}
		}

		#endregion

		#region Deleting

		/// <summary>
		/// Whether other records still point to the record whose SchFld is SchStr; when they do, the
		/// user is told and may list them.
		/// </summary>
		public static bool HasDeleteReferences(Connection connection, string SchStr, string SchFld, string TblNme)
		{
			Dictionary<string, string> criteria = new Dictionary<string, string>();
			criteria.Add(SchFld, SchStr);
			return HasDeleteReferences(connection, criteria, TblNme, new List<string>());
		}

		/// <summary>
		/// As above for the records with the given IDs (_idnum), or, with none given, for the
		/// records matching criteria.
		/// </summary>
		public static bool HasDeleteReferences(Connection connection, Dictionary<string, string> criteria, string TblNme, List<string> deletingIDs)
		{
			string table = TblNme.ToLower();
			List<string> ids = new List<string>(deletingIDs);
			if (ids.Count == 0)
			{
				using (Command command = connection.CreateCommand())
				{
					StringBuilder where = new StringBuilder();
					int index = 0;
					foreach (KeyValuePair<string, string> criterion in criteria)
					{
						string parameter = "p" + index++;
						where.Append(where.Length == 0 ? " WHERE " : " AND ");
						where.Append("[" + criterion.Key.Replace("]", "]]") + "] = @" + parameter);
						command.SetParameter(parameter, criterion.Value);
					}
					using (Reader reader = command.ExecuteQuery("SELECT CAST([_idnum] AS varchar(36)) FROM [" + table.Replace("]", "]]") + "]" + where))
					{
						while (reader.Read())
						{
							ids.Add(reader.GetString(0));
						}
					}
				}
			}
			if (ids.Count == 0)
			{
				return false;
			}
			return GridManager.GridHasDeleteReferences(null, table, criteria, ids);
		}

		/// <summary>
		/// The question shown when records still point to what is being deleted.
		/// </summary>
		public static string GetDeletionConflictMessage(bool isGrid, int deleteConflictCount,
			Dictionary<string, NorveTor.ORM.dbo.DependentRow.PrimaryKeyContainer> deleteConflicts)
		{
			string deleting = isGrid
				? (deleteConflicts.Count == 1 ? "the line you are deleting" : "the " + deleteConflicts.Count + " lines you are deleting")
				: "this record";
			string records = deleteConflictCount == 1 ? "1 record refers" : deleteConflictCount + " records refer";
			return "Unable to delete. " + records + " to " + deleting + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
				"Do you want to view the list?";
		}

		/// <summary>
		/// Deletes the routing lines (routin) of record RcdNum of table TblNme; true when that failed.
		/// </summary>
		public static bool DeleteRoutingFailed(Transaction transaction, decimal RcdNum, string TblNme, int NoFndMsg)
		{
			try
			{
				using (Command command = transaction.CreateCommand())
				{
					command.SetParameter("rourec", RcdNum);
					command.SetParameter("routbl", TblNme.Trim().ToLower());
					command.ExecuteNonQuery("DELETE FROM [routin] WHERE [rourec] = @rourec AND RTRIM([routbl]) = @routbl");
				}
				return false;
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				MBMessageBox.mbMsgBox("Unable to delete the routing for this record. " + ex.Message);
				return true;
			}
		}

		#endregion

		#region Lines

		/// <summary>
		/// Saves the grid as the lines of the record the query selects ("... where field = value
		/// [and ...]"): lines gone from the grid are deleted, the others written. -1 when saved,
		/// else an error number for Dbs_Mod_Grd_ErrMsg.
		/// </summary>
		public static int Dbs_Mod_Grd(Transaction transaction, string TblNme, string SqlQry, MBGrid GridX)
		{
			return Dbs_Mod_Grd(transaction, TblNme, SqlQry, GridX, string.Empty);
		}

		public static int Dbs_Mod_Grd(Transaction transaction, string TblNme, string SqlQry, MBGrid GridX, string exceptionFields)
		{
			Dictionary<string, string> parentFields = ParentFieldsFromQuery(SqlQry);
			if (parentFields.Count == 0)
			{
				return ModGrdNoParent;
			}
			try
			{
				SaveGrid(transaction, TblNme.ToLower(), GridX, parentFields);
				return -1;
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				return ModGrdNotSaved;
			}
		}

		private const int ModGrdNoParent = 1;
		private const int ModGrdNotSaved = 2;

		public static void Dbs_Mod_Grd_ErrMsg(int errorNumber)
		{
			switch (errorNumber)
			{
				case ModGrdNoParent:
					MBMessageBox.mbMsgBox("Unable to save the lines. The record they belong to could not be determined.");
					break;
				default:
					MBMessageBox.mbMsgBox("Unable to save the lines. No changes were saved.");
					break;
			}
		}

		/// <summary>
		/// The "field = value" pairs of the query's where clause.
		/// </summary>
		private static Dictionary<string, string> ParentFieldsFromQuery(string sqlQuery)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			int where = sqlQuery.IndexOf(" where ", StringComparison.OrdinalIgnoreCase);
			if (where < 0)
			{
				return fields;
			}
			string clause = sqlQuery.Substring(where + 7);
			foreach (string term in System.Text.RegularExpressions.Regex.Split(clause, @"\s+and\s+", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
			{
				int equals = term.IndexOf('=');
				if (equals > 0)
				{
					string field = term.Substring(0, equals).Trim();
					field = field.Substring(field.LastIndexOf('.') + 1);
					fields[field.ToLower()] = term.Substring(equals + 1).Trim().Trim('\'').Trim();
				}
			}
			return fields;
		}

		/// <summary>
		/// Adds each CR-separated row of GrdStr as a line of record RcdNbr: record number first,
		/// then the line number when the table has one, then the tab-separated values.
		/// </summary>
		public static void Dbs_Upd_Str(string PthNme, string TblNme, ref string GrdStr, decimal RcdNbr, string ThsFle)
		{
			string table = TblNme.ToLower();
			List<string> fields = DataDefs.GetColumnsInfo(table, true).Values.OrderBy(c => c.OrdinalPosition)
				.Select(c => c.Name).Where(n => !n.StartsWith("_")).ToList();
			bool hasLineNumber = fields.Count > 1 && fields[1].ToLower().EndsWith("linnum");
			string rows = GrdStr;
			GrdStr = string.Empty;
			InCompanyTransaction(transaction =>
			{
				int line = 0;
				while (rows.Length > 0)
				{
					string row = MBString.Str_Nxt_Str(1, ref rows, "\r");
					line++;
					List<RecordDataInfo> data = new List<RecordDataInfo>();
					data.Add(new RecordDataInfo(fields[0], RcdNbr.ToString()));
					int next = 1;
					if (hasLineNumber)
					{
						data.Add(new RecordDataInfo(fields[1], line.ToString()));
						next = 2;
					}
					if (ThsFle.Length > 0 && next < fields.Count)
					{
						data.Add(new RecordDataInfo(fields[next], ThsFle));
						next++;
					}
					while (row.Length > 0 && next < fields.Count)
					{
						data.Add(new RecordDataInfo(fields[next], MBString.Str_Nxt_Str(1, ref row, "\t")));
						next++;
					}
					MiddleMan.AddNewChildRecord(transaction, table, data);
				}
				return 0;
			});
		}

		/// <summary>
		/// Adds one record made of the tab-separated values, in field order after its record
		/// number, which the database gives it; answers that number.
		/// </summary>
		public static decimal Dbs_Upd_Str_New(string PthNme, string TblNme, string FldDta)
		{
			string table = TblNme.ToLower();
			List<string> fields = DataDefs.GetColumnsInfo(table, true).Values.OrderBy(c => c.OrdinalPosition)
				.Select(c => c.Name).Where(n => !n.StartsWith("_")).ToList();
			return InCompanyTransaction(transaction =>
			{
				List<RecordDataInfo> data = new List<RecordDataInfo>();
				string values = FldDta;
				for (int i = 1; i < fields.Count && values.Length > 0; i++)
				{
					data.Add(new RecordDataInfo(fields[i], MBString.Str_Nxt_Str(1, ref values, "\t")));
				}
				string recordGuid;
				return MiddleMan.AddNewParentRecord(transaction, table, data, out recordGuid);
			});
		}

		#endregion

		#region Ledger

		private static string _lastLedgerTransactionGuid = string.Empty;

		/// <summary>
		/// The last ledger transaction number used.
		/// </summary>
		public static decimal Dbs_Lst_Lgr(string PthNme)
		{
			return InCompanyTransaction(transaction => (decimal)ZalriRix.BusinessLogic.ArchiveProcessor.GetLastLedgerReferenceNumber(transaction));
		}

		/// <summary>
		/// Writes a ledger transaction (its fields in FldDta) under the next ledger number, which
		/// LgrRec and the answer hold. Its lines follow through Dbs_Lgr_Grd.
		/// </summary>
		public static decimal Dbs_Lgr_Rcd(string PthNme, string FldDta, ref decimal LgrRec)
		{
			decimal ledgerRecord = LgrRec;
			string recordGuid = string.Empty;
			decimal result = InCompanyTransaction(transaction => GL.Dbs_Lgr_Rcd(transaction, FldDta, ref ledgerRecord, out recordGuid));
			LgrRec = ledgerRecord;
			_lastLedgerTransactionGuid = recordGuid;
			return result;
		}

		/// <summary>
		/// Writes the lines (LgrGrd) of the ledger transaction last written by Dbs_Lgr_Rcd.
		/// </summary>
		public static int Dbs_Lgr_Grd(string PthNme, string LgrGrd, decimal LgrRcd, int PrdSet, int postingYear)
		{
			return InCompanyTransaction(transaction =>
				GL.Dbs_Lgr_Grd(transaction, _lastLedgerTransactionGuid, LgrGrd, LgrRcd, PrdSet, postingYear, LedgerProps.LgrDed));
		}

		#endregion

		#region Single lookups

		/// <summary>
		/// The record number of the purchase order with this order number; 0 when none.
		/// </summary>
		public static decimal Dbs_Fnd_Pch(Connection connection, string orderNumber)
		{
			return MBString.Str_Num_Val(MiddleMan.GetField(connection, "pchord", "recnum", orderNumber.Trim(), "ordnum"));
		}

		/// <summary>
		/// The vendor's 1099 amounts by calendar year: balances carried in (vndbal), prior-year
		/// amounts (privnd) and the amounts of posted ledger transactions (lgrtrn).
		/// </summary>
		public static Dictionary<int, decimal> GetVendor1099Balances(Connection connection, decimal vendor)
		{
			Dictionary<int, decimal> balances = new Dictionary<int, decimal>();
			const string query =
				"SELECT CAST([yr] AS varchar(4)), CAST(SUM([amt]) AS varchar(40)) FROM (" +
				" SELECT YEAR([trndte]) AS [yr], [balnce] AS [amt] FROM [vndbal] WHERE [vndnum] = @vndnum" +
				" UNION ALL SELECT YEAR([trndte]), [amt199] FROM [privnd] WHERE [vndnum] = @vndnum" +
				" UNION ALL SELECT YEAR([trndte]), [amt199] FROM [lgrtrn] WHERE [vndnum] = @vndnum AND [status] < 3 AND [amt199] <> 0" +
				") AS [amounts] WHERE [yr] IS NOT NULL GROUP BY [yr]";
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("vndnum", vendor);
				using (Reader reader = command.ExecuteQuery(query))
				{
					while (reader.Read())
					{
						balances[int.Parse(reader.GetString(0))] = MBString.Str_Num_Val(reader.GetString(1));
					}
				}
			}
			return balances;
		}

		/// <summary>
		/// The bank transaction hash made unique among the stored bank transactions (bnktrn.trnhsh)
		/// by a numbered suffix when it is already used.
		/// </summary>
		public static string GetUniqueSageBankingTransactionHash(Transaction transaction, string transactionHash)
		{
			string candidate = transactionHash;
			for (int suffix = 1; MiddleMan.RecordExists(transaction, "bnktrn", candidate, "trnhsh"); suffix++)
			{
				candidate = transactionHash + "-" + suffix;
			}
			return candidate;
		}

		/// <summary>
		/// The company's merchant ID and key for electronic receipts (cmpany.ccdmid, ccdmky).
		/// </summary>
		public static void GetMerchantIDAndKey(Connection connection, out string merchantID, out string merchantKey)
		{
			string values = MiddleMan.GetField(connection, "cmpany", "ccdmid,ccdmky", new Dictionary<string, string>());
			merchantID = MBString.Str_Nxt_Stx(ref values, "\t").Trim();
			merchantKey = MBString.Str_Nxt_Stx(ref values, "\t").Trim();
		}

		/// <summary>
		/// Stops an action of a user subject to payroll security, telling them; true when stopped.
		/// </summary>
		public static bool BlockedDueToPayrollSecurity()
		{
			if (GlobalConstants.UserSubjectToPayrollSecurity)
			{
				MBMessageBox.mbMsgBox("You need Payroll Admin access to use this option.");
				return true;
			}
			return false;
		}

		/// <summary>
		/// Whether the job (actrec) is inactive.
		/// </summary>
		public static bool IsInactiveJob(Connection connection, decimal jobNumber)
		{
			return MiddleMan.RecordIsInactive(connection, "actrec", jobNumber.ToString(), "recnum");
		}

		#endregion
	}
}
