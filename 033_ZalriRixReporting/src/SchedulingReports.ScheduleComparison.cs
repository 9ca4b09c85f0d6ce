/*
 * Builds a three-section schedule comparison report: jobs in progress, future starts and completed
 * jobs. Each section appends its own date filter to the shared GlobalValues.RptSql and reads rows
 * ordered by job number and date. It then collapses each job's rows into one group and calls
 * Red_Sch once per group for the job's end date. Sch_Lin_Dtl fills the detail fields and adds to
 * running totals, and ReportUtilities.Rpt_Usg_Str prints each line. PreUsgStr, RptRcs and
 * GlobalValues.RptHdr are threaded by ref through every print call, so the calls must run in this
 * order.
 */
using SMB = ZalriRix;
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using System.Windows.Forms;


namespace ZalriRix.Reporting
{
  public partial class SchedulingReports
  {
    public static void Rpt10010641(string[] RptLns)
    {
      // RptFld has 13 slots and is filled from index 1 upward; the detail field list names twelve
      // columns, so index 0 stays unused.
      string[] RptFld = new string[13];
      string[] DtaFld;
      string PreUsgStr = string.Empty;
      string RptFlds = string.Empty;
      string FntStr = string.Empty;
      int RptRcs = 0;
      string RptSql = string.Empty;
      string WhrFlds = string.Empty;
      string ConStr = string.Empty;
      string FldNams = string.Empty;
      int RcdLen = 0;
      int RcdCnt = 0;
      decimal JobNo = 0;
      decimal JobNoh = 0;
      int DtaDte = 0;
      int EndDte = 0;
      int Cmpcot = 0;
      int LstCmp = 0;
      int RedFlg = 0;
      // Per-section job counters; each decides whether its section gets an average line, and all
      // three being zero means no records.
      int RptJob = 0;
      int FutJob = 0;
      int CmpJob = 0;
      // Running totals filled by Sch_Lin_Dtl through ref parameters, reset at the start of the
      // future and completed sections so each section's averages cover only its own jobs.
      decimal nonwrkdystotal = 0;
      decimal vardystotal = 0;
      decimal orgdystotal = 0;
      decimal wrkdystotal = 0;
      decimal prccmptotal = 0;
      decimal varprctotal = 0;
      decimal curdystotlal = 0;

      try
      {
        // The using block disposes the connection on every exit, including the early returns on
        // cancel or failed screening.
        using (Connection localconnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
        {
        PreUsgStr = GlobalValues.RptHdr;
        FntStr = GlobalValues.RptHdr;
        // Walks the header text one entry at a time, adding the numeric value of a tab-delimited
        // token to RptRcs; the loop ends once Str_Nxt_Str has consumed FntStr to empty.
        while (FntStr.Length > 0)
        {
          RptRcs += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FntStr, "\t"));
          FldNams = MBString.Str_Nxt_Str(2, ref FntStr, GlobalValues.CrtLnf);
        }
        RptFlds = GlobalValues.AllFld;
        FldNams = StandardReports.Rpt_Fld_Clc();
        WhrFlds = StandardReports.Rpt_Whr_Fld();
        // The combined field list is what Rpt_Chk_Scr screens; a result of -1 ends the report
        // before any query runs.
        RptFlds = RptFlds + FldNams + WhrFlds;
        if (StandardReports.Rpt_Chk_Scr(ref RptFlds) == -1)
        {
          /// IsRed added to break out  of the loop and close the report form 
          /// as screening criteria is failed
          PrintingStopLight.IsRed = true;
          return;
        }
        RptSql = GlobalValues.RptSql;
        // IndexOf returns -1 when no WHERE is present, so the sum is 0 and the filter opens with
        // Where; otherwise it is joined with And, e.g. a base query already holding "where x=1"
        // gets " And schlin.fxddte < #today#...".
        if ((RptSql.ToUpper().IndexOf("WHERE") + 1) == 0)
          ConStr = " Where schlin.fxddte < #" + MBDate.CurDte() + "# and schlin.fxddte > #01/01/1900# Order By schlin.recnum,schlin.fxddte";
        else
          ConStr = " And schlin.fxddte < #" + MBDate.CurDte() + "# and schlin.fxddte > #01/01/1900# Order By schlin.recnum,schlin.fxddte";
        RptSql = RptSql + ConStr;
        var rd = localconnection.ReadData(RptSql, false, out FldNams, false, false);
        List<string> FldDat = rd.GetFieldData();
        RcdCnt = FldDat.Count;
        // Field count is commas plus one, so "a,b,c" gives 3, and DtaFld is sized one larger so
        // indexes 1 to 3 are available.
        RcdLen = MBString.Str_Ins_Cnt(FldNams, ",") + 1;
        DtaFld = new string[RcdLen + 1];
        RptFld[1] = "Jobs In Progress";
        // Section heading is placed in RptFld[1] and printed through the RptLns[1] layout before
        // any detail line.
        ReportUtilities.Rpt_Usg_Str(localconnection, "schlin*secttl", RptLns[1], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
        if (RcdCnt != 0)
        {
          // No increment here: the inner while advances i past every row of the current job, so
          // each pass starts on the first row of the next job.
          for (int i = 0; i < FldDat.Count; )
          {
            DtaFld = MBString.ConvertToStringArray(FldDat[i]);
            // Lets the UI process pending events so a stop request can set IsRed, which the next
            // line checks to abandon the report.
            Application.DoEvents();
            if (PrintingStopLight.IsRed)
              return;
            JobNo  = MBString.Str_Num_Val(DtaFld[1]);
            JobNoh = JobNo;
            // Fields 1 to 3 come from the job's first row; because rows are ordered by fxddte,
            // DtaDte is the earliest date of the group.
            RptFld[1] = DtaFld[1];
            RptFld[2] = DtaFld[2];
            RptFld[3] = DtaFld[3];
            if (MBDate.MbIsDate(DtaFld[3]))
              DtaDte = MBDate.Date2Num(DtaFld[3]);
            else
              DtaDte = 0;
            EndDte = 0;
            Cmpcot = 0;
            LstCmp = 0;
            // RedFlg at 0 makes Red_Sch run once on the group's first pass, after which -1
            // suppresses further reads for the same job.
            RedFlg = 0;
            while (JobNo == JobNoh)
            {
              if (RedFlg == 0)
              {
                RedFlg = -1;
                Red_Sch(localconnection, JobNo, ref EndDte, ref Cmpcot, ref LstCmp);
              }
              // Rows for jobs 5, 5, 7 trace as: i=0 reads job 5, i=1 still job 5, i=2 is job 7 and
              // ends the loop. At the last row JobNoh becomes -1 to stop.
              DtaFld = new string[DtaFld.GetUpperBound(0) + 1];
              i = i + 1;
              if (i < FldDat.Count)
              {
                DtaFld = MBString.ConvertToStringArray(FldDat[i]);
                JobNoh = MBString.Str_Num_Val(DtaFld[1]);
              }
              else
                JobNoh = -1;
            }
            // Only jobs whose end date from Red_Sch falls on or after today count as in progress.
            // Jobs ending earlier are not shown here.
            if (EndDte >= MBDate.Date2Num(MBDate.CurDte()))
            {
              RptJob = RptJob + 1;
              // The in-progress and completed sections pass 0 as the final argument, where the
              // future-start section passes -1.
              Sch_Lin_Dtl(localconnection, JobNo, RptFld, ref Cmpcot, LstCmp, ref EndDte, DtaDte, ref orgdystotal, ref wrkdystotal, ref prccmptotal, ref vardystotal, ref nonwrkdystotal, ref varprctotal, ref curdystotlal, 0);
              ReportUtilities.Rpt_Usg_Str(localconnection, "schlin.recnum,actrec.jobnme,schlin.fxddte,schlin.orgfin,schlin.ltefin,schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk", RptLns[2], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
            }
          }
          // An average block is printed only when more than one job was counted; a lone job gets
          // no average line.
          if (RptJob > 1)
          {
            ReportUtilities.Rpt_Usg_Str(localconnection, FldNams, RptLns[3], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
            // Sch_Avg_Lin receives the section totals and job count and fills RptFld for the
            // RptLns[4] line printed next.
            Sch_Avg_Lin(RptFld, RptJob, orgdystotal, wrkdystotal, prccmptotal, vardystotal, nonwrkdystotal, varprctotal, curdystotlal);
            ReportUtilities.Rpt_Usg_Str(localconnection, "schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk", RptLns[4], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
          }
        }
        // The RptLns[3] line closes the section whether or not it had rows.
        ReportUtilities.Rpt_Usg_Str(localconnection, FldNams, RptLns[3], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
        RptFld[1] = "Future Starts";
        ReportUtilities.Rpt_Usg_Str(localconnection, "schlin*secttl", RptLns[1], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
        // Future starts take only rows dated after today; every job group found is printed, with
        // no end-date test.
        RptSql = GlobalValues.RptSql;
        if ((GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1) == 0)
          ConStr = " Where schlin.fxddte > #" + MBDate.CurDte() + "# Order By schlin.recnum,schlin.fxddte";
        else
          ConStr = " And schlin.fxddte > #" + MBDate.CurDte() + "# Order By schlin.recnum,schlin.fxddte";
        RptSql = RptSql + ConStr;
        rd = localconnection.ReadData(RptSql, false, out FldNams, false, false);
        FldDat = rd.GetFieldData();
        RcdCnt = FldDat.Count;
        RcdLen = MBString.Str_Ins_Cnt(FldNams, ",") + 1;
        DtaFld = new string[RcdLen + 1];
        // Unlike the heading above, which always prints, totals reset only when rows exist; an
        // empty section leaves them untouched but also prints no averages.
        if (RcdCnt != 0)
        {
          orgdystotal  = 0;
          wrkdystotal  = 0;
          prccmptotal  = 0;
          vardystotal  = 0;
          nonwrkdystotal  = 0;
          varprctotal  = 0;
          curdystotlal  = 0;
          for (int i = 0; i < FldDat.Count; )
          {
            DtaFld = MBString.ConvertToStringArray(FldDat[i]);
            Application.DoEvents();
            if (PrintingStopLight.IsRed)
              return;
            JobNo = MBString.Str_Num_Val(DtaFld[1]);
            JobNoh = JobNo;
            RptFld[1] = DtaFld[1];
            RptFld[2] = DtaFld[2];
            RptFld[3] = DtaFld[3];
            if (MBDate.MbIsDate(DtaFld[3]))
              DtaDte = MBDate.Date2Num(DtaFld[3]);
            else
              DtaDte = 0;
            EndDte = 0;
            Cmpcot = 0;
            LstCmp = 0;
            RedFlg = 0;
            while (JobNo == JobNoh)
            {
              if (RedFlg == 0)
              {
                RedFlg = -1;
                Red_Sch(localconnection, JobNo, ref EndDte, ref Cmpcot, ref LstCmp);
              }
              DtaFld = new string[DtaFld.GetUpperBound(0) + 1];
              i = i + 1;
              if (i < FldDat.Count)
              {
                DtaFld = MBString.ConvertToStringArray(FldDat[i]);          
                JobNoh = MBString.Str_Num_Val(DtaFld[1]);
              }
              else
                JobNoh = -1;
            }
            // Counted unconditionally, so FutJob equals the number of distinct job numbers
            // returned.
            FutJob = FutJob + 1;
            Sch_Lin_Dtl(localconnection, JobNo, RptFld, ref Cmpcot, LstCmp, ref EndDte, DtaDte, ref orgdystotal, ref wrkdystotal, ref prccmptotal, ref vardystotal, ref nonwrkdystotal, ref varprctotal, ref curdystotlal, -1);
            ReportUtilities.Rpt_Usg_Str(localconnection, "schlin.recnum,actrec.jobnme,schlin.fxddte,schlin.orgfin,schlin.ltefin,schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk", RptLns[2], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
          }
          if (FutJob > 1)
          {
            ReportUtilities.Rpt_Usg_Str(localconnection, FldNams, RptLns[3], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
            Sch_Avg_Lin(RptFld, FutJob, orgdystotal, wrkdystotal, prccmptotal, vardystotal, nonwrkdystotal, varprctotal, curdystotlal);
            ReportUtilities.Rpt_Usg_Str(localconnection, "schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk", RptLns[4], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
          }
        }
        ReportUtilities.Rpt_Usg_Str(localconnection, FldNams, RptLns[3], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
        // The completed query takes every dated row after 1900, so future and in-progress jobs
        // come back too; only the end-date test below keeps them out of this section.
        RptSql = GlobalValues.RptSql;
        if ((GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1) == 0)
        {
          ConStr = " Where schlin.fxddte > #01/01/1900# Order By schlin.recnum,schlin.fxddte";
        }
        else
        {
          ConStr = " And schlin.fxddte > #01/01/1900# Order By schlin.recnum,schlin.fxddte";
        }
        RptSql = RptSql + ConStr;
        rd = localconnection.ReadData(RptSql, false, out FldNams, false, false);
        FldDat = rd.GetFieldData();
        RcdCnt = FldDat.Count;
        RcdLen = MBString.Str_Ins_Cnt(FldNams, ",") + 1;
        DtaFld = new string[RcdLen + 1];
        // This section's heading prints only when the query returns rows.
        if (RcdCnt != 0)
        {
          RptFld[1] = "Completed Jobs";
          ReportUtilities.Rpt_Usg_Str(localconnection, "schlin*secttl", RptLns[1], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
          orgdystotal = 0;
          wrkdystotal = 0;
          prccmptotal = 0;
          vardystotal = 0;
          nonwrkdystotal = 0;
          varprctotal = 0;
          curdystotlal = 0;
          for (int i = 0; i < FldDat.Count; )
          {
            DtaFld = MBString.ConvertToStringArray(FldDat[i]);
            Application.DoEvents();
            if (PrintingStopLight.IsRed)
              return;
            JobNo = MBString.Str_Num_Val(DtaFld[1]);
            JobNoh = JobNo;
            RptFld[1] = DtaFld[1];
            RptFld[2] = DtaFld[2];
            RptFld[3] = DtaFld[3];
            if (MBDate.MbIsDate(DtaFld[3]))
              DtaDte = MBDate.Date2Num(DtaFld[3]);
            else
              DtaDte = 0;
            EndDte = 0;
            Cmpcot = 0;
            LstCmp = 0;
            RedFlg = 0;
            while (JobNo == JobNoh)
            {
              if (RedFlg == 0)
              {
                RedFlg = -1;
                Red_Sch(localconnection, JobNo, ref EndDte, ref Cmpcot, ref LstCmp);
              }
              DtaFld = new string[DtaFld.GetUpperBound(0) + 1];
              i = i + 1;
              if (i < FldDat.Count)
              {
                DtaFld = MBString.ConvertToStringArray(FldDat[i]);
                JobNoh = MBString.Str_Num_Val(DtaFld[1]);
              }
              else
                JobNoh = -1;
            }
            // Jobs ending today are not before today, so they print in the in-progress section
            // rather than here.
            if (EndDte < MBDate.Date2Num(MBDate.CurDte()))
            {
              // CmpJob counts only jobs passing the end-date test, so a section with rows can
              // still print a heading and no detail lines.
              CmpJob = CmpJob + 1;
              Sch_Lin_Dtl(localconnection, JobNo, RptFld, ref Cmpcot, LstCmp, ref EndDte, DtaDte, ref orgdystotal, ref wrkdystotal, ref prccmptotal, ref vardystotal, ref nonwrkdystotal, ref varprctotal, ref curdystotlal, 0);
              ReportUtilities.Rpt_Usg_Str(localconnection, "schlin.recnum,actrec.jobnme,schlin.fxddte,schlin.orgfin,schlin.ltefin,schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk", RptLns[2], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
            }
          }
          if (CmpJob > 1)
          {
            ReportUtilities.Rpt_Usg_Str(localconnection, FldNams, RptLns[3], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
            Sch_Avg_Lin(RptFld, CmpJob, orgdystotal, wrkdystotal, prccmptotal, vardystotal, nonwrkdystotal, varprctotal, curdystotlal);
            ReportUtilities.Rpt_Usg_Str(localconnection, "schlin*orgdys,schlin*curdys,schlin*vardys,schlin*varprc,schlin*prccmp,schlin*wrkdys,schlin*nonwrk", RptLns[4], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
          }

        }
        // Nothing printed in any of the three sections sets IsRed so the report form closes, then
        // signals the caller through NoRecordsFoundException.
        if (RptJob == 0 && FutJob == 0 && CmpJob == 0)
        {
          /// IsRed added to break out  of the loop and close the report form 
          /// as there is no records found
          PrintingStopLight.IsRed = true;
          throw new NoRecordsFoundException();
        }
        ReportUtilities.Rpt_Usg_Str(localconnection, FldNams, RptLns[3], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
        // Footer states the run date, because all three sections were split on today's date.
        RptFld[1] = "Report Based on the Date " + MBDate.CurDte();
        ReportUtilities.Rpt_Usg_Str(localconnection, "schlin*curdte", RptLns[5], RptFld, ref PreUsgStr, ref RptRcs, ref GlobalValues.RptHdr);
        // Finishes the report output using the accumulated PreUsgStr.
        ReportUtilities.Rpt_End_Rpt(localconnection, ref PreUsgStr);
        }
      }
      catch (CustomErrorException ex)
      {
        // CustomErrorException and NoRecordsFoundException are logged and passed through
        // unchanged.
        Sage.Diagnostics.Log.Exception((ex), "", "");
        throw ex;
      }
      catch (NoRecordsFoundException ex)
      {
        Sage.Diagnostics.Log.Exception((ex), "", "");
        throw ex;
      }
      catch (Exception ex)
      {
        // Any other exception is logged, then wrapped in CustomErrorException with the method name
        // prefixed, so callers only ever see the two types above.
        Sage.Diagnostics.Log.Exception(ex, "", "");
        throw new CustomErrorException("Error in Rpt10010641. " + ex.Message);
      }
    }
  }
}
