/*
 * Builds scheduling report output from the shared report state. GanttNewPgeFmt sets up a Gantt
 * chart page from the object geometry at index fnd. It writes a date label and a grid line for
 * each day column: ResizeText shortens each label, GanttNewPrtObj appends it as a text block to
 * _reportPage, and GanttNewLinObj appends the grid lines. Rpt10010421 and Rpt10010321 query schsub
 * rows into a temporary file and walk it, fetching each row's schlin lines and emitting report
 * lines through Rpt_Usg_Str. Both reports point DataField1[2] and DataField2[2] at schsub.recnum
 * for the whole run and restore them in finally. PrintingStopLight.IsRed both stops their loops
 * and signals failure to the caller.
 */
using System;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.Reporting;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
	public partial class SchedulingReports
    {
        /// <summary>
        /// Reads Top, Left, Width and Height of ObjDta[fnd] and returns the plot geometry through
        /// the ref parameters. Example: Left 20 and Width 800 give ObjLft 24 and PctWdt 776. When
        /// FstDay equals Fdy this becomes LftSet 288 and PctWdt 512, and with SlcSze 4 the loop
        /// draws 128 day columns. Each call advances the global page number by one.
        /// </summary>
        static private void GanttNewPgeFmt(int fnd, ref int PctHgt, ref int TopSet, ref int Tsktop, int Fdy, int FstDay, ref int LftSet, ref int PctWdt, int SlcSze, ref int LsMo, ref int Lft, ref int Top, ref int Fnz, ref int Ofs)
        {
            string Txt = String.Empty;

            int Mth = 0, Day = 0, np = 0, i = 0;
            int ItmHgt = -2;
            int wid = 0;
            int xx = 0;
            int ObjTop = 0;
            int ObjLft = 0;

            np = fnd;
            ObjTop = ZalriRix.ReportManager.GlobalValues.ObjDta[np].Top;
            ObjLft = ZalriRix.ReportManager.GlobalValues.ObjDta[np].Left;
            wid = ZalriRix.ReportManager.GlobalValues.ObjDta[np].Width;
            ItmHgt = ZalriRix.ReportManager.GlobalValues.ObjDta[np].Height;
            ZalriRix.ReportManager.GlobalValues.PagNbr += 1;
            // PctHgt is Height minus Top, so Height is treated as a bottom coordinate. Example:
            // Top 100 and Height 500 give PctHgt 400, TopSet 124 and Tsktop 152.
            PctHgt = ItmHgt - ObjTop;
            TopSet = ObjTop + 24;
            Tsktop = TopSet + 28;
            ObjLft = ObjLft + 4;
            PctWdt = wid - ObjLft;
            LftSet = ObjLft;
            // When FstDay equals Fdy, the date columns start 264 units further right and the grid
            // is 264 units narrower, so that band carries no date columns.
            if (FstDay == Fdy)
            {
                LftSet = LftSet + 264;
                PctWdt = PctWdt - 264;
            }
            // Starting LsMo at 0 makes the slice-size-1 case record the first month silently, so a
            // label appears only at later month changes.
            LsMo = 0;
            xx = 0;
            // Integer division drops any partial slice at the right edge. Slice i stands for day
            // number i + FstDay.
            for (i = 0; i < PctWdt / SlcSze; i++)
            {
                xx = i + FstDay;
                DateTime dt = MBDate.Parse(MBDate.Num2Date(xx));
                Mth = dt.Month;
                Day = dt.Day;
                // Fnz and Top are reset on every pass because some cases move Top up by 13 without
                // moving it back.
                Fnz = 10;
                Top = TopSet;
                Lft = (int)i * SlcSze + LftSet;
                int v = SlcSze;
                // Only slice widths 1, 4, 12 and 42 produce output; any other SlcSze draws no
                // labels and no lines.
                switch (v)
                {
                    // One unit per day: at each month change a three-letter month name and a
                    // full-height grid line are drawn. The first month in range is skipped.
                    // Example: days 30 Jan, 31 Jan, 1 Feb give one label, at 1 Feb.
                    case 1:
                        if (Mth != LsMo)
                        {
                            if (LsMo > 0)
                            {
                                Txt = MBString.Dte_Mth_Nme(Mth, 3);
                                Txt = ResizeText(Txt, Lft, wid);
                                GanttNewPrtObj(Fnz, Top, Lft, wid, ItmHgt, Txt);
                                GanttNewLinObj(i, FstDay, TopSet, PctHgt, SlcSze, LftSet, true);
                            }
                        }
                        LsMo = Mth;
                        break;
                    case 4:
                        // Days for which Num2Day returns 0 get a "day + month" label in font size
                        // 7. Every day gets a grid line, which is longer on those days (see
                        // GanttNewLinObj).
                        if (MBDate.Num2Day(i + FstDay) == 0)
                        {
                            Txt = Day.ToString() + MBString.Dte_Mth_Nme(Mth, 3);
                            Txt = ResizeText(Txt, Lft, wid);
                            GanttNewPrtObj(7, Top, Lft, wid, ItmHgt, Txt);
                        }
                        GanttNewLinObj(i, FstDay, TopSet, PctHgt, SlcSze, LftSet, false);
                        break;
                    case 12:
                        // Each day shows the first letter of its weekday, shifted 2 units right.
                        // On days where Num2Day is 0, a second label 13 units higher adds day,
                        // month and the last two digits of the year.
                        Txt = dt.DayOfWeek.ToString().Substring(0, 1);

                        Lft = Lft + 2;
                        GanttNewPrtObj(Fnz, Top, Lft, wid, ItmHgt, Txt);
                        if (MBDate.Num2Day(i + FstDay) == 0)
                        {
                            Top = Top - 13;
                            Txt = Day.ToString() + " " + MBString.Dte_Mth_Nme(Mth, 3) + " " + dt.Year.ToString().Substring(2);
                            Txt = ResizeText(Txt, Lft, wid);
                            GanttNewPrtObj(Fnz, Top, Lft, wid, ItmHgt, Txt);
                        }
                        GanttNewLinObj(i, FstDay, TopSet, PctHgt, SlcSze, LftSet, false);
                        break;
                    case 42:
                        Lft = Lft + 2;
                        // i % 7 counts from FstDay, not from a calendar week start. So the
                        // month-and-year label sits over every seventh column, 13 units above the
                        // day row, and Top is moved back afterwards.
                        if (i % 7 == 0)
                        {
                            Top = Top - 13;
                            Txt = MBString.Dte_Mth_Nme(Mth) + " " + dt.Year.ToString();
                            Txt = ResizeText(Txt, Lft, wid);
                            GanttNewPrtObj(Fnz, Top, Lft, wid, ItmHgt, Txt);
                            Top = Top + 13;
                        }
                        // Day labels combine the first three letters of the weekday with the day
                        // number, for example "Tue 14".
                        Txt = dt.DayOfWeek.ToString().Substring(0, 3) + " " + dt.Day;
                        Txt = ResizeText(Txt, Lft, wid);
                        GanttNewPrtObj(Fnz, Top, Lft, wid, ItmHgt, Txt);
                        GanttNewLinObj(i, FstDay, TopSet, PctHgt, SlcSze, LftSet, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Labels of up to three characters are returned as they are. A longer label is shortened
        /// only when its measured width plus left exceeds RptWdt + 3. If it has a space after the
        /// first character, the piece Str_Nxt_Stx takes from it is checked again recursively.
        /// Otherwise it is cut to 3, 1 or 2 characters, depending on whether Str_Num_Val of the
        /// first one or two characters is 0.
        /// </summary>
        static string ResizeText(string Txt, int left, int RptWdt)
        {
            //formatted text too wide for box - resize to fit
            if (Txt.Length <= 3)
            {
                return Txt;
            }
            if (GetTextWidth(Txt) + left > RptWdt + 3)
            {
                if (Txt.IndexOf(" ") > 0)
                {
                    Txt = ResizeText(MBString.Str_Nxt_Stx(ref Txt, " "), left, RptWdt);
                }
                else if (MBString.Str_Num_Val(Txt.Substring(0, 1)) == 0)
                    Txt = Txt.Substring(0, 3);
                else if (MBString.Str_Num_Val(Txt.Substring(0, 2)) == 0)
                    Txt = Txt.Substring(0, 1);
                else
                {
                    Txt = Txt.Substring(0, 2);
                }
            }
            return Txt;
        }

        /// <summary>
        /// Appends one text block to _reportPage as five entries: a marker, the font name, the
        /// property string (black on white, all three flags false), the text, and the same marker
        /// again.
        /// </summary>
        static void GanttNewPrtObj(int fontSize, int top, int left, int width, int height, string text)
        {
            _reportPage.Add("-*Text*-");
            _reportPage.Add("Times New Roman");
            _reportPage.Add(ReportUtilities.GetPropertyString(fontSize, Color.Black, Color.White, false, false, false, top, left, width, height));
            _reportPage.Add(text);
            _reportPage.Add("-*Text*-");
        }

        /// <summary>
        /// Draws a vertical grid line at LftSet + ItmCnt * SlcSze, starting at TopSet + 12. The
        /// current day is checked first and always gets the full height. Example with TopSet 124
        /// and PctHgt 400: today ends at 524, marked days at 499, and other days make a short tick
        /// ending at 149.
        /// </summary>
        static void GanttNewLinObj(int ItmCnt, int FstDay, int TopSet, int PctHgt, int SlcSze, int LftSet, bool isByYear)
        {
            int yy = 0;
            //bottom dist of line
            if (ItmCnt + FstDay == MBDate.Date2Num(MBDate.CurDte()))
            {
                yy = TopSet + PctHgt;
            }
            else if (isByYear || MBDate.Num2Day(ItmCnt+FstDay) == 0)
            {
                yy = TopSet + PctHgt - 25;
            }
            else
            {
                yy = TopSet + 25;
            }

            _reportPage.Add("-*Line*-");
            // The x position ignores the +2 text shift used for slice sizes 12 and 42, so lines
            // sit at the left edge of each column. Unlike text blocks, a line block has only the
            // opening marker.
            _reportPage.Add(ReportUtilities.GetPropertyString(System.Drawing.Drawing2D.DashStyle.Solid, 1, LftSet + ItmCnt * SlcSze, LftSet + ItmCnt * SlcSze, TopSet + 12, yy, Color.Gray));
        }

		// Schedule/Subcontractor Tasks
		public static void Rpt10010421(string[] RptLns)
		{
			int[] MaxDte = new int[2];
			string[] DteStr = new string[4];
			string[] pstr = new string[2];
			string qryStr, fldStr, WhrStr, RptStr, LneStr, RptOut = String.Empty, QryRet = String.Empty;
			int RptHte, PrtFlg = 0;
			int LogLen, Rc, FilPos, SchFnd;
			int HldKey = 0, HldCnt = 0;
			decimal HldVen;
			string HldVnm, HldRpt, RptOrd, HldFld = String.Empty;
			int CstMod, CalMod;
			string ChkVle, HldPse, HldPdsc, HldDat = String.Empty, HldNme;
			string jnk = String.Empty, hcd = null, ed = null;
			int SetDre;
			string[] HldDta = new string[11];
            int pagnbr, PgeFnd;
            decimal num;
            string jobnme, tsknme;
            bool Stopped = false, FldSet = false;
            try
            {
                // Builds the full field list and checks it with Rpt_Chk_Scr. A result of -1 sets
                // the stop light and returns without throwing, so the field swap below never
                // happens.
                qryStr = GlobalValues.AllFld;
                fldStr = StandardReports.Rpt_Fld_Clc();
                WhrStr = StandardReports.Rpt_Whr_Fld();
                qryStr += fldStr + WhrStr;
                // Eliminate replicate fields from list
                if (StandardReports.Rpt_Chk_Scr(ref qryStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                RptStr = GlobalValues.RptHdr;
                LneStr = GlobalValues.RptHdr;
                RptHte = 0;
                // Sums into RptHte the numeric value of the third tab-separated field that
                // Str_Nxt_Str takes from each header line, stepping through lines split at CrtLnf.
                // Example: two lines with third fields 20 and 15 give 35.
                while (LneStr.Length > 0)
                {
                    RptHte = (int)(RptHte + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref LneStr, "\t")));
                    MBString.Str_Nxt_Str(2, ref LneStr, GlobalValues.CrtLnf);
                }

                // The join matches schsub.subnum to actpay.recnum to fetch the vendor name used
                // for sorting and for the group header.
                GlobalValues.RptSql = "select schsub.subnum,schsub.recnum,schsub.tsknum,schsub.phsnum,actpay.vndnme" +
                " From schsub,actpay,schsub inner join actpay on schsub.subnum = actpay.recnum";

                // The original values are captured before FldSet is set, so the finally block
                // restores them only after they have been saved.
                hcd = ReportObjects.DataField1[2];
                ed = ReportObjects.DataField2[2];

                // The shared selection fields are pointed at schsub.recnum just for this report.
                // The original values are saved in hcd and ed and put back at the end of the try
                // block. An exception or a stop does not skip the restore, because the finally
                // block also puts them back.
                FldSet = true;
                ReportObjects.DataField1[2] = "schsub.recnum";
                ReportObjects.DataField2[2] = "schsub.recnum";

                // RepSel is put back right after Rpt_Whr_Rpt, so each later filter call starts
                // from the selection held before this one.
                HldRpt = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("schsub.subnum,schsub.recnum,schsub.phsnum", ref RptOut);
                GlobalValues.RepSel = HldRpt;

                // Both branches exclude rows whose subnum is 0.
                if (RptOut.Length > 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + RptOut + " And schsub.subnum <> 0";
                }
                else
                {
                    GlobalValues.RptSql += " Where schsub.subnum <> 0";
                }
                // Sort by vendor
                if (GlobalValues.RptCk1 == 1)
                {
                    RptOrd = " order by actpay.vndnme,schsub.recnum,schsub.phsnum,schsub.tsknum";
                }
                else
                {
                    RptOrd = " order by schsub.subnum,schsub.recnum,schsub.phsnum,schsub.tsknum";
                }

                GlobalValues.RptSql += RptOrd;
                // Dbs_Qry_Fil writes the result rows to the file named in HldDat and the field
                // list to HldFld. LogLen counts fields from the commas, and HldOut uses slots
                // 1..LogLen. Example: five fields have four commas, so HldOut has length 6.
                Rc = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref QryRet, ref GlobalValues.RptSql, ref HldFld, ref HldDat);
                LogLen = MBString.Str_Ins_Cnt(HldFld, ",") + 1;
                string[] HldOut = new string[LogLen + 1];
                GlobalValues.GlbFld = HldFld;
                if (Rc == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                // FilPos keeps the read position in the file. PgeFnd stays nonzero while a record
                // was read.
                PgeFnd = DataFunctions.Dbs_Fst_Fil(HldDat, out FilPos, HldOut);
                while (PgeFnd != 0)
                {
                    // DoEvents lets pending UI events run between records, so IsRed can turn on
                    // mid-report. Stopping skips the end-of-report call and the file deletion.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        Stopped = true;
                        break;
                    }
                    // GlbDta gets a fresh copy of the current row in slots 1 and up; slot 0 stays
                    // unset.
                    GlobalValues.GlbDta = new string[HldOut.GetUpperBound(0) + 1];
                    for (pagnbr = 1; pagnbr <= HldOut.GetUpperBound(0); pagnbr++)
                    {
                        GlobalValues.GlbDta[pagnbr] = HldOut[pagnbr];
                    }
                    // Check for a new subcontractor
                    num = MBString.Str_Num_Val(HldOut[1]);
                    // HldVen holds the current subcontractor number, and the inner loop consumes
                    // rows while it matches. HldPse (last job printed) and SetDre (header printed,
                    // -1) restart for each subcontractor.
                    HldVen = num;
                    HldPse = "";
                    SetDre = 0;
                    while (num == HldVen)
                    {
                        jobnme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", HldOut[2], "recnum");
                        tsknme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "schtsk", "tsknme", HldOut[3], "recnum");
                        // num is reused for the task and phase values inside this loop. It is
                        // reassigned from the next row's subnum at the bottom, before the loop
                        // test.
                        num = MBString.Str_Num_Val(HldOut[3]);
                        HldOut[3] = num.ToString();
                        ChkVle = "schlin.strdte,schlin.findte,schlin.phsnum";
                        // The schlin query picks this row's job, task and phase, adds the date
                        // filter, and sorts by start date. The returned columns fill DteStr[1]
                        // (start), [2] (finish) and [3] (phase).
                        qryStr = "Select " + ChkVle + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(HldOut[2]).ToString() +
                        " and schlin.tsknum = " + HldOut[3] + " And schlin.phsnum = " + MBString.Str_Num_Val(HldOut[4]).ToString();
                        ReportUtilities.Rpt_Whr_Rpt("schlin.strdte,schlin.findte", ref RptOut);
                        GlobalValues.RepSel = HldRpt;

                        if (RptOut.Length > 0)
                        {
                            qryStr = qryStr + " And " + RptOut;
                        }

                        qryStr += " Order By schlin.StrDte";
                        HldVnm = "schlin";
                        // Dbs_Opn_Qry opens the schlin query and Dbs_Nxt_Qry advances it. SchFnd
                        // stays nonzero while a line is available, and Dbs_Cls_Qry closes the
                        // query after the loop.
                        SchFnd = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), qryStr, DteStr, ref HldVnm, ref HldCnt, ref MaxDte, ref pstr, ref HldKey);
                        while (SchFnd != 0)
                        {
                            // Schedule for Schedule
                            PrtFlg = -1;
                            if (SetDre == 0)
                            {
                                HldDta[1] = HldOut[1];
                                // Company number
                                HldDta[2] = HldOut[5];
                                // Company name
                                HldDta[3] = "";
                                // Contact name
                                HldDta[4] = "";
                                // Phone number
                                if (HldOut[1].Length > 0)
                                {
                                    // qryStr is reused here as the field list and fldStr as the
                                    // SQL text.
                                    qryStr = "cntnme,phnnum";
                                    fldStr = "SELECT " + qryStr + " FROM vndcnt WHERE recnum = " + MBString.Str_Num_Val(HldOut[1]).ToString() + " AND linnum = 1";
                                    string[] tmphld = new string[3];
                                    int[] tmphldmax = new int[2];
                                    string[] tmphldpstr = new string[2];
                                    int tmphldCnt = 0;
                                    CalMod = 0;
                                    CstMod = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), fldStr, tmphld, ref qryStr, ref tmphldCnt, ref tmphldmax, ref tmphldpstr, ref CalMod);
                                    if (CstMod != 0)
                                    {
                                        HldDta[3] = tmphld[1];
                                        HldDta[4] = tmphld[2];
                                    }
                                    CstMod = CBFunctions.Dbs_Cls_Qry(ref tmphldCnt, tmphldpstr);
                                }
                                ReportUtilities.Rpt_Usg_Str("schsub.subnum,actpay.vndnme,vndcnt*cntnme,vndcnt*phnnum", RptLns[1], HldDta, ref RptStr, ref RptHte, ref GlobalValues.RptHdr);
                                SetDre = -1;
                            }
                            // Schedule for Job
                            if (HldPse != HldOut[2])
                            {
                                HldDta[1] = HldOut[2];
                                // Job number
                                HldDta[2] = jobnme;
                                // Job name
                                HldPse = HldOut[2];
                                jnk = "-1";
                            }
                            else
                            {
                                HldDta[1] = "";
                                HldDta[2] = "";
                            }

                            // Schedule for Phase
                            if (jnk != MBString.Str_Num_Val(DteStr[3]).ToString())
                            {

                                if (DteStr[3].Length == 0)
                                {
                                    HldNme = "0   None";
                                }
                                else
                                {
                                    string tmpA = MBString.Str_Num_Val(DteStr[3]).ToString();
                                    num = MBString.Str_Num_Val(HldOut[2]);
                                    string tmpB = num.ToString();
                                    HldPdsc = MBString.Str_Pad_Str(tmpA, " ", 10) + MBString.Str_Pad_Str(tmpB, " ", 10);
                                    HldNme = DteStr[3] + "   " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", HldPdsc, "phsidx");
                                }
                                HldDta[3] = HldNme;
                                num = MBString.Str_Num_Val(DteStr[3]);
                                jnk = num.ToString();
                            }
                            else
                            {
                                HldDta[3] = "";
                            }

                            // Schedule for Task
                            HldDta[4] = HldOut[3];
                            HldDta[5] = tsknme;
                            // Schedule for Subcontractor
                            HldDta[6] = DteStr[1];
                            HldDta[7] = DteStr[2];
                            ReportUtilities.Rpt_Usg_Str("schlin*recnum,actrec*jobnme,schsub*phsnme,schsub.tsknum,schtsk*tsknme,schlin*strdat,schlin*findat",
                            RptLns[2], HldDta, ref RptStr, ref RptHte, ref GlobalValues.RptHdr);
                            SchFnd = CBFunctions.Dbs_Nxt_Qry(0, DteStr, ChkVle, HldCnt, MaxDte, pstr);
                        }
                        CBFunctions.Dbs_Cls_Qry(ref HldCnt, pstr);
                        // A fresh HldOut keeps the previous row's values from carrying into the
                        // next read. With no next row, num = -1 ends the inner loop, and PgeFnd 0
                        // ends the outer one.
                        HldOut = new string[LogLen + 1];
                        PgeFnd = DataFunctions.Dbs_Nxt_NoKil(HldDat, FilPos, ref HldOut);
                        if (PgeFnd != 0)
                        {
                            num = MBString.Str_Num_Val(HldOut[1]);
                        }
                        else
                        {
                            num = -1;
                        }
                    }
                    // The group footer prints only if the header printed. It receives HldOut,
                    // which already holds the next row or the empty array.
                    if (SetDre == -1)
                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], HldOut, ref RptStr, ref RptHte, ref GlobalValues.RptHdr);
                    }
                }
                if (!Stopped)
                {
                    // End of report template and top of first page
                    if (PrtFlg != 0)
                    {
                        ReportUtilities.Rpt_End_Rpt(ref RptStr);
                    }
                    else
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    MBFile.Fil_Kil_Fle(HldDat);
                }
                // The restore is repeated in finally, which also covers the stop path and
                // exceptions.
                ReportObjects.DataField1[2] = hcd;
                ReportObjects.DataField2[2] = ed;
            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException nex)
            {
                throw nex;
            }
            catch (Exception e)
            {
                // Any other exception is rewrapped with the report name and its message. The two
                // known exception types pass straight through.
                throw new CustomErrorException("Error in Rpt10010421. " + e.Message);
            }
            finally
            {
                // FldSet is false when the method left before the swap, so the shared fields are
                // not overwritten with unsaved nulls.
                if (FldSet)
                {
                    ReportObjects.DataField1[2] = hcd;
                    ReportObjects.DataField2[2] = ed;
                }
            }
        }

        public static void Rpt10010321(string[] RptLns)
        {
            int[] MaxDte = new int[2];
            string[] DteStr = new string[4];
            string[] pstr = new string[2];
            string qryStr, fldStr, WhrStr, RptStr, LneStr, RptFld;
            int RptHte;
            string ChkVle;
            int RecDate, xfindte;
            string RptOut = String.Empty, QryRet = String.Empty, ResDta = String.Empty, RptOrd, HldVnm, hdate = String.Empty, keyvalue, hcd = null, ed = null;
            int Rc, PgeFnd;
            int NbrSch, LstTsk = 0, Op2 = 0;
            string userSel;
            bool Stopped = false, FldSet = false;
            try
            {
                qryStr = GlobalValues.AllFld;
                fldStr = StandardReports.Rpt_Fld_Clc();
                WhrStr = StandardReports.Rpt_Whr_Fld();
                qryStr += fldStr + WhrStr;
                // Eliminate replicate fields from list
                if (StandardReports.Rpt_Chk_Scr(ref qryStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                RptStr = GlobalValues.RptHdr;
                LneStr = GlobalValues.RptHdr;
                RptHte = 0;
                while (LneStr.Length > 0)
                {
                    RptHte = (int)(RptHte + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref LneStr, "\t")));
                    MBString.Str_Nxt_Str(2, ref LneStr, GlobalValues.CrtLnf);
                }
                // Unlike Rpt10010421, there is no actpay join and no subnum <> 0 filter, and the
                // sort order is fixed.
                GlobalValues.RptSql =
                "select schsub.subnum,schsub.recnum,schsub.tsknum,schsub.phsnum From schsub";

                hcd = ReportObjects.DataField1[2];
                ed = ReportObjects.DataField2[2];

                FldSet = true;
                ReportObjects.DataField1[2] = "schsub.recnum";
                ReportObjects.DataField2[2] = "schsub.recnum";
                userSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("schsub.subnum,schsub.recnum,schsub.phsnum", ref RptOut);
                GlobalValues.RepSel = userSel;
                if (RptOut.Length > 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + RptOut;
                }
                RptOrd = " order by schsub.subnum,schsub.recnum,schsub.phsnum,schsub.tsknum";
                GlobalValues.RptSql += RptOrd;
                // The four selected fields fill HGD slots 1–4: subcontractor, job, task, phase.
                fldStr = "schsub.subnum,schsub.recnum,schsub.tsknum,schsub.phsnum";
                Rc = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref QryRet, ref GlobalValues.RptSql, ref fldStr, ref ResDta);
                // With no rows, the temporary file is deleted before the exception is thrown.
                if (Rc == 0)
                {
                    MBFile.Fil_Kil_Fle(ResDta);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                string[] HGD = new string[5];
                GlobalValues.VarDta = new string[6];
                GlobalValues.VarLst = "taskdate[*],subsname[*],jobsname[*],phasename[*],taskname[*]";
                RptFld = "schsub.subnum,schsub.recnum,schsub.tsknum,rscprt^tskdte,rscprt^jobnme,rptrsc^phsnme,rscrpt^tskdsc";
                // Here Rc is the found flag and PgeFnd the file position, the reverse of the names
                // in Rpt10010421.
                Rc = DataFunctions.Dbs_Fst_Fil(ResDta, out PgeFnd, HGD);
                while (Rc != 0)
                {
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        Stopped = true;
                        break;
                    }
                    GlobalValues.VarDta[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", HGD[1], "recnum");
                    // Job and task values are "number + three spaces + name", for example "12
                    // Name".
                    GlobalValues.VarDta[3] = HGD[2] + "   " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", HGD[2], "recnum");
                    GlobalValues.VarDta[5] = HGD[3] + "   " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "schtsk", "tsknme", HGD[3], "recnum");
                    decimal tmpVar = MBString.Str_Num_Val(HGD[3]);
                    HGD[3] = tmpVar.ToString();
                    ChkVle = "schlin.strdte,schlin.findte,schlin.phsnum";
                    qryStr = "Select " + ChkVle + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(HGD[2]).ToString() +
                    " and schlin.tsknum = " + HGD[3] + " And schlin.phsnum = " + MBString.Str_Num_Val(HGD[4]).ToString();
                    // Only the start date is filtered here.
                    ReportUtilities.Rpt_Whr_Rpt("schlin.strdte", ref RptOut);
                    GlobalValues.RepSel = userSel;
                    if (RptOut.Length > 0)
                    {
                        qryStr = qryStr + " And " + RptOut;
                    }
                    qryStr += " Order By schlin.StrDte";
                    HldVnm = "schlin";
                    NbrSch = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), qryStr, DteStr, ref HldVnm, ref LstTsk, ref MaxDte, ref pstr, ref Op2);
                    // Both day numbers fall back to 0 when a date cannot be parsed. A missing
                    // finish date leaves xfindte at 0, so no day lines print. A missing start date
                    // prints no day lines.
                    RecDate = 0;
                    xfindte = 0;
                    // jobNumber is read before the day loop blanks HGD[2], so the phase lookup
                    // still has the job.
                    string jobNumber = MBString.Str_Num_Val(HGD[2]).ToString();
                    while (NbrSch != 0)
                    {
                        if (MBDate.MbIsDate(DteStr[1]))
                        {
                            RecDate = MBDate.Date2Num(DteStr[1]);
                        }
                        if (MBDate.MbIsDate(DteStr[2]))
                        {
                            xfindte = MBDate.Date2Num(DteStr[2]);
                        }
                        // hdate holds the last subcontractor number. On a change, the previous
                        // group's footer prints (not before the first group) and then a new
                        // header. Headers appear only when a schedule line exists.
                        if (hdate != HGD[1])
                        {
                            if (hdate.Length > 0)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[3], HGD, ref RptStr, ref RptHte, ref GlobalValues.RptHdr);
                            }
                            ReportUtilities.Rpt_Usg_Str("schsub.subnum,rscrpt^subnme", RptLns[1], HGD, ref RptStr, ref RptHte, ref GlobalValues.RptHdr);
                            hdate = HGD[1];
                        }
                        if (DteStr[3].Length > 0)
                        {
                            // The phase key matches Rpt10010421's: phase number then job number,
                            // each through Str_Pad_Str with 10.
                            keyvalue = MBString.Str_Pad_Str(MBString.Str_Num_Val(DteStr[3]).ToString(), " ", 10) + MBString.Str_Pad_Str(jobNumber, " ", 10);
                            GlobalValues.VarDta[4] = DteStr[3] + "   " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", keyvalue, "phsidx");
                        }
                        else
                        {
                            GlobalValues.VarDta[4] = "0   None";
                        }
                        // Prints one line per day, with both ends included. Example: a start of
                        // day 100 and a finish of 102 give 3 lines. After the first line the job
                        // and phase show "Continued" and the task is cleared. Those cleared values
                        // stay in place for the rest of the row's schedule lines, until the next
                        // row refills slots 3 and 5; the phase lookup keeps the job number read
                        // before the lines.
                        while (MBDate.MbIsDate(DteStr[1]) && RecDate <= xfindte)
                        {
                            GlobalValues.VarDta[1] = MBDate.Num2Date(RecDate);
                            ReportUtilities.Rpt_Usg_Str(RptFld, RptLns[2], HGD, ref RptStr, ref RptHte, ref GlobalValues.RptHdr);
                            GlobalValues.VarDta[4] = "Continued";
                            GlobalValues.VarDta[5] = "";
                            GlobalValues.VarDta[3] = "Continued";
                            HGD[2] = "";
                            HGD[3] = "";
                            RecDate = RecDate + 1;
                        }
                        // Both day numbers return to 0 so a bad date on the next line cannot reuse
                        // old values.
                        NbrSch = CBFunctions.Dbs_Nxt_Qry(0, DteStr, ChkVle, LstTsk, MaxDte, pstr);
                        RecDate = 0;
                        xfindte = 0;
                    }
                    CBFunctions.Dbs_Cls_Qry(ref LstTsk, pstr);
                    // A fresh HGD array clears values the day loop blanked, before the next row is
                    // read.
                    HGD = new string[5];
                    Rc = DataFunctions.Dbs_Nxt_NoKil(ResDta, PgeFnd, ref HGD);
                }
                // Unlike Rpt10010421, rows that produced no day lines still end the report
                // normally.
                if (!Stopped)
                {
                    // End of report template and top of first page
                    ReportUtilities.Rpt_End_Rpt(ref RptStr);
                    MBFile.Fil_Kil_Fle(ResDta);
                }
                ReportObjects.DataField1[2] = hcd;
                ReportObjects.DataField2[2] = ed;
            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException nex)
            {
                throw nex;
            }
            catch (Exception e)
            {
                // Unknown exceptions are rewrapped with the report name and message.
                throw new CustomErrorException("Error in Rpt10010321. " + e.Message);
            }
            finally
            {
                // Same guard as in Rpt10010421: the fields are restored only once the originals
                // have been saved.
                if (FldSet)
                {
                    ReportObjects.DataField1[2] = hcd;
                    ReportObjects.DataField2[2] = ed;
                }
            }
        }
	}
}
