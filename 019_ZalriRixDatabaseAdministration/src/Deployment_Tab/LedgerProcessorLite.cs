/*
 * Carries general-ledger closing balances into a new fiscal year, with every read and write going
 * through the caller's transaction. SetupPeriodsAndBalanceRecordsForNewFiscalYear first clears and
 * recreates the new year's period status rows through PeriodHelperLite. It then walks each ledger
 * account with acttyp below 11, reads its period-12 balance from the prior year and writes that
 * balance into periods 1 to 12 of the new year. Accounts flagged as having subaccounts repeat this
 * for each subaccount. The getters return 0 for a missing row, and the setters use a record-number
 * lookup to choose between updating an existing balance row and inserting a child row linked to
 * its parent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

namespace ZalriRix.DatabaseAdministration.Deployment_Tab
{
  class LedgerProcessorLite
  {
    internal static void SetupPeriodsAndBalanceRecordsForNewFiscalYear(RENBEREN.SQL.Transaction transaction, Int32 newFiscalYear)
    {
      // Does nothing when newFiscalYear is zero or negative.
      if ((newFiscalYear > 0))
      {
        var query = "Select * from prdsts where postyr = " + newFiscalYear.ToString();
        // Clears any period status rows already stored for the new year before
        // CreatePeriodsForNextYear adds its twelve, so running this twice leaves one row per
        // period rather than two.
        MiddleMan.DeleteRecords(transaction, query);

        PeriodHelperLite.CreatePeriodsForNextYear(transaction, newFiscalYear);

        var queryFields = "recnum,subact";
        var queryString = "Select " + queryFields + " from lgract where acttyp < 11 order by recnum";
        string[] ledgerAccountData = new string[3];
        {
          RowData rowData = MiddleMan.ReadData(transaction, queryString);
          List<string> ledgerAccounts = rowData.GetFieldData();
          foreach (string account in ledgerAccounts)
          {
            // Going by the indexes used here, element 1 of the converted row holds recnum and
            // element 2 holds subact; recnum serves as the account number in every later query.
            ledgerAccountData = account.ConvertToStringArray();
            var ledgerAccount = ledgerAccountData[1].Str_Num_Val();
            {
              // For a new year of 7 this reads year 6, period 12; a stored 1500 there is then
              // written to periods 1 to 12 of year 7.
              var balanceForCurrentYear = GetAccountPeriodBalance(transaction, ledgerAccount, newFiscalYear - 1, 12); // get the last period's balance for the current fiscal year
              // A zero closing balance, or no balance row at all, writes nothing for this account
              // in the new year.
              if (balanceForCurrentYear != 0M)
              {
                // Period 0 is not written; only the twelve monthly periods receive the carried
                // balance.
                for (var period = 1; period < 13; period++) // 1 - 12
                  SetPeriodBalanceForAccount(transaction, ledgerAccount, newFiscalYear, period, balanceForCurrentYear);
              }
              // Any subact value other than 1 skips the subaccount pass.
              if (ledgerAccountData[2].Str_Num_Val() == 1M) // account has subaccounts
              {
                var subAccountsQuery = "recnum";
                var queryStringSubs = "Select " + subAccountsQuery + " from lgrsub where ctract = " + ledgerAccount.ToString() + " order by recnum";
                string[] subAccountData = new string[2];
                RowData subAccountRowData = MiddleMan.ReadData(transaction, queryStringSubs); // read all subaccounts for the ledger account
                List<string> subaccounts = subAccountRowData.GetFieldData();
                foreach (string subaccount in subaccounts)
                {
                  subAccountData = subaccount.ConvertToStringArray();
                  // Element 1 is the subaccount's recnum, which the subbal table stores in its
                  // subact column.
                  var subLedgerAccount = subAccountData[1].Str_Num_Val();
                  // Subaccount balances are keyed by both the parent account (ctract) and the
                  // subaccount number, so the same subaccount number under another account is a
                  // different row.
                  var subBalanceForCurrentYear = GetSubaccountPeriodBalance(transaction, ledgerAccount, subLedgerAccount, newFiscalYear - 1, 12); // get the last period's balance for the current fiscal year
                  if (subBalanceForCurrentYear != 0M)
                  {
                    for (var period = 1; period < 13; period++) // 1 - 12
                      SetPeriodBalanceForSubaccount(transaction, ledgerAccount, subLedgerAccount, newFiscalYear, period, subBalanceForCurrentYear);
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns balnce from the first matching lgrbal row, or 0 when none matches, so a missing row
    /// and a stored zero look the same to the caller.
    /// </summary>
    static private decimal GetAccountPeriodBalance(RENBEREN.SQL.Transaction transaction, decimal glAccount, int year, int period)
    {
      decimal balance = new decimal();
      string queryFields = string.Empty;
      string queryString = string.Empty;
      queryFields = "balnce";
      queryString = "Select " + queryFields + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();
      string[] tempStr = new string[2];
      RowData rowData = MiddleMan.ReadData(transaction, queryString);
      List<string> fields = rowData.GetFieldData();
      if (fields.Count > 0)
      {
        tempStr = fields[0].ConvertToStringArray();
        balance = tempStr[1].Str_Num_Val();
      }
      else
        balance = 0M;
      return balance;
    }
    /// <summary>
    /// Update-or-insert of one lgrbal row. A positive record number from
    /// GetLedgerAccountPeriodBalanceRecord means the row exists, and only its balnce is updated by
    /// recnum; otherwise a new row is built.
    /// </summary>
    static private void SetPeriodBalanceForAccount(RENBEREN.SQL.Transaction transaction, decimal ledgerAccount, int fiscalYear, int period, decimal balance)
    {
      decimal periodBalanceRecord = GetLedgerAccountPeriodBalanceRecord(transaction, ledgerAccount, fiscalYear, period);
      if (periodBalanceRecord > 0)
        MiddleMan.IsUpdatedField(transaction, "lgrbal", "balnce", balance.ToString(), periodBalanceRecord.ToString(), "recnum");
      else
      {
        var balanceData = new List<RecordDataInfo>();
        // _idref links the new balance row to its parent through the lgract row's _idnum, looked
        // up by the account's recnum.
        balanceData.Add(new RecordDataInfo("_idref", MiddleMan.GetField(transaction, "lgract", "_idnum", ledgerAccount.ToString(), "recnum")));
        balanceData.Add(new RecordDataInfo("lgract", ledgerAccount.ToString()));
        balanceData.Add(new RecordDataInfo("postyr", fiscalYear.ToString()));
        balanceData.Add(new RecordDataInfo("actprd", period.ToString()));
        balanceData.Add(new RecordDataInfo("balnce", balance.ToString()));
        MiddleMan.AddNewChildRecord(transaction, "lgrbal", balanceData);
      }
    }

    /// <summary>
    /// Same as GetAccountPeriodBalance but reads subbal, matching subaccount, parent account, year
    /// and period.
    /// </summary>
    static private decimal GetSubaccountPeriodBalance(RENBEREN.SQL.Transaction transaction, decimal glAccount, decimal subaccount, int year, int period)
    {
      decimal balance = new decimal();
      string queryFields = string.Empty;
      string queryString = string.Empty;
      queryFields = "balnce";
      queryString = "Select " + queryFields + " from subbal Where subact = " + subaccount.ToString() + " And ctract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();
      string[] tempStr = new string[2];
      RowData rowData = MiddleMan.ReadData(transaction, queryString);
      List<string> fields = rowData.GetFieldData();
      if (fields.Count > 0)
      {
        tempStr = fields[0].ConvertToStringArray();
        balance = tempStr[1].Str_Num_Val();
      }
      else
        balance = 0M;
      return balance;
    }
    /// <summary>
    /// Same update-or-insert choice as SetPeriodBalanceForAccount, applied to subbal rows.
    /// </summary>
    static private void SetPeriodBalanceForSubaccount(RENBEREN.SQL.Transaction transaction, decimal ledgerAccount, decimal subAccount, int fiscalYear, int period, decimal balance)
    {
      decimal periodBalanceRecord = GetLedgerSubaccountPeriodBalanceRecord(transaction, ledgerAccount, subAccount, fiscalYear, period);
      if (periodBalanceRecord > 0)
        MiddleMan.IsUpdatedField(transaction, "subbal", "balnce", balance.ToString(), periodBalanceRecord.ToString(), "recnum");
      else
      {
        // The parent lgrsub row is found by both ctract and recnum, so the subaccount is looked up
        // within its own parent account.
        Dictionary<string, string> searchData = new Dictionary<string, string>();
        searchData.Add("ctract", ledgerAccount.ToString());
        searchData.Add("recnum", subAccount.ToString());
        string idref = MiddleMan.GetField(transaction, "lgrsub", "_idnum", searchData);
        var balanceData = new List<RecordDataInfo>();
        balanceData.Add(new RecordDataInfo("_idref", idref));
        balanceData.Add(new RecordDataInfo("ctract", ledgerAccount.ToString()));
        balanceData.Add(new RecordDataInfo("subact", subAccount.ToString()));
        balanceData.Add(new RecordDataInfo("postyr", fiscalYear.ToString()));
        balanceData.Add(new RecordDataInfo("actprd", period.ToString()));
        balanceData.Add(new RecordDataInfo("balnce", balance.ToString()));
        MiddleMan.AddNewChildRecord(transaction, "subbal", balanceData);
      }
    }
    /// <summary>
    /// Returns the recnum of the first lgrbal row for this account, year and period, or 0 when none
    /// exists; callers treat any value above 0 as an existing row.
    /// </summary>
    static private decimal GetLedgerAccountPeriodBalanceRecord(RENBEREN.SQL.Transaction transaction, decimal glAccount, int year, int period)
    {
      decimal existingRecordNumber = new decimal();
      string queryFields = string.Empty;
      string queryString = string.Empty;
      queryFields = "recnum";
      queryString = "Select " + queryFields + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();
      string[] tempStr = new string[2];
      RowData rowData = MiddleMan.ReadData(transaction, queryString);
      List<string> fields = rowData.GetFieldData();
      if (fields.Count > 0)
      {
        tempStr = fields[0].ConvertToStringArray();
        existingRecordNumber = tempStr[1].Str_Num_Val();
      }
      else
        existingRecordNumber = 0M;
      return existingRecordNumber;
    }
    /// <summary>
    /// Subaccount counterpart of GetLedgerAccountPeriodBalanceRecord, searching subbal by
    /// subaccount, parent account, year and period.
    /// </summary>
    static private decimal GetLedgerSubaccountPeriodBalanceRecord(RENBEREN.SQL.Transaction transaction, decimal glAccount, decimal subaccount, int year, int period)
    {
      decimal existingRecordNumber = new decimal();
      string queryFields = string.Empty;
      string queryString = string.Empty;
      queryFields = "recnum";
      queryString = "Select " + queryFields + " from subbal Where subact = " + subaccount.ToString() + " And ctract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();
      string[] tempStr = new string[2];
      RowData rowData = MiddleMan.ReadData(transaction, queryString);
      List<string> fields = rowData.GetFieldData();
      if (fields.Count > 0)
      {
        tempStr = fields[0].ConvertToStringArray();
        existingRecordNumber = tempStr[1].Str_Num_Val();
      }
      else
        existingRecordNumber = 0M;
      return existingRecordNumber;
    }

  }
}
