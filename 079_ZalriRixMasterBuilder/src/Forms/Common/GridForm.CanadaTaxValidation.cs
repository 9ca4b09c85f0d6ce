/*
 * Validates a Canadian sales tax setup grid before saving, and provides the grid form's menu and
 * editor handlers for department subaccounts, exports, undo and key handling.
 * ValidateCanadaSalesTaxSetup reads each grid row into a CanadaSalesTaxSetup and checks rates and
 * provinces as it goes. It then hands account collections to the helper validators, which stop at
 * the first problem, select the offending cell and show a message. Account lists are kept as
 * "account<tab>row" strings, so the helpers split each entry back into an account number and a
 * row. Once every check passes, rows whose rates differ from
 * canadaSalesTaxSetupValidationListDisplayed trigger a warning listing recurring records that use
 * that tax code.
 */
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PelraRo.Entitlement.Interfaces;
using NorveTor.SQL.Exceptions;
using PelraRo.HostingFramework.Proxy;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.DataAccess;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	partial class GridForm
	{
		/// <summary>
		/// Returns false at the first failed rule, after showing a message and usually moving the
		/// grid cursor to the cell. With lastRow of 0 or less nothing is checked and true is
		/// returned. Row 0 holds the headers, so data rows run 1 to lastRow. The columns read are:
		/// 1 record number, 3 province, 4 primary flag, 5 GST, 6 PST, 8 HST and 9 RITC rates, and
		/// 10 to 14 the five posting accounts.
		/// </summary>
		private bool ValidateCanadaSalesTaxSetup(NorveTor.SQL.Connection connection, int lastRow)
		{
			if (lastRow > 0)
			{
				// Keyed by PST collected account, with the last row that used it as the value; a
				// repeated account keeps only its latest row.
				Dictionary<decimal, int> postingAccountCollection = new Dictionary<decimal, int>();
				List<string> gstHstCollectedAccountCollection = new List<string>();
				List<string> gstHstPaidAccountCollection = new List<string>();
				List<string> qstPaidAccountCollection = new List<string>();
				List<CanadaSalesTaxSetup> canadaSalesTaxSetupValidationList = new List<CanadaSalesTaxSetup>();

				int pstCollectedAccountColumn = 10;
				int gstHstCollectedAccountColumn = 11;
				int gstHstPaidAccountColumn = 12;
				int qstPaidAccountColumn = 13;
				int ritcPaidAccountColumn = 14;

				for (int row = 1; row <= lastRow; row++)
				{
					int recordNumber = (int)StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1));
					string province = Grid1.get_TextMatrix(row, 3);
					string isPrimaryCodeTextMatrix = Grid1.get_TextMatrix(row, 4);
					bool isPrimaryCode = false;
					// Only the first character counts, so "Yes" and "Y" are both primary, and an
					// empty cell is not.
					if (isPrimaryCodeTextMatrix.Length > 0)
					{
						isPrimaryCode = isPrimaryCodeTextMatrix.Substring(0, 1) == "Y";
					}
					decimal gstRate = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 5));
					decimal pstRate = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 6));
					decimal hstRate = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 8));

					decimal ritcRate = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 9));
					decimal pstCollectedAccount = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, pstCollectedAccountColumn));
					decimal gstHstCollectedAccount = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, gstHstCollectedAccountColumn));
					decimal gstHstPaidAccount = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, gstHstPaidAccountColumn));
					decimal qstPaidAccount = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, qstPaidAccountColumn));
					decimal ritcPaidAccount = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ritcPaidAccountColumn));

					// The comparison with "ZZ" ignores case. ZZ rows pass here and are left out of
					// the per-province checks below.
					if (!StringUtilities.MBString.IsCanadaAddress(province) && province.ToUpper() != "ZZ")
					{
						MBMessageBox.mbMsgBox("Unable to save. Province entry on row# " + row.ToString() + " is not a proper Canadian province abbreviation.");
						Grid1.Row = row;
						Grid1.Col = 1;
						return false;
					}

					CanadaSalesTaxSetup salesTaxSetup = new CanadaSalesTaxSetup(
						recordNumber,
						row,
						province,
						isPrimaryCode,
						gstRate,
						pstRate,
						hstRate,
						pstCollectedAccount,
						gstHstCollectedAccount,
						gstHstPaidAccount,
						qstPaidAccount,
						ritcPaidAccount);

					// The row joins the list before its own checks run, so the province-uniqueness
					// helper also sees it. That helper filters on a different province, so a row
					// never conflicts with itself.
					canadaSalesTaxSetupValidationList.Add(salesTaxSetup);

					// Only the first failing rule in this chain is reported. For example, GST 5
					// with HST 13 fails the first branch. GST 0, HST 13 and PST 7 fails the
					// second. PST 7 with a PST Collected Account of 0 fails the third.
					if (hstRate > 0 && gstRate > 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Row# " + row.ToString() + " has rates for both GST and HST. You need to enter a rate for either GST or HST.");
						return false;
					}
					else if (hstRate > 0 && pstRate > 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Tax rate structure on row# " + row.ToString() + " is not valid. Enter rates for GST and PST, or enter a rate for only GST, or enter a rate for only HST.");
						return false;
					}
					else if (pstRate > 0 && pstCollectedAccount == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Row# " + row.ToString() + " requires a PST Collected Account.");
						return false;
					}
					else if (ritcRate > 0 && ritcPaidAccount == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Row# " + row.ToString() + " requires a RITC Paid Account.");
						return false;
					}

					// PST accounts may repeat within one province, which the later consistency
					// check needs, but not across provinces.
					if (pstCollectedAccount > 0)
					{
						if (!ValidateUniqueToProvincePSTPositngAccount(canadaSalesTaxSetupValidationList, salesTaxSetup, pstCollectedAccountColumn))
							return false;
						postingAccountCollection[pstCollectedAccount] = row;
					}

					// This runs for every row, including accounts of 0. Column 11 tells the helper
					// not to compare against its own collected list, so one collected account may
					// appear on several rows.
					if (!ValidateUniquePostingAccount(gstHstCollectedAccount, row, gstHstCollectedAccountColumn, gstHstCollectedAccountCollection, gstHstPaidAccountCollection))
						return false;
					// Stored as text, for example account 2100 on row 3 becomes "2100\t3".
					gstHstCollectedAccountCollection.Add(gstHstCollectedAccount + "\t" + row);

					// The paid account is checked against the collected and paid lists built so
					// far. For example, collected 2100 on row 1 followed by paid 2100 on row 2
					// fails here and names row 1.
					if (!ValidateUniquePostingAccount(gstHstPaidAccount, row, gstHstPaidAccountColumn, gstHstCollectedAccountCollection, gstHstPaidAccountCollection))
						return false;
					gstHstPaidAccountCollection.Add(gstHstPaidAccount + "\t" + row);

					// Only non-zero QST paid accounts are validated and collected. The helper also
					// restricts them to province QC.
					if (qstPaidAccount > 0)
					{
						if (!ValidateQSTPaidAccount(connection, canadaSalesTaxSetupValidationList, salesTaxSetup, qstPaidAccountColumn))
							return false;
						qstPaidAccountCollection.Add(qstPaidAccount + "\t" + row);
					}

				}

				// This runs after the loop, so QST paid accounts are compared with the PST
				// collected accounts of every row, including rows below them.
				if (!ValidateQSTPaidNotInPSTCollected(canadaSalesTaxSetupValidationList, qstPaidAccountCollection, qstPaidAccountColumn))
					return false;

				// The subaccount checks use the connection for one lookup per collected entry. The
				// GST/HST helper is reused for the QST list because that list uses the same
				// "account<tab>row" format.
				if (!ValidateSubaccountValueForPostingAccounts(connection, postingAccountCollection, pstCollectedAccountColumn))
					return false;

				if (!ValidateSubaccountValueForGSTHSTPostingAccounts(connection, gstHstCollectedAccountCollection, gstHstCollectedAccountColumn))
					return false;

				if (!ValidateSubaccountValueForGSTHSTPostingAccounts(connection, gstHstPaidAccountCollection, gstHstPaidAccountColumn))
					return false;

				if (!ValidateSubaccountValueForGSTHSTPostingAccounts(connection, qstPaidAccountCollection, qstPaidAccountColumn))
					return false;


				// Distinct provinces other than ZZ. Contains compares with case, so differently
				// cased entries count as separate provinces.
				List<string> provinceList = new List<string>();
				foreach(CanadaSalesTaxSetup salesTaxSetupLine in canadaSalesTaxSetupValidationList)
				{
					if (salesTaxSetupLine.Province.ToUpper() != "ZZ" && !provinceList.Contains(salesTaxSetupLine.Province))
						provinceList.Add(salesTaxSetupLine.Province);
				}

				string primaryCodeFieldHeader = Grid1.get_TextMatrix(0, 4);

				foreach(string province in provinceList)
				{
					// Where is deferred, so Count() and the foreach below each run the filter
					// again over the list.
					var provinceLineSet = canadaSalesTaxSetupValidationList.Where(setupRecord => setupRecord.Province == province && setupRecord.IsPrimaryCode == true);
					int primaryRowsForProvince = provinceLineSet.Count();
					// A province must have exactly one primary row. For example, two ON rows both
					// flagged Y fail the second branch, and none flagged fails the first.
					if (primaryRowsForProvince == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Each province needs to have one and only one row with " + primaryCodeFieldHeader + " set to 'Yes'. The province " + province + " has no row set as the primary tax code.");
						return false;
					}
					else if (primaryRowsForProvince > 1)
					{
						MBMessageBox.mbMsgBox("Unable to save. Each province needs to have one and only one row with " + primaryCodeFieldHeader + " set to 'Yes'. The province " + province + " has multiple rows set as the primary tax code.");
						return false;
					}

					// After the count check this loop runs once. Every non-primary row of the
					// province must match the primary row on all five posting accounts.
					foreach (CanadaSalesTaxSetup setupLine in provinceLineSet)
					{
						var provincalAccountConflicts = canadaSalesTaxSetupValidationList
							.Where(setup => setup.Province == province && setup.IsPrimaryCode == false && 
											(setup.PSTCollectedAccount != setupLine.PSTCollectedAccount || setup.GSTHSTCollectedAccount != setupLine.GSTHSTCollectedAccount ||
											setup.GSTHSTPaidAccount != setupLine.GSTHSTPaidAccount || setup.QSTPaidAccount != setupLine.QSTPaidAccount ||
											setup.RITCPaidAccount != setupLine.RITCPaidAccount));
						if (provincalAccountConflicts.Count() > 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. A province needs to use the same posting account on each row for a particular type of tax. Account entries for the province " + province + " are not valid.");
							return false;
						}
					}
				}

				// These are only warnings and do not block the save. For each entry in
				// canadaSalesTaxSetupValidationListDisplayed, rows with the same record number
				// whose GST, PST or HST rate now differs trigger WarnRateChangeForRecurring with
				// that record number.
				foreach (CanadaSalesTaxSetup setupLineAtDisplayTime in canadaSalesTaxSetupValidationListDisplayed)
				{
					var taxCodeRates = canadaSalesTaxSetupValidationList
						.Where(setupRecord => setupRecord.RecordNumber == setupLineAtDisplayTime.RecordNumber
											&& (setupRecord.GSTRate != setupLineAtDisplayTime.GSTRate
												|| setupRecord.PSTRate != setupLineAtDisplayTime.PSTRate
												|| setupRecord.HSTRate != setupLineAtDisplayTime.HSTRate));
					if (taxCodeRates.Count() > 0)
					{
						foreach (var changedRecordData in taxCodeRates)
						{
							WarnRateChangeForRecurring(changedRecordData.RecordNumber);
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Rejects an account that already appears in another column's list, reporting the other
		/// row. The column number chooses which lists are skipped: 11 skips the collected list and
		/// 12 skips the paid list, so a column is never compared with its own entries. Any other
		/// column, such as 13, is checked against both lists.
		/// </summary>
		private bool ValidateUniquePostingAccount(decimal accountNumber, int row, int column, List<string> gstHstCollectedAccounts, List<string> gstHstPaidAccounts)
		{
			// A leading "* " is removed from the header for the message, for example "* GST/HST
			// Paid Account" becomes "GST/HST Paid Account". The other helpers do the same.
			string fieldHeader = Grid1.get_TextMatrix(0, column);
			if (fieldHeader.Length > 2 && fieldHeader.StartsWith("* "))
				fieldHeader = fieldHeader.Substring(2);

			string uniquePostingAccountMessage = "The account specified in the sales tax setup cannot be used in other account columns in this grid,";

			if (column != 11)
			{
				int otherRow = 0;
				if (GSTHSTAccountListContainsAccount(accountNumber, gstHstCollectedAccounts, out otherRow))
				{
					Grid1.Row = row;
					Grid1.Col = column;
					MBMessageBox.mbMsgBox("Unable to save. " + uniquePostingAccountMessage + " but the " + fieldHeader + " on row " + row + " has also been specified for the GST/HST Collected Account on row " + otherRow + ".");
					return false;
				}
			}

			if (column != 12)
			{
				int otherRow = 0;
				if (GSTHSTAccountListContainsAccount(accountNumber, gstHstPaidAccounts, out otherRow))
				{
					Grid1.Row = row;
					Grid1.Col = column;
					MBMessageBox.mbMsgBox("Unable to save. " + uniquePostingAccountMessage + " but the " + fieldHeader + " on row " + row + " has also been specified for the GST/HST Paid Account on row " + otherRow + ".");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Fails if any row of a different province already uses this row's PST collected account.
		/// The loop returns on its first match, so only the earliest such row in the list is
		/// reported.
		/// </summary>
		private bool ValidateUniqueToProvincePSTPositngAccount(List<CanadaSalesTaxSetup> canadaSalesTaxSetupValidationList, CanadaSalesTaxSetup canadaSalesTaxSetup, int column)
		{
			string fieldHeader = Grid1.get_TextMatrix(0, column);
			if (fieldHeader.Length > 2 && fieldHeader.StartsWith("* "))
				fieldHeader = fieldHeader.Substring(2);

			string uniquePostingAccountMessage = "Each " + fieldHeader + " specified in the sales tax setup needs to be unique to a province,";

			var conflictingRowInProvinces = canadaSalesTaxSetupValidationList.Where(setupRecord => setupRecord.Province != canadaSalesTaxSetup.Province && setupRecord.PSTCollectedAccount == canadaSalesTaxSetup.PSTCollectedAccount);
			foreach (var conflictingRow in conflictingRowInProvinces)
			{
				Grid1.Row = canadaSalesTaxSetup.RowNumber;
				Grid1.Col = column;
				MBMessageBox.mbMsgBox("Unable to save. " + uniquePostingAccountMessage + " but the " + fieldHeader + " on row " + canadaSalesTaxSetup.RowNumber + " has also been specified for the PST Collected Account on row " + conflictingRow.RowNumber + ".");
				return false;
			}

			return true;
		}

		/// <summary>
		/// The province test is case-sensitive and requires exactly "QC". The account's acttyp is
		/// then read from lgract by record number and must be 2 or 4 through 8. For example, 3 or 9
		/// is rejected with the asset or liability message.
		/// </summary>
		private bool ValidateQSTPaidAccount(NorveTor.SQL.Connection connection, List<CanadaSalesTaxSetup> canadaSalesTaxSetupValidationList, CanadaSalesTaxSetup canadaSalesTaxSetup, int column)
		{
			string fieldHeader = Grid1.get_TextMatrix(0, column);
			if (fieldHeader.Length > 2 && fieldHeader.StartsWith("* "))
				fieldHeader = fieldHeader.Substring(2);

			string invalidProvinceMessage = "The " + fieldHeader + " can only be specified for the province of Quebec.";

			if (canadaSalesTaxSetup.Province != "QC")
			{
				Grid1.Row = canadaSalesTaxSetup.RowNumber;
				Grid1.Col = column;
				MBMessageBox.mbMsgBox("Unable to save. " + invalidProvinceMessage);
				return false;
			}

			// If the lookup returns no number, Str_Num_Val is taken here to yield 0, which falls
			// outside the accepted range.
			int actionType = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract","acttyp", canadaSalesTaxSetup.QSTPaidAccount.ToString(), "recnum"));
			if (actionType < 2 || actionType > 8 || actionType == 3)
			{
				invalidProvinceMessage = "The " + fieldHeader + " specified in the sales tax setup needs to be in an asset or liability account type range, but not a WIP asset.";
				Grid1.Row = canadaSalesTaxSetup.RowNumber;
				Grid1.Col = column;
				MBMessageBox.mbMsgBox("Unable to save. " + invalidProvinceMessage);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Each "account&lt;tab&gt;row" entry is split into its account and its row. The method
		/// then fails if any setup row uses that account as its PST collected account. The row from
		/// the entry is the one selected and reported.
		/// </summary>
		private bool ValidateQSTPaidNotInPSTCollected(List<CanadaSalesTaxSetup> canadaSalesTaxSetupValidationList, List<string> accountCollection, int column)
		{
			string fieldHeader = Grid1.get_TextMatrix(0, column);
			if (fieldHeader.Length > 2 && fieldHeader.StartsWith("* "))
				fieldHeader = fieldHeader.Substring(2);

			string uniquePostingAccountMessage = "The account specified in the sales tax setup cannot be used in other account columns in this grid,";
			foreach (string columnRowRecord in accountCollection)
			{
				string dataStringInput = columnRowRecord;
				// As used here, Str_Nxt_Stx returns the text before the tab and leaves the rest,
				// the row, in dataStringInput.
				string accountNumber = StringUtilities.MBString.Str_Nxt_Stx(ref dataStringInput, "\t");
				int row = (int)StringUtilities.MBString.Str_Num_Val(dataStringInput);
				var conflictingRowInProvinces = canadaSalesTaxSetupValidationList.Where(setupRecord => setupRecord.PSTCollectedAccount == StringUtilities.MBString.Str_Num_Val(accountNumber));
				foreach (var conflictingRow in conflictingRowInProvinces)
				{
					Grid1.Row = row;
					Grid1.Col = column;
					MBMessageBox.mbMsgBox("Unable to save. " + uniquePostingAccountMessage + " but the " + fieldHeader + " on row " + row + " has also been specified for the PST Collected Account on row " + conflictingRow.RowNumber + ".");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Compares entries by numeric value, so "2100" and "2100.00" match. The loop does not stop
		/// at the first hit, so existingRowNumber ends up as the row of the last matching entry,
		/// and it stays 0 when nothing matches.
		/// </summary>
		private static bool GSTHSTAccountListContainsAccount(decimal accountTest, List<string> accountList, out int existingRowNumber)
		{
			bool hasAccount = false;
			existingRowNumber = 0;
			foreach (string columnRowRecord in accountList)
			{
				string dataStringInput = columnRowRecord;
				string accountNumber = StringUtilities.MBString.Str_Nxt_Stx(ref dataStringInput, "\t");
				if (StringUtilities.MBString.Str_Num_Val(accountNumber) == accountTest)
				{
					hasAccount = true;
					existingRowNumber = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Stx(ref dataStringInput, "\t"));
				}
			}
			return hasAccount;
		}

		/// <summary>
		/// Reads recnum from rccpay and from rcccrd for rows with the given tax code. If either
		/// query returns records, it shows one scrollable warning that lists them. Element 1 of
		/// each converted row array is taken as the record number.
		/// </summary>
		private void WarnRateChangeForRecurring(int taxCode)
		{
			List<decimal> found4_6Records = new List<decimal>();

			string query = "Select recnum From rccpay where taxcde = " + taxCode;
			string[] all4_6Records = new string[2];
			var cursorReader = DatabaseConnection.singleton.Database.ReadData(query);
			List<string> allRecordsWith4_6FiscalPeriodForTaxCode = cursorReader.GetFieldData();
			foreach (var taxCode4_6Found in allRecordsWith4_6FiscalPeriodForTaxCode)
			{
				all4_6Records = StringUtilities.MBString.ConvertToStringArray(taxCode4_6Found);
				found4_6Records.Add(StringUtilities.MBString.Str_Num_Val(all4_6Records[1]));
			}

			List<decimal> found4_7_4Records = new List<decimal>();
			FldStr = "recnum";
			query = "Select recnum From rcccrd where taxcde = " + taxCode;
			string[] all4_7_4Records = new string[4];
			FldStr = string.Empty;
			var ccReader = DatabaseConnection.singleton.Database.ReadData(query);
			List<string> all4_7_4RecordsWithFiscalPeriodForTaxCode = ccReader.GetFieldData();
			foreach (var taxCode4_7_4Found in all4_7_4RecordsWithFiscalPeriodForTaxCode)
			{
				all4_7_4Records = StringUtilities.MBString.ConvertToStringArray(taxCode4_7_4Found);
				found4_7_4Records.Add(StringUtilities.MBString.Str_Num_Val(all4_7_4Records[1]));
			}

			if (found4_6Records.Count > 0 || found4_7_4Records.Count > 0)
			{
				StringBuilder message = new StringBuilder();

				message.AppendLine("The Tax Code rates have changed.");
				message.AppendLine("");

				if (found4_6Records.Count > 0)
				{
					message.AppendLine("The following 4-6 Recurring Payable records might need to have taxes updated:");
					message.AppendLine("");
					foreach (var recurringRecordNumber in found4_6Records)
					{
						message.AppendLine("    Record# " + recurringRecordNumber);
					}
				}

				if (found4_7_4Records.Count > 0)
				{
					// The blank line is added only when the first section was written, so the two
					// sections stay separated.
					if (found4_6Records.Count > 0)
						message.AppendLine("");
					message.AppendLine("The following 4-7-4 Recurring Credit Card Charges records might need to have taxes updated:");
					message.AppendLine("");
					foreach (var recurringRecordNumber in found4_7_4Records)
					{
						message.AppendLine("    Record# " + recurringRecordNumber);
					}
				}


				// The message is shown inside a using block, so the dialog object is disposed once
				// Show returns.
				using (ScrollableMessage scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
				{
					scrollableMessage.Show(message.ToString(), ScrollableMessage.MsgBoxIcon.mbExclamation);
				}
			}
		}

		/// <summary>
		/// Looks up lgract.subact for each PST collected account and fails on a value above 0. The
		/// row reported is the dictionary value, which is the last grid row that used that account.
		/// </summary>
		private bool ValidateSubaccountValueForPostingAccounts(NorveTor.SQL.Connection connection, Dictionary<decimal, int> accountCollection, int column)
		{
			string fieldHeader = Grid1.get_TextMatrix(0, column);
			if (fieldHeader.Length > 2 && fieldHeader.StartsWith("* "))
				fieldHeader = fieldHeader.Substring(2);
			
			foreach (var accountAndRow in accountCollection.Keys)
			{
				decimal hasSubAccounts = StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract","subact", accountAndRow.ToString(), "recnum"));
				if (hasSubAccounts > 0)
				{
					int row = 0;
					accountCollection.TryGetValue(accountAndRow, out row);
					Grid1.Row = row;
					Grid1.Col = column;
					MBMessageBox.mbMsgBox("Unable to save. Sales tax posting accounts are not allowed to have subaccounts. See account number " + accountAndRow + " for " + fieldHeader + " on row " + row + ".");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Same subaccount rule as the dictionary version, but for "account&lt;tab&gt;row" lists. A
		/// repeated account is looked up once per entry, and the first offending entry decides the
		/// reported row.
		/// </summary>
		private bool ValidateSubaccountValueForGSTHSTPostingAccounts(NorveTor.SQL.Connection connection, List<string> accountCollection, int column)
		{
			string fieldHeader = Grid1.get_TextMatrix(0, column);
			if (fieldHeader.Length > 2 && fieldHeader.StartsWith("* "))
				fieldHeader = fieldHeader.Substring(2);
			
			foreach (string columnRowRecord in accountCollection)
			{
				string dataStringInput = columnRowRecord;
				string accountNumber = StringUtilities.MBString.Str_Nxt_Stx(ref dataStringInput, "\t");
				// The account text is turned into a number and back to text before the lookup, so
				// the key has the same form as the dictionary version's.
				decimal hasSubAccounts = StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", StringUtilities.MBString.Str_Num_Val(accountNumber).ToString(), "recnum"));
				if (hasSubAccounts > 0)
				{
					int row = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Stx(ref dataStringInput, "\t"));
					Grid1.Row = row;
					Grid1.Col = column;
					MBMessageBox.mbMsgBox("Unable to save. Sales tax posting accounts are not allowed to have subaccounts. See account number " + accountNumber + " for " + fieldHeader + " on row " + row + ".");
					return false;
				}
			}

			return true;
		}

 		/// <summary>
 		/// Saves the department grid, then writes every department into lgrsub for each ledger
 		/// account whose subact is 2, all in one transaction. It stops early if security restricts
 		/// the action, the user does not answer Yes, or grid validation returns non-zero. After a
 		/// successful commit it clears Changes and closes the form.
 		/// </summary>
 		public void Mnu_SubAccnts_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string dpracts = string.Empty;
			string dpreply = string.Empty;
			string dsplitz = string.Empty;
			if (Mnu_Options_DropDownItem.Tag != null)
            {
				if (FormManager.FormActionRestrictedSecurity(Mnu_Options_DropDownItem.Tag.ToString()))
					return;
            }
            
            if (MBMessageBox.mbMsgBox("Reminder: All ledger accounts set up to accept departments will be updated with the departments from this list.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
                return;
            
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;
            
            if (DBFunctions.Dbs_Grd_Vld(Grid1, 1, false) != 0)
            {
                Cursor.Current = Cursors.Default;
                
                return;
            }

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction trans = connection.BeginTransaction())
					{
						
						// The grid is saved inside the transaction first, so the department rows
						// read below include the edits just made.
						DBFunctions.SaveGrid(trans, TblNme, Grid1, _parentFields);

						dsplitz = "Select recnum From lgract where subact = 2";
						string[] lgractsubrow = new string[2];
						RowData lgractsubcursor = MiddleMan.ReadData(trans, dsplitz);
						List<string> lgractsubfieldData = lgractsubcursor.GetFieldData();
						foreach (var lgractsubrecord in lgractsubfieldData)
						{
							lgractsubrow = StringUtilities.MBString.ConvertToStringArray(lgractsubrecord);

						
							// The department list is queried again for every matching ledger
							// account. Each department is then written keyed on its recnum and the
							// account's recnum.
							dsplitz = "Select recnum,dptnme From dptmnt";
							string[] dptmntrow = new string[3];
							RowData dptmntcursor = MiddleMan.ReadData(trans, dsplitz);
							List<string> dptmntfieldData = dptmntcursor.GetFieldData();
							foreach (var dptmntRecord in dptmntfieldData)
							{
								dptmntrow = StringUtilities.MBString.ConvertToStringArray(dptmntRecord);

								// The short name is the long name cut to its first 20 characters.
								// A shorter name is used as it is.
								dpracts = dptmntrow[2].Substring(0, Math.Min(dptmntrow[2].Length, 20));

								List<RecordDataInfo> lstRecordData = new List<RecordDataInfo>();
								lstRecordData.Add(new RecordDataInfo("recnum", dptmntrow[1]));
								lstRecordData.Add(new RecordDataInfo("shtnme", dpracts));
								lstRecordData.Add(new RecordDataInfo("lngnme", dptmntrow[2]));
								lstRecordData.Add(new RecordDataInfo("ctract", lgractsubrow[1]));
								
								Dictionary<string, string> Wc = new Dictionary<string, string>();
								Wc.Add("recnum", dptmntrow[1]);
								Wc.Add("ctract", lgractsubrow[1]);

								MiddleMan.IsUpdatedRecord(trans, "lgrsub", lstRecordData, Wc);
							}
						}
						// The commit is reached only if the save and every update finish. A
						// SQLException skips it, shows the error and returns without clearing
						// Changes.
						trans.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					Cursor.Current = Cursors.Default;
					return;
				}
			}

            Changes = 0;
            
            Cursor.Current = Cursors.Default;
            
            Mnu_Exit_Click(Mnu_Exit, eventArgs);
        }

		/// <summary>
		/// Exports the grid with tab separators and a .tab extension, passing an empty string as
		/// the file argument.
		/// </summary>
		public void Mnu_TabDelim_Click(Object eventSender, System.EventArgs eventArgs)
		{
			string Orig_File = string.Empty;
			//Tab Delimited .tab file
			FileIO.Fil_Grd_Fle(this.Grid1, Orig_File, ".tab", "\t");
		}
		
		/// <summary>
		/// Same export as the tab version, but space-separated with a .txt extension.
		/// </summary>
		public void Mnu_Text_Click(Object eventSender, System.EventArgs eventArgs)
		{
			string Orig_File = string.Empty;
			//Char Delimited .txt file
			FileIO.Fil_Grd_Fle(this.Grid1, Orig_File, ".txt", " ");
		}
		
		/// <summary>
		/// Undo in the grid editor box goes through GridManager. Any other focused control is sent
		/// Ctrl+Z by SendKeys.
		/// </summary>
		public  void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
			}
			else
			{
				SendKeys.Send("^Z");
			}
		}
		
		
		private  void Text2_TextChanged(Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}
		
		private  void Text2_Enter(Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}


		/// <summary>
		/// Handles editor keys in order. Key codes 6 and 117 (the latter only when
		/// GlobalConstants.DlgSav is 1) reset the dialog-save flags. Plain F5 in column 8 of the
		/// grplst table opens a ledger source picker. F8 with a single-cell selection opens the
		/// pick list. Every other key, including an F5 whose picker is cancelled, goes to
		/// GridManager.Grt_Dwn.
		/// </summary>
		private void Text2_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			
			if ((KeyCode == 6) || ((KeyCode == 117) && (GlobalConstants.DlgSav == 1)))
			{
				ResetDlgSav = -1;
				GlobalConstants.DlgSav = 0;
			}

			if (TblNme.ToLower() == "grplst" && Grid1.Col == 8 && eventArgs.KeyCode is Keys.F5 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				int keyModifier = EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers);
				if (keyModifier is 0)
				{
					using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						List<int> currentLedgerSources = new List<int>();
						string ledgerSourceListInGrid = Grid1.get_TextMatrix(Grid1.Row, 8);
						// Parses a comma list such as "3, 7, 3, 0" into the distinct positive
						// values 3 and 7, which seed the picker's current selection.
						while (ledgerSourceListInGrid.Length > 0)
						{
							int sourceFromGrid = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Stx(ref ledgerSourceListInGrid, ","));
							if (sourceFromGrid > 0)
							{
								if (!currentLedgerSources.Contains(sourceFromGrid))
									currentLedgerSources.Add(sourceFromGrid);
							}
						}
						int groupListRecordNumber = (int)StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
						string groupListGroupType = Grid1.get_TextMatrix(Grid1.Row, 2);
						Cursor.Current = Cursors.WaitCursor;
						using (ListViewForm selectLedgerSources = CreateLedgerSourceSelector(connection, currentLedgerSources, groupListRecordNumber, groupListGroupType))
						{
							DialogResult result = selectLedgerSources.ShowDialog();
							if (result == DialogResult.OK)
							{
								string newLedgerSourceList = string.Empty;
								string newLedgerSourceListDelimiter = string.Empty;
								// The checked items' first subitem texts are joined with ", ", so
								// checking 2 and 5 writes "2, 5". If nothing is checked, the cell
								// is cleared.
								foreach (var sourceListItem in selectLedgerSources.List1.CheckedItems)
								{
									ListViewItem selectedLedgerSource = (ListViewItem)sourceListItem;
									newLedgerSourceList += newLedgerSourceListDelimiter + selectedLedgerSource.SubItems[0].Text;
									newLedgerSourceListDelimiter = ", ";
								}

								GridManager.Grd_Fcs(Grid1, Text2);
								Grid1.set_TextMatrix(Grid1.Row, 8, newLedgerSourceList);
								// Marks the grid as changed and returns, so the F5 key press is
								// not also passed to Grt_Dwn.
								Changes = -1;
								Cursor.Current = Cursors.Default;
								return;
							}
						}
						Cursor.Current = Cursors.Default;
					}

				}
			}

			if ((KeyCode == (int)Keys.F8) && (Grid1.Col == Grid1.ColSel) && (Grid1.Row == Grid1.RowSel))
			{
				using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(connection);
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}
		}
	}
}
