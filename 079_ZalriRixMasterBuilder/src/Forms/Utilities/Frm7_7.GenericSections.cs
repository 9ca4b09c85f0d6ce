using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	/// <summary>
	/// Whose contacts CreateGridData_Contacts lists.
	/// </summary>
	internal enum ContactsOwner
	{
		Job,
		Client,
		Vendor
	}

	partial class Frm7_7 : VbxForm
	{
		string formBasicCaption;

		// The sections of the report on display, in the order they were added.
		List<UserActivityTable> UserActivityTables = new List<UserActivityTable>();

		// The row picked for View Record / View Change: the tables from the grid's tag, the
		// record key from column 1 and the audit ID from the last column.
		string SelectedItemDataTable = string.Empty;
		string SelectedItemDrillTable = string.Empty;
		string SelectedItemRecord = string.Empty;
		string SelectedItemID = string.Empty;

		bool OnlyShowActivityTablesWithRecords;

		// Names already read, by record number, so each is read once per window.
		Dictionary<decimal, string> AccountNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> DepartmentNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> JobNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> ClientNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> VendorNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> CostCodeNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> EmployeeNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> PayrollCalculationNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> PaygroupNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> UnionNames = new Dictionary<decimal, string>();
		Dictionary<decimal, string> EquipmentNames = new Dictionary<decimal, string>();

		// Accounting period descriptions by "year,period".
		Dictionary<string, string> PeriodDescriptions = new Dictionary<string, string>();

		// The payrec fields the payroll compute writes (5-2-3).
		static readonly string[] PayrollComputeFields = { "netpay", "dedttl", "addttl", "cmpgrs", "cmpwge", "ytdnet", "ytdgrs" };

		// The eqpmnt fields that processing writes rather than the user: hours and miles from
		// equipment costs, last period processed, next payment date, and the balances.
		static readonly string[] EquipmentProcessingFields = { "ttlhrs", "ttlmls", "lstprd", "nxtpay", "begcap", "begdep", "beglon", "capend", "depend", "lonend" };

		/// <summary>
		/// Ledger transactions (lgrtrn) of one source as a section: Record#, Transaction#, the payee
		/// when asked for, date, description, amount and period.
		/// </summary>
		private void CreateActivitySectionForGenericTransactions(List<AuditRecord> records, string headerText, bool includePayeeColumn)
		{
			List<string> inserts = new List<string>();
			List<string> mods = new List<string>();
			List<string> voidsDeletes = new List<string>();

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (AuditRecord record in records)
				{
					if (record.Action == "Insert")
						CreateGridData_GenericTransactions(connection, ref inserts, record.AfterAction, record.Modified, record.AuditID, includePayeeColumn);
					else if (record.Action == "Modify")
						CreateGridData_GenericTransactions(connection, ref mods, record.AfterAction, record.Modified, record.AuditID, includePayeeColumn);
					else
						CreateGridData_GenericTransactions(connection, ref voidsDeletes, record.BeforeAction, record.Modified, record.AuditID, includePayeeColumn);
				}
			}

			string format = includePayeeColumn ? ">Record#|<Transaction#|<Payee|<Date|<Description|>Amount|<Period" : ">Record#|<Transaction#|<Date|<Description|>Amount|<Period";
			AddGenericActivitySection(headerText, format, inserts, mods, voidsDeletes);
		}

		/// <summary>
		/// Ledger payments (lgrtrn) of one source as a section: Record#, the cash account, check#,
		/// date, payee, description, amount and period.
		/// </summary>
		private void CreateActivitySectionForGenericPayments(List<AuditRecord> records, string headerText)
		{
			List<string> inserts = new List<string>();
			List<string> mods = new List<string>();
			List<string> voidsDeletes = new List<string>();

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (AuditRecord record in records)
				{
					if (record.Action == "Insert")
						CreateGridData_GenericPayments(connection, ref inserts, record.AfterAction, record.Modified, record.AuditID);
					else if (record.Action == "Modify")
						CreateGridData_GenericPayments(connection, ref mods, record.AfterAction, record.Modified, record.AuditID);
					else
						CreateGridData_GenericPayments(connection, ref voidsDeletes, record.BeforeAction, record.Modified, record.AuditID);
				}
			}

			AddGenericActivitySection(headerText, ">Record#|>Account#|<Account Name|<Check#|<Date|<Payee|<Description|>Amount|<Period", inserts, mods, voidsDeletes);
		}

		/// <summary>
		/// Ledger deposits (lgrtrn) of one source as a section: Record#, the cash account,
		/// deposit#, date, the client for client receipts, description, amount and period.
		/// </summary>
		private void CreateActivitySectionForGenericDeposits(List<AuditRecord> records, string headerText, bool isClientReceipt)
		{
			List<string> inserts = new List<string>();
			List<string> mods = new List<string>();
			List<string> voidsDeletes = new List<string>();

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (AuditRecord record in records)
				{
					List<string> gridData = record.Action == "Insert" ? inserts : record.Action == "Modify" ? mods : voidsDeletes;
					Dictionary<string, string> recordAction = record.Action == "Insert" || record.Action == "Modify" ? record.AfterAction : record.BeforeAction;
					if (isClientReceipt)
						CreateGridData_GenericDeposits_WithClientName(connection, ref gridData, recordAction, record.Modified, record.AuditID);
					else
						CreateGridData_GenericDeposits(connection, ref gridData, recordAction, record.Modified, record.AuditID);
				}
			}

			string format = isClientReceipt ? ">Record#|>Account#|<Account Name|<Deposit#|<Date|<Client|<Description|>Amount|<Period" : ">Record#|>Account#|<Account Name|<Deposit#|<Date|<Description|>Amount|<Period";
			AddGenericActivitySection(headerText, format, inserts, mods, voidsDeletes);
		}

		private void AddGenericActivitySection(string headerText, string gridFormatStringBase, List<string> inserts, List<string> mods, List<string> voidsDeletes)
		{
			if (OnlyShowActivityTablesWithRecords == false || inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)
			{
				UserActivityTable activityTable = InitializeNewActivityTable("lgrtrn", "lgrtrn", headerText, "Entered", "Modified", "Voided", gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, inserts, mods, voidsDeletes);
			}
		}

		/// <summary>
		/// True when the edit changed payroll compute fields only.
		/// </summary>
		private bool IsPayrollRecordChangeDueToPayrollCompute(AuditRecord record)
		{
			return ChangesOnlyFields(record, PayrollComputeFields);
		}

		/// <summary>
		/// True when the edit changed processing fields only.
		/// </summary>
		private bool IsEquipmentRecordChangeDueToAccountingProcessing(AuditRecord record)
		{
			return ChangesOnlyFields(record, EquipmentProcessingFields);
		}

		/// <summary>
		/// True when at least one field changed and every changed field is one of the given ones.
		/// </summary>
		private static bool ChangesOnlyFields(AuditRecord record, string[] fields)
		{
			bool anyChange = false;
			foreach (string key in record.BeforeAction.Keys)
			{
				string after;
				if (record.AfterAction.TryGetValue(key, out after) && after == record.BeforeAction[key])
					continue;

				if (Array.IndexOf(fields, key.ToLowerInvariant()) < 0)
					return false;

				anyChange = true;
			}
			return anyChange;
		}
	}
}
