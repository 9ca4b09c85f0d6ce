/*
 * Builds two general-ledger reports from the lgract account table, and a prior-year
 * retained-earnings figure that both reports use. Each report checks its field list and period,
 * then resolves the start and end period/year, using the current fiscal year when no start period
 * is chosen. It then computes the retained-earnings carry-in and walks the accounts ordered by
 * type, writing a type heading, one row per account with a drill-down to ledger detail, optional
 * notes and a per-type total line. Rpt02010031 ends with a single net figure from two running
 * totals, plus an Excel formula over the row GUIDs. Rpt02010021 ends with opening and ending debit
 * and credit grand totals. Both share the static drill-down controller and report file name, the
 * global report header buffer, and the PrintingStopLight flag, which can end a report early.
 */
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{


  public partial class AccountingReports
  {
    /// <summary>
    /// Writes one ending-balance column per account and splits accounts into two running totals:
    /// types 1–5, 10 and 13–17 feed totExpense and the rest feed totIncome, and the closing row
    /// prints totExpense minus totIncome. The steps run in a fixed order (field check, period
    /// verification, period defaulting, column width, retained earnings, then the account query)
    /// because each later step reads globals or criteria set by earlier ones. Any early return
    /// skips writing the report end.
    /// </summary>
    public static void Rpt02010031(string[] RptLns, Controller drillDownController)
    {

      try
      {
        string FldLst = "", MyQry = "", MyCrt = "";
        int FldCt = 0, Column = 0, QryCt;
        string sFld = "", xFlds = "";
        string[] RegLns = new string[2];
        int period1 = 0, period2 = 0;
        int FirstAcctType = 0, OldAcctType = 0, CurrentFiscalYear, AvailablePostingYear;
        decimal Acct01, Acct02;
        string DetLnDrops = "", DetLnTkns = "", OldAcctTypeDes = "", PrintedAcctTypeDes = "";
        int RowT = 0;
        decimal temp_ret_earnings, totIncome = 0, totExpense = 0;
        string ExcelFormula;
        // These collect the GUID of each account row as it is written, split the same way as the
        // two totals, so Excel output can build its net formula from references to those rows.
        List<string> totalExpenseGUIDs = new List<string>();
        List<string> totalIncomeGUIDs = new List<string>();

        // Static fields shared with the drill-down calls below; every account row drills into the
        // report file named here.
        mDrillDownController = drillDownController;
        mDrillReportRPF = "02040021.RPF";

        FldLst = GlobalValues.AllFld;
        // The account fields are appended to the global field list, then the calculated and
        // criteria fields, and the whole list is checked; a -1 result sets the stop flag before
        // returning.
        FldLst += ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.begbal,lgract.endbal";
        xFlds = StandardReports.Rpt_Fld_Clc();
        MyCrt = StandardReports.Rpt_Whr_Fld();
        FldLst = FldLst + xFlds + MyCrt;
        if (StandardReports.Rpt_Chk_Scr(ref FldLst) == -1)
        {
          PrintingStopLight.IsRed = true;
          return;
        }

        //Must Verify Period
        if (StandardReports.Rpt_Vfy_Prd(0) != 0)
        {
          // Any nonzero result from period verification ends the report without setting the stop
          // flag.
          return;
        }
        string[] s1 = new string[11];
        string[] s2 = new string[2];
        int fYear1 = 0, fYear2 = 0;
        // Each criteria value is split into a period and a fiscal year; the two ends may fall in
        // different years, and later balance lookups use fYear1 for the start and fYear2 for the
        // end.
        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out period1, out fYear1);
        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out period2, out fYear2);
        CurrentFiscalYear = ReportUtilities.GetCurrentFiscalYear();
        // The first available posting year is the lower bound for the prior-year retained-earnings
        // accumulation below.
        AvailablePostingYear = GetFirstAvailablePostingYear();

        // The selection is relabelled "Year to Date" only when periods 1 to 12 of the current
        // fiscal year are chosen.
        if ((period1 == 1 && period2 == 12) && (fYear1 == fYear2) && (CurrentFiscalYear == fYear1))
          GlobalValues.RepSel = "Year to Date";

        //YTD Markers are used to determine past profit & loss amounts.

        if (period1 == 0)    //Set to Year to Date if not selected
        {
          // With no start period, both years become the current fiscal year; e.g. period1 0 and
          // period2 6 becomes periods 1 to 6 of the current year, while period2 0 as well keeps
          // period2 at 0 and only relabels the selection. In both cases the criteria strings are
          // reset with 1 and 12, and the drill-down criteria built later use these reset values,
          // not period1 and period2.
          fYear1 = CurrentFiscalYear;
          fYear2 = CurrentFiscalYear;

          if (period2 > 0)
          {
            period1 = 1;
          }
          else
          {
            GlobalValues.RepSel = "Year to Date"; //Text Selection Box (Date Text Box)
          }
          ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
          ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
        }

        // RegLns[0] is the report buffer passed by ref to every row writer. RegLns[1] is a copy
        // that the loop consumes piece by piece, adding a numeric field from each line to Column,
        // and the loop ends once the copy is empty.
        RegLns[0] = GlobalValues.RptHdr;
        RegLns[1] = GlobalValues.RptHdr;
        while (RegLns[1].Length > 0)
        {
          Column = (int)(Column + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RegLns[1], "\t")));
          MBString.Str_Nxt_Str(2, ref RegLns[1], GlobalValues.CrtLnf);
        }

        // This runs before the account loop because the retained-earnings account row adds the
        // figure to both of its balances. The helper returns 0 on a stop request, so the flag is
        // checked here to avoid printing with that partial figure.
        temp_ret_earnings = GetPriorYearRetainedEarnings(AvailablePostingYear, fYear1);
        if (PrintingStopLight.IsRed)
        {
          return;
        }

        //Open QRY File For Analysis
        sFld = "lgract.recnum,lgract.acttyp,lgract.lngnme,lgract.begbal,lgract.endbal,lgract.ntetxt";
        // Ordering by account type is required: the loops below treat each run of equal types as
        // one group, so unsorted rows would split a type into several headings and totals. RcdFld
        // is read 1-based in sFld order: [1] recnum, [2] acttyp, [3] name, [4] begbal, [6] notes.
        MyQry = "Select " + sFld + " From lgract Order By lgract.acttyp";

        int[] DtmCls = new int[2];
        string[] RcdFld = new string[7];
        string[] DtmNme = new string[2];
        int DtmFil;
        decimal DtmRcd;

        // A nonzero QryCt means a row is loaded into RcdFld; zero means no rows, so both loops are
        // skipped and only the closing rows are written.
        QryCt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), MyQry, RcdFld, ref sFld, ref FldCt, ref DtmCls, ref DtmNme, ref FirstAcctType);

        while (QryCt != 0)
        {
          // The outer loop runs once per account type, and the description chosen here becomes
          // that group's heading. A type outside 1–17 leaves the previous group's description in
          // place.
          OldAcctType = (int)MBString.Str_Num_Val(RcdFld[2]);

          switch (OldAcctType)
          {
            case 1:
              OldAcctTypeDes = "Cash Accounts";
              break;
            case 2:
              OldAcctTypeDes = "Current Assets";
              break;
            case 3:
              OldAcctTypeDes = "WIP Assets";
              break;
            case 4:
              OldAcctTypeDes = "Other Assets";
              break;
            case 5:
              OldAcctTypeDes = "Fixed Assets";
              break;
            case 6:
              OldAcctTypeDes = "Accumulated Depreciation";
              break;
            case 7:
              OldAcctTypeDes = "Current Liabilities";
              break;
            case 8:
              OldAcctTypeDes = "Long Term Liabilities";
              break;
            case 9:
              OldAcctTypeDes = "Equity";
              break;
            case 10:
              OldAcctTypeDes = "Owner's Drawing";
              break;
            case 11:
              OldAcctTypeDes = "Operating Income";
              break;
            case 12:
              OldAcctTypeDes = "Other Income";
              break;
            case 13:
              OldAcctTypeDes = "Direct Expense";
              break;
            case 14:
              OldAcctTypeDes = "Equip/Shop Expense";
              break;
            case 15:
              OldAcctTypeDes = "Overhead Expense";
              break;
            case 16:
              OldAcctTypeDes = "Administrative Expense";
              break;
            case 17:
              OldAcctTypeDes = "After Tax Inc/Expense";
              break;
          }

          s2[1] = OldAcctTypeDes;

          // DtmFil holds the type of the row currently loaded; the inner loop continues until a
          // fetched row has a different type or the query ends with -1.
          DtmFil = OldAcctType;
          while (OldAcctType == DtmFil)
          {

            DtmRcd = MBString.Str_Num_Val(RcdFld[1]);
            // Pending window messages are pumped so the form stays responsive during a long query,
            // and the stop flag is checked right after so the report can end mid-list.
            Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
              return;
            }
            DetLnDrops = RcdFld[6];
            // s1 holds the row values: [1] is the account number and name, and [2] is the ending
            // balance formatted below.
            s1[1] = RcdFld[1] + "   " + RcdFld[3];

            Acct01 = 0;
            Acct02 = 0;

            // Types 11 and above are accumulated: the opening is what built up before period1, and
            // the ending adds the activity from period1 through period2; e.g. an opening of 1,000
            // plus 250 of activity gives 1,250.
            if (OldAcctType >= 11)  // Income Statement Accounts
            {
              Acct01 = AccumulateAccountBeginningBalance(DtmRcd, period1, fYear1);
              Acct02 = Acct01 + AccumulateAccountEndingBalance(DtmRcd, period1, period2, fYear1, fYear2);
            }
            else
            {
              // Balance-sheet types read point-in-time balances. A start at period 1 takes the
              // opening from period 12 of the prior year, except for the retained-earnings account
              // when that prior year is the period-zero year, which uses the stored begbal field.
              // Any other start uses the balance of period1 - 1 in the same year.
              if (period1 == 1)  //Jan
              {
                if (DtmRcd == GlobalValues.LgrDed[9] &&                   //Retained earnings account
                    fYear1 - 1 == ReportUtilities.GetPeriodZeroYear())
                  Acct01 = MBString.Str_Num_Val(RcdFld[4]);
                else
                  Acct01 = GetAccountPeriodBalance(DtmRcd, 12, fYear1 - 1);
              }
              else
              {
                Acct01 = GetAccountPeriodBalance(DtmRcd, period1 - 1, fYear1);
              }
              // The ending balance is read at period2 of fYear2, independent of the opening.
              Acct02 = GetAccountPeriodBalance(DtmRcd, period2, fYear2); //Ending Balance

              // Only the retained-earnings account gets the prior-year figure, added to both
              // balances so the change between them is unaffected; e.g. 500 and 800 with 2,000
              // carried in become 2,500 and 2,800.
              if (DtmRcd == GlobalValues.LgrDed[9])
              {
                Acct01 = Acct01 + temp_ret_earnings;
                Acct02 = Acct02 + temp_ret_earnings;
              }

            }

            // An account row is written when either balance is nonzero, or always when RptCk1 is
            // 0.
            if (System.Math.Abs(Acct01) > 0 || System.Math.Abs(Acct02) > 0 || GlobalValues.RptCk1 == 0)
            {

              if (s2[1] != PrintedAcctTypeDes)
              {
                ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref RegLns[0], ref Column);
                ReportUtilities.Rpt_Usg_Str("lgract*acttyp", RptLns[1], s2, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[2], s2, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);
                PrintedAcctTypeDes = s2[1];

              }

              s1[2] = MBString.Str_Fmt_Cur(Acct02);
              // Drill-down criteria for this row: ledger transactions in the selected period
              // range, for this account record only.
              MyCrt = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum =  " + RcdFld[1].Trim();

              // The case list decides which report line, GUID list and running total an account
              // joins; RptLns[3] and RptLns[4] are the two row layouts.
              switch (OldAcctType)
              {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 10:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                  ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*endbal", RptLns[3], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr, "lgract*endbal"); //Account Endings Account Type 1,2,3,4,5,10,13,14,15,16,17
                  //Drill-down to general ledger detail.
                  totalExpenseGUIDs.Add(ReportUtilities.GetLastReportGUID());
                  // GetLastReportGUID is called before anything else is written, so the GUID it
                  // returns refers to this account row.
                  DetLnTkns = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, RegLns[0], ref RowT);
                  ReportUtilities.CodedReportMiracleWorker(RptLns[3], DetLnTkns, mDrillDownController,
                                                           ref RowT, String.Empty, "lgract*actnme", mDrillReportRPF, MyCrt, false); 
                  // Only the ending balance feeds the total; this report does not show the opening
                  // balance.
                  totExpense = totExpense + Acct02;
                  break;

                default:
                  ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*endbal", RptLns[4], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr, "lgract*endbal"); //Income Statement Account Types
                  //Drill-down to general ledger detail.
                  totalIncomeGUIDs.Add(ReportUtilities.GetLastReportGUID());
                  DetLnTkns = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RegLns[0], ref RowT);
                  ReportUtilities.CodedReportMiracleWorker(RptLns[4], DetLnTkns, mDrillDownController,
                                                           ref RowT, String.Empty, "lgract*actnme", mDrillReportRPF, MyCrt, false);
                  totIncome = totIncome + Acct02;
                  break;
              }

              // A notes row goes under the account when RptCk2 is 1 and the notes field is
              // non-empty; it reuses s1[1], which is set again for the next account.
              if (GlobalValues.RptCk2 == 1 && DetLnDrops != "")
              {
                s1[1] = DetLnDrops;    //Notes, to way back in RcdFld[6]
                ReportUtilities.Rpt_Usg_Str("lgract*ntetxt", RptLns[5], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);
              }
            }

            // The next row is fetched and its type recorded. The -1 used at end of data matches no
            // account type, so it ends the inner loop, and QryCt 0 then ends the outer loop.
            QryCt = CBFunctions.Dbs_Nxt_Qry(0, RcdFld, sFld, FldCt, DtmCls, DtmNme);
            if (QryCt != 0)
            {
              DtmFil = (int)MBString.Str_Num_Val(RcdFld[2]);
            }
            else
            {
              DtmFil = -1;
            }
          }
          // The type total line is written after every group, including groups whose accounts were
          // all skipped.
          ReportUtilities.Rpt_Usg_Str("", RptLns[6], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);        //Column Total
        }
        // The query is closed after the last group, before the closing rows are written.
        QryCt = CBFunctions.Dbs_Cls_Qry(ref FldCt, DtmNme);

        ReportUtilities.Rpt_Wid_Orp("7,8", RptLns, GlobalValues.RptHdr, ref RegLns[0], ref Column);
        // The net line is the difference of the two totals; e.g. totExpense 12,000 and totIncome
        // 9,500 print 2,500.
        s1[1] = MBString.Str_Fmt_Cur(totExpense - totIncome);
        ReportUtilities.Rpt_Usg_Str("", RptLns[7], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);  //Net Income


        //Net Income total amount at bottom of Income Statement built from the Line Item Drill Down totals.
        ExcelFormula = String.Empty;
        string expenseSum = String.Empty;
        string incomeSum = String.Empty;

        // For Excel output, each list becomes a sum of GUID references, each wrapped in CHR167
        // marks and joined by +; e.g. GUIDs a and b give XaX+XbX, where X stands for CHR167.
        if (GlobalValues.IsExcelOutput)
        {
          string Token = String.Empty;

          foreach (string GUID in totalExpenseGUIDs)
          {
            expenseSum = expenseSum + Token + GlobalValues.CHR167 + GUID + GlobalValues.CHR167;
            Token = "+";
          }

          Token = String.Empty;

          foreach (string GUID in totalIncomeGUIDs)
          {
            incomeSum = incomeSum + Token + GlobalValues.CHR167 + GUID + GlobalValues.CHR167;
            Token = "+";
          }

          // The formula is kept only when both lists have rows; otherwise ExcelFormula stays
          // empty. The result is the column name, a CHR164 separator, then (expense sum)-(income
          // sum).
          if (expenseSum.Length > 0 && incomeSum.Length > 0)
          {
            ExcelFormula = "lgract*endbal" + GlobalValues.CHR164 + "(" + expenseSum + ")-(" + incomeSum + ")";
          }
        }

        ReportUtilities.Rpt_Usg_Str("lgract*endbal", RptLns[8], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr,
                                    "lgract*endbal", ExcelFormula); //Net Income/Loss
        
        // Closes the report buffer; every early return above skips this call.
        ReportUtilities.Rpt_End_Rpt(ref RegLns[0]);

      }

      catch (CustomErrorException ce) //custom errors gets eaten by system generic catch, so throw back up to stored procedure
      {
        // Catch order matters: these two exception types are rethrown as they are, before the
        // general handler can wrap them.
        throw ce;
      }
      catch (NoRecordsFoundException nrfe)  //If no records, needs to throw the exception.
      {
        throw nrfe;
      }
      catch (Exception Ex)
      {
        // Any other failure becomes a CustomErrorException whose message starts with the report
        // name.
        throw new CustomErrorException("Error in Rpt02010031. " + Ex.Message);
      }

    }

    /// <summary>
    /// Overload without a drill-down controller; the null is stored in the shared static field like
    /// any other controller.
    /// </summary>
    public static void Rpt02010021(string[] RptLns)
    {
      Rpt02010021(RptLns, null);
    }

    //Balance Sheet
    public static void Rpt02010021(string[] RptLns, Controller drillDownController)
    {
      // Balance-sheet layout showing both opening and ending balances per account: types 1–5, 10
      // and 13–17 go to the debit columns and totals, and types 6–9, 11 and 12 go to the credit
      // columns. The period is verified before the field list is checked, and the balance rules
      // match Rpt02010031; only the row layout and closing totals differ.
      try
      {
        string FldLst = "", MyQry = "", MyCrt = "";
        int FldCt = 0, Column = 0, QryCt;
        string sFld = "", xFlds = "";
        string[] RegLns = new string[2];
        int period1 = 0, period2 = 0;
        int FirstAcctType = 0, OldAcctType = 0, CurrentFiscalYear, AvailablePostingYear;
        decimal Acct01, Acct02, TotBegDbt = 0, TotEndDbt = 0, TotBegCrd = 0, TotEndCrd = 0;
        string DetLnDrops = "", DetLnTkns = "", OldAcctTypeDes = "", PrintedAcctTypeDes = "";
        int RowT = 0;
        decimal temp_ret_earnings;

        // These are the same static drill-down fields the other report sets, so whichever report
        // runs last decides their values.
        mDrillDownController = drillDownController;
        mDrillReportRPF = "02040021.RPF";

        //Must Verify Period
        //Bring up Period Verification Window (Valid Period)
        if (StandardReports.Rpt_Vfy_Prd(0) != 0)
        {
          return;
        }

        string[] s1 = new string[11];
        string[] s2 = new string[2];
        int fYear1 = 0, fYear2 = 0;
        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out period1, out fYear1);
        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out period2, out fYear2);
        CurrentFiscalYear = ReportUtilities.GetCurrentFiscalYear();
        AvailablePostingYear = GetFirstAvailablePostingYear();

        if ((period1 == 1 && period2 == 12) && (fYear1 == fYear2) && (CurrentFiscalYear == fYear1))
          GlobalValues.RepSel = "Year to Date";

        //YTD Markers are used to determine past profit & loss amounts.
        if (period1 == 0)    //Set to Year to Date if not selected
        {
          fYear1 = CurrentFiscalYear;
          fYear2 = CurrentFiscalYear;

          if (period2 > 0)
          {
            period1 = 1;
          }
          else
          {
            GlobalValues.RepSel = "Year to Date";
          }
          ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
          ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
        }

        FldLst = GlobalValues.AllFld;
        FldLst += ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.begbal,lgract.endbal";

        xFlds = StandardReports.Rpt_Fld_Clc();
        MyCrt = StandardReports.Rpt_Whr_Fld();
        FldLst = FldLst + xFlds + MyCrt;
        // The field list is checked after period verification here; a -1 result sets the stop flag
        // and returns.
        if (StandardReports.Rpt_Chk_Scr(ref FldLst) == -1)
        {
          PrintingStopLight.IsRed = true;
          return;
        }
            
        RegLns[0] = GlobalValues.RptHdr;
        RegLns[1] = GlobalValues.RptHdr;
        while (RegLns[1].Length > 0)
        {
          Column = (int)(Column + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RegLns[1], "\t")));
          MBString.Str_Nxt_Str(2, ref RegLns[1], GlobalValues.CrtLnf);
        }
        // Prior-year retained earnings must be ready before the loop, and a stop raised while
        // computing it ends the report here.
        temp_ret_earnings = GetPriorYearRetainedEarnings(AvailablePostingYear, fYear1);
        if (PrintingStopLight.IsRed)
        {
          return;
        }

        //Open QRY File For Analysis
        sFld = "lgract.recnum,lgract.acttyp,lgract.lngnme,lgract.begbal,lgract.endbal,lgract.ntetxt";
        MyQry = "Select " + sFld + " From lgract Order By lgract.acttyp";

        int[] DtmCls = new int[2];
        string[] RcdFld = new string[7];
        string[] DtmNme = new string[2];
        int DtmFil;
        decimal DtmRcd;

        QryCt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), MyQry, RcdFld, ref sFld, ref FldCt, ref DtmCls, ref DtmNme, ref FirstAcctType);

        while (QryCt != 0)
        {
          OldAcctType = (int)MBString.Str_Num_Val(RcdFld[2]);

          switch (OldAcctType)
          {
            case 1:
              OldAcctTypeDes = "Cash Accounts";
              break;
            case 2:
              OldAcctTypeDes = "Current Assets";
              break;
            case 3:
              OldAcctTypeDes = "WIP Assets";
              break;
            case 4:
              OldAcctTypeDes = "Other Assets";
              break;
            case 5:
              OldAcctTypeDes = "Fixed Assets";
              break;
            case 6:
              OldAcctTypeDes = "Accumulated Depreciation";
              break;
            case 7:
              OldAcctTypeDes = "Current Liabilities";
              break;
            case 8:
              OldAcctTypeDes = "Long Term Liabilities";
              break;
            case 9:
              OldAcctTypeDes = "Equity";
              break;
            case 10:
              OldAcctTypeDes = "Owner's Drawing";
              break;
            case 11:
              OldAcctTypeDes = "Operating Income";
              break;
            case 12:
              OldAcctTypeDes = "Other Income";
              break;
            case 13:
              OldAcctTypeDes = "Direct Expense";
              break;
            case 14:
              OldAcctTypeDes = "Equip/Shop Expense";
              break;
            case 15:
              OldAcctTypeDes = "Overhead Expense";
              break;
            case 16:
              OldAcctTypeDes = "Administrative Expense";
              break;
            case 17:
              OldAcctTypeDes = "After Tax Inc/Expense";
              break;
          }

          s2[1] = OldAcctTypeDes;

          DtmFil = OldAcctType;
          while (OldAcctType == DtmFil)
          {

            DtmRcd = MBString.Str_Num_Val(RcdFld[1]);
            Application.DoEvents();
            DetLnDrops = RcdFld[6];
            if (PrintingStopLight.IsRed)
            {
              return;
            }
            s1[1] = RcdFld[1] + "   " + RcdFld[3];

            Acct01 = 0;
            Acct02 = 0;

            if (OldAcctType >= 11)  // Income Statement Accounts
            {
              Acct01 = AccumulateAccountBeginningBalance(DtmRcd, period1, fYear1);
              Acct02 = Acct01 + AccumulateAccountEndingBalance(DtmRcd, period1, period2, fYear1, fYear2);
            }
            else
            {
              if (period1 == 1)  //Jan
              {
                if (DtmRcd == GlobalValues.LgrDed[9] &&                   //Retained earnings account
                    fYear1 - 1 == ReportUtilities.GetPeriodZeroYear())
                  Acct01 = MBString.Str_Num_Val(RcdFld[4]);
                else
                  Acct01 = GetAccountPeriodBalance(DtmRcd, 12, fYear1 - 1);
              }
              else
              {
                Acct01 = GetAccountPeriodBalance(DtmRcd, period1 - 1, fYear1);
              }
              Acct02 = GetAccountPeriodBalance(DtmRcd, period2, fYear2);

              if (DtmRcd == GlobalValues.LgrDed[9])
              {
                Acct01 = Acct01 + temp_ret_earnings;
                Acct02 = Acct02 + temp_ret_earnings;
              }
            }


            if (System.Math.Abs(Acct01) > 0 || System.Math.Abs(Acct02) > 0 || GlobalValues.RptCk1 == 0)
            {

              if (s2[1] != PrintedAcctTypeDes)
              {
                ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref RegLns[0], ref Column);
                ReportUtilities.Rpt_Usg_Str("lgract*acttyp", RptLns[1], s2, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[2], s2, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);

                PrintedAcctTypeDes = s2[1];
              }

              // Both balances are shown: s1[2] holds the opening and s1[3] the ending, matching
              // the begin/end column pairs named in the row writer calls.
              s1[2] = MBString.Str_Fmt_Cur(Acct01);
              s1[3] = MBString.Str_Fmt_Cur(Acct02);
              MyCrt = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + RcdFld[1].Trim();

              // Types absent from both case lists are neither written nor totaled, although a
              // heading for them may already have been printed.
              switch (OldAcctType)
              {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 10:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:

                  //Account Beginnings  //Account Endings Account Type 1,2,3,4,5,10,13,14,15,16,17
                  ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*begdbt,lgract*enddbt", RptLns[3], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);
                  DetLnTkns = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, RegLns[0], ref RowT);
                  ReportUtilities.CodedReportMiracleWorker(RptLns[3], DetLnTkns, mDrillDownController,
                                                           ref RowT, String.Empty, "lgract*actnme", mDrillReportRPF, MyCrt, false);
                  // Debit totals sum openings and endings separately; e.g. accounts at 100/150 and
                  // 40/60 give 140 and 210.
                  TotBegDbt = TotBegDbt + Acct01;
                  TotEndDbt = TotEndDbt + Acct02;
                  break;

                case 6:
                case 7:
                case 8:
                case 9:
                case 11:
                case 12:
                  //Account Beginnings  //Account Endings Account Type 6,7,8,9,11,12
                  ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*begcrd,lgract*endcrd", RptLns[4], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);
                  DetLnTkns = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RegLns[0], ref RowT);
                  ReportUtilities.CodedReportMiracleWorker(RptLns[4], DetLnTkns, mDrillDownController,
                                                           ref RowT, String.Empty, "lgract*actnme", mDrillReportRPF, MyCrt, false);
                  TotBegCrd = TotBegCrd + Acct01;
                  TotEndCrd = TotEndCrd + Acct02;
                  break;
              }

              if (GlobalValues.RptCk2 == 1 && DetLnDrops != "")
              {
                s1[1] = DetLnDrops;    //Notes, to way back in RcdFld[6]
                ReportUtilities.Rpt_Usg_Str("lgract*ntetxt", RptLns[5], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);
              }
            }

            QryCt = CBFunctions.Dbs_Nxt_Qry(0, RcdFld, sFld, FldCt, DtmCls, DtmNme);
            if (QryCt != 0)
            {
              DtmFil = (int)MBString.Str_Num_Val(RcdFld[2]);
            }
            else
            {
              DtmFil = -1;
            }
          }
          ReportUtilities.Rpt_Usg_Str("", RptLns[6], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);        //Column Total
        }
        QryCt = CBFunctions.Dbs_Cls_Qry(ref FldCt, DtmNme);

        // Closing block: RptLns[7] shows the debit totals, RptLns[8] writes them under the
        // begdbt/enddbt columns as a report footer, and RptLns[9] writes the credit totals the
        // same way. s1[1] and s1[2] are overwritten between the two footers, so RptLns[9] must
        // come after RptLns[8].
        ReportUtilities.Rpt_Wid_Orp("7,8,9", RptLns, GlobalValues.RptHdr, ref RegLns[0], ref Column);
        s1[1] = MBString.Str_Fmt_Cur(TotBegDbt);
        s1[2] = MBString.Str_Fmt_Cur(TotEndDbt);
        ReportUtilities.Rpt_Usg_Str("", RptLns[7], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr);  //Grand Totals
        ReportUtilities.Rpt_Usg_Str("lgract*begdbt,lgract*enddbt", RptLns[8], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr, PageObject.eRowType.ReportFooter);
        s1[1] = MBString.Str_Fmt_Cur(TotBegCrd);
        s1[2] = MBString.Str_Fmt_Cur(TotEndCrd);
        ReportUtilities.Rpt_Usg_Str("lgract*begcrd,lgract*endcrd", RptLns[9], s1, ref RegLns[0], ref Column, ref GlobalValues.RptHdr, PageObject.eRowType.ReportFooter);
        ReportUtilities.Rpt_End_Rpt(ref RegLns[0]);

      }
      catch (CustomErrorException ce) //custom errors gets eaten by system generic catch, so throw back up to stored procedure
      {
        throw ce;
      }
      catch (NoRecordsFoundException nrfe) //If no records, needs to throw the exception.
      {
        throw nrfe;
      }
      catch (Exception Ex)
      {
        throw new CustomErrorException("Error in Rpt02010021. " + Ex.Message);
      }

    }   // Balance Sheet (End Rpt02010021)

    /// <summary>
    /// Forwards to the two-argument overload of Rpt02060021 with a null drill-down controller.
    /// </summary>
    public static void Rpt02060021(string[] RptLns)
    {
      Rpt02060021(RptLns, null);

    }

    /// <summary>
    /// Sums the income-statement accounts (types 11 and above) over prior years into one figure
    /// that both reports add to the retained-earnings account. Types 11 and 12 are added and types
    /// 13 and above subtracted, each accumulated from firstAvailableYear up to the year before
    /// postingYear1; e.g. 5,000 from a type-11 account and 3,000 from a type-14 account give 2,000.
    /// A stop request returns 0, so callers must check the flag.
    /// </summary>
    private static decimal GetPriorYearRetainedEarnings(int firstAvailableYear, int postingYear1)
    {
      decimal temp_ret_earnings = 0, DtmRcd;
      int FldCt = 0, FirstAcctType = 0, DtmFil, QryCt;
      string FldLst = "", MyQry = "";
      string[] DtmNme = new string[2];

      FldLst = "lgract.recnum,lgract.acttyp";
      // Only recnum and acttyp are needed, so RcdFld has three slots, read 1-based as [1] recnum
      // and [2] acttyp.
      MyQry = "Select " + FldLst + " From lgract Where lgract.acttyp >= 11 Order By lgract.acttyp";

      int[] DtmCls = new int[2];
      string[] RcdFld = new string[3];

      QryCt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), MyQry, RcdFld, ref FldLst, ref FldCt, ref DtmCls, ref DtmNme, ref FirstAcctType);

      while (QryCt != 0)
      {
        // Here DtmFil holds the account type itself, not a group marker as in the reports.
        DtmFil = (int)MBString.Str_Num_Val(RcdFld[2]);
        DtmRcd = MBString.Str_Num_Val(RcdFld[1]);

        Application.DoEvents();
        if (PrintingStopLight.IsRed)
        {
          return 0;
        }

        // Decide if income or expense account.
        if (DtmFil < 13) 
        {
          temp_ret_earnings = temp_ret_earnings +
          AccumulatePriorYearAccountBeginningBalance(DtmRcd, firstAvailableYear, postingYear1 - 1);
        }
        else
        {
          temp_ret_earnings = temp_ret_earnings -
          AccumulatePriorYearAccountBeginningBalance(DtmRcd, firstAvailableYear, postingYear1 - 1);
        }
        QryCt = CBFunctions.Dbs_Nxt_Qry(0, RcdFld, FldLst, FldCt, DtmCls, DtmNme);
      }     //  End While Loop
      // The running figure starts at 0, so a query with no matching accounts returns 0.
      QryCt = CBFunctions.Dbs_Cls_Qry(ref FldCt, DtmNme);

      return temp_ret_earnings;

    }

  }
}
