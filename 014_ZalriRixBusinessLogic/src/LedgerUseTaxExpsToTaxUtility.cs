using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Application;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.Tax;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Foundation;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.SharedWithWebApi;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.BusinessLogic
{
	public static partial class Ledger
	{
		#region “Post Use Tax Expense” feature

		/// <summary>
		/// Record an account problem for a category, joining category names when the account is already listed.
		/// </summary>
		private static void AddAccountError(Dictionary<decimal, string> errorList, decimal account, string category)
		{
			string existing;
			errorList[account] = errorList.TryGetValue(account, out existing) ? existing + " and " + category : category;
		}

		/// <summary>
		/// Ensure that the set Ledger Setup U5 account to which Use tax is posted is a proper account and that expense
		/// posting accounts are also resolved if specified.
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="wipExpense"></param>
		/// <param name="directExpense"></param>
		/// <param name="overheadExpense"></param>
		/// <param name="equipmentExpense"></param>
		/// <param name="onlyErrorMissingAccount">True if the only error condition found was that a required
		/// Use Tax expense account or the Use Tax payable account from Ledger Setup is setup
		/// as an error.</param>
		/// <param name="errorMessage"></param>
		/// <returns>True if problems found.</returns>
		public static bool VerifiedUseTaxPostingAccounts(Transaction transaction, decimal wipExpense,
			decimal directExpense, decimal overheadExpense, decimal equipmentExpense, out bool onlyErrorMissingAccount,
			out string errorMessage)
		{
			bool retValue = true;
			errorMessage = "";
			onlyErrorMissingAccount = false;

			// Track errors in two ways so we can format the alert message.
			Dictionary<decimal, string> errorListMissingAccounts = new Dictionary<decimal, string>();
			Dictionary<decimal, string> errorListInvalidSubsOrDepts = new Dictionary<decimal, string>();
			List<string> errorRequiredAccountNotSet = new List<string>();  // Ledger Setup account not set.

			// The payable account is always checked, whatever the setup flag and expense amounts
			// are.
			if (LedgerProps.UseTaxPayable == 0) // Make sure that the payable account is setup correctly.
			{
				errorRequiredAccountNotSet.Add("Use Tax Payable");
			}
			else if (!MiddleMan.RecordExists(transaction, "LgrAct", LedgerProps.UseTaxPayable.ToString(), "recnum"))
			{
				errorListMissingAccounts.Add(LedgerProps.UseTaxPayable, "Use Tax Payable");
			}
			// Expense accounts are only checked when the setup flag is 1. A category is only
			// checked when its amount is non-zero, positive or negative.
			if (LedgerProps.RequireUseTaxExpensePostingAccounts == 1)
			{
				// If expenses in that category, make sure that the associated account is setup correctly.
				if (Math.Abs(wipExpense) > 0)
				{
					if (LedgerProps.UseTaxWIP == 0)
					{
						errorRequiredAccountNotSet.Add("Use Tax WIP");
					}
					else if (!MiddleMan.RecordExists(transaction, "LgrAct", LedgerProps.UseTaxWIP.ToString(), "recnum"))
					{ AddAccountError(errorListMissingAccounts, LedgerProps.UseTaxWIP, "Use Tax WIP"); }
					else
					{
						// A non-zero subact value marks an account that tracks subaccounts. Such
						// accounts are rejected for Use Tax expense posting.
						if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact",
							LedgerProps.UseTaxWIP.ToString(), "recnum")) != 0)
						{ AddAccountError(errorListInvalidSubsOrDepts, LedgerProps.UseTaxWIP, "Use Tax WIP"); }
					}
				}
				if (Math.Abs(directExpense) > 0)
				{
					if (LedgerProps.UseTaxDirectCost == 0)
					{
						errorRequiredAccountNotSet.Add("Use Tax Direct Cost");
					}
					else if (!MiddleMan.RecordExists(transaction, "LgrAct", LedgerProps.UseTaxDirectCost.ToString(), "recnum"))
					{ AddAccountError(errorListMissingAccounts, LedgerProps.UseTaxDirectCost, "Use Tax Direct Cost"); }
					else
					{
						if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact",
							LedgerProps.UseTaxDirectCost.ToString(), "recnum")) != 0)
						{ AddAccountError(errorListInvalidSubsOrDepts, LedgerProps.UseTaxDirectCost, "Use Tax Direct Cost"); }
					}
				}
				if (Math.Abs(overheadExpense) > 0)
				{
					if (LedgerProps.UseTaxOverheadCost == 0)
					{ errorRequiredAccountNotSet.Add("Use Tax Overhead Cost"); }
					else if (!MiddleMan.RecordExists(transaction, "LgrAct", LedgerProps.UseTaxOverheadCost.ToString(),
						"recnum"))
					{ AddAccountError(errorListMissingAccounts, LedgerProps.UseTaxOverheadCost, "Use Tax Overhead Cost"); }
					else
					{
						if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact",
							LedgerProps.UseTaxOverheadCost.ToString(), "recnum")) != 0)
						{ AddAccountError(errorListInvalidSubsOrDepts, LedgerProps.UseTaxOverheadCost, "Use Tax Overhead Cost"); }
					}
				}

				if (Math.Abs(equipmentExpense) > 0)
				{
					if (LedgerProps.UseTaxEquipmentCost == 0)
					{
						errorRequiredAccountNotSet.Add("Use Tax Eqipment Cost");
					}
					else if (!MiddleMan.RecordExists(transaction, "LgrAct", LedgerProps.UseTaxEquipmentCost.ToString(), "recnum"))
					{ AddAccountError(errorListMissingAccounts, LedgerProps.UseTaxEquipmentCost, "Use Tax Eqipment Cost"); }
					else
					{
						if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact",
							LedgerProps.UseTaxEquipmentCost.ToString(), "recnum")) != 0)
						{ AddAccountError(errorListInvalidSubsOrDepts, LedgerProps.UseTaxEquipmentCost, "Use Tax Eqipment Cost"); }
					}
				}
			}

			// Create alert message showing problems
			if (errorRequiredAccountNotSet.Count > 0 || errorListMissingAccounts.Count > 0 ||
				errorListInvalidSubsOrDepts.Count > 0)
			{
				string separator = string.Empty;
				if (errorRequiredAccountNotSet.Count > 0)
				{
					errorMessage = "Missing required posting ";
					string tempStr = "account";
					if (errorRequiredAccountNotSet.Count > 1)
					{ tempStr = "accounts"; }
					errorMessage += tempStr + " for ";
					foreach (string messageStr in errorRequiredAccountNotSet)
					{
						errorMessage += separator + messageStr;
						// Later names follow ", and ", which gives "A, and B, and C".
						separator = ", and ";
					}
					errorMessage += ". The posting " + tempStr + " must be added in menu 1-8 General Ledger Setup.";
					// The blank line separates this paragraph from any account messages that
					// follow.
					separator = CrtLnf + CrtLnf;

					// This flag is true only when every problem found is a setup account left
					// unset.
					if (errorListMissingAccounts.Count == 0 && errorListInvalidSubsOrDepts.Count == 0)
					{ onlyErrorMissingAccount = true; }
				}
				foreach (KeyValuePair<decimal, string> kvp in errorListMissingAccounts)
				{
					errorMessage += separator + "Posting account " + kvp.Key.ToString();
					errorMessage += " is designated in Ledger Setup for " + kvp.Value + " but not found in the chart of accounts.";
					separator = CrtLnf + CrtLnf;
				}
				foreach (KeyValuePair<decimal, string> kvp in errorListInvalidSubsOrDepts)
				{
					errorMessage += separator + "Posting account " + kvp.Key.ToString();
					errorMessage += " is designated in Ledger Setup for " + kvp.Value + " to have subaccount or departments which are not allowed for Use Tax expense posting.";
					separator = CrtLnf + CrtLnf;
				}

				// Returns false when any problem was collected and true when none was.
				return false;
			}

			return retValue;
		}

		/// <summary>
		/// Get the sum of the transaction expense posting lines for Use Tax accounts for Inventory,Direct, Overhead, and Equipment
		/// and get the expense posting for the remaining Use Tax amount according the the overhead expense account.
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="parentRecord"></param>
		/// <param name="invoiceTotal"></param>
		/// <param name="useTaxWIPExpense"></param>
		/// <param name="useTaxDirectExpense"></param>
		/// <param name="useTaxOverheadExpense"></param>
		/// <param name="useTaxEquipmentExpense"></param>
		private static void GetTransactionExpensePosting(Transaction transaction, decimal parentRecord,
			decimal invoiceTotal, out decimal useTaxWIPExpense, out decimal useTaxDirectExpense,
			out decimal useTaxOverheadExpense, out decimal useTaxEquipmentExpense)
		{
			useTaxWIPExpense = GetTransactionExpenseByAccountType(transaction, parentRecord, 3);
			useTaxDirectExpense = GetTransactionExpenseByAccountType(transaction, parentRecord, 13);
			useTaxEquipmentExpense = GetTransactionExpenseByAccountType(transaction, parentRecord, 14);
			// Overhead is whatever remains of the invoice total once the other three sums are
			// removed. Example: a total of 1000 with WIP 600, direct 0 and equipment 100 gives
			// overhead 300. This sum therefore takes in every line that is not of those three
			// account types.
			useTaxOverheadExpense = invoiceTotal - (useTaxWIPExpense + useTaxDirectExpense + useTaxEquipmentExpense);
		}

		/// <summary>
		/// Given the total expenses for Direct, Inventory, Overhead, and Equipment for a transaction, spread the Use Tax collected,
		/// "useTaxAmount", for each of the expense categories and return the allocation in the parameters useTaxAmountDirect,
		/// useTaxAmountInventory, useTaxAmountOverhead, and useTaxAmountEquipment.
		/// </summary>
		/// <param name="useTaxAmount"></param>
		/// <param name="transactionWIPExpense"></param>
		/// <param name="transactionDirectExpense"></param>
		/// <param name="transactionOverheadExpense"></param>
		/// <param name="transactionEquipmentExpense"></param>
		/// <param name="useTaxWIPExpense">Allocated Use Tax WIP Expense</param>
		/// <param name="useTaxDirectExpense">Allocated Use Tax Direct Expense</param>
		/// <param name="useTaxOverheadExpense">Allocated Use Tax Overhead Expense</param>
		/// <param name="useTaxEquipmentExpense">Allocated Use Tax Equipment Expense</param>
		public static void SpreadUseTaxExpensePosting(decimal useTaxAmount, decimal transactionWIPExpense,
			decimal transactionDirectExpense, decimal transactionOverheadExpense, decimal transactionEquipmentExpense,
			out decimal useTaxWIPExpense, out decimal useTaxDirectExpense,
			out decimal useTaxOverheadExpense, out decimal useTaxEquipmentExpense)
		{
			useTaxWIPExpense = 0;
			useTaxDirectExpense = 0;
			useTaxOverheadExpense = 0;
			useTaxEquipmentExpense = 0;

			// A zero tax amount, or all four categories at zero, leaves every share at zero.
			if (useTaxAmount != 0)
			{
				// Spread the tax expense by the category totals reported on the invoice.
				if (transactionWIPExpense != 0 || transactionDirectExpense != 0 || transactionOverheadExpense != 0 ||
						transactionEquipmentExpense != 0)
				{
					decimal transactionNonTaxTotal = transactionWIPExpense + transactionDirectExpense +
						transactionOverheadExpense + transactionEquipmentExpense;
					// Categories can be non-zero and still cancel to a zero total, for example a
					// debit of 100 against a credit of 100. All four shares then stay zero and no
					// division happens.
					if (transactionNonTaxTotal != 0)
					{
						// Each share is the category's fraction of the combined total, times the
						// tax. Example: tax 50.00 over WIP 600 and overhead 400 gives 30.00 and
						// 20.00.
						useTaxWIPExpense = (transactionWIPExpense * useTaxAmount) / transactionNonTaxTotal;
						useTaxDirectExpense = (transactionDirectExpense * useTaxAmount) / transactionNonTaxTotal;
						useTaxOverheadExpense = (transactionOverheadExpense * useTaxAmount) / transactionNonTaxTotal;
						useTaxEquipmentExpense = (transactionEquipmentExpense * useTaxAmount) / transactionNonTaxTotal;

						// Round the allocations
						useTaxWIPExpense = MBNumber.Rnd_Num(useTaxWIPExpense, 2);
						useTaxDirectExpense = MBNumber.Rnd_Num(useTaxDirectExpense, 2);
						useTaxOverheadExpense = MBNumber.Rnd_Num(useTaxOverheadExpense, 2);
						useTaxEquipmentExpense = MBNumber.Rnd_Num(useTaxEquipmentExpense, 2);

						// Force the allocated amounts to sum correctly to the useTaxAmount
						decimal expenseSum = useTaxWIPExpense + useTaxDirectExpense
							+ useTaxOverheadExpense + useTaxEquipmentExpense;

						// The rounded shares can miss the tax by a cent or so. The whole
						// difference goes to the first non-zero share, checked in the order WIP,
						// direct, equipment, overhead. Example: 10.00 spread over three equal
						// non-zero categories gives 3.33 each, a sum of 9.99, so WIP becomes 3.34.
						if (expenseSum != useTaxAmount)
						{
							if (Math.Abs(useTaxWIPExpense) > 0)
							{
								useTaxWIPExpense += (useTaxAmount - expenseSum);
							}
							else if (Math.Abs(useTaxDirectExpense) > 0)
							{
								useTaxDirectExpense += (useTaxAmount - expenseSum);
							}
							else if (Math.Abs(useTaxEquipmentExpense) > 0)
							{
								useTaxEquipmentExpense += (useTaxAmount - expenseSum);
							}
							else if (Math.Abs(useTaxOverheadExpense) > 0)
							{
								useTaxOverheadExpense += (useTaxAmount - expenseSum);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Read the transaction line expense values, summing up non-tax amounts for the accountType referenced.
		/// Debits are positive, credits are negative. Skip the sales tax.
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="parentRecord"></param>
		/// <param name="accountType"></param>
		/// <returns></returns>
		private static decimal GetTransactionExpenseByAccountType(Transaction transaction,
			decimal parentRecord, int accountType)
		{
			decimal result = 0;

			string readLine = "Select lgtnln.dbtamt,lgtnln.crdamt,lgtnln.dscrpt From lgtnln,lgract,lgtnln inner join " +
				"lgract on lgract.recnum = lgtnln.lgract Where lgtnln.recnum = " + parentRecord.ToString() + " And " +
				"lgract.acttyp = " + accountType.ToString();

			string[] consolidatedData = { "", "", "", "" };
			string isPurchase = string.Empty;

			RowData rd = MiddleMan.ReadData(transaction, readLine, true, out isPurchase, string.Empty, true, true);
			List<string> rowData = rd.GetFieldData();

			foreach (string row in rowData)
			{
				consolidatedData = MBString.ConvertToStringArray(row);
				// A line is left out when its description contains "SALES TAX" in any letter case.
				// The row array is read at indexes 1, 2 and 3 for debit, credit and description.
				// Debits add to the sum and credits subtract from it.
				if (consolidatedData[3].ToUpper().IndexOf("SALES TAX") == -1)    // Pick up any increases/decreases
				{ result += (MBString.Str_Num_Val(consolidatedData[1]) - MBString.Str_Num_Val(consolidatedData[2])); }
			}

			return result;
		}

		/// <summary>
		/// Post the Use Tax double/credit line off debit label of Contractor Invoice or Vendor Bill transaction where 
		/// a Use Tax expense is recorded.
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="parentRecord">lgthdr parent record of transaction</param>
		/// <param name="parentGuid">lgthdr guid</param>
		/// <param name="postingPeriod">lgthdr period</param>
		/// <param name="postingYear">lgthdr year</param>
		/// <param name="debitAmount">positive amount for debit</param>
		/// <param name="creditAmount">negative amount for credit</param>
		/// <param name="account">lgract recnum number</param>
		/// <param name="subaccount">subaccount for debit, not used for credit</param>
		/// <param name="expenseDescription">descriptive label for transaction line and for the account</param>
		/// <param name="taxDistrict">if greater than 0 the Use Tax amount is reported to the tax district</param>
		/// <param name="lineNumber">increments with each line</param>
		/// <returns></returns>
		private static bool PostUseTaxLine(Transaction transaction, decimal parentRecord, string parentGuid,
			int postingPeriod, int postingYear, decimal debitAmount, decimal creditAmount, decimal account,
			decimal subaccount, string expenseDescription, int taxDistrict, int lineNumber)
		{
			bool result = true;

			// Add lgtnln
			List<RecordDataInfo> dataList = new List<RecordDataInfo>();     // Child record data
			dataList.Add(new RecordDataInfo("_idref", parentGuid));
			dataList.Add(new RecordDataInfo("recnum", parentRecord.ToString()));
			dataList.Add(new RecordDataInfo("linnum", lineNumber.ToString()));
			// A non-zero debit amount selects the expense path. Any other call, including one
			// where both amounts are zero, is posted as the payable credit.
			if (Math.Abs(debitAmount) > 0)   // Debits are posted to designated expense account by category.
			{
				dataList.Add(new RecordDataInfo("dscrpt", "Use Tax " + expenseDescription + " Expense"));
				dataList.Add(new RecordDataInfo("dbtamt", debitAmount.ToString()));
				dataList.Add(new RecordDataInfo("subact", subaccount.ToString()));
			}
			else    // Credits are posted to the Use Tax Payable account from Ledger Setup.
			{
				dataList.Add(new RecordDataInfo("dscrpt", "Use Tax Payable"));
				dataList.Add(new RecordDataInfo("crdamt", creditAmount.ToString()));
				// Check if the Use Tax Payable account has subaccount tracking and if so, tax districts are required.
				if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "subact",
					account.ToString(), "recnum")) > 0)
				{
					// The tax district replaces the caller's subaccount. The later balance update
					// then posts to the district subaccount.
					subaccount = taxDistrict;
					Dictionary<string, string> criteraList = new Dictionary<string, string>();
					criteraList.Add("recnum", taxDistrict.ToString());
					criteraList.Add("ctract", LedgerProps.UseTaxPayable.ToString());
					// The subaccount is looked up by district number together with the Use Tax
					// Payable account, so it is only created once per payable account.
					if (!MiddleMan.RecordExists(transaction, "lgrsub", criteraList))
					{
						string shtnme = MiddleMan.GetField(transaction, "taxdst", "dstnme", taxDistrict.ToString(),
							"recnum");
						// The subaccount is created before the line is added, so a failure here
						// returns false without writing the line or updating any balance.
						if (!AddTaxDistrictSubaccount(transaction, taxDistrict.ToString(), shtnme,
							LedgerProps.UseTaxPayable.ToString()))
						{ return false; }
					}
					dataList.Add(new RecordDataInfo("subact", taxDistrict.ToString()));
				}
			}

			dataList.Add(new RecordDataInfo("lgract", account.ToString()));     // From main Ledger Setup
			MiddleMan.AddNewChildRecord(transaction, "lgtnln", dataList);

			// Add to lgract and lgract-sub batch postings as appropriate
			if (Math.Abs(debitAmount) > 0)   // Debits are posted to designated expense account by category.
			{
				GL.Dbs_Lgr_Upd(transaction, LedgerProps.LgrDed, account, debitAmount, postingPeriod, postingYear);
				// Subaccounts on expense debits are only updated when the expense posting accounts
				// are not required. When they are required, verification rejects any such account
				// that carries subaccounts.
				if (LedgerProps.RequireUseTaxExpensePostingAccounts == 0 && subaccount > 0)
				{
					GL.Dbs_Upd_Sub(transaction, LedgerProps.LgrDed, account, subaccount, debitAmount, postingPeriod, postingYear);
				}
			}
			else    // Credits are posted to the Use Tax Payable account from Ledger Setup.
			{
				GL.Dbs_Lgr_Upd(transaction, LedgerProps.LgrDed, account, creditAmount, postingPeriod, postingYear);
				if (subaccount > 0)
				{
					// The subaccount balance is posted against the Use Tax Payable account from
					// Ledger Setup, not the account parameter.
					GL.Dbs_Upd_Sub(transaction, LedgerProps.LgrDed, LedgerProps.UseTaxPayable, subaccount, creditAmount,
						postingPeriod, postingYear);
				}
			}

			return result;
		}

		/// <summary>
		/// Add a tax district subaccount to the Use Tax Payable account if it doesn't already exist.
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="taxDistricNumber">Tax District recnum</param>
		/// <param name="taxDistricName">Tax District Name</param>
		/// <param name="controlloingAccount">Ledger Setup Use Tax Payable account</param>
		/// <returns></returns>
		private static bool AddTaxDistrictSubaccount(Transaction transaction, string taxDistricNumber,
			string taxDistricName, string controlloingAccount)
		{
			List<RecordDataInfo> dataList = new List<RecordDataInfo>();     // Child record data
			dataList.Add(new RecordDataInfo("recnum", taxDistricNumber));
			dataList.Add(new RecordDataInfo("shtnme", taxDistricName));
			dataList.Add(new RecordDataInfo("lngnme", taxDistricName));
			dataList.Add(new RecordDataInfo("ctract", controlloingAccount));
			string parentGuid = string.Empty;
			MiddleMan.AddNewParentRecord(transaction, "lgrsub", dataList, out parentGuid);

			// Don't need to track balances for subaccounts used for reporting purposes.

			return true;
		}

		/// <summary>
		/// Using the Options menu selection, "Set Use Tax Expense Account for Inventory," get the overhead expense
		/// account used for expensing Use Tax for inventory.
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="accountNumber"></param>
		/// <param name="subaccountNumber"></param>
		/// <param name="errorMessage"></param>
		private static void GetUseTaxExpenseAccountForInventory(Transaction transaction, out decimal accountNumber,
			out decimal subaccountNumber, out string errorMessage)
		{
			string useTaxPostingAccountAndSubaccountForInventory = "USETAXACCOUNTFORINVENTORY";
			// The name is padded to 150 characters and uppercased, because the lookup compares
			// against that form.
			useTaxPostingAccountAndSubaccountForInventory =
				MBString.Str_Pad_Wrd(useTaxPostingAccountAndSubaccountForInventory, 150, false).ToUpper();
			string valuesInField = MiddleMan.GetField(transaction,
				"MscDta", "DtaLin", useTaxPostingAccountAndSubaccountForInventory, "dtanme");
			// The stored value holds the account before the first comma and the subaccount after
			// it.
			accountNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref valuesInField, ","));
			subaccountNumber = MBString.Str_Num_Val(valuesInField);

			errorMessage = string.Empty;
			if (accountNumber > 0)
			{
				if (MiddleMan.RecordExists(transaction, "lgract", accountNumber.ToString(), "recnum"))
				{
					// Must be an overhead expense account.
					string accountValues = MiddleMan.GetField(transaction, "lgract",
						"acttyp,subact", accountNumber.ToString(), "recnum");
					// The two fields come back tab-separated, in the order requested.
					int accountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accountValues, "\t"));
					bool SubactedAccount =
							MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accountValues, "\t")) > 0;
					// Only an overhead expense account is accepted.
					if (accountType == 15) // AccountType.Overhead
					{
						if (SubactedAccount)
						{
							if (subaccountNumber > 0)
							{
								// Verify subaccount exists.
								Dictionary<string, string> criteria = new Dictionary<string, string>
								{ {"recnum", subaccountNumber.ToString()}, {"ctract", accountNumber.ToString()} };
								// The subaccount must belong to this account, not just exist.
								if (!MiddleMan.RecordExists(transaction, "lgrsub", criteria))
								{
									char bullet = System.Convert.ToChar(8226);
									errorMessage = "The subaccount specified for posting Use Tax for inventory " +
									"does not exist.\n\nDo one of the following:\n\n" + bullet + "  On the Options menu, " +
									"select ‘Set Use Tax Expense Account for Inventory,’ and then enter a valid subaccount." +
									"\n\n" + bullet + "  Enter a different overhead expense account for posting the Use Tax." +
									"\n\nThen save the invoice.";
									// Every error path zeroes both outputs, so a caller can test
									// for an account number of 0.
									accountNumber = 0;
									subaccountNumber = 0;
									return;
								}
							}
							else
							{
								errorMessage = "Account " + accountNumber.ToString() + ", specified for posting Use Tax expense " +
									"for inventory, requires a subaccount which has not been specified.\n\n" +
									"On the Options menu, select ‘Set Use Tax Expense Account for Inventory,’ and then enter a valid subaccount. " +
									"Then save this invoice.";
								accountNumber = 0;
								subaccountNumber = 0;
								return;
							}
						}
						else    // No need for designated subaccount.
						{ subaccountNumber = 0; }
					}
					else
					{
						errorMessage = "Account " + accountNumber.ToString() + ", specified for posting Use Tax expense " +
							"for inventory, is not an overhead expense account.\n\nOn the Options menu, select ‘Set Use Tax Expense " +
							"Account for Inventory,’ and then enter an overhead expense account. Then, save this invoice.";
						accountNumber = 0;
						subaccountNumber = 0;
						return;
					}
				}
				else
				{
					errorMessage = "Account " + accountNumber.ToString() + ", specified for posting Use Tax expense " +
						"for inventory, does not exist.\n\nOn the Options menu, select ‘Set Use Tax Expense Account for Inventory,’ " +
						"and then enter an overhead expense account. Then, save this invoice.";
					accountNumber = 0;
					subaccountNumber = 0;
					return;
				}
			}
			else
			{
				// An unset or non-positive account number also ends here.
				errorMessage = "You need to specify an expense account for posting Use Tax for inventory.\n\nOn the Options menu, " +
					"select ‘Set Use Tax Expense Account for Inventory,’ and then enter an overhead expense account. Then, save this invoice.";
				accountNumber = 0;
				subaccountNumber = 0;
			}
		}
		#endregion

		public static string CrtLnf = "\r\n";
	}
}
