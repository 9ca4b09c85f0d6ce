/*
 * Reads the current period and fiscal year from ledger setup and writes prdsts period status rows.
 * InitializePeriodStatusRecords stores period 0 under the previous year and periods 1 to 12 under
 * the current year. At period 12 it hands off to LedgerProcessorLite, which calls back into
 * CreatePeriodsForNextYear to add the following year's rows.
 */
using System;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.DatabaseAdministration.Deployment_Tab
{
  class PeriodHelperLite
  {
    /// <summary>
    /// Stored as its integer value in the prdsts status column: 0, 1 or 2.
    /// </summary>
    public enum PeriodPostingStatus
    {
      Open = 0, // period is open for posting
      Locked, // period is locked for regular users
      Hidden // period is hidden from regular users
    }
    internal static void GetCurrentPeriodAndFiscalYear(RENBEREN.SQL.Transaction transaction, out int currentPeriod, out int fiscalYear)
    {
      var ledgerSetup = MiddleMan.GetField(transaction, "lgrset", "curprd,fscyrd", "", "");
      // lgrset holds curprd and fscyrd as tab-separated text. The period is the text before the
      // tab, and whatever is left in ledgerSetup after Str_Nxt_Stx goes to GetYearValue.
      currentPeriod = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ledgerSetup, "\t"));
      fiscalYear = MBDate.GetYearValue(ledgerSetup);
    }

    internal static void InitializePeriodStatusRecords(RENBEREN.SQL.Transaction transaction,
                 int currentFiscalYear, int currentPeriod, Dictionary<int, PeriodPostingStatus> periodStatuses)
    {
      // An empty dictionary is filled with Open for periods 0 to 12; a non-empty one must already
      // hold every key from 0 to 12.
      if (periodStatuses != null && periodStatuses.Count == 0)
      {
        for (int period = 0; period < 13; period++)
          periodStatuses.Add(period, PeriodPostingStatus.Open);
      }
      // Note: there are 13 periods per fiscal year. period 0 is set by starting balances and 1 - 12 are the accounting months.
      var newPeriodStatus = new List<RecordDataInfo>();
      // Period 0 is filed under the year before currentFiscalYear, so a current year of 8 gives it
      // postyr 7.
      newPeriodStatus.Add(new RecordDataInfo("postyr", (currentFiscalYear - 1).ToString()));
      newPeriodStatus.Add(new RecordDataInfo("actprd", "0"));
      newPeriodStatus.Add(new RecordDataInfo("status", ((int)periodStatuses[0]).ToString()));
      string id = string.Empty;
      MiddleMan.AddNewParentRecord(transaction, "prdsts", newPeriodStatus, out id);

      for (int period = 1; period < 13; period++)
      {
        newPeriodStatus.Clear();
        newPeriodStatus.Add(new RecordDataInfo("postyr", currentFiscalYear.ToString()));
        newPeriodStatus.Add(new RecordDataInfo("actprd", period.ToString()));
        newPeriodStatus.Add(new RecordDataInfo("status", ((int)periodStatuses[period]).ToString()));
        id = string.Empty;
        MiddleMan.AddNewParentRecord(transaction, "prdsts", newPeriodStatus, out id);
      }
      // The next year is prepared only at period 12: a current year of 8 sets up year 9.
      if (currentPeriod == 12)
        LedgerProcessorLite.SetupPeriodsAndBalanceRecordsForNewFiscalYear(transaction, (currentFiscalYear + 1));
    }

    /// <summary>
    /// Period 1 is opened and periods 2 to 12 are hidden; no period 0 row is written for the new
    /// year.
    /// </summary>
    internal static void CreatePeriodsForNextYear(RENBEREN.SQL.Transaction transaction, Int32 newFiscalYear)
    {
      var periodStatus = 0;
      for (var period = 1; period < 13; period++)
      {
        if (period == 1)
          periodStatus = (int) PeriodPostingStatus.Open;
        else
          periodStatus = (int) PeriodPostingStatus.Hidden;

        var statusData = new List<RecordDataInfo>();
        statusData.Add(new RecordDataInfo("postyr", newFiscalYear.ToString()));
        statusData.Add(new RecordDataInfo("actprd", period.ToString()));
        statusData.Add(new RecordDataInfo("status", periodStatus.ToString()));
        string id = string.Empty;
        MiddleMan.AddNewParentRecord(transaction, "prdsts", statusData, out id);
      }
    }
  }
}
