/*
 * Builds a budget-versus-cost report by cost code, with drill-down links on its cells. Three
 * queries run in turn, each sorted by cost code: budget lines, sbcgln budget amounts joined to
 * prmchg rows with status 1, and jobcst costs with status 1. Their amounts collect in four
 * parallel 1-based decimal arrays keyed by cost code, and slot 0 is never used. The keys are then
 * sorted, one row is written per code that has a nonzero amount, and a grand-total row follows.
 * ReportObjects.DataField1[2] and DataField2[2] are changed for each query's filter and put back
 * before a normal exit.
 */
using System;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
  public class ProjectManagementReports
  {
    /// <summary>
    /// Holds the drill-down controller of the current run. It is overwritten at the start of each
    /// call and read by every CodedReportMiracleWorker call, so concurrent runs would share it.
    /// </summary>
    public static Controller mDrillDownController;

    /// <summary>
    /// Runs the report with no drill-down controller by passing null to the main overload.
    /// </summary>
    public static void Rpt06010521(string[] RptLns)
    {
      ProjectManagementReports.Rpt06010521(RptLns, (Controller) null);
    }

    /// <summary>
    /// RptLns[1], [2] and [3] are used as the detail, separator and total line templates, so RptLns
    /// needs at least four entries.
    /// </summary>
    public static void Rpt06010521(string[] RptLns, Controller drillDownController)
    {
      try
      {
        decimal[] numArray1 = new decimal[0];
        decimal[] numArray2 = new decimal[0];
        decimal[] numArray3 = new decimal[0];
        decimal[] numArray4 = new decimal[0];
        // Output cells are 1-based: cells 1 to 5 hold a detail row and cells 1 to 4 hold the total
        // row.
        string[] strArray1 = new string[11];
        string str1 = string.Empty;
        string str2 = string.Empty;
        string Str2_1 = string.Empty;
        string str3 = string.Empty;
        string str4 = string.Empty;
        int num1 = 0;
        string str5 = string.Empty;
        string str7 = string.Empty;
        int ReportPeriod = 0;
        int ReportPeriodOver = 0;
        string str9 = string.Empty;
        int num3 = 0;
        int num4 = 0;
        string str12 = string.Empty;
        string str13 = string.Empty;
        string str14 = string.Empty;
        int num6 = 0;
        int num7 = 0;
        Decimal num8 = new Decimal(0);
        Decimal num10 = new Decimal(0);
        Decimal num11 = new Decimal(0);
        int num15 = 0;
        string str15 = string.Empty;
        string str16 = string.Empty;
        string str17 = string.Empty;
        int num16 = 0;
        string str18 = string.Empty;
        ProjectManagementReports.mDrillDownController = drillDownController;
        DDManager.SetDrillDownReportOption("06010521");
        // A nonzero result from the period check ends the run before any query or output.
        if (StandardReports.Rpt_Vfy_Prd(0) != 0)
          return;
        // num1 starts at 0 and, as str3 is consumed, gets the numeric value of each tab-delimited
        // piece of the header text, with the rest skipped up to CrtLnf. It is then passed by ref
        // to every output call.
        Str2_1 = GlobalValues.RptHdr;
        str3 = GlobalValues.RptHdr;
        while (str3.Length > 0)
        {
          num1 = (int) (num1 + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref str3, "\t")));
          MBString.Str_Nxt_Str(2, ref str3, GlobalValues.CrtLnf);
        }
        int Year1;
        // The first selection gives the start period and year, and the second gives the end, for
        // the cost split below.
        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out ReportPeriod, out Year1);
        int Year2;
        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out ReportPeriodOver, out Year2);
        // RepSel is saved here and restored after the three queries.
        str5 = GlobalValues.RepSel;
        str7 = "bdglin.cstcde,bdglin.ttlbdg";
        str9 = "Select " + str7 + " from bdglin Where cstcde > 0";
        // The user's DataField values are saved so the filter field can be retargeted per query.
        // They are restored before the no-records throw and at the normal end.
        str12 = ReportObjects.DataField1[2];
        str13 = ReportObjects.DataField2[2];
        ReportObjects.DataField1[2] = "bdglin.recnum";
        ReportObjects.DataField2[2] = "bdglin.recnum";
        // Builds the user's filter for bdglin.recnum. A copy is kept in str17 because str14 is
        // reused by later queries and the budget drill-down needs this clause.
        ReportUtilities.Rpt_Whr_Rpt("bdglin.recnum", ref str14);
        str17 = str14;
        if (str14 == "")
          str9 = str9 + " Order By bdglin.cstcde";
        else
          str9 = str9 + " And " + str14 + " Order By bdglin.cstcde";
        // The full field list, plus calculated and where fields, is only checked by Rpt_Chk_Scr. A
        // result of -1 sets the stop light and skips all output.
        str1 = "bdglin.cstcde,bdglin.ttlbdg";
        str1 = str1 + ",sbcgln.cstcde,sbcgln.bdgprc";
        str1 = str1 + ",jobcst.cstcde,jobcst.cstamt,jobcst.actprd,jobcst.status";
        str2 = StandardReports.Rpt_Fld_Clc();
        str4 = StandardReports.Rpt_Whr_Fld();
        str1 = str1 + str2 + str4;
        int[] RCD = new int[11];
        string[] strArray2 = new string[3];
        string[] FSV = new string[11];
        if (StandardReports.Rpt_Chk_Scr(ref str1) == -1)
          PrintingStopLight.IsRed = true;
        else
        {
          RCD = new int[11];
          strArray2 = new string[3];
          FSV = new string[11];
          // In the row buffer strArray2, index 1 is cstcde and index 2 is ttlbdg. A handle of 0
          // means no rows or the end of the rows.
          int hdDBS = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), str9, strArray2, ref str7, ref num6, ref RCD, ref FSV, ref num7);
          if (hdDBS != 0)
          {
            // numArray3 holds the cost codes, numArray4 budget, numArray2 cost before the first
            // period, and numArray1 cost within the range. num3 is the count of codes in use.
            while (hdDBS != 0)
            {
              Decimal num17 = MBString.Str_Num_Val(strArray2[1]);
              // With no codes yet, all four arrays grow to num3+1 slots, existing entries are
              // copied, and the code is stored at the new last index.
              if (num3 == 0)
              {
                ++num3;
                Decimal[] numArray5 = new Decimal[num3 + 1];
                Array.Copy((Array) numArray3, (Array) numArray5, Math.Min(numArray3.Length, numArray5.Length));
                numArray3 = numArray5;
                Decimal[] numArray6 = new Decimal[num3 + 1];
                Array.Copy((Array) numArray4, (Array) numArray6, Math.Min(numArray4.Length, numArray6.Length));
                numArray4 = numArray6;
                Decimal[] numArray7 = new Decimal[num3 + 1];
                Array.Copy((Array) numArray2, (Array) numArray7, Math.Min(numArray2.Length, numArray7.Length));
                numArray2 = numArray7;
                Decimal[] numArray8 = new Decimal[num3 + 1];
                Array.Copy((Array) numArray1, (Array) numArray8, Math.Min(numArray1.Length, numArray8.Length));
                numArray1 = numArray8;
                numArray3[num3] = num17;
                num4 = num3;
              }
              else
              {
                // The code is looked up among slots 1..num3. A result of 0 is treated as not
                // found, so the four arrays are grown and the code is appended.
                num4 = MBNumber.Sch_Num_Cur(1, numArray3, num17, num3);
                if (num4 == 0)
                {
                  ++num3;
                  Decimal[] numArray5 = new Decimal[num3 + 1];
                  Array.Copy((Array) numArray3, (Array) numArray5, Math.Min(numArray3.Length, numArray5.Length));
                  numArray3 = numArray5;
                  Decimal[] numArray6 = new Decimal[num3 + 1];
                  Array.Copy((Array) numArray4, (Array) numArray6, Math.Min(numArray4.Length, numArray6.Length));
                  numArray4 = numArray6;
                  Decimal[] numArray7 = new Decimal[num3 + 1];
                  Array.Copy((Array) numArray2, (Array) numArray7, Math.Min(numArray2.Length, numArray7.Length));
                  numArray2 = numArray7;
                  Decimal[] numArray8 = new Decimal[num3 + 1];
                  Array.Copy((Array) numArray1, (Array) numArray8, Math.Min(numArray1.Length, numArray8.Length));
                  numArray1 = numArray8;
                  numArray3[num3] = num17;
                  num4 = num3;
                }
              }
              // Because rows come ordered by cstcde, this inner loop adds all consecutive rows of
              // one code to the found slot and to the grand budget num8.
              Decimal num18 = num17;
              while (num18 == num17)
              {
                num8 = num8 + MBString.Str_Num_Val(strArray2[2]);
                numArray4[num4] = numArray4[num4] + MBString.Str_Num_Val(strArray2[2]);
                // When no row is left, -1 ends the group, and the outer loop then stops because
                // the handle is 0.
                hdDBS = CBFunctions.Dbs_Nxt_Qry(0, strArray2, str7, num6, RCD, FSV);
                if (hdDBS == 0)
                  num18 = new Decimal(-1);
                else
                  num18 = MBString.Str_Num_Val(strArray2[1]);
              }
            }
            hdDBS = CBFunctions.Dbs_Cls_Qry(ref num6, FSV);
            // num3 is reset to the upper bound, which equals the number of codes stored, so the
            // next query searches every known code.
            num3 = numArray3.GetUpperBound(0);
          }
          // This query adds sbcgln.bdgprc into the same budget totals (num8 and numArray4),
          // filtered on prmchg.jobnum.
          str7 = "sbcgln.cstcde,sbcgln.bdgprc";
          str9 = "Select " + str7 + " from sbcgln,prmchg,sbcgln inner join prmchg on sbcgln.recnum = prmchg.recnum Where prmchg.status = 1";
          ReportObjects.DataField1[2] = "prmchg.jobnum";
          ReportObjects.DataField2[2] = "prmchg.jobnum";
          ReportUtilities.Rpt_Whr_Rpt("prmchg.jobnum", ref str14);
          if (str14 == "")
            str9 = str9 + " Order By sbcgln.cstcde";
          else
            str9 = str9 + " And " + str14 + " Order By sbcgln.cstcde";
          strArray2 = new string[3];
          FSV = new string[11];
          RCD = new int[11];
          int hdDBS1 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), str9, strArray2, ref str7, ref num6, ref RCD, ref FSV, ref num7);
          if (hdDBS1 != 0)
          {
            while (hdDBS1 != 0)
            {
              Decimal num17 = MBString.Str_Num_Val(strArray2[1]);
              if (num3 == 0)
              {
                ++num3;
                Decimal[] numArray5 = new Decimal[num3 + 1];
                Array.Copy((Array) numArray3, (Array) numArray5, Math.Min(numArray3.Length, numArray5.Length));
                numArray3 = numArray5;
                Decimal[] numArray6 = new Decimal[num3 + 1];
                Array.Copy((Array) numArray4, (Array) numArray6, Math.Min(numArray4.Length, numArray6.Length));
                numArray4 = numArray6;
                Decimal[] numArray7 = new Decimal[num3 + 1];
                Array.Copy((Array) numArray2, (Array) numArray7, Math.Min(numArray2.Length, numArray7.Length));
                numArray2 = numArray7;
                Decimal[] numArray8 = new Decimal[num3 + 1];
                Array.Copy((Array) numArray1, (Array) numArray8, Math.Min(numArray1.Length, numArray8.Length));
                numArray1 = numArray8;
                numArray3[num3] = num17;
                num4 = num3;
              }
              else
              {
                num4 = MBNumber.Sch_Num_Cur(1, numArray3, num17, num3);
                if (num4 == 0)
                {
                  ++num3;
                  Decimal[] numArray5 = new Decimal[num3 + 1];
                  Array.Copy((Array) numArray3, (Array) numArray5, Math.Min(numArray3.Length, numArray5.Length));
                  numArray3 = numArray5;
                  Decimal[] numArray6 = new Decimal[num3 + 1];
                  Array.Copy((Array) numArray4, (Array) numArray6, Math.Min(numArray4.Length, numArray6.Length));
                  numArray4 = numArray6;
                  Decimal[] numArray7 = new Decimal[num3 + 1];
                  Array.Copy((Array) numArray2, (Array) numArray7, Math.Min(numArray2.Length, numArray7.Length));
                  numArray2 = numArray7;
                  Decimal[] numArray8 = new Decimal[num3 + 1];
                  Array.Copy((Array) numArray1, (Array) numArray8, Math.Min(numArray1.Length, numArray8.Length));
                  numArray1 = numArray8;
                  numArray3[num3] = num17;
                  num4 = num3;
                }
              }
              Decimal num18 = num17;
              while (num18 == num17)
              {
                num8 = num8 + MBString.Str_Num_Val(strArray2[2]);
                numArray4[num4] = numArray4[num4] + MBString.Str_Num_Val(strArray2[2]);
                hdDBS1 = CBFunctions.Dbs_Nxt_Qry(0, strArray2, str7, num6, RCD, FSV);
                if (hdDBS1 == 0)
                  num18 = new Decimal(-1);
                else
                  num18 = MBString.Str_Num_Val(strArray2[1]);
              }
            }
            hdDBS1 = CBFunctions.Dbs_Cls_Qry(ref num6, FSV);
            num3 = numArray3.GetUpperBound(0);
          }
          // The cost query reads cstcde, cstamt, actprd and postyr. Codes are only added here for
          // rows that pass a period test, and str18 keeps the jobnum filter for the cost
          // drill-downs.
          str7 = "jobcst.cstcde,jobcst.cstamt,jobcst.actprd,jobcst.postyr";
          str9 = "Select " + str7 + " from jobcst Where status = 1";
          ReportObjects.DataField1[2] = "jobcst.jobnum";
          ReportObjects.DataField2[2] = "jobcst.jobnum";
          ReportUtilities.Rpt_Whr_Rpt("jobcst.jobnum", ref str14);
          str18 = str14;
          if (str14 == "")
            str9 = str9 + " Order By jobcst.cstcde";
          else
            str9 = str9 + " And " + str14 + " Order By jobcst.cstcde";
          // There are four fields, so the 1-based buffer needs five slots.
          strArray2 = new string[5];
          FSV = new string[11];
          RCD = new int[11];
          int hdDBS2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), str9, strArray2, ref str7, ref num6, ref RCD, ref FSV, ref num7);
          if (hdDBS2 != 0)
          {
            while (hdDBS2 != 0)
            {
              Decimal num17 = MBString.Str_Num_Val(strArray2[1]);
              Decimal num18 = num17;
              while (num18 == num17)
              {
                // The period comes from actprd (index 3) and the year from postyr (index 4), each
                // cast to int.
                int num19 = (int) MBString.Str_Num_Val(strArray2[3]);
                int num20 = (int) MBString.Str_Num_Val(strArray2[4]);
                // flag1 means the row falls before the first selection, and flag2 means it falls
                // between the two selections. A row with neither flag adds nothing and creates no
                // code slot.
                bool flag1 = ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(num19, num20, ReportPeriod, Year1);
                bool flag2 = ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(num19, num20, ReportPeriod, ReportPeriodOver, Year1, Year2);
                if (num3 == 0)
                {
                  if (flag1 | flag2)
                  {
                    ++num3;
                    Decimal[] numArray5 = new Decimal[num3 + 1];
                    Array.Copy((Array) numArray3, (Array) numArray5, Math.Min(numArray3.Length, numArray5.Length));
                    numArray3 = numArray5;
                    Decimal[] numArray6 = new Decimal[num3 + 1];
                    Array.Copy((Array) numArray4, (Array) numArray6, Math.Min(numArray4.Length, numArray6.Length));
                    numArray4 = numArray6;
                    Decimal[] numArray7 = new Decimal[num3 + 1];
                    Array.Copy((Array) numArray2, (Array) numArray7, Math.Min(numArray2.Length, numArray7.Length));
                    numArray2 = numArray7;
                    Decimal[] numArray8 = new Decimal[num3 + 1];
                    Array.Copy((Array) numArray1, (Array) numArray8, Math.Min(numArray1.Length, numArray8.Length));
                    numArray1 = numArray8;
                    numArray3[num3] = num17;
                    num4 = num3;
                  }
                }
                else if (flag1 | flag2)
                {
                  // The slot is looked up again for each row within a code group, so num4 always
                  // points at this row's code when an amount is added.
                  num4 = MBNumber.Sch_Num_Cur(1, numArray3, num17, num3);
                  if (num4 == 0)
                  {
                    ++num3;
                    Decimal[] numArray5 = new Decimal[num3 + 1];
                    Array.Copy((Array) numArray3, (Array) numArray5, Math.Min(numArray3.Length, numArray5.Length));
                    numArray3 = numArray5;
                    Decimal[] numArray6 = new Decimal[num3 + 1];
                    Array.Copy((Array) numArray4, (Array) numArray6, Math.Min(numArray4.Length, numArray6.Length));
                    numArray4 = numArray6;
                    Decimal[] numArray7 = new Decimal[num3 + 1];
                    Array.Copy((Array) numArray2, (Array) numArray7, Math.Min(numArray2.Length, numArray7.Length));
                    numArray2 = numArray7;
                    Decimal[] numArray8 = new Decimal[num3 + 1];
                    Array.Copy((Array) numArray1, (Array) numArray8, Math.Min(numArray1.Length, numArray8.Length));
                    numArray1 = numArray8;
                    numArray3[num3] = num17;
                    num4 = num3;
                  }
                }
                // flag1 is tested first, so a row that sets both flags counts only as prior cost.
                // For example, prior 300 and in-range 200 later show to-date 500 and this period
                // 200.
                if (flag1)
                {
                  num10 = num10 + MBString.Str_Num_Val(strArray2[2]);
                  numArray2[num4] = numArray2[num4] + MBString.Str_Num_Val(strArray2[2]);
                }
                else if (flag2)
                {
                  num11 = num11 + MBString.Str_Num_Val(strArray2[2]);
                  numArray1[num4] = numArray1[num4] + MBString.Str_Num_Val(strArray2[2]);
                }
                hdDBS2 = CBFunctions.Dbs_Nxt_Qry(0, strArray2, str7, num6, RCD, FSV);
                if (hdDBS2 == 0)
                  num18 = new Decimal(-1);
                else
                  num18 = MBString.Str_Num_Val(strArray2[1]);
              }
            }
            hdDBS2 = CBFunctions.Dbs_Cls_Qry(ref num6, FSV);
            num3 = numArray3.GetUpperBound(0);
          }
          // RepSel is restored before any output, including the no-records path below.
          GlobalValues.RepSel = str5;
          // If no query stored a code, the DataFields are restored and NoRecordsFoundException
          // propagates through its own catch clause.
          if (num3 <= 0)
          {
            PrintingStopLight.IsRed = true;
            ReportObjects.DataField1[2] = str12;
            ReportObjects.DataField2[2] = str13;
            throw new NoRecordsFoundException();
          }
          // Codes were appended in order of first appearance across three separately sorted
          // queries, so they are put in ascending order here. The swap moves all four arrays
          // together. For example, codes 30,10,20 become 10,30,20 and then 10,20,30, stepping back
          // after each swap but not below index 2.
          num15 = 2;
          while (num15 < numArray3.GetUpperBound(0) + 1)
          {
            if (numArray3[num15] < numArray3[num15 - 1])
            {
              MBNumber.Swp_Num_Cur(ref numArray3[num15], ref numArray3[num15 - 1]);
              MBNumber.Swp_Num_Cur(ref numArray2[num15], ref numArray2[num15 - 1]);
              MBNumber.Swp_Num_Cur(ref numArray4[num15], ref numArray4[num15 - 1]);
              MBNumber.Swp_Num_Cur(ref numArray1[num15], ref numArray1[num15 - 1]);
              if (num15 > 2)
                --num15;
            }
            else
              ++num15;
          }
          // In the drill-down filters, withCriteria limits actprd to the selected range and
          // periodYearCriteria to periods up to the end selection, which match the this-period and
          // to-date columns.
          string withCriteria = ReportUtilities.GetPeriodYearBetweenCriteria("jobcst.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
          string periodYearCriteria = ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", ReportObjects.PeriodYearSelection2);
          for (int index = 1; index <= numArray3.GetUpperBound(0); ++index)
          {
            // A code is printed only if its budget, prior cost or in-range cost is nonzero. Codes
            // that are zero everywhere are skipped, although their values still sit in the totals.
            if (Math.Abs(numArray2[index]) > new Decimal(0) || Math.Abs(numArray4[index]) > new Decimal(0) || Math.Abs(numArray1[index]) > new Decimal(0))
            {
              // The code's cdenme text is fetched from the cstcde table through Dbs_Get_Fld and
              // shown after the number.
              str15 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", numArray3[index].ToString(), "recnum");
              // The format always shows three decimals: 1200 prints as "1200.000".
              str16 = numArray3[index].ToString("##############0.000");
              strArray1[1] = str16 + " - " + str15;
              strArray1[2] = MBString.Str_Fmt_Num(numArray4[index]);
              // To-date is prior plus in-range cost and remaining is budget minus to-date. For
              // example, budget 1000, prior 300 and in-range 200 give to-date 500, this period 200
              // and remaining 500.
              strArray1[3] = MBString.Str_Fmt_Num(numArray2[index] + numArray1[index]);
              strArray1[4] = MBString.Str_Fmt_Num(numArray1[index]);
              strArray1[5] = MBString.Str_Fmt_Num(numArray4[index] - (numArray2[index] + numArray1[index]));
              string RptHd = "pmcgln*remain" + GlobalValues.CHR164 + GlobalValues.CHR167 + "pmcgln*budget" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "pmcgln*todate" + GlobalValues.CHR167;
              // Writes the detail line with the listed column keys. The third list and RptHd are
              // passed along for the budget, to-date and remaining columns.
              ReportUtilities.Rpt_Usg_Str("pmcgln*cstcde,pmcgln*budget,pmcgln*todate,pmcgln*thsprd,pmcgln*remain", RptLns[1], strArray1, ref Str2_1, ref num1, ref GlobalValues.RptHdr, "pmcgln*budget,pmcgln*todate,pmcgln*remain", RptHd);
              // num16 is set here and passed by ref through the four drill-down registrations that
              // follow.
              string BotDetRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Str2_1, ref num16);
              // The code cell links by cstcde.recnum, and the three amount cells link to other
              // reports through their own where clauses.
              ReportUtilities.CodedReportMiracleWorker(RptLns[1], BotDetRow, ProjectManagementReports.mDrillDownController, ref num16, "cstcde.recnum", "pmcgln*cstcde", "", "", true);
              string WhereClause1 = "bdglin.cstcde = " + numArray3[index].ToString();
              if (str17.Length > 0)
                WhereClause1 = WhereClause1 + " And " + str17;
              // The budget drill-down filters only bdglin by code and the saved bdglin clause. The
              // sbcgln amounts in the budget cell are not part of that filter.
              ReportUtilities.CodedReportMiracleWorker(RptLns[1], BotDetRow, ProjectManagementReports.mDrillDownController, ref num16, "", "pmcgln*budget", "70000001.RPF", WhereClause1, true);
              // The to-date drill-down takes jobcst rows of this code with status 1 up to the end
              // selection, plus the saved jobnum filter.
              string WhereClause2 = "jobcst.cstcde = " + numArray3[index].ToString() + " And jobcst.status = 1 And " + periodYearCriteria;
              if (str18.Length > 0)
                WhereClause2 = WhereClause2 + " And " + str18;
              ReportUtilities.CodedReportMiracleWorker(RptLns[1], BotDetRow, ProjectManagementReports.mDrillDownController, ref num16, "", "pmcgln*todate", "06010221.RPF", WhereClause2, true);
              // The this-period drill-down uses the same jobcst filter but limits it to the range
              // between the two selections.
              string WhereClause3 = "jobcst.cstcde = " + numArray3[index].ToString() + " And jobcst.status = 1 And " + withCriteria;
              if (str18.Length > 0)
                WhereClause3 = WhereClause3 + " And " + str18;
              ReportUtilities.CodedReportMiracleWorker(RptLns[1], BotDetRow, ProjectManagementReports.mDrillDownController, ref num16, "", "pmcgln*thsprd", "06010221.RPF", WhereClause3, true);
            }
          }
          // After the detail rows, RptLns[2] is written and then the totals are placed in cells 1
          // to 4.
          ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref Str2_1, ref num1);
          ReportUtilities.Rpt_Usg_Str("", RptLns[2], strArray1, ref Str2_1, ref num1, ref GlobalValues.RptHdr);
          // The grand totals come from num8, num10 and num11, which each row of the three queries
          // updated alongside the per-code arrays.
          strArray1[1] = MBString.Str_Fmt_Num(num8);
          strArray1[2] = MBString.Str_Fmt_Num(num10 + num11);
          strArray1[3] = MBString.Str_Fmt_Num(num11);
          strArray1[4] = MBString.Str_Fmt_Num(num8 - (num10 + num11));
          // The total line is written with the Total row type, and Rpt_End_Rpt then closes the
          // output.
          ReportUtilities.Rpt_Usg_Str("pmcgln*budget,pmcgln*todate,pmcgln*thsprd,pmcgln*remain", RptLns[3], strArray1, ref Str2_1, ref num1, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
          ReportUtilities.Rpt_End_Rpt(ref Str2_1);
        }
        // The user's DataField values are restored for normal completion and for the stop-light
        // path.
        ReportObjects.DataField1[2] = str12;
        ReportObjects.DataField2[2] = str13;
      }
      catch (CustomErrorException ex)
      {
        // Known report exceptions pass through unchanged so callers can tell no-records from other
        // errors.
        throw ex;
      }
      catch (NoRecordsFoundException ex)
      {
        throw ex;
      }
      catch (Exception ex)
      {
        // Any other failure is wrapped in CustomErrorException with the report's name added to the
        // message.
        throw new CustomErrorException("Error in Rpt06010521. " + ex.Message);
      }
    }
  }
}
