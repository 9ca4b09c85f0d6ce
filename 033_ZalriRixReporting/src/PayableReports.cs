using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
  /// <summary>
  /// Every member shown is static apart from the nested Vendor1099 type, so the reports run without
  /// creating an instance of this class.
  /// </summary>
  public class PayableReports
    {
        /// <summary>
        /// Each report that takes a controller writes its drillDownController argument here, which
        /// is null when the one-argument overload is used. Every CodedReportMiracleWorker call in
        /// this class then reads it, directly or through the aging helpers' ref parameter. Because
        /// the field is static, it holds whatever the most recent report call stored.
        /// </summary>
        public static DrillDown.Controller mDrillDownController;
    /// <summary>
    /// Prints one total line of the landscape aging layout from row Lvl of SubTtl, then zeroes that
    /// row. Levels 1 and 2 are group totals and level 3 is the grand total. Callers pass their
    /// GlobalValues.RptHdr as RptHdr, their RptHdr as DtlTxt and their Lft as TxtHgt, so inside
    /// this method the parameter names do not describe the values they carry. St[1] must already
    /// hold the label, such as "Vendor Totals:".
    /// </summary>
    private static void Invoice_Aging_Lng_Sub_Ttl(Connection connection, string[] St, decimal[,] SubTtl, int Lvl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] Ttl, string[] FldDta)
    {
      PageObject.eRowType epRwTyp;
      // The Canada layout has no retain column, so its seven money columns fill St[2..8]; the
      // other layout fills St[2..9] with eight.
      if (GlobalValues.IsCanadaVersion)
      {
        St[2] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
        St[3] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
        St[4] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
        St[5] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
        St[6] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
        St[7] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 6]);
        St[8] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 7]);
      }
      else
      {
        // SubTtl column k always lands in St[k + 1]. For example, SubTtl[Lvl, 2], the level's
        // second money column, becomes St[3], the acpinv*balnce slot in the field list below.
        St[2] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
        St[3] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
        St[4] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
        St[5] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
        St[6] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
        St[7] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 6]);
        St[8] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 7]);
        St[9] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 8]);
      }
      // eRow is only the fallback for a Lvl outside 1 to 3.
      epRwTyp = PageObject.eRowType.eRow;
      // With report options 3 and 5 the job total is level 1 and the vendor total is level 2; with
      // the other options the vendor total is level 1. The swap below therefore gives every vendor
      // total eRow8 and every job total eRow7, and the grand total eRow9.
      switch (Lvl)
      {
        case 1:
          if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
          {
            epRwTyp = PageObject.eRowType.eRow7;
          }
          else
          {
            epRwTyp = PageObject.eRowType.eRow8;
          }
          break;
        case 2:
          if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
          {
            epRwTyp = PageObject.eRowType.eRow8;
          }
          else
          {
            epRwTyp = PageObject.eRowType.eRow7;
          }
          break;
        case 3:
          epRwTyp = PageObject.eRowType.eRow9;
          break;
      }
      if (Lvl != 3)
      {
        ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
        if (GlobalValues.IsCanadaVersion)
        {
          // Field names are matched to St by position: acpinv*ttlnme takes St[1] and each later
          // name takes the next slot, so these eight names read St[1..8].
          ReportUtilities.Rpt_Usg_Str(connection, "acpinv*ttlnme,acpinv*balnce,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, epRwTyp);
        }
        else
        {
          ReportUtilities.Rpt_Usg_Str(connection, "acpinv*ttlnme,acpinv*balnce,acpinv*retain,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, epRwTyp);
        }
      }
      else
      {
        if (GlobalValues.IsCanadaVersion)
        {
          ReportUtilities.Rpt_Usg_Str(connection, "acpinv*ttlnme,acpinv*balnce,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, epRwTyp);
        }
        else
        {
          ReportUtilities.Rpt_Usg_Str(connection, "acpinv*ttlnme,acpinv*balnce,acpinv*retain,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, epRwTyp);
        }
      }
      // Indices 0 to 10 cover every column of a level, since SubTtl is declared [4, 11]. Without
      // this reset, one group's amounts would carry into the next group's total, because every
      // printed invoice adds into all three levels.
      for (int i = 0; i <= 10; i++)
      {
        SubTtl[Lvl, i] = 0;
      }
      // A level-1 total is followed by RptLns[8] and a level-2 total by RptLns[6]. The grand total
      // prints neither, because the aging report prints RptLns[6] just before calling for level 3.
      if (Lvl == 1)
      {
        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
      }
      else
      {
        if (Lvl == 2)
        {
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }
      }
    }
    /// <summary>
    /// Steps to the next row: it blanks FldDta to an array of the same length and increments
    /// rowCount. Past the end of rows it sets LstLc and LstCln to -1; otherwise it loads the row
    /// and reads LstLc from slot 6 and LstCln from slot 5.
    /// </summary>
    private static void Invoice_Aging_Lng_Inv_Cln(ref string[] FldDta, ref int rowCount, List<string> rows, ref decimal LstLc, ref decimal LstCln)
    {
      FldDta = new string[FldDta.GetUpperBound(0) + 1];
      rowCount = rowCount + 1;
      if (rowCount == rows.Count)
      {
        LstLc = -1;
        LstCln = -1;
        return;
      }
      FldDta = MBString.ConvertToStringArray(rows[rowCount]);
      LstLc = MBString.Str_Num_Val(FldDta[6]);
      LstCln = MBString.Str_Num_Val(FldDta[5]);
    }
    /// <summary>
    /// Prints one invoice line in the landscape layout, adds its amounts into all three subtotal
    /// levels, then moves to the next row through Invoice_Aging_Inv_Vnd. On return, the caller's
    /// index and FldDta already point past this invoice. AmtPad and DscTkn must be the figures
    /// Invoice_Aging_FndAgeBal just computed for this same row. St is passed by value and replaced
    /// here, so the caller's St array is not filled by this method.
    /// </summary>
    private static bool Invoice_Aging_Lng_PrtInv(Connection connection, string[] St, ref string[] FldDta, string Ndt, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref int rowCount, List<string> rows, ref decimal LstVnd, ref decimal LstCln, ref decimal LstJob, decimal AmtPad, decimal DscTkn, decimal[,] SubTtl, ref DrillDown.Controller mDrillDownController, ref string detailRows, ref int rowNumber)
    {
      int Age;
      Age = 0;
      // A fresh 21-slot array for each invoice, so no bucket value from the previous invoice
      // survives; slots not written here stay null.
      St = new string[21];
      St[1] = FldDta[1];
      St[2] = FldDta[2];
      St[3] = FldDta[3];
      // Aging needs the date in slot 3. An empty one sets the stop flag and aborts the whole
      // report, naming the record from slot 1, because no bucket can be chosen.
      if (FldDta[3].Length > 0)
      {
        // Dte_Age_Dte compares the row's date with the aging date Ndt and returns the bucket
        // number. By the field lists below, Age 1 lands on acpinv*curent, Age 2 on acpinv*30dayb,
        // and so on one column per step.
        Age = MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
      }
      else
      {
        PrintingStopLight.IsRed = true;
        throw new CustomErrorException("Unable to print report. Missing date for aging on Record# " + FldDta[1]);
      }
      // St[4] is the open balance: slot 6 less the paid amount and discount. For example, 1,000
      // less 600 paid and 20 discount gives 380.
      St[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn);
      if (GlobalValues.IsCanadaVersion)
      {
        // In Canada the whole balance goes into one bucket, St[Age + 4]. Age 3 writes St[7], the
        // acpinv*60dayb column. St[10], the acpinv*120pls column, repeats the balance.
        St[Age + 4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn);
        St[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(St[4]));
        // Every invoice is added to levels 1, 2 and 3 at once, with columns 1 to 7 taking St[4] to
        // St[10]. Each level therefore holds the running sum since a total line last reset it.
        for (int i = 1; i <= 3; i++)
        {
          for (int j = 1; j <= 7; j++)
          {
            SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
          }
        }
      }
      else
      {
        // Outside Canada, slot 7 goes into St[5], the acpinv*retain column, and only the balance
        // less that amount is aged. St[11], the acpinv*120pls column, is balance minus retain.
        // With a 380 balance, 50 in slot 7 and Age 2, both St[7] (acpinv*30dayb) and St[11] get
        // 330.
        St[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[7]));
        St[Age + 5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn - MBString.Str_Num_Val(FldDta[7]));
        St[11] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(St[4]) - MBString.Str_Num_Val(St[5]));
        // Eight columns, St[4] to St[11], are summed here, matching the eight money slots the
        // landscape total line prints for this layout.
        for (int i = 1; i <= 3; i++)
        {
          for (int j = 1; j <= 8; j++)
          {
            SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
          }
        }
      }
      string valCols = string.Empty;
      if (GlobalValues.IsCanadaVersion)
      {
        // Builds a formula text for acpinv*120pls: the column name, GlobalValues.CHR164, then
        // acpinv*balnce wrapped in CHR167. This mirrors St[10] being set to the balance; the names
        // of the money columns are passed alongside it.
        valCols = "acpinv*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acpinv*balnce" + GlobalValues.CHR167;
        ReportUtilities.Rpt_Usg_Str(connection, "acpinv.recnum,acpinv.invnum,acpinv.duedte,acpinv*balnce,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acpinv*balnce,acpinv*120pls", valCols);
      }
      else
      {
        // Same construction with "-" and acpinv*retain added, mirroring St[11] = balance minus
        // retain.
        valCols = "acpinv*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acpinv*balnce" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acpinv*retain" + GlobalValues.CHR167;
        ReportUtilities.Rpt_Usg_Str(connection, "acpinv.recnum,acpinv.invnum,acpinv.duedte,acpinv*balnce,acpinv*retain,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day,acpinv*120pls", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acpinv*balnce,acpinv*retain,acpinv*120pls", valCols);
      }

      // GetBottomDetailRows receives the layout line plus CrtLnf and the text the line was just
      // added to, and it updates rowNumber. rowNumber is the caller's single counter, carried by
      // ref through every line of the run; its value then goes with the rows to
      // CodedReportMiracleWorker.
      detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber );
      ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber);

      // The move to the next row happens inside the print helper, which is why the aging loops
      // never step their own index after a printed invoice.
      Invoice_Aging_Inv_Vnd(ref FldDta, ref rowCount, rows, ref LstVnd, ref LstCln, ref LstJob);
      return true;
    }
    /// <summary>
    /// Look-ahead step shared by the aging loops. It blanks FldDta, increments rowCount and loads
    /// that row, reading LstVnd from slot 4 and LstJob from slot 5. Past the last row it sets
    /// LstVnd and LstCln to -1 and leaves LstJob alone. The -1 ends every "LstVnd == Dlr1" loop,
    /// since Dlr1 is slot 4 of a real row.
    /// </summary>
    private static void Invoice_Aging_Inv_Vnd(ref string[] FldDta, ref int rowCount, List<string> rows, ref decimal LstVnd, ref decimal LstCln, ref decimal LstJob)
    {
      // Blanking first means that at the end of the list the caller holds an empty row rather than
      // a second copy of the last invoice.
      FldDta = new string[FldDta.GetUpperBound(0) + 1];
      rowCount = rowCount + 1;
      if (rowCount == rows.Count)
      {
        LstVnd = -1;
        LstCln = -1;
        return;
      }
      FldDta = MBString.ConvertToStringArray(rows[rowCount]);
      LstJob = MBString.Str_Num_Val(FldDta[5]);
      LstVnd = MBString.Str_Num_Val(FldDta[4]);
    }
    /// <summary>
    /// Portrait counterpart of Invoice_Aging_Lng_PrtInv: one invoice line with only the aging
    /// buckets, no balance or retain column. Here St comes in by ref, so the caller's St becomes
    /// this new array and is reused by the total lines that follow. Like the landscape version, it
    /// advances to the next row before returning true.
    /// </summary>
    private static bool Invoice_Aging_PrtInv(Connection connection, ref string[] St, ref string[] FldDta, string Ndt, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref int rowCount, List<string> rows, ref decimal LstVnd, ref decimal LstCln, ref decimal LstJob, decimal AmtPad, decimal DscTkn, decimal[,] SubTtl, ref DrillDown.Controller mDrillDownController, ref string detailRows, ref int rowNumber)
    {
      int Age;
      Age = 0;
      St = new string[21];
      St[1] = FldDta[1];
      St[2] = FldDta[2];
      St[3] = FldDta[3];
      if (FldDta[3].Length > 0)
      {
        Age = MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
      }
      else
      {
        PrintingStopLight.IsRed = true;
        throw new CustomErrorException("Unable to print report. Missing date for aging on Record# " + FldDta[1]);
      }
      // Age 1 puts the whole balance in St[4], the acpinv*curent slot. Later buckets go to St[Age
      // + 3]: Age 2 writes St[5] (acpinv*30dayb) and Age 5 writes St[8] (acpinv*120day).
      if (Age == 1)
      {
        St[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn);
      }
      else
      {
        // In Canada St[4] is left blank and the older bucket gets the full balance.
        if (GlobalValues.IsCanadaVersion)
        {
          St[4] = string.Empty;
          St[Age + 3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn);
        }
        else
        {
          // Elsewhere St[4] shows slot 7 of the row, and the older bucket gets the balance less
          // that amount. With a 380 balance, 50 in slot 7 and Age 3, St[4] shows 50 and St[6] gets
          // 330.
          St[4] = FldDta[7];
          St[Age + 3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn - MBString.Str_Num_Val(FldDta[7]));
        }
      }
      // Seven columns, St[4] to St[10], are added into each level, while the portrait total line
      // reads only SubTtl columns 1 to 5.
      for (int i = 1; i <= 3; i++)
      {
        for (int j = 1; j <= 7; j++)
        {
          SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
        }
      }
      // Eight names matched by position to St[1..8]; unlike the landscape line, no formula columns
      // are passed.
      ReportUtilities.Rpt_Usg_Str(connection, "acpinv.recnum,acpinv.invnum,acpinv.duedte,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);

      detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber );
      ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber);

      Invoice_Aging_Inv_Vnd(ref FldDta, ref rowCount, rows, ref LstVnd, ref LstCln, ref LstJob);
      return true;
    }
    /// <summary>
    /// Portrait counterpart of Invoice_Aging_Lng_Sub_Ttl. Five money columns, SubTtl[Lvl, 1..5], go
    /// to St[2..6], and the same level-to-row-type rules and the same caller-to-parameter mapping
    /// apply. The level is zeroed after printing.
    /// </summary>
    private static void Invoice_Aging_Sub_Ttl(Connection connection, string[] St, decimal[,] SubTtl, int Lvl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] Ttl, string[] FldDta)
    {
      PageObject.eRowType epRwTyp;
      St[2] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 1]);
      St[3] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 2]);
      St[4] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 3]);
      St[5] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 4]);
      St[6] = MBString.Str_Fmt_Cur(SubTtl[Lvl, 5]);
      // Same row-type choice as the landscape version: vendor totals get eRow8 and job totals
      // eRow7 whichever level they use, and the grand total gets eRow9.
      epRwTyp = PageObject.eRowType.eRow;
      switch (Lvl)
      {
        case 1:
          if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
          {
            epRwTyp = PageObject.eRowType.eRow7;
          }
          else
          {
            epRwTyp = PageObject.eRowType.eRow8;
          }
          break;
        case 2:
          if (GlobalValues.RptOpt == 3 || GlobalValues.RptOpt == 5)
          {
            epRwTyp = PageObject.eRowType.eRow8;
          }
          else
          {
            epRwTyp = PageObject.eRowType.eRow7;
          }
          break;
        case 3:
          epRwTyp = PageObject.eRowType.eRow9;
          break;
      }
      if (Lvl != 3)
      {
        ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
        ReportUtilities.Rpt_Usg_Str(connection, "acpinv*ttlnme,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, epRwTyp);
      }
      else
      {
        ReportUtilities.Rpt_Usg_Str(connection, "acpinv*ttlnme,acpinv*curent,acpinv*30dayb,acpinv*60dayb,acpinv*90dayb,acpinv*120day", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, epRwTyp);
      }
      // All eleven columns are cleared, including the ones the portrait line never prints, so the
      // next group starts from zero everywhere.
      for (int i = 0; i <= 10; i++)
      {
        SubTtl[Lvl, i] = 0;
      }
      if (Lvl == 1)
      {
        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
      }
      else
      {
        if (Lvl == 2)
        {
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }
      }
    }
    /// <summary>
    /// Computes one invoice's open balance as of the selected period. It starts from slots 8 and 9
    /// of the row as the paid amount and the discount taken. When Apd, the caller's period number,
    /// is above 0, it subtracts every acppmt row for this record that matches periodWhere. InvBal
    /// is slot 6 minus both results; AmtPad and DscTkn are also handed back by ref for the print
    /// helpers.
    /// </summary>
    private static void Invoice_Aging_FndAgeBal(Connection connection, ref decimal AmtPad, ref decimal DscTkn, ref string[] FldDta, int Apd, ref decimal InvBal, string periodWhere)
    {
      string Qry, FldNme;
      string[] ApdDta;
      Qry = string.Empty;
      FldNme = string.Empty;
      ApdDta = new string[4];
      AmtPad = MBString.Str_Num_Val(FldDta[8]);
      DscTkn = MBString.Str_Num_Val(FldDta[9]);
      decimal RcNum = MBString.Str_Num_Val(FldDta[1]);
      if (Apd > 0)
      {
        // The payment lookup runs only when a period is chosen and the invoice shows something
        // paid or discounted; otherwise the stored figures are used as they are.
        if (System.Math.Abs(AmtPad) > 0 || System.Math.Abs(DscTkn) > 0)
        {
          FldNme = "acppmt.amount,acppmt.dsctkn,acppmt.aplcrd";
          // periodWhere is the caller's filter of acppmt.actper against the selected period, built
          // with " > ", so only payments after that period are read back. RcNum comes from slot 1
          // of the row.
          Qry = "Select " + FldNme + " from acppmt Where recnum = " + RcNum.ToString() + " And " + periodWhere;
          RowData applyData = MiddleMan_Extensions.ReadData(connection, Qry);
          List<string> data = applyData.GetFieldData();

          foreach (string row in data)
          {
            ApdDta = MBString.ConvertToStringArray(row);
            AmtPad = AmtPad - MBString.Str_Num_Val(ApdDta[1]);
            // A later payment's discount and its applied credit (fields 2 and 3) both reduce
            // DscTkn, so both are undone together.
            DscTkn = DscTkn - MBString.Str_Num_Val(ApdDta[2]) - MBString.Str_Num_Val(ApdDta[3]);
          }
        }
      }
      // Worked example: slot 6 is 1,000, slot 8 is 600, slot 9 is 20, and one later payment has
      // 400 paid, 10 discount and 0 applied credit. AmtPad becomes 200, DscTkn 10 and InvBal 790,
      // the balance before that payment.
      InvBal = MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn;
    }
      /// <summary>
      /// <para>
      /// <b>Name:</b> Rpt04010441
      /// </para>
      /// <para>
      /// <b>Arguments:</b> RptLns
      /// </para>
      /// </summary>
      /// <param name="RptLns"></param>
      public static void Rpt04010441( string[] RptLns )
    {
      // Runs the report with no drill-down controller.
      Rpt04010441( RptLns, null );
    }
    /// <summary>
    /// Lists ledger lines on the account held in GlobalValues.LgrDed[6], grouped by lgtnln.subact.
    /// Each subaccount is looked up as an actpay record number for its heading. Only status below 3
    /// with srcnum 14, 25 or 29, or 26 with a nonzero vendor number, is read. Each group ends with
    /// its debit and credit totals, and grand totals follow unless the run is stopped.
    /// </summary>
    public static void Rpt04010441( string[] RptLns, DrillDown.Controller drillDownController )
    {
      string Flds, Clc;
      string Cnd = string.Empty;
      string Qry;
      string ColLst;
      string RptHdr, TotHdr;
      string DtlTxt;
      string VndNme;
      string SavFld1 = string.Empty, SavFld2 = string.Empty;
      bool fldSaved = false;
      string periodFilter;
      string detailRows;
      Int32 PthCnt;
      Int32 Lft = 0;
      Int32 StrWid;
      Int32 RptBeg, RptEnd;
      Int32 TxtHgt = 0;
      Int32 StrLen;
      decimal CurVnd, NxtVnd;
      decimal NxtRec, LstRec = 0;
      decimal TtlDB = 0, TtlCr = 0;
      decimal GndDB = 0, GndCr = 0;
      bool cancelled = false;
      // Stored before anything else so that every drill-down call of this run uses this report's
      // controller.
      mDrillDownController = drillDownController;
      try
      {
        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
        {
          // Rpt_Vfy_Prd is given RptCk1. Any nonzero result ends the report before any criteria
          // field is swapped, so the finally block has nothing to restore.
          if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
          {
            return;
          }
          string[] TotStx = new string[3];
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          // Walks a copy of the header text. Each pass adds the numeric value of the next
          // tab-delimited piece to Lft and consumes text up to the next CrtLnf into DtlTxt, until
          // the copy is empty. Lft then carries that sum into every Rpt_Usg_Str call below.
          while (TotHdr.Length > 0)
          {
            Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }

          int begYear = 0;
          int endYear = 0;
          // Both selections are split into period and year. Only RptBeg is tested below; the years
          // and RptEnd are not used afterwards.
          ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection1, out RptBeg, out begYear );
          ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection2, out RptEnd, out endYear );
          // RptCk1 == 1 sets both selections to "0", the case for which
          // GetPeriodZeroReportSubTitle is called below. Otherwise an empty start period widens
          // the range to periods 1 through 12. Both paths write into the shared ReportObjects
          // before Rpt_Cst_Sql builds the condition.
          if (GlobalValues.RptCk1 == 1)
          {
             ReportObjects.PeriodYearSelection1 = "0";
             ReportObjects.PeriodYearSelection2 = "0";
          }
          else if( RptBeg == 0 )
          {
             ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection( 1 );
             ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection( 12 );
          }
          Qry = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
          // The first criteria row's data fields are swapped to lgtnln.subact while Rpt_Cst_Sql
          // builds Cnd. fldSaved becomes true only after both values are saved, so the finally
          // block never writes back values it did not read.
          SavFld1 = ReportObjects.DataField1[1];
          SavFld2 = ReportObjects.DataField2[1];
          fldSaved = true;
          ReportObjects.DataField1[1] = "lgtnln.subact";
          ReportObjects.DataField2[1] = "lgtnln.subact";
          ReportUtilities.Rpt_Cst_Sql( connection, "lgtnln.subact,lgrtrn.actprd,lgrtrn.trndte", ref Cnd, true );
          if (GlobalValues.RptCk1 == 1)
          {
            ReportUtilities.GetPeriodZeroReportSubTitle();
          }
          // StrLen - 1 is the index just past "Where " (five letters and a space). For Cnd = "
          // Where x > 1", IndexOf gives 1, StrLen is 8, and Substring(7) yields "x > 1", which is
          // then joined to the fixed filter with "And ".
          StrLen = Cnd.IndexOf( "Where" ) + 1 + 6;
          // The fixed filter ends with a space so that "And " can follow it directly.
          periodFilter = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[ 6 ].ToString() + " And (lgrtrn.srcnum = 14 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) ";
          // When Rpt_Cst_Sql produced no Where, its text, possibly empty, is appended after the
          // fixed filter unchanged.
          if (Cnd.ToUpper().IndexOf( "WHERE" ) >=  0)
          {
            Cnd = periodFilter + "And " + Cnd.Substring( StrLen - 1 );
          }
          else
          {
            Cnd = periodFilter + Cnd;
          }
          Qry = Qry + Cnd;
          // Flds is not the query text. Together with the calculated fields from Rpt_Fld_Clc and
          // the condition fields from Rpt_Whr_Fld, it is only handed to Rpt_Chk_Scr.
          Flds = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
          Flds = Flds + ",actpay.vndnme";
          Clc = StandardReports.Rpt_Fld_Clc();
          Cnd = StandardReports.Rpt_Whr_Fld();
          Flds = Flds + Clc + Cnd;
          // A -1 from the check sets the stop flag and skips the whole listing without raising an
          // error.
          if (StandardReports.Rpt_Chk_Scr(ref Flds) == -1)
          {
            PrintingStopLight.IsRed = true;
          }
          else
          {
            // ColLst receives the result's column list; its comma count plus one gives the column
            // count, and StrgAry is sized one slot larger.
            RowData rowData = MiddleMan_Extensions.ReadData(connection, Qry, false, out ColLst, false, false);
            List<string> data = rowData.GetFieldData();

            PthCnt = data.Count;
            StrWid = MBString.Str_Ins_Cnt(ColLst, ",") + 1;
            var StrgAry = new string[StrWid + 1];
            // An empty result sets the stop flag before NoRecordsFoundException is thrown. The
            // catch below logs and rethrows it unchanged, and the finally block still restores the
            // criteria fields.
            if (PthCnt == 0)
            {
              PrintingStopLight.IsRed = true;
              throw new NoRecordsFoundException();
            }
            string[] TtlRow = new string[2];
            int rowCount = 0;
            // Outer loop, one pass per subaccount group. The inner loop advances rowCount itself,
            // so this loop only reloads the row that starts the next group.
            while (rowCount < data.Count)
            {
              StrgAry = MBString.ConvertToStringArray(data[rowCount]);
              // DoEvents lets pending window messages run between groups. If IsRed has been set,
              // the run is marked cancelled and the loop ends, which later skips the grand totals
              // and Rpt_End_Rpt.
              System.Windows.Forms.Application.DoEvents();
              if (PrintingStopLight.IsRed)
              {
                cancelled = true;
                break;
              }

              ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
              // Slot 1, the subaccount, is used as an actpay record number to fetch the vendor
              // name, so the heading reads "subaccount - name".
              VndNme = MiddleMan.GetField(connection, "actpay", "vndnme", StrgAry[1], "recnum");
              TtlRow[1] = StrgAry[1].Trim() + " - " + VndNme;
              ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*vndnme", RptLns[1], TtlRow, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow2 );

              // TxtHgt serves as the running row counter shared by GetBottomDetailRows and
              // CodedReportMiracleWorker. The heading's drill-down names actpay.recnum and the
              // lgrtrn*vndnme column.
              detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
              ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "actpay.recnum", "lgrtrn*vndnme", "", "", false);
              CurVnd = MBString.Str_Num_Val( StrgAry[1] );
              NxtVnd = CurVnd;
              // Inner loop: prints rows while the subaccount stays the same. The -1 set after the
              // last row ends it, as long as no subaccount is -1.
              while (CurVnd == NxtVnd)
              {
                ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                // ColLst is passed as the field names, so every column of the select list prints
                // from the matching StrgAry slot.
                ReportUtilities.Rpt_Usg_Str(connection, ColLst, RptLns[2], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
                detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
                ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref TxtHgt);
                // Debit and credit come from slots 7 and 8. A row whose descriptive fields were
                // blanked still keeps its amounts.
                TtlDB = TtlDB + MBString.Str_Num_Val( StrgAry[7] );
                TtlCr = TtlCr + MBString.Str_Num_Val( StrgAry[8] );
                StrgAry = new string[StrgAry.GetUpperBound(0) + 1];

                rowCount ++;
                if (rowCount < data.Count)
                {
                  StrgAry = MBString.ConvertToStringArray(data[rowCount]);
                  NxtVnd = MBString.Str_Num_Val( StrgAry[1] );
                  NxtRec = MBString.Str_Num_Val( StrgAry[2] );
                  // When the next line belongs to the same transaction record as the one read
                  // before it, slots 2 to 5 (record, number, date and description) are blanked, so
                  // a transaction's details print only on its first line. LstRec starts at 0, is
                  // set only from rows after the first, and carries over from one group to the
                  // next.
                  if (MBString.Str_Num_Val( StrgAry[2] ) == LstRec)
                  {
                    StrgAry[2] = "";
                    StrgAry[3] = "";
                    StrgAry[4] = "";
                    StrgAry[5] = "";
                  }
                  LstRec = NxtRec;
                }
                else
                {
                  // Past the last row the sentinel ends the inner loop, and StrgAry stays the
                  // blank array made above.
                  NxtVnd = -1;
                }
              }
              // RptLns[3] prints with an empty field list, so no row values appear on it. The
              // group totals follow on RptLns[4] as eRow8.
              ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr );
              // "###,###,###.00" groups thousands and requires no integer digit, so 1234.5 prints
              // as "1,234.50" and zero as ".00".
              TotStx[1] = TtlDB.ToString("###,###,###.00");
              TotStx[2] = TtlCr.ToString("###,###,###.00");
              ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[4], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow8 );
              // Group totals roll into the grand totals and are reset, so each group starts from
              // zero.
              GndDB = GndDB + TtlDB;
              GndCr = GndCr + TtlCr;
              TtlDB = 0;
              TtlCr = 0;
            }
            // A cancelled run prints no grand totals and never reaches Rpt_End_Rpt.
            if (!cancelled)
            {
              TotStx[1] = GndDB.ToString("###,###,###.00");
              TotStx[2] = GndCr.ToString("###,###,###.00");
              ReportUtilities.Rpt_Wid_Orp(connection, "5,6", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
              ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
              ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[6], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow9 );
              ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
            }
          }
        } //end using connection
      } catch (CustomErrorException e)
      {
        Log.Exception(e,"","");
        throw e;
      } 
      catch ( NoRecordsFoundException e )
      {
         Log.Exception(e,"","");
         throw ( e );
      }
      catch (Exception e)
      {
        Log.Exception(e,"","");
        // Any other exception is logged and wrapped in a CustomErrorException carrying this
        // report's name and the original message.
        throw new CustomErrorException("Error in Rpt04010441. " + e.Message);
      }
      finally
      {
        // The user's data field is put back however the report ends, once it was saved.
        if (fldSaved)
        {
          ReportObjects.DataField1[1] = SavFld1;
          ReportObjects.DataField2[1] = SavFld2;
        }
      }
    }

        /// <summary>
        /// <para>
        /// <b>Name:</b> Rpt04010321
        /// </para>
        /// <para>
        /// <b>Arguments:</b> RptLns
        /// </para>
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt04010321(string[] RptLns) {
            // Portrait aging that uses the date already in slot 3, with no drill-down controller.
            AP_InvoiceAging(RptLns, false, null, false);
    }
        public static void Rpt04010326(string[] RptLns) {
            // Landscape aging, which adds the balance and retain columns and the acpinv*120pls
            // formula.
            AP_InvoiceAging(RptLns, true, null, false);
        }
        public static void Rpt04010321(string[] RptLns, DrillDown.Controller drillDownController) {
            AP_InvoiceAging(RptLns, false, drillDownController, false);
        }
        public static void Rpt04010326(string[] RptLns, DrillDown.Controller drillDownController) {
            AP_InvoiceAging(RptLns, true, drillDownController, false);
        }
        public static void Rpt04010351(string[] RptLns) {
            // Portrait aging with ageByInvoiceDate set, which copies slot 12 over slot 3 before
            // each row is aged.
            AP_InvoiceAging(RptLns, false, null, true);
        }
        public static void Rpt04010356(string[] RptLns) {
            // Landscape layout aged by the date in slot 12.
            AP_InvoiceAging(RptLns, true, null, true);
        }
        public static void Rpt04010351(string[] RptLns, DrillDown.Controller drillDownController) {
            AP_InvoiceAging(RptLns, false, drillDownController, true);
        }
        public static void Rpt04010356(string[] RptLns, DrillDown.Controller drillDownController) {
            AP_InvoiceAging(RptLns, true, drillDownController, true);
        }
        
        /// <summary>
        /// Common body of the eight aging entry points. isLandscape picks the landscape or portrait
        /// helper pair, and ageByInvoiceDate ages from slot 12 instead of slot 3.
        /// GlobalValues.RptOpt picks the grouping: 1 lists invoices alone, 2 and 4 group by vendor,
        /// and 3 and 5 group by vendor and job. Only invoices whose balance from
        /// Invoice_Aging_FndAgeBal is nonzero are printed and summed. SubTtl keeps the three total
        /// levels that the helpers add to and reset.
        /// </summary>
        public static void AP_InvoiceAging(string[] RptLns, bool isLandscape, DrillDown.Controller drillDownController, bool ageByInvoiceDate) {
      // Levels 1 to 3 and columns 1 to 8 receive amounts; row 0 and column 0 are never added to.
      // The reset loops clear through column 10.
      decimal[, ] SubTtl = new decimal[4, 11];
      string[] St = new string[21];
      string[] Ttl = new string[2];
      string Flds, Cnd, Clc;
      string Qry;
      string ColLst;
      string RptHdr;
      string TotHdr;
      string DtlTxt;
      int Lft = 0;
      int PthCnt;
      int StrWid;
      int CurPrd = 0;
      int CurYer = 0;
      string AgeDte;
      int Lvl;
      // These are written by Invoice_Aging_FndAgeBal for each row and read by the print helper for
      // that same row, so the two calls must stay paired.
      decimal AmtPad = 0, DscTkn = 0, BalTtl = 0;
      decimal Dlr1, Dlr2;
      // Look-ahead values that Invoice_Aging_Inv_Vnd sets from the next row; the group loops
      // compare them with Dlr1 and Dlr2.
      decimal LstVnd = 0, LstCln = 0, LstJob = 0;
      int VndPrt, JobPrt;
      string[] FldDta = new string[0];
      string detailRows = string.Empty;
      int rowNumber = 0;
      mDrillDownController = drillDownController;
      try {
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          while (TotHdr.Length > 0) {
            Lft = (int)(Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }
          // Outside drill-down, the period and year come from the first selection. In drill-down
          // only the report option is taken, so CurPrd stays 0 and the report ages to today's date
          // with no payment back-out.
          if (!DrillDown.DDManager.IsDrillDownInEffect()) {
            ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out CurPrd, out CurYer);
          } else {
            GlobalValues.RptOpt = DrillDown.DDManager.GetReportOptionButton();
          }
          Qry = GlobalValues.RptSql;
          // IndexOf + 1 == 0 means the stored SQL contains no WHERE in any letter case. The
          // open-status filter acpinv.status < 5 then starts a Where clause; otherwise it is added
          // with And.
          if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1 == 0) {
            Qry = Qry + " Where acpinv.status < 5";
          } else {
            Qry = Qry + " And acpinv.status < 5";
          }
          string filter2 = string.Empty;
          DateTime CldDte;
          // With a period chosen, filter2 keeps acppmt.actper after that period and AgeDte is the
          // last day of the month of the period's calendar date. Without one, AgeDte is today and
          // filter2 stays empty.
          if (CurPrd > 0) {
            filter2 = ReportUtilities.GetPeriodYearCriteria("acppmt.actper", " > ", ReportObjects.PeriodYearSelection1);
            CldDte = ReportUtilities.GetCalendarDateForPeriod(CurYer, CurPrd);
            AgeDte = MBDate.GetLastDayOfMonth(CldDte);
          } else {
            AgeDte = MBDate.CurDte();
          }
          // Flds, extended per option with vendor and job columns, is only checked by Rpt_Chk_Scr.
          // The rows themselves come from GlobalValues.RptSql.
          Flds = GlobalValues.AllFld;
          Flds = Flds + ",acpinv.recnum,acppmt.amount,acppmt.dsctkn,acppmt.aplcrd,acppmt.recnum,acppmt.actper";
          int tempSwitchVar_RptOpt = GlobalValues.RptOpt;
          switch (tempSwitchVar_RptOpt) {
            case 2:
            case 4:
              Flds = Flds + ",acpinv.vndnum,actpay.vndnme";
              break;
            case 3:
            case 5:
              Flds = Flds + ",acpinv.vndnum,acpinv.jobnum,actpay.vndnme,actrec.jobnme";
              break;
          }
          Clc = StandardReports.Rpt_Fld_Clc();
          Cnd = StandardReports.Rpt_Whr_Fld();
          Flds = Flds + Clc + Cnd;
          // A -1 from the check sets the stop flag and returns before any query or output.
          if (StandardReports.Rpt_Chk_Scr(ref Flds) == -1) {
            PrintingStopLight.IsRed = true;
            return;
          }
          switch (GlobalValues.RptOpt) {
            case 1:
              //Order By Invoice
              Qry = Qry + " Order By acpinv.recnum";
              RowData rowData1 = MiddleMan_Extensions.ReadData(connection, Qry, false, out ColLst, false, false);
              List<string> data1 = rowData1.GetFieldData();
              PthCnt = data1.Count;
              StrWid = MBString.Str_Ins_Cnt(ColLst, ",") + 1;
              FldDta = new string[StrWid + 1];
              // No rows sets the stop flag and throws NoRecordsFoundException, which is logged and
              // rethrown unchanged below.
              if (PthCnt == 0) {
                PrintingStopLight.IsRed = true;
                throw new NoRecordsFoundException();
              }
              int j = 0;
              // Option 1 has no groups: each row is either printed by a helper, which advances j,
              // or stepped over by Invoice_Aging_Inv_Vnd. Printed invoices still feed levels 1 and
              // 2, but only the level-3 grand total is printed.
              while (j < data1.Count) {
                FldDta = MBString.ConvertToStringArray(data1[j]);
                System.Windows.Forms.Application.DoEvents();
                // A set stop flag returns at once, so the grand total and Rpt_End_Rpt are skipped.
                if (PrintingStopLight.IsRed) {
                  return;
                }
                // Slot 12 replaces slot 3, so both the printed date and the aging date come from
                // slot 12 for this row.
                if (ageByInvoiceDate) {
                  FldDta[3] = FldDta[12];
                }
                Invoice_Aging_FndAgeBal(connection, ref AmtPad, ref DscTkn, ref FldDta, CurPrd, ref BalTtl, filter2);
                // Math.Abs lets credit balances print as well as debit ones. Rows with exactly
                // zero are consumed without output.
                if (System.Math.Abs(BalTtl) > 0) {
                  //Invoice Balance
                  if (isLandscape) {
                    // The helper hands back the next row in FldDta and the advanced index in j
                    // through ref.
                    if (!Invoice_Aging_Lng_PrtInv(connection, St, ref FldDta, AgeDte, RptLns, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, ref j, data1, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber)) {
                      return;
                    }
                  } else if (!Invoice_Aging_PrtInv(connection, ref St, ref FldDta, AgeDte, RptLns, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, ref j, data1, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber)) {
                    return;
                  }
                } else {
                  Invoice_Aging_Inv_Vnd(ref FldDta, ref j, data1, ref LstVnd, ref LstCln, ref LstJob);
                }
              }
              break;
            //Order By Vendor #,Invoice
            case 2:
            case 4:
              // Option 2 sorts by vendor number and option 4 by vendor name, then by record
              // number. The group loop below needs each vendor's rows to be adjacent.
              if (GlobalValues.RptOpt == 2) {
                Qry = Qry + " Order By acpinv.vndnum, acpinv.recnum";
              } else {
                Qry = Qry + " Order By actpay.vndnme, acpinv.recnum";
              }
              RowData rowData2 = MiddleMan_Extensions.ReadData(connection, Qry, false, out ColLst, false, false);
              List<string> data2 = rowData2.GetFieldData();
              PthCnt = data2.Count;
              StrWid = MBString.Str_Ins_Cnt(ColLst, ",") + 1;
              FldDta = new string[StrWid + 1];
              if (PthCnt == 0) {
                PrintingStopLight.IsRed = true;
                throw new NoRecordsFoundException();
              }
              int i = 0;
              while (i < data2.Count) {
                FldDta = MBString.ConvertToStringArray(data2[i]);
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed) {
                  return;
                }
                if (ageByInvoiceDate) {
                  FldDta[3] = FldDta[12];
                }
                // Dlr1 fixes this group's vendor. The helpers refresh LstVnd from each next row,
                // and the group ends when it differs, including the -1 set after the last row.
                Dlr1 = MBString.Str_Num_Val(FldDta[4]);
                LstVnd = Dlr1;
                // VndPrt stays 0 until the vendor's first nonzero invoice prints the heading and
                // sets it to -1. A vendor with nothing open therefore gets neither heading nor
                // total.
                VndPrt = 0;
                while (LstVnd == Dlr1) {
                  if (ageByInvoiceDate) {
                    FldDta[3] = FldDta[12];
                  }
                  Invoice_Aging_FndAgeBal(connection, ref AmtPad, ref DscTkn, ref FldDta, CurPrd, ref BalTtl, filter2);
                  if (System.Math.Abs(BalTtl) > 0) {
                    if (VndPrt == 0) {
                      ReportUtilities.Rpt_Wid_Orp(connection, "1,6,3", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                      // The heading joins the vendor number and its actpay name with two spaces
                      // and drills down on actpay.recnum. RptLns[6] follows it.
                      Ttl[1] = Dlr1.ToString() + "  " + MiddleMan.GetField(connection, "actpay", "vndnme", Dlr1.ToString(), "recnum" );
                      ReportUtilities.Rpt_Usg_Str(connection, "acpinv*vndnme", RptLns[1], Ttl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow2 );
                      detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref rowNumber );
                      ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actpay.recnum", "acpinv*vndnme", "", "", false); 
                      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr); 
                      VndPrt = -1;  
                    }
                    if (isLandscape) {
                      if (!Invoice_Aging_Lng_PrtInv(connection, St, ref FldDta, AgeDte, RptLns, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, ref i, data2, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber)) {
                        return;
                      }
                    } else if (!Invoice_Aging_PrtInv(connection, ref St, ref FldDta, AgeDte, RptLns, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, ref i, data2, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber)) {
                      return;
                    }
                  } else {
                    Invoice_Aging_Inv_Vnd(ref FldDta, ref i, data2, ref LstVnd, ref LstCln, ref LstJob);
                  }
                }
                // In these options the vendor total is level 1, printed only when a heading was
                // printed.
                if (VndPrt != 0) {
                  Lvl = 1;
                  St[1] = "Vendor Totals:";
                  if (isLandscape) {
                    Invoice_Aging_Lng_Sub_Ttl(connection, St, SubTtl, Lvl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref Lft, Ttl, FldDta);
                  } else {
                    Invoice_Aging_Sub_Ttl(connection, St, SubTtl, Lvl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref Lft, Ttl, FldDta);
                  }
                }
              }
              break;
            //Order By Vendor #,Job #,Invoice
            case 3:
            case 5:
              // Option 3 sorts by vendor number then job number, option 5 by vendor name then job
              // name, and both then by record number.
              if (GlobalValues.RptOpt == 3) {
                Qry = Qry + " Order By acpinv.vndnum, acpinv.jobnum, acpinv.recnum";
              } else {
                Qry = Qry + " Order By actpay.vndnme, actrec.jobnme, acpinv.recnum";
              }
              RowData rowData3 = MiddleMan_Extensions.ReadData(connection, Qry, false, out ColLst, false, false);
              List<string> data3 = rowData3.GetFieldData();
              PthCnt = data3.Count;
              StrWid = MBString.Str_Ins_Cnt(ColLst, ",") + 1;
              FldDta = new string[StrWid + 1];
              if (PthCnt == 0) {
                PrintingStopLight.IsRed = true;
                throw new NoRecordsFoundException();
              }
              int i2 = 0;
              while (i2 < data3.Count) {
                FldDta = MBString.ConvertToStringArray(data3[i2]);
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed) {
                  return;
                }
                if (ageByInvoiceDate) {
                  FldDta[3] = FldDta[12];
                }
                Dlr1 = MBString.Str_Num_Val(FldDta[4]);
                LstVnd = Dlr1;
                VndPrt = 0;
                while (LstVnd == Dlr1) {
                  // Dlr2 fixes the job inside the vendor. The job loop also tests LstVnd, so a
                  // vendor change ends both loops even if the next row has the same job number.
                  Dlr2 = MBString.Str_Num_Val(FldDta[5]);
                  LstJob = Dlr2;
                  // JobPrt works like VndPrt one level down: the job heading prints once, just
                  // before the job's first printed invoice.
                  JobPrt = 0;
                  while (LstJob == Dlr2 && LstVnd == Dlr1) {
                    if (ageByInvoiceDate) {
                      FldDta[3] = FldDta[12];
                    }
                    Invoice_Aging_FndAgeBal(connection, ref AmtPad, ref DscTkn, ref FldDta, CurPrd, ref BalTtl, filter2);
                    if (System.Math.Abs(BalTtl) > 0) {
                      if (VndPrt == 0) {
                        ReportUtilities.Rpt_Wid_Orp(connection, "1,6,2,6,3", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                        Ttl[1] = Dlr1.ToString() + "  " + MiddleMan.GetField(connection, "actpay", "vndnme", Dlr1.ToString(), "recnum" );
                        ReportUtilities.Rpt_Usg_Str(connection, "acpinv*vndnme", RptLns[1], Ttl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow2 );
                        detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref rowNumber ); 
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actpay.recnum", "acpinv*vndnme", "", "", false); 
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr); 
                        VndPrt = -1;  
                      }
                      if (JobPrt == 0) {
                        // A job number above 0 gets its actrec name and an actrec.recnum
                        // drill-down. Otherwise the heading reads "0  Unassigned" with no
                        // drill-down call.
                        if (Dlr2 > 0) {
                          Ttl[1] = Dlr2.ToString() + "  " + MiddleMan.GetField(connection, "actrec", "jobnme", Dlr2.ToString(), "recnum");
                          ReportUtilities.Rpt_Usg_Str(connection, "acpinv*jobnme", RptLns[2], Ttl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow3 );
                          detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref rowNumber ); 
                          ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "acpinv*jobnme", "", "", false); 
                          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);  
                          JobPrt = -1;  
                        } else {
                          Ttl[1] = "0" + "  " + "Unassigned";
                          ReportUtilities.Rpt_Usg_Str(connection, "acpinv*jobnme", RptLns[2], Ttl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow3 );
                          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);  
                          JobPrt = -1;  
                        }
                      }
                      if (isLandscape) {
                        if (!Invoice_Aging_Lng_PrtInv(connection, St, ref FldDta, AgeDte, RptLns, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, ref i2, data3, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber)) {
                          return;
                        }
                      } else if (!Invoice_Aging_PrtInv(connection, ref St, ref FldDta, AgeDte, RptLns, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, ref i2, data3, ref LstVnd, ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber)) {
                        return;
                      }
                    } else {
                      Invoice_Aging_Inv_Vnd(ref FldDta, ref i2, data3, ref LstVnd, ref LstCln, ref LstJob);
                    }
                  }
                  // The job total uses level 1 and the vendor total below uses level 2, which the
                  // subtotal helpers map to eRow7 and eRow8.
                  if (JobPrt != 0) {
                    Lvl = 1;
                    St[1] = "Job Totals:";
                    if (isLandscape) {
                      Invoice_Aging_Lng_Sub_Ttl(connection, St, SubTtl, Lvl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref Lft, Ttl, FldDta);
                    } else {
                      Invoice_Aging_Sub_Ttl(connection, St, SubTtl, Lvl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref Lft, Ttl, FldDta);
                    }

                  }
                }
                // When the job loop ends because the vendor changed, the outer loop's test fails
                // as well, so the vendor total prints right after the last job total.
                if (VndPrt != 0) {
                  Lvl = 2;
                  St[1] = "Vendor Totals:";
                  if (isLandscape) {
                    Invoice_Aging_Lng_Sub_Ttl(connection, St, SubTtl, Lvl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref Lft, Ttl, FldDta);
                  } else {
                    Invoice_Aging_Sub_Ttl(connection, St, SubTtl, Lvl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref Lft, Ttl, FldDta);
                  }
                }
              }
              break;
          }
          // Every option ends with RptLns[6] and the level-3 grand total. Only this call resets
          // level 3, so it holds every printed invoice of the run.
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], St, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
          Lvl = 3;
          
          St[1] = "Grand Totals:";
          if (isLandscape) {
            Invoice_Aging_Lng_Sub_Ttl(connection, St, SubTtl, Lvl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref Lft, Ttl, FldDta);
          } else {
            Invoice_Aging_Sub_Ttl(connection, St, SubTtl, Lvl, RptLns, ref GlobalValues.RptHdr, ref RptHdr, ref Lft, Ttl, FldDta);
          }
          ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr); 
        }
        return ;
      } catch (CustomErrorException e) {
        Log.Exception(e,"","");
        throw e;
      } catch (NoRecordsFoundException e) {
        Log.Exception(e,"","");
        throw e;
      } catch (Exception e) {
        Log.Exception(e,"","");
        // Other errors are wrapped with the portrait or landscape report name, including for the
        // entry points that age by slot 12.
        if (isLandscape) {
          throw new CustomErrorException("Error in Rpt04010326. " + e.Message);
        }
        throw new CustomErrorException("Error in Rpt04010321. " + e.Message);
        
      }
    }
        /// <summary>
        /// <para>
        /// <b>Name:</b> Rpt04010431
        /// </para>
        /// <para>
        /// <b>Arguments:</b> RptLns
        /// </para>
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt04010431( string[] RptLns )
    {
      // Runs the report with no drill-down controller.
      Rpt04010431( RptLns, null );
    }
    /// <summary>
    /// Same ledger listing as Rpt04010441 with a different source filter: srcnum 11, 12 or 13, or
    /// 26 with a nonzero vendor number, on the LgrDed[6] account with status below 3. The period
    /// defaults, the temporary lgtnln.subact criteria field and its restore in finally, and the
    /// group and grand totals work the same way.
    /// </summary>
    public static void Rpt04010431( string[] RptLns, DrillDown.Controller drillDownController )
    {
      string Flds, Clc;
      string Cnd = string.Empty;
      string Qry;
      string ColLst;
      string RptHdr, TotHdr;
      string DtlTxt;
      string VndNme;
      string SavFld1 = string.Empty, SavFld2 = string.Empty;
      bool fldSaved = false;
      string periodFilter;
      string detailRows;
      Int32 PthCnt;
      Int32 Lft = 0;
      Int32 StrWid;
      Int32 RptBeg, RptEnd;
      Int32 TxtHgt = 0;
      Int32 StrLen;
      decimal CurVnd, NxtVnd;
      decimal NxtRec, LstRec = 0;
      decimal TtlDB = 0, TtlCr = 0;
      decimal GndDB = 0, GndCr = 0;
      bool cancelled = false;
      mDrillDownController = drillDownController;

      try
      {
        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
        {
          // Any nonzero period check result returns before the criteria fields are touched.
          if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
          {
            return;
          }
          string[] TotStx = new string[3];
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          // Same header walk as the other ledger listings: Lft ends as the sum of the leading
          // numeric pieces of each header line.
          while (TotHdr.Length > 0)
          {
            Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }
          int begYear = 0;
          int endYear = 0;
          ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection1, out RptBeg, out begYear );
          ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection2, out RptEnd, out endYear );
          if (GlobalValues.RptCk1 == 1)
          {
            ReportObjects.PeriodYearSelection1 = "0";
            ReportObjects.PeriodYearSelection2 = "0";
          }
          else if( RptBeg == 0 )
          {
            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection( 1 );
            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection( 12 );
          }
          Qry = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
          // The swap lets Rpt_Cst_Sql build its condition on lgtnln.subact; the finally block puts
          // the user's fields back whether the run ends normally, stops or throws.
          SavFld1 = ReportObjects.DataField1[1];
          SavFld2 = ReportObjects.DataField2[1];
          fldSaved = true;
          ReportObjects.DataField1[1] = "lgtnln.subact";
          ReportObjects.DataField2[1] = "lgtnln.subact";
          ReportUtilities.Rpt_Cst_Sql( connection, "lgtnln.subact,lgrtrn.actprd,lgrtrn.trndte", ref Cnd, true );
          if (GlobalValues.RptCk1 == 1)
          {
            ReportUtilities.GetPeriodZeroReportSubTitle();
          }
          // StrLen - 1 points just past "Where ", so Substring keeps only the condition body for
          // joining.
          StrLen = Cnd.IndexOf( "Where" ) + 1 + 6;
          // Only the srcnum list differs from Rpt04010441; the trailing space again lets "And "
          // follow directly.
          periodFilter = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[ 6 ].ToString() + " And (lgrtrn.srcnum = 11 Or lgrtrn.srcnum = 12 Or lgrtrn.srcnum = 13 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) ";
          if (Cnd.ToUpper().IndexOf( "WHERE" ) >=  0)
          {
            Cnd = periodFilter + "And " + Cnd.Substring( StrLen - 1 );
          }
          else
          {
            Cnd = periodFilter + Cnd;
          }
          Qry = Qry + Cnd;
          Flds = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
          Flds = Flds + ",actpay.vndnme";
          Clc = StandardReports.Rpt_Fld_Clc();
          Cnd = StandardReports.Rpt_Whr_Fld();
          Flds = Flds + Clc + Cnd;
          // A -1 from Rpt_Chk_Scr stops the run quietly with the stop flag set.
          if (StandardReports.Rpt_Chk_Scr(ref Flds) == -1)
          {
            PrintingStopLight.IsRed = true;
          }
          else
          {
            RowData rowData = MiddleMan_Extensions.ReadData(connection, Qry, false, out ColLst, false, false);
            List<string> data = rowData.GetFieldData();

            PthCnt = data.Count;
            StrWid = MBString.Str_Ins_Cnt(ColLst, ",") + 1;
            var StrgAry = new string[StrWid + 1];
            if (PthCnt == 0)
            {
              PrintingStopLight.IsRed = true;
              throw new NoRecordsFoundException();
            }
            string[] TtlRow = new string[2];
            int rowCount = 0;
            // One pass per subaccount group; the inner loop consumes all rows of the group.
            while (rowCount < data.Count)
            {
              StrgAry = MBString.ConvertToStringArray(data[rowCount]);
              System.Windows.Forms.Application.DoEvents();
              if (PrintingStopLight.IsRed)
              {
                cancelled = true;
                break;
              }

              ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
              VndNme = MiddleMan.GetField(connection, "actpay", "vndnme", StrgAry[1], "recnum");
              TtlRow[1] = StrgAry[1].Trim() + " - " + VndNme;
              ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*vndnme", RptLns[1], TtlRow, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow2 );
              detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
              ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "actpay.recnum", "lgrtrn*vndnme", "", "", false);
              CurVnd = MBString.Str_Num_Val( StrgAry[1] );
              NxtVnd = CurVnd;
              // The -1 written after the last row ends the group.
              while (CurVnd == NxtVnd)
              {
                ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                ReportUtilities.Rpt_Usg_Str(connection, ColLst, RptLns[2], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
                detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
                ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref TxtHgt); 
                TtlDB = TtlDB + MBString.Str_Num_Val( StrgAry[7] );
                TtlCr = TtlCr + MBString.Str_Num_Val( StrgAry[8] );
                StrgAry = new string[StrgAry.GetUpperBound(0) + 1];

                rowCount ++;
                if (rowCount < data.Count)
                {
                  StrgAry = MBString.ConvertToStringArray(data[rowCount] );
                  NxtVnd = MBString.Str_Num_Val( StrgAry[1] );
                  NxtRec = MBString.Str_Num_Val( StrgAry[2] );
                  // Repeated transaction records show their number, date and description only on
                  // their first line, as in Rpt04010441.
                  if (MBString.Str_Num_Val( StrgAry[2] ) == LstRec)
                  {
                    StrgAry[2] = "";
                    StrgAry[3] = "";
                    StrgAry[4] = "";
                    StrgAry[5] = "";
                  }
                  LstRec = NxtRec;
                }
                else
                {
                  NxtVnd = -1;
                }
              }
              ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr );
              // Zero totals print as ".00" with this format.
              TotStx[1] = TtlDB.ToString("###,###,###.00");
              TotStx[2] = TtlCr.ToString("###,###,###.00");
              ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[4], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow8 );
              GndDB = GndDB + TtlDB;
              GndCr = GndCr + TtlCr;
              TtlDB = 0;
              TtlCr = 0;
            }
            // Grand totals and Rpt_End_Rpt only run when the loop was not cancelled.
            if (!cancelled)
            {
              TotStx[1] = GndDB.ToString("###,###,###.00");
              TotStx[2] = GndCr.ToString("###,###,###.00");
              ReportUtilities.Rpt_Wid_Orp(connection, "5,6", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
              ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
              ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[6], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow9 );
              ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
            }
          }
        } //end using connection
      } catch (CustomErrorException e)
      {
        Log.Exception(e,"","");
        throw e;
      } 
      catch ( NoRecordsFoundException e )
      {
         Log.Exception(e,"","");
         throw ( e );
      }
      catch (Exception e)
      {
        Log.Exception(e,"","");
        // Unexpected exceptions are wrapped with this report's name after logging.
        throw new CustomErrorException("Error in Rpt04010431. " + e.Message);
      }
      finally
      {
        // The user's data field is put back however the report ends, once it was saved.
        if (fldSaved)
        {
          ReportObjects.DataField1[1] = SavFld1;
          ReportObjects.DataField2[1] = SavFld2;
        }
      }
    }
        /// <summary>
        /// <para>
        /// <b>Name:</b> Rpt04010421
        /// </para>
        /// <para>
        /// <b>Arguments:</b> RptLns
        /// </para>
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt04010421( string[] RptLns )
    {
      // Runs the report with no drill-down controller.
      Rpt04010421( RptLns, null );
    }
    /// <summary>
    /// Third variant of the ledger listing, with no srcnum filter: every line on LgrDed[6] with
    /// status below 3 that meets the user's criteria, grouped by subaccount with group and grand
    /// debit and credit totals.
    /// </summary>
    public static void Rpt04010421( string[] RptLns, DrillDown.Controller drillDownController )
    {
      string Flds, Clc;
      string Cnd = string.Empty;
      string Qry;
      string ColLst;
      string RptHdr, TotHdr;
      string DtlTxt;
      string VndNme;
      string SavFld1 = string.Empty, SavFld2 = string.Empty;
      bool fldSaved = false;
      string periodFilter;
      string detailRows;
      Int32 PthCnt;
      Int32 Lft = 0;
      Int32 StrWid;
      Int32 RptBeg, RptEnd;
      Int32 TxtHgt = 0;
      Int32 StrLen;
      decimal CurVnd, NxtVnd;
      decimal NxtRec, LstRec = 0;
      decimal TtlDB = 0, TtlCr = 0;
      decimal GndDB = 0, GndCr = 0;
      bool cancelled = false;
      mDrillDownController = drillDownController;
      try
      {
        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
        {
          // The period check uses RptCk1, like the other two listings.
          if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
          {
            return;
          }
          string[] TotStx = new string[3];
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          while (TotHdr.Length > 0)
          {
            Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }
          int begYear = 0;
          int endYear = 0;
          ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection1, out RptBeg, out begYear );
          ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection2, out RptEnd, out endYear );
          if (GlobalValues.RptCk1 == 1)
          {
             ReportObjects.PeriodYearSelection1 = "0";
             ReportObjects.PeriodYearSelection2 = "0";
          }
          else if( RptBeg == 0 )
          {
             ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection( 1 );
             ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection( 12 );
          }
          Qry = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
          SavFld1 = ReportObjects.DataField1[1];
          SavFld2 = ReportObjects.DataField2[1];
          fldSaved = true;
          ReportObjects.DataField1[1] = "lgtnln.subact";
          ReportObjects.DataField2[1] = "lgtnln.subact";
          ReportUtilities.Rpt_Cst_Sql( connection, "lgtnln.subact,lgrtrn.actprd,lgrtrn.trndte", ref Cnd, true );
          if (GlobalValues.RptCk1 == 1)
          {
            ReportUtilities.GetPeriodZeroReportSubTitle();
          }
          StrLen = Cnd.IndexOf( "Where" ) + 1 + 6;
          // This filter ends without a trailing space, so the joiner below is " And " with its own
          // leading space, unlike the two variants that use "And ".
          periodFilter = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[ 6 ].ToString();
          if (Cnd.ToUpper().IndexOf( "WHERE" ) >=  0)
          {
            // For Cnd = " Where x > 1" this yields the fixed filter followed by " And x > 1".
            Cnd = periodFilter + " And " + Cnd.Substring( StrLen - 1 );
          }
          else
          {
            Cnd = periodFilter + Cnd;
          }
          Qry = Qry + Cnd;
          Flds = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
          Flds = Flds + ",actpay.vndnme";
          Clc = StandardReports.Rpt_Fld_Clc();
          Cnd = StandardReports.Rpt_Whr_Fld();
          Flds = Flds + Clc + Cnd;
          if (StandardReports.Rpt_Chk_Scr(ref Flds) == -1)
          {
            PrintingStopLight.IsRed = true;
          }
          else
          {
            RowData rowData = MiddleMan_Extensions.ReadData(connection, Qry, false, out ColLst, false, false);
            List<string> data = rowData.GetFieldData();

            PthCnt = data.Count;
            StrWid = MBString.Str_Ins_Cnt(ColLst, ",") + 1;
            var StrgAry = new string[StrWid + 1];
            if (PthCnt == 0)
            {
              PrintingStopLight.IsRed = true;
              throw new NoRecordsFoundException();
            }
            string[] TtlRow = new string[2];
            int rowCount = 0;
            while (rowCount < data.Count)
            {
              StrgAry = MBString.ConvertToStringArray(data[rowCount]);
              System.Windows.Forms.Application.DoEvents();
              // A set stop flag marks the run cancelled and leaves before the next group prints.
              if (PrintingStopLight.IsRed)
              {
                cancelled = true;
                break;
              }

              ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
              VndNme = MiddleMan.GetField(connection, "actpay", "vndnme", StrgAry[1], "recnum");
              TtlRow[1] = StrgAry[1].Trim() + " - " + VndNme;
              ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*vndnme", RptLns[1], TtlRow, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow2 );
              detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
              ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "actpay.recnum", "lgrtrn*vndnme", "", "", false); 
              CurVnd = MBString.Str_Num_Val( StrgAry[1] );
              NxtVnd = CurVnd;
              // Rows are read until the subaccount in slot 1 changes or the -1 sentinel appears.
              while (CurVnd == NxtVnd)
              {
                ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                ReportUtilities.Rpt_Usg_Str(connection, ColLst, RptLns[2], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
                detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
                ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref TxtHgt); 
                TtlDB = TtlDB + MBString.Str_Num_Val( StrgAry[7] );
                TtlCr = TtlCr + MBString.Str_Num_Val( StrgAry[8] );
                StrgAry = new string[StrgAry.GetUpperBound(0) + 1];

                rowCount ++;
                if (rowCount < data.Count)
                {
                  StrgAry = MBString.ConvertToStringArray(data[rowCount]);
                  NxtVnd = MBString.Str_Num_Val( StrgAry[1] );
                  NxtRec = MBString.Str_Num_Val( StrgAry[2] );
                  // Slots 2 to 5 are blanked when the record number repeats, so multi-line
                  // transactions print their details once.
                  if (MBString.Str_Num_Val( StrgAry[2] ) == LstRec)
                  {
                    StrgAry[2] = "";
                    StrgAry[3] = "";
                    StrgAry[4] = "";
                    StrgAry[5] = "";
                  }
                  LstRec = NxtRec;
                }
                else
                {
                  NxtVnd = -1;
                }
              }
              ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr );
              TotStx[1] = TtlDB.ToString("###,###,###.00");
              TotStx[2] = TtlCr.ToString("###,###,###.00");
              ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[4], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow8 );
              GndDB = GndDB + TtlDB;
              GndCr = GndCr + TtlCr;
              TtlDB = 0;
              TtlCr = 0;
            }
            // Grand totals print on RptLns[6] as eRow9, after RptLns[5], unless the run was
            // cancelled.
            if (!cancelled)
            {
              TotStx[1] = GndDB.ToString("###,###,###.00");
              TotStx[2] = GndCr.ToString("###,###,###.00");
              ReportUtilities.Rpt_Wid_Orp(connection, "5,6", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
              ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
              ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[6], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow9 );
              ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr); 
            }
          }
        } //end using connection
      } catch (CustomErrorException e)
      {
        Log.Exception(e,"","");
        throw e;
      } 
      catch ( NoRecordsFoundException e )
      {
         Log.Exception(e,"","");
         throw ( e );
      }
      catch (Exception e)
      {
        Log.Exception(e,"","");
        throw new CustomErrorException("Error in Rpt04010421. " + e.Message);
      }
      finally
      {
        // The user's data field is put back however the report ends, once it was saved.
        if (fldSaved)
        {
          ReportObjects.DataField1[1] = SavFld1;
          ReportObjects.DataField2[1] = SavFld2;
        }
      }
    }
        /// <summary>
        /// <para>
        /// <b>Name:</b> Rpt04010531
        /// </para>
        /// <para>
        /// <b>Arguments:</b> RptLns
        /// </para>
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt04010531( string[] RptLns )
    {
      // Runs the report with no drill-down controller.
      Rpt04010531( RptLns, null );
    }
    /// <summary>
    /// Lists each vendor's posted transactions with one total per transaction, placed in either a
    /// subject or an exempt column, plus vendor and grand totals of both columns. Only lines whose
    /// ledger account has acttyp 1 or iscrcd 1 count, each as credit minus debit. A line is subject
    /// when slot 11, the lgrtrn.pchord column, equals "COMPEXP" in any letter case.
    /// </summary>
    public static void Rpt04010531( string[] RptLns, DrillDown.Controller drillDownController )
    {
      string[] TtlStx = new string[7];
      string Flds, Clc, Cnd;
      string TotTtl;
      string Qry;
      string RptHdr, TotHdr, TmpStr;
      int Lft = 0;
      string DtlTxt;
      string Ds1Txt = string.Empty;
      string detailRows;
      int TxtHgt = 0;
      int PthCnt;
      int StrWid;
      decimal CurVnd, NxtVnd;
      decimal CurRec, NxtRec;
      decimal TrnTtl, LinAmt;
      decimal AcctNum;
      int ActTyp;
      decimal VndSbj = 0, GndSbj = 0;
      decimal VndExm = 0, GndExm = 0;
      int IsSbj = 0;
      string NumFmt = "###,###,##0.00";
      mDrillDownController = drillDownController;
      
      try
      {
        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
        {
          // The period check is given 0, since this report uses RptCk1 for its sort order.
          if (StandardReports.Rpt_Vfy_Prd(0) != 0)
          {
            return;
          }
          string[] TotStx = new string[3];
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          while (TotHdr.Length > 0)
          {
            Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }
          Flds = "actpay.shtnme,actpay.vndnme,lgrtrn.vndnum,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgrtrn.pchord";
          // Reads posted transactions (status below 3) that have a vendor, with one row per ledger
          // line through the left join on lgtnln.
          Qry = "Select " + Flds + " from lgrtrn,actpay,lgtnln,lgrtrn Inner Join actpay on lgrtrn.vndnum = actpay.recnum,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.vndnum > 0 And lgrtrn.status < 3";
          // Rpt_Whr_Rpt fills Ds1Txt from the user's criteria on vendor, vendor type, period and
          // date; an empty result adds no filter.
          ReportUtilities.Rpt_Whr_Rpt( connection, "actpay.recnum,actpay.vndtyp,lgrtrn.actprd,lgrtrn.trndte", ref Ds1Txt );
          
          // A nonzero RptCk2 adds srcnum 15 to the accepted sources; the rest of the list is the
          // same in both branches.
          if (GlobalValues.RptCk2 == 0)
          {
            Qry = Qry + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or lgrtrn.srcnum = 26 Or (lgrtrn.srcnum = 3 And lgrtrn.vodrec > 0 And lgrtrn.amt199 <> 0))";
          }
          else
          {
            Qry = Qry + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 15 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or lgrtrn.srcnum = 26 Or (lgrtrn.srcnum = 3 And lgrtrn.vodrec > 0 And lgrtrn.amt199 <> 0))";
          }
          if (Ds1Txt != "")
          {
            Qry = Qry + " And " + Ds1Txt;
          }
          // RptCk1 == 1 sorts vendors by name, otherwise by number. Either way, a transaction's
          // lines stay together under lgrtrn.recnum.
          if (GlobalValues.RptCk1 == 1)
          {
            Qry = Qry + " Order By actpay.vndnme,lgrtrn.recnum";
          }
          else
          {
            Qry = Qry + " Order By actpay.recnum,lgrtrn.recnum";
          }
          // TotTtl lists the fields used so Rpt_Chk_Scr can check them along with the calculated
          // and condition fields.
          TotTtl = GlobalValues.AllFld;
          TotTtl = TotTtl + ",actpay.bal199,lgrtrn.recnum,lgrtrn.vndnum,lgrtrn.status,actpay.vndnme";
          TotTtl = TotTtl + ",lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.pchord,lgract.acttyp,lgrtrn.srcnum";

          Clc = StandardReports.Rpt_Fld_Clc();
          Cnd = StandardReports.Rpt_Whr_Fld();
          TotTtl = TotTtl + Clc + Cnd;
          if (StandardReports.Rpt_Chk_Scr(ref TotTtl) == -1)
          {
            PrintingStopLight.IsRed = true;
            return;
          }

          // Flds is reused here to receive the result's column list.
          RowData rowData = MiddleMan_Extensions.ReadData(connection, Qry, false, out Flds, false, false);
          List<string> data = rowData.GetFieldData();

          PthCnt = data.Count;
          StrWid = MBString.Str_Ins_Cnt(Flds, ",") + 1;
          var StrgAry = new string[StrWid + 1];
          if (PthCnt == 0)
          {
            PrintingStopLight.IsRed = true;
            throw new NoRecordsFoundException();
          }
          var VndTtl = new string[3];
          int rowCount = 0;
          // One pass per vendor; the nested loops consume that vendor's rows.
          while (rowCount < data.Count)
          {
            StrgAry = MBString.ConvertToStringArray(data[rowCount]);
            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
              return;
            }
            ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
            TmpStr = StrgAry[2];
            // The heading is "vendor number - name", taken from slots 3 and 2 of the vendor's
            // first row.
            VndTtl[1] = StrgAry[3].Trim() + " - " + TmpStr;
            
            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*vndnme", RptLns[1], VndTtl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow2);
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "actpay.recnum", "lgrtrn*vndnme", "", "", false);
            
            CurVnd = MBString.Str_Num_Val( StrgAry[3] );
            NxtVnd = CurVnd;
            // Vendor loop: runs until slot 3 changes or the -1 sentinel appears. The transaction
            // loop inside it runs until slot 4, the record number, changes.
            while (CurVnd == NxtVnd)
            {
              CurRec = MBString.Str_Num_Val( StrgAry[4] );
              NxtRec = CurRec;
              TrnTtl = 0;
              LinAmt = 0;
              TtlStx = new string[7];
              while (CurRec == NxtRec)
              {
                // Each line's account, slot 10, is looked up twice in lgract, once for acttyp and
                // once for iscrcd.
                AcctNum = MBString.Str_Num_Val(StrgAry[10]);
                ActTyp = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", AcctNum.ToString(), "recnum"));
                int IsCard = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "iscrcd", AcctNum.ToString(), "recnum"));
                if (ActTyp == 1 || IsCard == 1)
                {
                  // A line counts as credit (slot 9) minus debit (slot 8): a debit of 40 counts
                  // -40 and a credit of 250 counts 250. TrnTtl sums the transaction's counted
                  // lines.
                  TrnTtl = TrnTtl + ((-MBString.Str_Num_Val(StrgAry[8])) + MBString.Str_Num_Val(StrgAry[9]));
                  LinAmt = (-MBString.Str_Num_Val(StrgAry[8])) + MBString.Str_Num_Val(StrgAry[9]);
                  TtlStx[1] = StrgAry[4];
                  TtlStx[2] = StrgAry[5];
                  TtlStx[3] = StrgAry[6];
                  TtlStx[4] = StrgAry[7];
                  // Each counted line adds its own amount to the subject or exempt sums and sets
                  // IsSbj. The last counted line of a transaction decides which column the
                  // transaction's printed total uses.
                  if (StrgAry[11] != null && StrgAry[11].ToUpper() == "COMPEXP")
                  {
                    VndSbj = VndSbj + LinAmt;
                    GndSbj = GndSbj + LinAmt;
                    IsSbj = -1;
                  }
                  else
                  {
                    VndExm = VndExm + LinAmt;
                    GndExm = GndExm + LinAmt;
                    IsSbj = 0;
                  }
                } 
                // Blank, advance and reload, with -1 in both look-ahead values after the last row
                // so both loops end.
                StrgAry = new string[StrgAry.GetUpperBound(0) + 1];
                rowCount ++;
                if (rowCount < data.Count)
                {
                  StrgAry = MBString.ConvertToStringArray(data[rowCount]);
                  NxtVnd = MBString.Str_Num_Val( StrgAry[3] );
                  NxtRec = MBString.Str_Num_Val( StrgAry[4] );
                }
                else
                {
                  NxtVnd = -1;
                  NxtRec = -1;
                }
              }
              
              // IsSbj is not cleared between transactions, so a transaction with no counted line
              // keeps the previous choice. It still prints, with empty detail slots and "0.00".
              if (IsSbj != 0)
              {
                TtlStx[5] = TrnTtl.ToString(NumFmt);
                TtlStx[6] = "";
              }
              else
              {
                TtlStx[5] = "";
                TtlStx[6] = TrnTtl.ToString(NumFmt);
              }
              
              ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
              ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln*subjct,lgtnln*exempt", RptLns[2], TtlStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr );
              detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
              ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref TxtHgt);
            }
            // Vendor close-out: RptLns[3], the subject and exempt totals on RptLns[4] as eRow8,
            // then RptLns[5]. The vendor sums are cleared once formatted.
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
            TotStx[1] = VndSbj.ToString(NumFmt);
            TotStx[2] = VndExm.ToString(NumFmt);
            VndSbj = 0;
            VndExm = 0;
            ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*subjct,lgtnln*exempt", RptLns[4], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow8 );
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
          }
          // The grand subject and exempt totals print on RptLns[7] as eRow9, after RptLns[6].
          TotStx[1] = GndSbj.ToString(NumFmt);
          TotStx[2] = GndExm.ToString(NumFmt);
          ReportUtilities.Rpt_Wid_Orp(connection, "6,7", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
          ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*subjct,lgtnln*exempt", RptLns[7], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, PageObject.eRowType.eRow9);
          ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
        } //close Connection
      } catch (CustomErrorException e) {
        Log.Exception(e,"","");
        throw e;
      } 
      catch ( NoRecordsFoundException e )
      {
         Log.Exception(e,"","");
         throw ( e );
      }
      catch (Exception e)
      {
        Log.Exception(e,"","");
        throw new CustomErrorException("Error in Rpt04010531. " + e.Message);
      }
    }
        /// <summary>
        /// <para>
        /// <b>Name:</b> Rpt04010521
        /// </para>
        /// <para>
        /// <b>Arguments:</b> RptLns
        /// </para>
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt04010521( string[] RptLns )
    {
      Rpt04010521( RptLns, null );
    }
    /// <summary>
    /// Lists each vendor's transactions with a check amount per transaction. As in Rpt04010531,
    /// only lines on accounts with acttyp 1 or iscrcd 1 count, as credit minus debit. Vendor totals
    /// carry a Sum formula over the vendor's printed rows, and the grand total adds the vendor
    /// total lines by GUID.
    /// </summary>
    public static void Rpt04010521( string[] RptLns, DrillDown.Controller drillDownController )
    {
      string Flds, Clc, Cnd;
      string TotTtl;
      string Qry;
      string RptHdr, TotHdr, TmpStr;
      int Lft = 0;
      string DtlTxt;
      string Ds1Txt = string.Empty;
      string detailRows;
      int TxtHgt = 0;
      int PthCnt;
      int StrWid;
      decimal VndChk;
      decimal GndTtl = 0;
      decimal CurVnd, NxtVnd;
      decimal CurRec, NxtRec;
      decimal TrnTtl, LinAmt;
      decimal AcctNum;
      int ActTyp;
      string NumFmt = "###,###,##0.00";
      mDrillDownController = drillDownController;
      bool first = false;
      string ChkTtlRefList = string.Empty;
      try
      {
        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
        {
          // The period check is given 0, since this report uses RptCk1 for its sort order.
          if (StandardReports.Rpt_Vfy_Prd(0) != 0)
          {
            return;
          }
          string[] TotStx = new string[3];
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          while (TotHdr.Length > 0)
          {
            Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }
          Flds = "actpay.vndnme,lgrtrn.vndnum,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract";
          Qry = "Select " + Flds + " from lgrtrn,actpay,lgtnln,lgrtrn Inner Join actpay on lgrtrn.vndnum = actpay.recnum,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.vndnum > 0 And lgrtrn.status < 3";
          ReportUtilities.Rpt_Whr_Rpt( connection, "actpay.recnum,actpay.vndtyp,lgrtrn.actprd,lgrtrn.trndte", ref Ds1Txt );
          // RptCk2 == 1 keeps only vendors whose actpay.prt199 lies from 1 to 2 in Canada or from
          // 1 to 6 elsewhere.
          if (GlobalValues.RptCk2 == 1)
          {
            if (GlobalValues.IsCanadaVersion)
            {
              Qry = Qry + " And (actpay.prt199 >= 1 And actpay.prt199 <= 2)";
            }
            else
            {
              Qry = Qry + " And (actpay.prt199 >= 1 And actpay.prt199 <= 6)";
            }
          }
          // A nonzero RptCk3 adds srcnum 15 to the accepted sources.
          if (GlobalValues.RptCk3 == 0)
          {
            Qry = Qry + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 25 or lgrtrn.srcnum = 29 or lgrtrn.srcnum = 26 Or (lgrtrn.srcnum = 3 And lgrtrn.vodrec > 0 And lgrtrn.amt199 <> 0))";
          }
          else
          {
            Qry = Qry + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 15 or lgrtrn.srcnum = 25 or lgrtrn.srcnum = 29 or lgrtrn.srcnum = 26 Or (lgrtrn.srcnum = 3 And lgrtrn.vodrec > 0 And lgrtrn.amt199 <> 0))";
          }
          if (Ds1Txt != "")
          {
            Qry = Qry + " And " + Ds1Txt;
          }
          if (GlobalValues.RptCk1 == 1)
          {
            Qry = Qry + " Order By actpay.vndnme,lgrtrn.recnum";
          }
          else
          {
            Qry = Qry + " Order By actpay.recnum,lgrtrn.recnum";
          }
          TotTtl = GlobalValues.AllFld;
          TotTtl = TotTtl + ",lgrtrn.recnum,lgrtrn.vndnum,lgrtrn.status,actpay.vndnme";
          TotTtl = TotTtl + ",lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.srcnum";
          Clc = StandardReports.Rpt_Fld_Clc();
          Cnd = StandardReports.Rpt_Whr_Fld();
          TotTtl = TotTtl + Clc + Cnd;
          if (StandardReports.Rpt_Chk_Scr(ref TotTtl) == -1)
          {
            PrintingStopLight.IsRed = true;
            return;
          }

          RowData rowData = MiddleMan_Extensions.ReadData(connection, Qry, false, out Flds, false, false);
          List<string> data = rowData.GetFieldData();

          PthCnt = data.Count;
          StrWid = MBString.Str_Ins_Cnt(Flds, ",") + 1;
          var StrgAry = new string[StrWid + 1];
          if (PthCnt == 0)
          {
            PrintingStopLight.IsRed = true;
            throw new NoRecordsFoundException();
          }

          var VndTtl = new string[3];
          int rowCount = 0;
          string report;
          while (rowCount < data.Count)
          {
            StrgAry = MBString.ConvertToStringArray(data[rowCount]);
            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
              return;
            }
            // VndChk collects every counted line of the vendor and becomes the vendor total.
            VndChk = 0;
            ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);

            TmpStr = StrgAry[1];

            VndTtl[1] = StrgAry[2].Trim() + " - " + TmpStr;
            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*vndnme", RptLns[1], VndTtl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr );
            // first marks that the next printed transaction is the vendor's first, whose GUID
            // starts the Sum range.
            first = true;
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "actpay.recnum", "lgrtrn*vndnme", "", "", false); 
            CurVnd = MBString.Str_Num_Val( StrgAry[2] );
            NxtVnd = CurVnd;
            string ChkTtl = string.Empty;
            string ChkTtlGU = string.Empty;
            string NxtChk, lastGuids, lastGuid;
            while (CurVnd == NxtVnd)
            {
              CurRec = MBString.Str_Num_Val( StrgAry[3] );
              NxtRec = CurRec;
              TrnTtl = 0;
              LinAmt = 0;
              string[] TtlStx = new string[7];
              // Transaction loop: lines are read until slot 3, the record number, changes; slot 9
              // gives the account to look up.
              while (CurRec == NxtRec)
              {
                AcctNum = MBString.Str_Num_Val( StrgAry[9] );
                ActTyp = (int) MBString.Str_Num_Val( MiddleMan.GetField(connection, "lgract", "acttyp", AcctNum.ToString(), "recnum" ) );
                int IsCard = (int) MBString.Str_Num_Val( MiddleMan.GetField(connection, "lgract", "iscrcd", AcctNum.ToString(), "recnum" ) );
                if (ActTyp == 1 || IsCard == 1)
                {
                  TrnTtl = TrnTtl + (-MBString.Str_Num_Val(StrgAry[7]) + MBString.Str_Num_Val(StrgAry[8]));
                  LinAmt = (-MBString.Str_Num_Val(StrgAry[7])) + MBString.Str_Num_Val(StrgAry[8]);
                  TtlStx[1] = StrgAry[3];
                  TtlStx[2] = StrgAry[4];
                  TtlStx[3] = StrgAry[5];
                  TtlStx[4] = StrgAry[6];
                  VndChk = VndChk + LinAmt;
                }
                StrgAry = new string[StrgAry.GetUpperBound(0) + 1];
                rowCount ++;
                if (rowCount < data.Count)
                {
                  StrgAry = MBString.ConvertToStringArray(data[rowCount]);
                  NxtVnd = MBString.Str_Num_Val( StrgAry[2] );
                  NxtRec = MBString.Str_Num_Val( StrgAry[3] );
                }
                else
                {
                  NxtVnd = -1;
                  NxtRec = -1;
                }
              }
              TtlStx[5] = TrnTtl.ToString(NumFmt);
              
              // A transaction with no counted line leaves TtlStx[1] null and is not printed,
              // although its rows have already been consumed.
              if (TtlStx[1] != null)
              {
                ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln*chkamt", RptLns[2], TtlStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "lgtnln*chkamt" );
                if (first)
                {
                  // ChkTtl keeps the GUID of the vendor's first printed row and ChkTtlGU is moved
                  // to each later one, so they bound the range.
                  ChkTtl = ReportUtilities.GetLastReportGUID() ;
                  ChkTtlGU = ChkTtl;
                  first = false;
                }
                else
                {
                   ChkTtlGU = ReportUtilities.GetLastReportGUID() ;
                }

               detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
               ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref TxtHgt);
              }
            }
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr );
            TotStx[1] = VndChk.ToString(NumFmt);
            NxtChk = string.Empty;
            // With at least one printed row, the vendor total gets "lgtnln*chkttl", CHR164, then
            // Sum( first .. last ), each GUID wrapped in CHR167. With none, NxtChk stays empty and
            // only the number prints.
            if (ChkTtl.Length > 0)
            {
              NxtChk = "lgtnln*chkttl" +GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + ChkTtl + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + ChkTtlGU + GlobalValues.CHR167 + ")";
            }
            ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*chkttl", RptLns[4], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "lgtnln*chkttl", NxtChk );
            // The first GUID returned for the total line just printed is added as "+" and the GUID
            // in CHR167, so three vendors leave three such terms in ChkTtlRefList.
            lastGuids = ReportUtilities.GetLastReportGUIDs( 1 ) ;
            lastGuid = MBString.Str_Nxt_Stx(ref lastGuids, "," );
            ChkTtlRefList = ChkTtlRefList + "+" + GlobalValues.CHR167 + lastGuid + GlobalValues.CHR167;

            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr );
            GndTtl = GndTtl + VndChk;
          }
          TotStx[1] = GndTtl.ToString(NumFmt);
          ReportUtilities.Rpt_Wid_Orp(connection, "6,7", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr );
          report = string.Empty;
          // The grand total formula is "lgtnln*chkttl", CHR164 and the collected terms; it is left
          // empty if no vendor printed.
          if (ChkTtlRefList.Length > 0)
          {
            report = report + "lgtnln*chkttl" + GlobalValues.CHR164 + ChkTtlRefList;
          }
          ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*chkttl", RptLns[7], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "lgtnln*chkttl", report );
          ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
        }
      } catch (CustomErrorException e)
      {
        Log.Exception(e,"","");
        throw e;
      } 
      catch ( NoRecordsFoundException e )
      {
         Log.Exception(e,"","");
         throw ( e );
      }
      catch (Exception e)
      {
        Log.Exception(e,"","");
        throw new CustomErrorException("Error in Rpt04010521. " + e.Message);
      }
    }
        /// <summary>
        /// <para>
        /// <b>Name:</b> Rpt04010451
        /// </para>
        /// <para>
        /// <b>Arguments:</b> RptLns
        /// </para>
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt04010451( string[] RptLns )
    {
      Rpt04010451( RptLns, null );
    }
    /// <summary>
    /// Vendor ledger on the LgrDed[6] account. For each vendor read from actpay, it works out a
    /// balance brought forward from actpay.begbal and all lines before the start period. It then
    /// prints the lines inside the period range with a running balance, and totals debits, credits
    /// and ending balance per vendor and overall. Each balance cell carries a formula that chains
    /// it to the row before.
    /// </summary>
    public static void Rpt04010451( string[] RptLns, DrillDown.Controller drillDownController )
    {
      string[] AcpPrs = new string[4];
      string Flds, Clc, Cnd;
      string TotTtl;
      string Qry;
      string RptHdr;
      string TotHdr;
      string TmpStr;
      int Lft = 0;
      string DtlTxt;
      string Ds1Txt;
      string Ds2Txt = string.Empty;
      string SavSel;
      string detailRows;
      int TxtHgt = 0;
      int PthCnt;
      int StrWid;
      decimal BdVal;
      decimal SubDbt, SubCrd;
      decimal GndDbt = 0, GndCrd = 0, GndBal = 0;
      int RptBeg;
      int RptEnd;
      int PrvPrd;
      int HasAct;
      string NumFmt = "###,###,##0.00";
      mDrillDownController = drillDownController;
      // RepSel is saved here and written back after Rpt_End_Rpt.
      string RepSel = GlobalValues.RepSel;
      try
      {
        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
        {
          if (StandardReports.Rpt_Vfy_Prd(0) != 0)
          {
            return;
          }
          string[] TotStx = new string[4];
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          while (TotHdr.Length > 0)
          {
            Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }
          int begYear = 0;
          int endYear = 0;
          ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection1, out RptBeg, out begYear );
          ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection2, out RptEnd, out endYear );
          // No start period means periods 1 to 12 of the current fiscal year. The locals drive the
          // balance-forward test, and the shared selections drive the activity query.
          if (RptBeg == 0)
          {
            RptBeg = 1;
            RptEnd = 12;
            begYear = ReportUtilities.GetCurrentFiscalYear();
            endYear = begYear;
            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection( 1 );
            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection( 12 );
          }
          // RepSel is put back right after Rpt_Whr_Rpt, so that call leaves it as it was.
          SavSel = GlobalValues.RepSel;
          ReportUtilities.Rpt_Whr_Rpt( connection, "actpay.recnum", ref Ds2Txt );
          GlobalValues.RepSel = SavSel;
          // Only vendor record numbers are read here; every ledger figure is fetched per vendor
          // below.
          Qry = ReportUtilities.BuildNewQuery( "Select actpay.recnum from actpay", Ds2Txt, " order by actpay.recnum" );
          TotTtl = "actpay.recnum,lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgtnln.lgract,lgtnln.subact,lgrtrn.status,lgrtrn.actprd";
          TotTtl = TotTtl + ",actpay.vndnme,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt";
          Clc = StandardReports.Rpt_Fld_Clc();
          Cnd = StandardReports.Rpt_Whr_Fld();
          TotTtl = TotTtl + Clc + Cnd;
          if (StandardReports.Rpt_Chk_Scr(ref TotTtl) == -1)
          {
            PrintingStopLight.IsRed = true;
            return;
          }

          RowData rowData = MiddleMan_Extensions.ReadData(connection, Qry, false, out Flds, false, false);
          List<string> data = rowData.GetFieldData();

          PthCnt = data.Count;
          StrWid = MBString.Str_Ins_Cnt(Flds, ",") + 1;
          var StrgAry = new string[StrWid + 1];
          if (PthCnt == 0)
          {
            PrintingStopLight.IsRed = true;
            throw new NoRecordsFoundException();
          }
          string[] LgrTtl = new string[3];
          string[] LinTxt = new string[8];
          string BalRefs = string.Empty;
          string report3;

          foreach (string row in data)
          {
            StrgAry = MBString.ConvertToStringArray(row);
            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
              return;
            }
            Ds1Txt = "lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.postyr";
            // First per-vendor query: every posted line (status below 3, period above 0) on the
            // account with this vendor as subaccount, giving period, debit, credit and posting
            // year.
            Ds2Txt = "Select " + Ds1Txt + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + GlobalValues.LgrDed[ 6 ].ToString() + " And lgtnln.subact = " + MBString.Str_Num_Val( StrgAry[1] ).ToString() + " And lgrtrn.status < 3 And lgrtrn.actprd > 0";
            AcpPrs = new string[5];
            RowData firstData = MiddleMan_Extensions.ReadData(connection, Ds2Txt);
            List<string> firstTable = firstData.GetFieldData();

            // Starting from actpay.begbal, each line before the first selected period and year
            // subtracts its debit and adds its credit. Begbal 500 and earlier lines with debit 100
            // and credit 30 give 430 brought forward.
            BdVal = MBString.Str_Num_Val( MiddleMan.GetField(connection, "actpay", "begbal", StrgAry[1], "recnum" ) );
            HasAct = 0;
            foreach (string line in firstTable)
            {
              AcpPrs = MBString.ConvertToStringArray(line);
              PrvPrd = (int) MBString.Str_Num_Val( AcpPrs[1] );
              int TtlYer = (int) MBString.Str_Num_Val( AcpPrs[4] );
              if (ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria( PrvPrd, TtlYer, RptBeg, begYear))
              {
                BdVal = BdVal - MBString.Str_Num_Val( AcpPrs[2] ) + MBString.Str_Num_Val( AcpPrs[3] );
              }
              else if (ReportUtilities.TransactionIsBetweeenPeriodYearCriteria( PrvPrd, TtlYer, RptBeg, RptEnd, begYear, endYear ))
              {
                // A line inside the range only sets HasAct; its amounts are added when the
                // activity rows print.
                HasAct = -1;
              }
            }
            // RptCk1 == 0 prints every vendor; any other value prints only vendors with activity
            // in the range.
            if (HasAct == -1 || GlobalValues.RptCk1 == 0)
            {
              ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
              TmpStr = MiddleMan.GetField(connection, "actpay", "vndnme", StrgAry[1], "recnum" );
              LgrTtl[1] = StrgAry[1].Trim() + " - " + TmpStr;
              LgrTtl[2] = BdVal.ToString(NumFmt);
              ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*vndnme,lgtnln*balnce", RptLns[1], LgrTtl, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "lgtnln*balnce", PageObject.eRowType.eRow2 );
              
              // guid starts as the heading's GUID, whose balance cell holds the figure brought
              // forward for the first activity row's formula to build on.
              string guid = ReportUtilities.GetLastReportGUID();
              detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
              ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "actpay.recnum", "lgrtrn*vndnme", "", "", true);
              
              Ds1Txt = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
              string curdtefrom = ReportUtilities.GetPeriodYearBetweenCriteria( "lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2 );
              // Activity inside the selected period range, ordered by record and line number so
              // the running balance follows posting order.
              Ds2Txt = "Select " + Ds1Txt + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + GlobalValues.LgrDed[ 6 ].ToString() + " And lgtnln.subact = " + MBString.Str_Num_Val( StrgAry[ 1 ] ).ToString() + " And lgrtrn.status < 3 And " + curdtefrom + " Order By lgtnln.recnum, lgtnln.linnum";
              AcpPrs = new string[7];
              RowData activityData = MiddleMan_Extensions.ReadData(connection, Ds2Txt);
              List<string> activityTable = activityData.GetFieldData();
              SubDbt = 0;
              SubCrd = 0;
              string reportDSNs = string.Empty;
              string report2, guid2;
              foreach (string line in activityTable)
              {
                AcpPrs = MBString.ConvertToStringArray(line);

                // Running balance: less debit, plus credit. From 430, a line with no debit and a
                // credit of 70 leaves 500.
                BdVal = BdVal - MBString.Str_Num_Val( AcpPrs[ 5 ] ) + MBString.Str_Num_Val( AcpPrs[ 6 ] );
                ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                LinTxt[1] = AcpPrs[1];
                LinTxt[2] = AcpPrs[2];
                LinTxt[3] = AcpPrs[3];
                LinTxt[4] = AcpPrs[4];
                LinTxt[5] = AcpPrs[5];
                LinTxt[6] = AcpPrs[6];
                LinTxt[7] = MBString.Str_Fmt_Cur( BdVal );
                
                // Each row's balance formula is the previous row's GUID minus this row's
                // lgtnln.dbtamt plus lgtnln.crdamt, with each name wrapped in CHR167. guid then
                // moves to this row, so the next row chains from it.
                string report = "lgtnln*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + guid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln.dbtamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "lgtnln.crdamt" + GlobalValues.CHR167;
                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln*balnce", RptLns[2], LinTxt, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "lgtnln.dbtamt,lgtnln.crdamt,lgtnln*balnce", report );   
                
                // reportDSNs keeps the horizontal formula of the last printed row for the vendor
                // total below.
                reportDSNs = ReportUtilities.GetLastHorizontalFormula();  
                guid = ReportUtilities.GetLastReportGUID();
                detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
                ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref TxtHgt);
                SubDbt = SubDbt + MBString.Str_Num_Val( AcpPrs[ 5 ] );
                SubCrd = SubCrd + MBString.Str_Num_Val( AcpPrs[ 6 ] );
              }  
              
              ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
              TotStx[1] = SubDbt.ToString(NumFmt);
              TotStx[2] = SubCrd.ToString(NumFmt);
              TotStx[3] = BdVal.ToString(NumFmt);
              report2 = string.Empty;
              // With activity, the vendor balance total reuses the last row's formula. With none,
              // it points straight at the heading's GUID, whose figure is also the ending balance.
              if (reportDSNs.Length > 0)
              {
                report2 = report2 + "lgtnln*balnce" + GlobalValues.CHR164 + reportDSNs;
              }
              else
              {
                report2 = report2 + "lgtnln*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + guid + GlobalValues.CHR167;
              }  
              
              ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt,lgtnln*balnce", RptLns[4], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "lgtnln*balnce", report2, PageObject.eRowType.eRow8 );
              guid2 = ReportUtilities.GetLastReportGUID();
              // Each vendor total's GUID is added as "+" and the GUID in CHR167 for the grand
              // balance formula.
              BalRefs = BalRefs + "+" + GlobalValues.CHR167 + guid2 + GlobalValues.CHR167;
              ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
              GndDbt = GndDbt + SubDbt;
              GndCrd = GndCrd + SubCrd;
              GndBal = GndBal + BdVal;
            } 
            // A blank row is left for the separator lines, whether or not the vendor printed.
            StrgAry = new string[StrgAry.GetUpperBound(0) + 1];
          }
          TotStx[1] = GndDbt.ToString(NumFmt);
          TotStx[2] = GndCrd.ToString(NumFmt);
          TotStx[3] = GndBal.ToString(NumFmt);
          ReportUtilities.Rpt_Wid_Orp(connection, "6,7", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
          report3 = string.Empty;
          if (BalRefs.Length > 0)
          {
            // The grand balance formula is prefixed with CHR177 and adds up the vendor totals'
            // GUIDs; it stays empty if no vendor printed.
            report3 = report3 + GlobalValues.CHR177 + "lgtnln*balnce" + GlobalValues.CHR164 + BalRefs;
          }  
          
          ReportUtilities.Rpt_Usg_Str(connection, "lgtnln.dbtamt,lgtnln.crdamt,lgtnln*balnce", RptLns[7], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "lgtnln*balnce", report3, PageObject.eRowType.eRow9 );
          ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
          GlobalValues.RepSel = RepSel;
        }
      } catch (CustomErrorException e)
      {
        Log.Exception(e,"","");
        throw e;
      } 
      catch ( NoRecordsFoundException e )
      {
         Log.Exception(e,"","");
         throw ( e );
      }
      catch (Exception e)
      {
        Log.Exception(e,"","");
        throw new CustomErrorException("Error in Rpt04010451. " + e.Message);
      }
    }

        /// <summary>
        /// <para>
        /// <b>Name:</b> Rpt04070321
        /// </para>
        /// <para>
        /// <b>Arguments:</b> RptLns
        /// </para>
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt04070321( string[] RptLns )
    {
      // Fills a form from GlobalValues.CCRcptDta, a tab-delimited text consumed field by field in
      // a fixed order, then prints its item lines. The order is issuer, card, transaction number,
      // date, description, payee, vendor number, order, subcon, job number and total; Canada adds
      // three tax totals and an invoice total. The rest of the text is the item lines.
      string[] WrkRow = new string[21];
      string RsvDta;
      string LinTxt;
      string Issuer = string.Empty, CrCard = string.Empty, TrnNum = string.Empty, TrnDte = string.Empty;
      string Dscrpt = string.Empty, Payee = string.Empty, PchOrd = string.Empty, SubCon = string.Empty;
      string VndAdr;
      string Ndr1Dd = string.Empty, Ndr2Dd = string.Empty, Ndr4Dd = string.Empty;
      string JobAdr;
      string Jobnme = string.Empty, JobAd1 = string.Empty, JobAd2 = string.Empty, JobCty = string.Empty;
      string TtlAmt = string.Empty;
      string TtlGst = string.Empty, TtlPst = string.Empty, TtlHst = string.Empty, InvTtl = string.Empty;
      string RptHdr, TotHdr;
      int Lft = 0;
      string TmpStr;
      decimal VndNum;
      decimal JobNum;

      try
      {
        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
        {
          // RsvDta is a local copy that each Str_Nxt_Str call shortens, so the order of the reads
          // below decides which field lands where.
          RsvDta = GlobalValues.CCRcptDta;
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          // The header walk sums the header's numeric pieces into Lft; the rest of each line is
          // dropped into TmpStr.
          while (TotHdr.Length > 0)
          {
            Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            TmpStr = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }
          Issuer = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          CrCard = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          TrnNum = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          TrnDte = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          Dscrpt = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          Payee = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          VndNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RsvDta, "\t"));
          PchOrd = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          SubCon = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          // A vendor number above 0 fetches five address fields from actpay, split on tabs. The
          // last three are joined with single spaces into one city/state/zip line; with no vendor
          // the address fields stay empty.
          if (VndNum > 0)
          {
            VndAdr = MiddleMan.GetField(connection, "actpay", "addrs1,addrs2,ctynme,state_,zipcde", VndNum.ToString(), "recnum" );
            Ndr1Dd = MBString.Str_Nxt_Str(1, ref VndAdr, "\t");
            Ndr2Dd = MBString.Str_Nxt_Str(1, ref VndAdr, "\t");
            Ndr4Dd = MBString.Str_Nxt_Str(1, ref VndAdr, "\t") + " " + MBString.Str_Nxt_Str(1, ref VndAdr, "\t") + " " + MBString.Str_Nxt_Str(1, ref VndAdr, "\t");
          }
          // The job number is read only after the vendor fields, matching its place in the stored
          // text.
          JobNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RsvDta, "\t"));
          if (JobNum > 0)
          {
            JobAdr = MiddleMan.GetField(connection, "actrec", "jobnme,addrs1,addrs2,ctynme,state_,zipcde", JobNum.ToString(), "recnum" );
            Jobnme = MBString.Str_Nxt_Str(1, ref JobAdr, "\t");
            JobAd1 = MBString.Str_Nxt_Str(1, ref JobAdr, "\t");
            JobAd2 = MBString.Str_Nxt_Str(1, ref JobAdr, "\t");
            JobCty = MBString.Str_Nxt_Str(1, ref JobAdr, "\t") + " " + MBString.Str_Nxt_Str(1, ref JobAdr, "\t") + " " + MBString.Str_Nxt_Str(1, ref JobAdr, "\t");
          }
          // The total follows the job number; Canada then reads three tax totals and the invoice
          // total before the item lines begin.
          TtlAmt = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          if (GlobalValues.IsCanadaVersion)
          {
            TtlGst = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
            TtlPst = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
            TtlHst = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
            InvTtl = MBString.Str_Nxt_Str(1, ref RsvDta, "\t");
          }
          int index;
          // Each form object whose text, lowercased, names a cc* field gets the parsed value.
          // Objects with any other text are left unchanged.
          for( index = 0; index < GlobalValues.ObjDta.Count; index ++ )
          {
            switch (GlobalValues.ObjDta[index].Text.ToLower())
            {
              case "cc*issuer":
                GlobalValues.ObjDta[index].Text = Issuer;
                break;
              case "cc*crcard":
                GlobalValues.ObjDta[index].Text = CrCard;
                break;
              case "cc*trnnum":
                GlobalValues.ObjDta[index].Text = TrnNum;
                break;
              case "cc*trndte":
                GlobalValues.ObjDta[index].Text = TrnDte;
                break;
              case "cc*dscrpt":
                GlobalValues.ObjDta[index].Text = Dscrpt;
                break;
              case "cc*payee1":
                GlobalValues.ObjDta[index].Text = Payee;
                break;
              case "cc*addrss":
                GlobalValues.ObjDta[index].Text = Ndr1Dd;
                break;
              case "cc*addrs2":
                if (Ndr2Dd.Trim().Length ==  0)
                {
                  GlobalValues.ObjDta[index].Text = Ndr4Dd;
                }
                else
                {
                  GlobalValues.ObjDta[index].Text = Ndr2Dd;
                }
                break;
              case "cc*ctyste":
                if (Ndr2Dd.Trim().Length > 0)
                {
                  GlobalValues.ObjDta[index].Text = Ndr4Dd;
                }
                else
                {
                  GlobalValues.ObjDta[index].Text = "";
                }
                break;
              case "cc*pchord":
                GlobalValues.ObjDta[index].Text = PchOrd;
                break;
              case "cc*subcon":
                GlobalValues.ObjDta[index].Text = SubCon;
                break;
              case "cc*jobnme":
                GlobalValues.ObjDta[index].Text = Jobnme;
                break;
              case "cc*jobadd":
                GlobalValues.ObjDta[index].Text = JobAd1;
                break;
              // The job address follows the same shift rule as the vendor address.
              case "cc*jobad2":
                if (JobAd2.Trim().Length ==  0)
                {
                  GlobalValues.ObjDta[index].Text = JobCty;
                }
                else
                {
                  GlobalValues.ObjDta[index].Text = JobAd2;
                }
                break;
              case "cc*jobcty":
                if (JobAd2.Trim().Length > 0)
                {
                  GlobalValues.ObjDta[index].Text = JobCty;
                }
                else
                {
                  GlobalValues.ObjDta[index].Text = "";
                }
                break;
              case "cc*ttlamt":
                GlobalValues.ObjDta[index].Text = TtlAmt;
                break;
              case "cc*ttlgst":
                GlobalValues.ObjDta[index].Text = TtlGst;
                break;
              case "cc*pstttl":
                GlobalValues.ObjDta[index].Text = TtlPst;
                break;
              case "cc*hstttl":
                GlobalValues.ObjDta[index].Text = TtlHst;
                break;
              case "cc*invttl":
                GlobalValues.ObjDta[index].Text = InvTtl;
                break;
            }
            
          }
          // The remaining text holds one item line per "\r"-separated piece. In Canada each line
          // has seven tab-delimited fields: description, quantity, price, extended total and the
          // gst, pst and hst amounts. Elsewhere the first four only.
          if (GlobalValues.IsCanadaVersion)
          {
            // The lines
            while (RsvDta.Length > 0)
            {
              LinTxt = MBString.Str_Nxt_Str(1, ref RsvDta, "\r");
              // WrkRow is reused for every line and its slots 1 to 7 are overwritten each time.
              for(index = 1; index <= 7; index ++ )
              {
                WrkRow[index] = MBString.Str_Nxt_Str(1, ref LinTxt, "\t");
              }
              ReportUtilities.Rpt_Usg_Str(connection, "cc*dscrpt,cc*quanty,cc*extprc,cc*extttl,cc*gstamt,cc*pstamt,cc*hstamt", RptLns[1], WrkRow, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
            }
          }
          else
          {
            // The lines
            while (RsvDta.Length > 0)
            {
              LinTxt = MBString.Str_Nxt_Str(1, ref RsvDta, "\r");
              for(index = 1; index <= 4; index ++ )
              {
                WrkRow[index] = MBString.Str_Nxt_Str(1, ref LinTxt, "\t");
              }
              ReportUtilities.Rpt_Usg_Str(connection, "cc*dscrpt,cc*quanty,cc*extprc,cc*extttl", RptLns[1], WrkRow, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
            }
          }
          ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
        }
        return;
      } catch (CustomErrorException e)
      {
        Log.Exception(e,"","");
        throw e;
      } 
      catch ( NoRecordsFoundException e )
      {
         Log.Exception(e,"","");
         throw ( e );
      }
      catch (Exception e)
      {
        Log.Exception(e,"","");
        throw new CustomErrorException("Error in Rpt04070321. " + e.Message);
      }
    }
        /// <summary>
        /// <para>
        /// <b>Name:</b> Rpt04010161
        /// </para>
        /// <para>
        /// <b>Arguments:</b> RptLns
        /// </para>
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt04010161( string[] RptLns )
    {
      Rpt04010161( RptLns, null );
    }
    /// <summary>
    /// Prints each selected vendor with three yearly 1099 amounts (labelled T5018 in Canada), one
    /// each for the current year and the two before it, from GetVendor1099Balance. The tax number
    /// column is masked. Each amount drills down into 04010561.RPF with a vendor and date-range
    /// condition. Outside Canada, the amounts are also totalled with formulas over the rows' GUIDs.
    /// </summary>
    public static void Rpt04010161( string[] RptLns, DrillDown.Controller drillDownController )
    {
      string Flds, Clc, Cnd;
      string TotTtl = string.Empty;
      string RptHdr, TotHdr;
      string DtlTxt;
      string detailRows;
      Int32 PthCnt;
      Int32 Lft = 0;
      Int32 StrWid;
      Int32 TxtHgt = 0;
      mDrillDownController = drillDownController;
      try 
      {
        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
        {
          // The report file that every yearly amount drills down into.
          string EmlPath = "04010561.RPF";
          // Years count back from today's date. For a current year Y, the columns cover Y, Y - 1
          // and Y - 2 and are labelled "Y 1099" and so on.
          int currYear = MBDate.GetYearValue( MBDate.CurDte() );
          int lastYear = currYear - 1;
          int yearBeforeLast = currYear - 2;
          string curmme = currYear.ToString() + " 1099";
          string ltmme = lastYear.ToString() + " 1099";
          string byImg = yearBeforeLast.ToString() + " 1099";
          string CurDte1 = string.Empty;
          string CurDte2 = string.Empty;
          string CurDte3 = string.Empty;
          // Canada swaps the "1099" part of the three labels for "T5018".
          if (GlobalValues.IsCanadaVersion)
          {
            curmme = curmme.Replace( "1099", "T5018" );
            ltmme = ltmme.Replace( "1099", "T5018" );
            byImg = byImg.Replace( "1099", "T5018" );
          }
          CurDte1 = MBDate.GetLastDayOfYear( currYear );
          CurDte2 = MBDate.GetLastDayOfYear( lastYear );
          CurDte3 = MBDate.GetLastDayOfYear( yearBeforeLast );
          
          // The three placeholders are replaced in the shared GlobalValues.RptHdr itself, before
          // the local copies are taken.
          GlobalValues.RptHdr = GlobalValues.RptHdr.Replace( "yerone*amt199", curmme );
          GlobalValues.RptHdr = GlobalValues.RptHdr.Replace( "yertwo*amt199", ltmme );
          GlobalValues.RptHdr = GlobalValues.RptHdr.Replace( "yerthr*amt199", byImg );
          RptHdr = GlobalValues.RptHdr;
          TotHdr = GlobalValues.RptHdr;
          while (TotHdr.Length > 0)
          {
            Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
            DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
          }
          Clc = StandardReports.Rpt_Fld_Clc();
          Cnd = StandardReports.Rpt_Whr_Fld();
          TotTtl = GlobalValues.AllFld;
          TotTtl = TotTtl + Clc + Cnd;
          // The report's fields, its calculated fields and its condition fields are checked.
          if (StandardReports.Rpt_Chk_Scr(ref TotTtl) == -1)
          {
            PrintingStopLight.IsRed = true;
            return;
          }
          // The stored report SQL is sorted by vendor name then number when RptCk1 == 1, otherwise
          // by vendor number.
          string FldDta = GlobalValues.RptSql;
          if (GlobalValues.RptCk1 ==  1)
          {
            FldDta = FldDta + " Order By actpay.vndnme,actpay.recnum";
          }
          else
          {
            FldDta = FldDta + " Order By actpay.recnum";
          }
          RowData rowData = MiddleMan_Extensions.ReadData(connection, FldDta, false, out Flds, false, false);
          List<string> data = rowData.GetFieldData();
          
          PthCnt = data.Count;
          StrWid = MBString.Str_Ins_Cnt( Flds, "," ) + 1;
          var StrgAry = new string[ StrWid + 1 ];
          if (PthCnt == 0)
          {
            PrintingStopLight.IsRed = true;
            throw new NoRecordsFoundException();
          }
          // Print the accounts
          string yr1Refs = string.Empty;
          string yr2Refs = string.Empty;
          string yr3Refs = string.Empty;
          var AmtBal = new decimal[4];

          foreach (string vndrRow in data)
          {
            StrgAry = MBString.ConvertToStringArray(vndrRow);
            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed)
            {
              return;
            }
            // KeyNum, slot 1, is the vendor number used for the balances, the drill-down key and
            // the drill-down conditions.
            decimal KeyNum = MBString.Str_Num_Val(StrgAry[1]);
            var YerBal = new string[4];
            int curYearSlot = 0;
            string gQry;
            // curYearSlot 1 is the current year, 2 the year before and 3 the one before that,
            // matching the yerone, yertwo and yerthr columns.
            for (int year = currYear; year >= yearBeforeLast; year--)
            {
              curYearSlot++;
              decimal curYearBalance = GetVendor1099Balance(connection, KeyNum, year, GlobalValues.IsCanadaVersion);
              YerBal[curYearSlot] = MBString.Str_Fmt_Num(curYearBalance);
            }
            
            var RSFlds = new string[8];
            // Slots 1 to 3 are copied unchanged; slot 4, the tax number, is masked first.
            for (int k = 1; k < 4; k++)
            {
              RSFlds[k] = StrgAry[k];
            }
            // Mask the tax identification number, leaving only its last digits
            if (GlobalValues.IsCanadaVersion)
            {
              // Canadian forms: "ddd-ddd-ddd" keeps its last three digits after "XXX-XXX-", and
              // nine plain digits keep their last three after six X's, so 123456789 becomes
              // XXXXXX789. Nine digits, two letters and four digits keep their last nine
              // characters after four X's. Other values print unchanged.
              if (Regex.IsMatch(StrgAry[4], "^\\d\\d\\d\\-\\d\\d\\d\\-\\d\\d\\d$"))
              {
                StrgAry[4] = "XXX-XXX-" + StrgAry[4].Substring(StrgAry[4].Length - 3);
              }
              else if (Regex.IsMatch(StrgAry[4], "^\\d\\d\\d\\d\\d\\d\\d\\d\\d$"))
              {
                StrgAry[4] = "XXXXXX" + StrgAry[4].Substring(StrgAry[4].Length - 3);
              }
              else if (Regex.IsMatch(StrgAry[4], "^\\d\\d\\d\\d\\d\\d\\d\\d\\d[a-zA-Z][a-zA-Z]\\d\\d\\d\\d$"))
              {
                StrgAry[4] = "XXXX" + StrgAry[4].Substring(StrgAry[4].Length - 9);
              }
            }
            else
            {
              // Other forms: "ddd-dd-dddd" becomes "XXX-XX-" plus its last four digits, and
              // "dd-ddddddd" becomes "XX-XXX" plus its last four, so 12-3456789 prints as
              // XX-XXX6789.
              if (Regex.IsMatch(StrgAry[4], "^\\d\\d\\d\\-\\d\\d\\-\\d\\d\\d\\d$"))
              {
                StrgAry[4] = "XXX-XX-" + StrgAry[4].Substring(StrgAry[4].Length - 4);
              }
              else if (Regex.IsMatch(StrgAry[4], "^\\d\\d\\-\\d\\d\\d\\d\\d\\d\\d$"))
              {
                StrgAry[4] = "XX-XXX" + StrgAry[4].Substring(StrgAry[4].Length - 4);
              }
              else
              {
                // Any other value of nine or more characters after trimming is replaced by X's
                // except its last three characters, so ABCDEFGHIJ becomes XXXXXXXHIJ. Shorter
                // values print unchanged.
                int numOfCharacters = StrgAry[4].Trim().Length;
                if (numOfCharacters >= 9)
                {
                  string replacementString = new string('X', numOfCharacters - 3);
                  StrgAry[4] = replacementString+StrgAry[4].Substring(numOfCharacters - 3);
                }
              }
            }
            
            RSFlds[4] = StrgAry[4];

            // Slots 5 to 7 take the yearly balances, and outside Canada AmtBal[1..3] sums them
            // across vendors for the totals line.
            for (int j = 5; j < 8; j++)
            {
              RSFlds[j] = YerBal[j - 4];
              if (!GlobalValues.IsCanadaVersion)
              {
                AmtBal[j-4]= AmtBal[j-4]+ MBString.Str_Num_Val( YerBal[j-4] );
              }
            }
            // The three yearly columns are added to the stored field list and passed again as the
            // value columns.
            ReportUtilities.Rpt_Usg_Str(connection, Flds + ",yerone*amt199,yertwo*amt199,yerthr*amt199", RptLns[1], RSFlds, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "yerone*amt199,yertwo*amt199,yerthr*amt199" );
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt ); 
            // The vendor row drills down on actpay.recnum with KeyNum as the key.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "actpay.recnum", "actpay.recnum", "", "", true, KeyNum.ToString());
            if (!GlobalValues.IsCanadaVersion)
            {
              // The three GUIDs of the row's yearly cells come back in column order and are added
              // to the per-year reference lists.
              string searchFor = ReportUtilities.GetLastReportGUIDs( 3 );
              string LstST1 = MBString.Str_Nxt_Stx( ref searchFor, "," );
              string LstST2 = MBString.Str_Nxt_Stx( ref searchFor, "," );
              string LstST3 = MBString.Str_Nxt_Stx( ref searchFor, "," );

              yr1Refs = yr1Refs + "+" + GlobalValues.CHR167 + LstST1 + GlobalValues.CHR167;
              yr2Refs = yr2Refs + "+" + GlobalValues.CHR167 + LstST2 + GlobalValues.CHR167;
              yr3Refs = yr3Refs + "+" + GlobalValues.CHR167 + LstST3 + GlobalValues.CHR167;
            }
            // Each amount gets its own drill-down into EmlPath. The condition is on the vendor and
            // on lgrtrn.trndte from January 1 to the last day of that year. Rpt04010561's
            // drill-down branch parses text of this shape.
            gQry = "actpay.recnum = " + KeyNum.ToString() + " And lgrtrn.trndte Between 01/01/" + currYear.ToString() + " And " + CurDte1;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "", "yerone*amt199", EmlPath, gQry, true );
            gQry = "actpay.recnum = " + KeyNum.ToString() + " And lgrtrn.trndte Between 01/01/" + lastYear.ToString() + " And " + CurDte2;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "", "yertwo*amt199", EmlPath, gQry, true );
            gQry = "actpay.recnum = " + KeyNum.ToString() + " And lgrtrn.trndte Between 01/01/" + yearBeforeLast.ToString() + " And " + CurDte3;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "", "yerthr*amt199", EmlPath, gQry, true );
            
            StrgAry = new string[StrgAry.GetUpperBound(0) + 1];
          }
          // Only outside Canada are the three yearly totals printed, since only then are AmtBal
          // and the GUID lists filled.
          if (!GlobalValues.IsCanadaVersion)
          {
            var TotStx = new string[4];
            string distr;
            for (int totIndex = 1; totIndex < 4; totIndex++)
            {
              TotStx[totIndex] = MBString.Str_Fmt_Num(AmtBal[totIndex]);
            }
            ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
            distr = string.Empty;
            if (yr1Refs.Length > 0)
            {
              // Each year's total formula is the column name, CHR164 and that year's "+" GUID
              // terms. CHR177 separates the second and third years' parts.
              distr = distr + ("yerone*amt199" + GlobalValues.CHR164 + yr1Refs);
            }  
            if (yr2Refs.Length > 0)
            {
              distr = distr + (GlobalValues.CHR177 + "yertwo*amt199" + GlobalValues.CHR164 + yr2Refs);
            }  
            if (yr3Refs.Length > 0)
            {
              distr = distr + (GlobalValues.CHR177 + "yerthr*amt199" + GlobalValues.CHR164 + yr3Refs);
            }  
            ReportUtilities.Rpt_Usg_Str(connection, "yerone*amt199,yertwo*amt199,yerthr*amt199", RptLns[3], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "yerone*amt199,yertwo*amt199,yerthr*amt199", distr );
          }  
          ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
        }
        return;
      } catch (CustomErrorException e)
      {
        Log.Exception(e,"","");
        throw e;
      } 
      catch ( NoRecordsFoundException e )
      {
         Log.Exception(e,"","");
         throw ( e );
      }
      catch (Exception e)
      {
        Log.Exception(e,"","");
        throw new CustomErrorException("Error in Rpt04010161. " + e.Message);
      }
    }
    /// <summary>
    /// <para>
    /// <b>Name:</b> Rpt04010561
    /// </para>
    /// <para>
    /// <b>Arguments:</b> RptLns
    /// </para>
    /// </summary>
    /// <param name="RptLns"></param>
    public static void Rpt04010561(string[] RptLns)
      {
        // Runs the report with no drill-down controller.
        Rpt04010561(RptLns, null);
      }

      /// <summary>
      /// Detail behind the 1099 amounts. For each vendor it lists startup/adjustment balances,
      /// prior-year entries, ledger 1099 amounts and payments found on ledger lines, merged in
      /// memory as Vendor1099 entries and printed by date. Payment and 1099 totals per vendor and
      /// overall are tied to the rows by GUID formulas.
      /// </summary>
      public static void Rpt04010561(string[] RptLns, DrillDown.Controller drillDownController)
      {
        string Flds, Clc, Cnd;
        string TotTtl;
        string ColLst;
        string RptHdr, TotHdr;
        string DtlTxt;
        string Ds1Txt = string.Empty;
        string detailRows;
        Int32 Lft = 0;
        Int32 TxtHgt = 0;
        string NumFmt = "###,###,##0.00";
        mDrillDownController = drillDownController;
        bool first = false;
        string payRefs = string.Empty;
        string amtRefs = string.Empty;

        try
        {
          using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
            string[] TotStx = new string[3];
            RptHdr = GlobalValues.RptHdr;
            TotHdr = GlobalValues.RptHdr;
            while (TotHdr.Length > 0)
            {
              Lft = (int) (Lft + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotHdr, "\t")));
              DtlTxt = MBString.Str_Nxt_Str(2, ref TotHdr, GlobalValues.CrtLnf);
            }
            // In drill-down, GlobalValues.RepWhr is turned into criteria rows. Str_Num_Val of the
            // text after the first "= " becomes the vendor range in row 1. The text after
            // "Between", split at the first " And ", gives the lgrtrn.trndte range in row 3, so
            // "... Between A And B" yields A and B. Row 2 is set to actpay.vndtyp.
            if (DDManager.IsDrillDownInEffect())
                {
                  string crtArr = GlobalValues.RepWhr;
                  decimal keyValue = 0;
                  string dat1 = string.Empty;
                  string dat2 = string.Empty;
                  int pos = crtArr.IndexOf("= ");
                  keyValue = MBString.Str_Num_Val(crtArr.Substring(pos + 2));
                  pos = crtArr.IndexOf("Between");
                  string trndatesCrt = crtArr.Substring(pos + 7);
                  int atvpos = trndatesCrt.IndexOf(" And ");
                  dat1 = trndatesCrt.Substring(0, atvpos).Trim();
                  dat2 = trndatesCrt.Substring(atvpos + 4).Trim();
                  ReportObjects.Selection1[1] = keyValue.ToString();
                  ReportObjects.Selection2[1] = keyValue.ToString();
                  ReportObjects.DataField1[1] = "actpay.recnum";
                  ReportObjects.DataField2[1] = "actpay.recnum";
                  ReportObjects.WhereType[1] = "Between";
                  ReportObjects.Selection1[3] = dat1;
                  ReportObjects.Selection2[3] = dat2;
                  ReportObjects.DataField1[3] = "lgrtrn.trndte";
                  ReportObjects.DataField2[3] = "lgrtrn.trndte";
                  ReportObjects.WhereType[3] = "Between";
                  ReportObjects.DataField1[2] = "actpay.vndtyp";
                  ReportObjects.DataField2[2] = "actpay.vndtyp";
                  ReportObjects.WhereType[2] = "Between";
                  ReportObjects.AndOr[2] = "And";
                  ReportObjects.AndOr[3] = "And";
                }                

                // Criteria row 3 is pointed at vndbal.trndte, then privnd.trndte, for the next two
                // queries, and the saved fields are put back before the ledger queries.
                string saveDSN1 = ReportObjects.DataField1[3];
                string saveDSN2 = ReportObjects.DataField2[3];
                ReportObjects.DataField1[3] = "vndbal.trndte";
                ReportObjects.DataField2[3] = "vndbal.trndte";
                Flds = "actpay.vndnme,vndbal.vndnum,vndbal.trndte,vndbal.balnce";
                // Startup balances: vndbal rows with a nonzero balance and the vendor's name.
                string balance1099Query = "Select " + Flds + " from vndbal,actpay,vndbal Inner Join actpay on vndbal.vndnum = actpay.recnum Where vndbal.balnce <> 0";
                ReportUtilities.Rpt_Whr_Rpt( connection, "actpay.recnum,actpay.vndtyp,vndbal.trndte,actpay.prt199", ref Ds1Txt );
                if (Ds1Txt != "")
                {
                  balance1099Query = balance1099Query + " And " + Ds1Txt;
                }  
  
                string[] dta = new string[5];
                RowData vendorBalancesRowData = MiddleMan_Extensions.ReadData(connection, balance1099Query, false, out ColLst, false, false);
                List<string> vendorBalance1099s = vendorBalancesRowData.GetFieldData();
                List<Vendor1099> vendorInfo = new List<Vendor1099>();
                Dictionary<decimal, string> vendorNames = new Dictionary<decimal, string>();
                foreach (string vndrRow in vendorBalance1099s)
                {
                  dta = MBString.ConvertToStringArray(vndrRow);
                  decimal vndAmt = MBString.Str_Num_Val(dta[2]);
                  // vndAmt holds slot 2, the vndnum column, and is used as the vendor number. The
                  // balance goes in as the 1099 amount, with ledger record 0, an empty transaction
                  // number and no payment.
                  Vendor1099 newVndInfo = new Vendor1099(dta[1], vndAmt, 0, string.Empty, MBDate.Parse(dta[3]),
                      "Startup/Adjustment", MBString.Str_Num_Val(dta[4]), 0);
                  vendorInfo.Add(newVndInfo);
                  // vendorNames keeps one name per vendor number, the first one seen across all
                  // the queries.
                  if (!vendorNames.ContainsKey(vndAmt))
                  {
                    vendorNames.Add(vndAmt, dta[1]);
                  }
                }
                
                ReportObjects.DataField1[3] = "privnd.trndte";
                ReportObjects.DataField2[3] = "privnd.trndte";
                Flds = "actpay.vndnme,privnd.vndnum,privnd.trnnum,privnd.trndte,privnd.dscrpt,privnd.amt199";
                string priorVendor1099Query = "Select " + Flds + " from privnd,actpay,privnd Inner Join actpay on privnd.vndnum = actpay.recnum Where privnd.amt199 <> 0";
                ReportUtilities.Rpt_Whr_Rpt(connection, "actpay.recnum,actpay.vndtyp,privnd.trndte,actpay.prt199", ref Ds1Txt);
                if (Ds1Txt != "")
                {
                  priorVendor1099Query = priorVendor1099Query + " And " + Ds1Txt;
                }

                dta = new string[7];
                RowData priorYearVendorRowData = MiddleMan_Extensions.ReadData(connection, priorVendor1099Query);
                List<string> priorYearVendors = priorYearVendorRowData.GetFieldData();
                foreach (string vndrRow in priorYearVendors)
                {
                  dta = MBString.ConvertToStringArray(vndrRow);
                  decimal vndAmt = MBString.Str_Num_Val(dta[2]);
                  // Prior-year rows are described as "Prior Yr. " plus their description and also
                  // carry ledger record 0.
                  Vendor1099 newVndInfo = new Vendor1099(dta[1], vndAmt, 0, dta[3], MBDate.Parse(dta[4]), "Prior Yr. " + dta[5], MBString.Str_Num_Val(dta[6]), 0);
                  vendorInfo.Add(newVndInfo);
                  if (!vendorNames.ContainsKey(vndAmt))
                  {
                    vendorNames.Add(vndAmt, dta[1]);
                  }
                }
                
                // The user's row-3 data fields are restored before the ledger-based queries.
                ReportObjects.DataField1[3] = saveDSN1;
                ReportObjects.DataField2[3] = saveDSN2;

                Flds = "actpay.vndnme,lgrtrn.vndnum,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn.amt199";
                string currentVendor1099Query = "Select " + Flds + " from lgrtrn,actpay,lgrtrn Inner Join actpay on lgrtrn.vndnum = actpay.recnum Where lgrtrn.vndnum > 0 And lgrtrn.status < 3 And lgrtrn.amt199 <> 0";
                ReportUtilities.Rpt_Whr_Rpt( connection, "actpay.recnum,actpay.vndtyp,lgrtrn.trndte,actpay.prt199", ref Ds1Txt );
                if (Ds1Txt != "")
                {
                  currentVendor1099Query = currentVendor1099Query + " And " + Ds1Txt;
                }  

                TotTtl = GlobalValues.AllFld;
                TotTtl = TotTtl + ",lgrtrn.recnum,lgrtrn.vndnum,lgrtrn.status,actpay.vndnme";
                TotTtl = TotTtl + ",lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn.amt199";
                Clc = StandardReports.Rpt_Fld_Clc();
                Cnd = StandardReports.Rpt_Whr_Fld();
                TotTtl = TotTtl + Clc + Cnd;
                // A -1 from the field check stops the run before the ledger queries, with the stop
                // flag set.
                if (StandardReports.Rpt_Chk_Scr(ref TotTtl) == -1)
                {
                  PrintingStopLight.IsRed = true;
                  return;
                }

                dta = new string[8];
                RowData currVendor1099RowData = MiddleMan_Extensions.ReadData(connection, currentVendor1099Query);
                List<string> currVendor1099s = currVendor1099RowData.GetFieldData();
                foreach (string vndrRow in currVendor1099s)
                {
                  dta = MBString.ConvertToStringArray(vndrRow);
                  decimal vndAmt = MBString.Str_Num_Val(dta[2]);
                  // Ledger 1099 rows keep their lgrtrn record number, so payments found below can
                  // be matched to them.
                  Vendor1099 newVndInfo = new Vendor1099(dta[1], vndAmt, MBString.Str_Num_Val(dta[3]), dta[4], 
                    MBDate.Parse(dta[5]), dta[6], MBString.Str_Num_Val(dta[7]), 0);
                  vendorInfo.Add(newVndInfo);
                  if (!vendorNames.ContainsKey(vndAmt))
                  {
                    vendorNames.Add(vndAmt, dta[1]);
                  }
                }
                
                Flds = "actpay.vndnme,lgrtrn.vndnum,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract";
                string lgActQuery = "Select " + Flds + " from lgrtrn,actpay,lgtnln,lgrtrn Inner Join actpay on lgrtrn.vndnum = actpay.recnum,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.vndnum > 0 And lgrtrn.status < 3";
                // Same source filter as Rpt04010521 with RptCk3 set, so srcnum 15 is always
                // included.
                lgActQuery = lgActQuery + " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 15 or lgrtrn.srcnum = 25 or lgrtrn.srcnum = 29 or lgrtrn.srcnum = 26 Or (lgrtrn.srcnum = 3 And lgrtrn.vodrec > 0 And lgrtrn.amt199 <> 0))";

                ReportUtilities.Rpt_Whr_Rpt( connection, "actpay.recnum,actpay.vndtyp,lgrtrn.trndte,actpay.prt199", ref Ds1Txt );
                if (Ds1Txt != "")
                {
                  lgActQuery = lgActQuery + " And " + Ds1Txt;
                }  

                lgActQuery = lgActQuery + " Order By actpay.recnum,lgrtrn.recnum";

                string[] StrgAry = new string[10];
                RowData lgActRowData = MiddleMan_Extensions.ReadData(connection, lgActQuery);
                List<string> currlgActs = lgActRowData.GetFieldData();
                // With no ledger lines this pass adds nothing, and the report rests on the entries
                // read above.
                if (currlgActs.Count > 0)
                {
                  int rowCount = 0;
                  while (rowCount < currlgActs.Count)
                  {
                    StrgAry = MBString.ConvertToStringArray(currlgActs[rowCount]);
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                      return;
                    }
                    decimal ledKey = MBString.Str_Num_Val(StrgAry[2]);
                    string curVendor = StrgAry[1];
                    decimal ledRec = MBString.Str_Num_Val(StrgAry[3]);
                    decimal nxtRec = ledRec;
                    decimal trnamt = 0;
                    string[] trnStx = new string[5];
                    // Groups lines by ledger record; the -1 after the last row ends the group.
                    while (ledRec == nxtRec)
                    {
                      decimal actKey = MBString.Str_Num_Val(StrgAry[9]);
                      int actyp = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", actKey.ToString(), "recnum"));
                      int cardct = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "iscrcd", actKey.ToString(), "recnum"));
                      if (actyp == 1 || cardct == 1)
                      {
                        // As in the other vendor reports, only acttyp 1 or iscrcd 1 accounts
                        // count, as credit minus debit: credit 300 with debit 0 adds 300.
                        trnamt = trnamt + ((-MBString.Str_Num_Val(StrgAry[7])) + MBString.Str_Num_Val(StrgAry[8]));
                        trnStx[1] = StrgAry[3];
                        trnStx[2] = StrgAry[4];
                        trnStx[3] = StrgAry[5];
                        trnStx[4] = StrgAry[6];
                      }
                      StrgAry = new string[StrgAry.GetUpperBound(0) + 1];
                      rowCount ++;
                      if (rowCount < currlgActs.Count)
                      {
                        StrgAry = MBString.ConvertToStringArray(currlgActs[rowCount]);
                        nxtRec = MBString.Str_Num_Val(StrgAry[3]);
                      }
                      else
                      {
                        nxtRec = -1;
                      }
                    }
                    // When any line counted, the first entry with the same ledger record gets
                    // AmountPayment set to trnamt. Without a match, a new entry is added with no
                    // 1099 amount. Startup and prior-year entries carry record 0, so ledger
                    // records above 0 never match them.
                    if (trnStx[1] != null)
                    {
                      decimal searchLedgerRecord = MBString.Str_Num_Val(trnStx[1]);
                      var vendorByLedgerRecord = from vendorB in vendorInfo
                                                where vendorB.LedgerRecord == searchLedgerRecord
                                                select vendorB;
                      if (vendorByLedgerRecord.Count() > 0)
                      {
                        foreach (Vendor1099 vendor in vendorByLedgerRecord)
                        {
                          vendor.AmountPayment = trnamt;
                          break;
                        }
                      }
                      else
                      {
                        // The arguments are the name from slot 1, the vendor number from slot 2,
                        // then the record, number, date and description kept from the counted
                        // lines.
                        Vendor1099 newVndInfo = new Vendor1099(curVendor, ledKey, searchLedgerRecord, trnStx[2], MBDate.Parse(trnStx[3]),
                        trnStx[4], 0, trnamt);
                        vendorInfo.Add(newVndInfo);
                        if (!vendorNames.ContainsKey(ledKey))
                        {
                          vendorNames.Add(ledKey, curVendor);
                        }
                      }
                      
                    }  
                  }  
                }  
                 
                // No entries from any of the four queries sets the stop flag and throws
                // NoRecordsFoundException.
                if (vendorNames.Count == 0)
                {
                  PrintingStopLight.IsRed = true;
                  throw new NoRecordsFoundException();
                }

                //Sort Dictionary
                if (GlobalValues.RptCk1 == 1)
                {
                  // The dictionary is rebuilt from its entries sorted by vendor name when RptCk1
                  // == 1, and the print loop walks vendorNames.
                  vendorNames = vendorNames.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
                }
                else
                {
                  // Otherwise the entries are sorted by vendor number.
                  vendorNames = vendorNames.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
                }
                // Print the accounts
                string Slc = string.Empty;
                var TtlStx = new string[3];
                decimal allVendorTot1099Amt = 0;
                decimal allVendorTotPayAmt = 0;

                // One pass per vendor: heading, its entries, then the vendor totals.
                foreach (KeyValuePair<decimal, string> pair in vendorNames)
                {
                  decimal vendorTot1099Amt = 0;
                  decimal vendorTotPayAmt = 0;

                  ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                  TtlStx[1] = pair.Key.ToString() + " - " + pair.Value;
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*vndnme", RptLns[1], TtlStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
                  first = true;
                  detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt );
                  ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref TxtHgt, "actpay.recnum", "lgrtrn*vndnme", "", "", false);

                  // Entries from all sources for this vendor, ordered by date, so startup,
                  // prior-year and ledger lines interleave by date.
                  var vendorByVendor = from vendorB in vendorInfo
                      where vendorB.VendorNumber == pair.Key
                                      orderby vendorB.TransactionDate
                                      select vendorB;
                  string firstPayGU = string.Empty;
                  string lastPayGU = string.Empty;
                  string first1099GU = string.Empty;
                  string last1099GU = string.Empty;
                  foreach (Vendor1099 vendorB in vendorByVendor)
                  {
                    vendorTot1099Amt += vendorB.Amount1099;
                    vendorTotPayAmt += vendorB.AmountPayment;
                    var vendStx = new string[7];
                    vendStx[1] = vendorB.LedgerRecord.ToString();
                    vendStx[2] = vendorB.LedgerTransactionNumber;
                    vendStx[3] = MBDate.FormatDate(vendorB.TransactionDate);
                    vendStx[4] = vendorB.TransactionDescription;
                    vendStx[5] = vendorB.AmountPayment.ToString(NumFmt);
                    vendStx[6] = vendorB.Amount1099.ToString(NumFmt);
                    ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                    ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,vendor*payamt,lgrtrn.amt199", RptLns[2], vendStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "vendor*payamt,lgrtrn.amt199");
                    // The two GUIDs of the row just printed come back payment first, then 1099
                    // amount. The first row's pair starts both Sum ranges, and each later pair
                    // moves their ends.
                    string lastGUIDs = ReportUtilities.GetLastReportGUIDs( 2 );
                    if (first)
                    {
                      firstPayGU = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                      first1099GU = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                      lastPayGU = firstPayGU;
                      last1099GU = first1099GU;
                      first = false;
                    }
                    else
                    {
                      lastPayGU = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                      last1099GU = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                    }
                    detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref TxtHgt ); 
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref TxtHgt);
                  }
                  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
                  TotStx[1] = vendorTotPayAmt.ToString(NumFmt);
                  TotStx[2] = vendorTot1099Amt.ToString(NumFmt);
                  Slc = string.Empty;
                  // The vendor total formulas are Sum ranges over the vendor's payment and 1099
                  // cells, each GUID wrapped in CHR167, with CHR177 between the two parts.
                  if (firstPayGU.Length > 0)
                  {
                    Slc = "vendor*payamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + firstPayGU + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastPayGU + GlobalValues.CHR167 + ")";
                  }
                  
                  if (first1099GU.Length > 0)
                  {
                    Slc = Slc + (GlobalValues.CHR177 + "lgrtrn.amt199" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + first1099GU + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + last1099GU + GlobalValues.CHR167 + ")");
                  }
                  
                  // Payment and 1099 totals print on RptLns[4] with their formulas.
                  ReportUtilities.Rpt_Usg_Str(connection, "vendor*payamt,lgrtrn.amt199", RptLns[4], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "vendor*payamt,lgrtrn.amt199", Slc );
                  string guids = ReportUtilities.GetLastReportGUIDs(2);
                  string payamGU = MBString.Str_Nxt_Stx( ref guids, "," );
                  string ref1GU = MBString.Str_Nxt_Stx( ref guids, "," );
                  // The total line's two GUIDs are added as "+" terms to payRefs and amtRefs for
                  // the grand total formulas.
                  payRefs = payRefs + "+" + GlobalValues.CHR167 + payamGU + GlobalValues.CHR167;
                  amtRefs = amtRefs + "+" + GlobalValues.CHR167 + ref1GU + GlobalValues.CHR167;
                  ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
                  allVendorTot1099Amt = allVendorTot1099Amt + vendorTot1099Amt;
                  allVendorTotPayAmt = allVendorTotPayAmt + vendorTotPayAmt;
                }  
                TotStx[1] = allVendorTotPayAmt.ToString(NumFmt);
                TotStx[2] = allVendorTot1099Amt.ToString(NumFmt);
                ReportUtilities.Rpt_Wid_Orp(connection, "6,7", RptLns, GlobalValues.RptHdr, ref RptHdr, ref Lft);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], StrgAry, ref RptHdr, ref Lft, ref GlobalValues.RptHdr);
                // The grand totals reuse Slc, now built from the collected terms rather than Sum
                // ranges.
                Slc = string.Empty;
                if (payRefs.Length > 0)
                {
                  Slc = Slc + ("vendor*payamt" + GlobalValues.CHR164 + payRefs);
                }
                if (amtRefs.Length > 0)
                {
                  Slc = Slc + (GlobalValues.CHR177 + "lgrtrn.amt199" + GlobalValues.CHR164 + amtRefs);
                }
                ReportUtilities.Rpt_Usg_Str(connection, "vendor*payamt,lgrtrn.amt199", RptLns[7], TotStx, ref RptHdr, ref Lft, ref GlobalValues.RptHdr, "vendor*payamt,lgrtrn.amt199", Slc );
                ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
            }
            return;
      } catch (CustomErrorException e)
        {
          Log.Exception(e, "", "");
          throw e;
        }
        catch ( NoRecordsFoundException e )
        {
          Log.Exception(e, "", "");
          throw e;
        }
        catch (Exception e)
        {
          Log.Exception(e, "", "");
          throw new CustomErrorException("Error in Rpt04010561. " + e.Message);
        }
      }
      /// <summary>
      /// Computes 1099 Balances
      /// </summary>
      /// <param name="connection">SQL Connection</param>
      /// <param name="vendor">Vendor #</param>
      /// <param name="year">Year of Balance</param>
      /// <param name="isCanada">Is Canada?</param>
      /// <returns>Balance</returns>
      public static decimal GetVendor1099Balance ( Connection connection, decimal vendor, int year, bool isCanada )
      {
          // Adds up one vendor's 1099 figures dated within one calendar year from three tables:
          // vndbal.balnce, privnd.amt199, and lgrtrn.amt199 on transactions with status below 3. A
          // year with a balance row of 100, a prior-year row of 50 and ledger amounts of 250 and
          // -30 returns 370.
          decimal retVal = 0;
          
          // The range runs from January 1 to MBDate.GetLastDayOfYear(year), and both dates are
          // wrapped in # in the SQL text.
          string sDate = "01/01/" + year.ToString();
          string lDate = MBDate.GetLastDayOfYear( year );
          string Ds1Txt = "vndbal.balnce";
          string Ds2Txt = "Select " + Ds1Txt + " From vndbal Where vndbal.vndnum = " + vendor.ToString();
          Ds2Txt = Ds2Txt + " And vndbal.trndte Between #" + sDate + "# And #" + lDate + "#";
          string[] dta = new string[2];
          RowData dataFields = MiddleMan_Extensions.ReadData(connection, Ds2Txt);
          List<string> vendorBalances = dataFields.GetFieldData();
          foreach (string vndrRow in vendorBalances)
          {
            dta = MBString.ConvertToStringArray(vndrRow);
            retVal += MBString.Str_Num_Val( dta[1] );
          }
            
          Ds1Txt = "privnd.amt199";
          Ds2Txt = "Select " + Ds1Txt + " From privnd Where privnd.vndnum = " + vendor.ToString();
          Ds2Txt = Ds2Txt + " And privnd.trndte Between #" + sDate + "# And #" + lDate + "#";
          dta = new string[2];
          dataFields = MiddleMan_Extensions.ReadData(connection, Ds2Txt);
          List<string> priorVendors = dataFields.GetFieldData();
          foreach (string vndrRow in priorVendors)
          {
            dta = MBString.ConvertToStringArray(vndrRow);
            retVal += MBString.Str_Num_Val( dta[1] );
          }
          

          // Only nonzero ledger amounts are read; zero rows would not change the sum.
          string Flds2 = "lgrtrn.amt199";
          string qry2 = "Select " + Flds2 + " from lgrtrn Where lgrtrn.vndnum = " + vendor.ToString() + " And lgrtrn.status < 3 And lgrtrn.amt199 <> 0";
          qry2 = qry2 + " And lgrtrn.trndte Between #" + sDate + "# And #" + lDate + "#";
          string[] ltn1099 = new string[5];
          RowData reportData = MiddleMan_Extensions.ReadData(connection, qry2);
          List<string> data = reportData.GetFieldData();
          foreach (string vndrRow in data)
          {
            ltn1099 = MBString.ConvertToStringArray(vndrRow);
            retVal += MBString.Str_Num_Val(ltn1099[1]);
          }

          return retVal;
      }

    /// <summary>
    /// One printed line of the Rpt04010561 detail. It is built from a startup balance, a prior-year
    /// entry, a ledger 1099 amount or a ledger payment. AmountPayment is also set after
    /// construction when a ledger payment matches LedgerRecord.
    /// </summary>
    private sealed class Vendor1099
    {
      /// <summary>
      /// The key under which Rpt04010561 groups entries beneath a vendor heading.
      /// </summary>
      public decimal VendorNumber { get; set; }

      public string VendorName { get; set; }

      /// <summary>
      /// 0 for startup and prior-year entries; for ledger entries it is the lgrtrn record number
      /// that payments are matched on.
      /// </summary>
      public decimal LedgerRecord { get; set; }

      public string LedgerTransactionNumber { get; set; }

      public DateTime TransactionDate { get; set; }

      public string TransactionDescription { get; set; }

      /// <summary>
      /// The 1099 figure added into the vendor and grand 1099 totals; 0 for entries created from
      /// payments alone.
      /// </summary>
      public decimal Amount1099 { get; set; }

      /// <summary>
      /// Set at construction, or later by the payment pass; added into the vendor and grand payment
      /// totals.
      /// </summary>
      public decimal AmountPayment { get; set; }

      /// <summary>
      /// The vendor name comes first and the vendor number second, unlike the property order.
      /// Callers pass name, number, record, transaction number, date, description, 1099 amount and
      /// payment in that order.
      /// </summary>
      public Vendor1099(string vendorName, decimal vendorNumber, decimal ledgerRecord,
        string ledgerTransactionNumber, DateTime transactionDate, string transactionDescription, 
        decimal amount1099, decimal amountPayment)
      {
        VendorName = vendorName;
        VendorNumber = vendorNumber;
        LedgerRecord = ledgerRecord;
        LedgerTransactionNumber = ledgerTransactionNumber;
        TransactionDate = transactionDate;
        TransactionDescription = transactionDescription;
        Amount1099 = amount1099;
        AmountPayment = amountPayment;
      }
    }

  }    
}
