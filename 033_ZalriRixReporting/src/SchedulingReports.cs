/*
 * Builds two date-based schedule reports from schsub rows and the schlin rows under them, and lays
 * out a Gantt page header by appending text and line entries to the shared _reportPage list.
 * Rpt10010421 and Rpt10010321 follow the same path: check the field list, sum the header widths,
 * point a shared data-field slot at schsub.recnum for the run, read schsub rows, query schlin for
 * each row, then emit header, detail and footer lines through Rpt_Usg_Str. GanttNewPgeFmt computes
 * the chart area from a layout object and walks one slice per day; for each slice it calls
 * ResizeText and GanttNewPrtObj for labels and GanttNewLinObj for grid lines. State in
 * GlobalValues and ReportObjects is read and written throughout, so results depend on what earlier
 * calls left there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using System.Windows.Forms;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        #region Gantt Reports

        /// <summary>
        /// Lays out one page's date header. It reads the layout object at index fnd, counts a new
        /// page, returns the chart area through the ref arguments, and then walks one slice per day
        /// across the width. Label and grid-line style depend on SlcSze. FstDay is the day number
        /// of the first slice. LsMo, Lft, Top and Fnz are left holding the values from the last
        /// slice.
        /// </summary>
        private static void GanttNewPgeFmt(int fnd, ref int PctHgt, ref int TopSet, ref int Tsktop, int startDay, int FstDay, ref int LftSet, ref int PctWdt, int SlcSze, ref int LsMo, ref int Lft, ref int Top, ref int Fnz)
        {
            // Gantt page formating routine
            string B = String.Empty;// temporary buffer

            // Despite its local name, fontSize holds the object's Top value, which is the vertical
            // origin used for PctHgt and TopSet below.
            int fontSize = GlobalValues.ObjDta[fnd].Top;
            int left = GlobalValues.ObjDta[fnd].Left;
            int width = GlobalValues.ObjDta[fnd].Width;
            int height = GlobalValues.ObjDta[fnd].Height;
            float fontSize2 = GlobalValues.ObjDta[fnd].FontSize;
            Color foreColor = GlobalValues.ObjDta[fnd].ForeColor;
            string name = GlobalValues.ObjDta[fnd].Font.Name;
            string text = GlobalValues.ObjDta[fnd].Text;


            // Every call counts as a new page.
            GlobalValues.PagNbr++;
            // Example: Top 100, Height 500, Left 50 and Width 1000 give PctHgt 400, TopSet 124,
            // Tsktop 152, left 54, PctWdt 946 and LftSet 54.
            PctHgt = height - fontSize;
            TopSet = fontSize + 24;
            Tsktop = TopSet + 28;
            left += 4;
            PctWdt = width - left;
            LftSet = left;

            DateTime dateTime = DateUtilities.MBDate.Parse(DateUtilities.MBDate.Num2Date(FstDay));
            // When the first slice is the report's start day, 264 units on the left are reserved
            // and the chart narrows by the same amount. With the numbers above, LftSet becomes 318
            // and PctWdt becomes 682.
            if (FstDay == startDay)
            {
                LftSet += 264;
                PctWdt -= 264;
            }

            LsMo = 0;
            // There is one slice per whole SlcSze units of width, and integer division drops any
            // remainder. With PctWdt 682 and SlcSze 4 that gives 170 slices, where slice i is day
            // FstDay + i at x = LftSet + i*4.
            for (int i = 0; i < PctWdt / SlcSze; i++)
            {
                int num = i + FstDay;
                DateTime dateTime2 = DateUtilities.MBDate.Parse(DateUtilities.MBDate.Num2Date(num));
                int month = dateTime2.Month;
                int day = dateTime2.Day;
                // Fnz and Top are reset on every slice because cases 12 and 42 move Top up by 13
                // for a second label row.
                Fnz = 10;
                Top = TopSet;
                Lft = i * SlcSze + LftSet;
                switch (SlcSze)
                {
                    // At size 1 only month changes are labelled, plus slice 0 so that the page
                    // opens with a month name. LsMo starts at 0, so the first comparison is not
                    // treated as a change on its own.
                    case 1:
                        if ((month != LsMo && LsMo > 0) || i == 0)
                        {
                            // New month so print name 
                            B = MBString.Dte_Mth_Nme(month, 3);
                            B = ResizeText(B, Lft, width);
                            GanttNewPrtObj(Fnz, Top, Lft, width, height, B);

                            //Print the month line (Vertical Line)
                            GanttNewLinObj(i, FstDay, TopSet, PctHgt, SlcSze, LftSet, true);
                        }
                        LsMo = month;
                        continue;
                    // At size 4 a day-and-month label in 7-point text is drawn only where Num2Day
                    // returns 0 for the slice's day, but every slice gets a grid line.
                    case 4:
                        if (DateUtilities.MBDate.Num2Day(i + FstDay) == 0)
                        {
                            B = day + MBString.Dte_Mth_Nme(month, 3);//Day of the month and Month in letters
                            B = ResizeText(B, Lft, width);
                            GanttNewPrtObj(7, Top, Lft, width, height, B);
                        }

                        GanttNewLinObj(i, FstDay, TopSet, PctHgt, SlcSze, LftSet, false);
                        continue;
                    // At size 12 every slice shows the first letter of its weekday, shifted 2
                    // units right. Where Num2Day returns 0, a day, month and two-digit-year label
                    // is placed one row (13 units) above.
                    case 12:
                        B = dateTime2.DayOfWeek.ToString().Substring(0, 1);
                        Lft += 2;
                        GanttNewPrtObj(Fnz, Top, Lft, width, height, B);
                        if (DateUtilities.MBDate.Num2Day(i + FstDay) == 0)
                        {
                            Top -= 13;
                            B = day + " " + MBString.Dte_Mth_Nme(month, 3) + " " + dateTime2.Year.ToString().Substring(2);
                            B = ResizeText(B, Lft, width);
                            GanttNewPrtObj(Fnz, Top, Lft, width, height, B);
                        }

                        GanttNewLinObj(i, FstDay, TopSet, PctHgt, SlcSze, LftSet, false);
                        continue;
                    // Size 42 is the only case that leaves the switch and reaches the code after
                    // it. Any other size draws nothing for the slice and moves on.
                    case 42:
                        break;
                    default:
                        continue;
                }
                Lft += 2;
                // Every seventh slice (i = 0, 7, 14 …) gets a month-and-year label one row up. Top
                // is then restored so that the weekday-and-day label lands on the normal row.
                if (i % 7 == 0)
                {
                    Top -= 13;
                    B = MBString.Dte_Mth_Nme(month) + " " + dateTime2.Year.ToString();
                    B = ResizeText(B, Lft, width);
                    GanttNewPrtObj(Fnz, Top, Lft, width, height, B);
                    Top += 13;
                }
                B = dateTime2.DayOfWeek.ToString().Substring(0, 3) + " " + dateTime2.Day.ToString();
                B = ResizeText(B, Lft, width);
                GanttNewPrtObj(Fnz, Top, Lft, width, height, B);

                GanttNewLinObj(i, FstDay, TopSet, PctHgt, SlcSze, LftSet, false);
            }
        }


        /// <summary>
        /// Resizes the diplayed dates on GanttReport.
        /// </summary>
        /// <param name="Txt"></param>
        /// <param name="left"></param>
        /// <param name="RptWdt"></param>
        /// <returns></returns>
        private static string ResizeText(string Txt, int left, int RptWdt)
        {
            // Labels of three characters or fewer are never shortened. Longer ones are cut only
            // when the width from GetTextWidth plus the left position exceeds RptWdt + 3, which
            // allows 3 units of overhang.
            if (Txt.Length <= 3)
                return Txt;
            if (GetTextWidth(Txt) + left > RptWdt + 3)
            {
                //Resize day and month first
                if ((float)Txt.IndexOf(" ") > 0)
                {
                    // A space after the first character marks a multi-part label. The piece that
                    // Str_Nxt_Stx returns for the space delimiter is resized recursively and
                    // replaces the whole label.
                    Txt = ResizeText(MBString.Str_Nxt_Stx(ref Txt, " "), left, RptWdt);
                }
                else
                {
                    // A single word is cut by its leading characters: to three when the first
                    // character's numeric value is 0, to one when the first two evaluate to 0, and
                    // otherwise to two.
                    if (MBString.Str_Num_Val(Txt.Substring(0, 1)) == 0m)
                        Txt = Txt.Substring(0, 3);
                    else if (MBString.Str_Num_Val(Txt.Substring(0, 2)) == 0m)
                        Txt = Txt.Substring(0, 1);
                    else
                        Txt = Txt.Substring(0, 2);
                }
            }
            return Txt;
        }


        /// <summary>
        /// Appends one text box to the shared page list as five entries in a fixed order: marker,
        /// font name, property string, text, marker. The font is always Times New Roman, black on
        /// white, left aligned, and fontSize is the point size.
        /// </summary>
        private static void GanttNewPrtObj(int fontSize, int top, int left, int width, int height, string text)
        {
            // Print a text box
            _reportPage.Add("-*Text*-");
            _reportPage.Add("Times New Roman");
            _reportPage.Add(ReportUtilities.GetPropertyString(fontSize, Color.Black, Color.White, false, false, false, top, left, width, height, PageObject.eAlignment.Left));
            _reportPage.Add(text);
            _reportPage.Add("-*Text*-");
        }

        /// <summary>
        /// Adds a vertical grid line at x = LftSet + ItmCnt*SlcSze, running from TopSet + 12 down
        /// to an end point chosen by the day. Example with TopSet 124 and PctHgt 400: today's slice
        /// ends at 524, a month line or a Num2Day-0 day ends at 499, and any other day ends at 149
        /// as a short tick.
        /// </summary>
        private static void GanttNewLinObj(int ItmCnt, int FstDay, int TopSet, int PctHgt, int SlcSze, int LftSet, bool isByYear)
        {
            int num = 0;
            // Today is tested first, so its line stays full height even when it also falls on a
            // month boundary or a Num2Day-0 day.
            if (ItmCnt + FstDay == DateUtilities.MBDate.Date2Num(DateUtilities.MBDate.CurDte()))
            {
                // Today's date gets a full height line
                num = TopSet + PctHgt;
            }
            else if (isByYear || DateUtilities.MBDate.Num2Day(ItmCnt + FstDay) == 0)
            {
                num = TopSet + PctHgt - 25;
            }
            else
            {
                num = TopSet + 25;
            }

            // print the line
            _reportPage.Add("-*Line*-");
            // A line takes two entries in the page list: the marker and a solid, 1-unit, gray
            // property string.
            _reportPage.Add(ReportUtilities.GetPropertyString(System.Drawing.Drawing2D.DashStyle.Solid, 1, LftSet + ItmCnt * SlcSze, LftSet + ItmCnt * SlcSze, TopSet + 12, num, Color.Gray));
        }

        #endregion
        #region Gantt Phase Report

        /// <summary>
        /// Builds the phase report. It groups schsub rows by the value in field 1 and prints one
        /// header per group, holding that value, the vndnme column and the first vndcnt contact. It
        /// then prints one detail line per matching schlin row, with job and phase shown only when
        /// they change. It stops early when the stop light turns red, and it raises
        /// NoRecordsFoundException when no schsub rows, or no schlin rows, are found.
        /// </summary>
        public static void Rpt10010421(string[] RptLns)
        {
            string[] array = new string[4];
            string sqlClause = string.Empty;
            string sqlClause2 = string.Empty;
            string text = string.Empty;
            string Dta = string.Empty;
            string Hdr = string.Empty;
            string sqlClause3 = string.Empty;
            int Wdt = 0;
            int num = 0;
            string Sgs = string.Empty;
            string Usg = string.Empty;
            string Rcm = string.Empty;
            int rowCount = 0;
            string lineSql = string.Empty;
            decimal num3 = default(decimal);
            string lineFields = string.Empty;
            string Whr = string.Empty;
            string repSel = string.Empty;
            string dataField = string.Empty;
            string taskName = string.Empty;
            string dataField2 = string.Empty;
            string jobName = string.Empty;
            string lastJob = string.Empty;
            string[] printData = new string[11];
            int fieldCount = 0;
            int cell = 0;
            string Fld = string.Empty;
            decimal num6 = default(decimal);
            int num9 = 0;
            string phaseName = string.Empty;
            string lastPhase = string.Empty;
            bool stopped = false;
            bool fieldsOverridden = false;

            try
            {
                using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    sqlClause2 = GlobalValues.AllFld;
                    text = StandardReports.Rpt_Fld_Clc();
                    sqlClause = StandardReports.Rpt_Whr_Fld();
                    sqlClause2 = sqlClause2 + text + sqlClause;
                    // A result of -1 from Rpt_Chk_Scr refuses the field list. The stop light is
                    // set and the method returns before the data-field slots are touched.
                    if (StandardReports.Rpt_Chk_Scr(ref sqlClause2) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    Dta = GlobalValues.RptHdr;
                    Hdr = GlobalValues.RptHdr;
                    // The numeric value that Str_Nxt_Str(3, …) returns from each header line is
                    // added to Wdt. The second call advances Hdr past CrtLnf, so the loop ends
                    // once Hdr is used up. For example, two lines yielding 120 and 80 give Wdt
                    // 200.
                    while (Hdr.Length > 0)
                    {
                        Wdt += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr, "\t"));
                        MBString.Str_Nxt_Str(2, ref Hdr, GlobalValues.CrtLnf);
                    }
                    num = Wdt;
                    string format = "select schsub.subnum,schsub.recnum,schsub.tsknum,schsub.phsnum,actpay.vndnme From schsub,actpay,schsub inner join actpay on schsub.subnum = actpay.recnum";
                    dataField = ReportObjects.DataField1[2];
                    dataField2 = ReportObjects.DataField2[2];
                    // The second global data field is pointed at schsub.recnum only while this
                    // report runs. It is put back at the end of the report, including when an
                    // exception is thrown.
                    ReportObjects.DataField1[2] = "schsub.recnum";
                    ReportObjects.DataField2[2] = "schsub.recnum";
                    fieldsOverridden = true;
                    repSel = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(cn, "schsub.subnum,schsub.recnum,schsub.phsnum", ref Whr);
                    // RepSel is written back after every Rpt_Whr_Rpt call, so each filter starts
                    // from the same selection.
                    GlobalValues.RepSel = repSel;
                    // Rows with subnum 0 are excluded whether or not a filter was built.
                    if (Whr.Length > 0)
                    {
                        format = format + " Where " + Whr + " And schsub.subnum <> 0";
                    }
                    else
                    {
                        format += " Where schsub.subnum <> 0";
                    }

                    // RptCk1 equal to 1 sorts by vndnme instead of subnum. The grouping loop below
                    // starts a new group whenever field 1 changes between adjacent rows, so this
                    // order decides where groups break.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        sqlClause3 = " order by actpay.vndnme,schsub.recnum,schsub.phsnum,schsub.tsknum";
                    }
                    else
                    {
                        sqlClause3 = " order by schsub.subnum,schsub.recnum,schsub.phsnum,schsub.tsknum";
                    }

                    format += sqlClause3;

                    RowData subRows = cn.ReadData(format, false, out Fld, false, false);
                    List<string> subLines = subRows.GetFieldData();
                    rowCount = subLines.Count;

                    // fieldCount is the number of commas in the returned field list plus one, so
                    // five names give 5. Row arrays are read from index 1 up.
                    fieldCount = MBString.Str_Ins_Cnt(Fld, ",") + 1;
                    string[] array2 = new string[fieldCount + 1];
                    GlobalValues.GlbFld = Fld;
                    if (rowCount == 0)
                    {
                        // No records found
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // An index is used instead of foreach because the inner loop advances num2
                    // itself, reading ahead into the next row.
                    int num2 = 0;
                    while (num2 < subLines.Count)
                    {
                        array2 = MBString.ConvertToStringArray(subLines[num2]);
                        Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            stopped = true;
                            break;
                        }

                        // GlbDta mirrors the current row from index 1 upward, and slot 0 is left
                        // unset.
                        GlobalValues.GlbDta = new string[array2.GetUpperBound(0) + 1];
                        for (int j = 1; j <= array2.GetUpperBound(0); j++)
                        {
                            GlobalValues.GlbDta[j] = array2[j];
                        }

                        // num6 holds the group's field-1 value. The inner loop continues while
                        // each newly read row has the same value, and -1 at the end of the list
                        // stops it.
                        num3 = MBString.Str_Num_Val(array2[1]);
                        num6 = num3;
                        // These are reset for each group, so the first job in every group always
                        // prints and the group header (num9 0) prints once.
                        lastJob = "";
                        num9 = 0;
                        while (num3 == num6)
                        {
                            jobName = MiddleMan.GetField(cn, "actrec", "jobnme", array2[2], "recnum");
                            taskName = MiddleMan.GetField(cn, "schtsk", "tsknme", array2[3], "recnum");
                            array2[3] = MBString.Str_Num_Val(array2[3]).ToString();
                            lineFields = "schlin.strdte,schlin.findte,schlin.phsnum";
                            // Selects the schlin rows for this job, task and phase in start-date
                            // order, narrowed further by any start or finish filter.
                            lineSql = "Select " + lineFields + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(array2[2]).ToString() + " and schlin.tsknum = " + array2[3] + " And schlin.phsnum = " + MBString.Str_Num_Val(array2[4]).ToString();
                            ReportUtilities.Rpt_Whr_Rpt(cn, "schlin.strdte,schlin.findte", ref Whr);
                            GlobalValues.RepSel = repSel;
                            if (Whr.Length > 0)
                            {
                                lineSql = lineSql + " And " + Whr;
                            }
                            lineSql += " Order By schlin.StrDte";

                            RowData lineRows = cn.ReadData(lineSql);
                            List<string> lines = lineRows.GetFieldData();
                            foreach (string line in lines)
                            {
                                array = MBString.ConvertToStringArray(line);

                                // cell is only ever set here, so after the loop a nonzero value
                                // means at least one schlin row was printed.
                                cell = -1;
                                if (num9 == 0)
                                {
                                    printData[1] = array2[1];
                                    printData[2] = array2[5];
                                    printData[3] = string.Empty;
                                    printData[4] = string.Empty;
                                    if (array2[1].Length > 0)
                                    {
                                        string contactFields = "cntnme,phnnum";
                                        string contactSql = "SELECT " + contactFields + " FROM vndcnt WHERE recnum = " + MBString.Str_Num_Val(array2[1]).ToString() + " AND linnum = 1";
                                        string[] array3 = new string[3];
                                        RowData contactRows = cn.ReadData(contactSql);
                                        List<string> contacts = contactRows.GetFieldData();
                                        if (contacts.Count > 0)
                                        {
                                            array3 = MBString.ConvertToStringArray(contacts[0]);
                                            printData[3] = array3[1];
                                            printData[4] = array3[2];
                                        }
                                    }
                                    ReportUtilities.Rpt_Usg_Str(cn, "schsub.subnum,actpay.vndnme,vndcnt*cntnme,vndcnt*phnnum", RptLns[1], printData, ref Dta, ref Wdt, ref GlobalValues.RptHdr);
                                    num9 = -1;
                                }

                                // Job number and name print only when the job changes. A new job
                                // also sets lastPhase to "-1", so the next phase compares as new
                                // unless its number is -1.
                                if (lastJob != array2[2])
                                {
                                    printData[1] = array2[2];
                                    printData[2] = jobName;
                                    lastJob = array2[2];
                                    lastPhase = "-1";
                                }
                                else
                                {
                                    printData[1] = "";
                                    printData[2] = "";
                                }

                                // A blank phase prints as "0   None". Otherwise it prints the
                                // number plus the jobphs name, looked up by phase and job number.
                                if (lastPhase != MBString.Str_Num_Val(array[3]).ToString())
                                {
                                    if (array[3].Length == 0)
                                    {
                                        phaseName = "0   None";
                                    }
                                    else
                                    {
                                        Dictionary<string, string> dictionary = new Dictionary<string, string>();
                                        dictionary.Add("phsnum", MBString.Str_Num_Val(array[3]).ToString());
                                        dictionary.Add("recnum", MBString.Str_Num_Val(array2[2]).ToString());
                                        phaseName = array[3] + "   " + MiddleMan.GetField(cn, "jobphs", "phsnme", dictionary);
                                    }

                                    printData[3] = phaseName;
                                    lastPhase = MBString.Str_Num_Val(array[3]).ToString();
                                }
                                else
                                {
                                    printData[3] = "";
                                }

                                // Columns 4 to 7 are task number, task name, start and finish.
                                printData[4] = array2[3];
                                printData[5] = taskName;
                                printData[6] = array[1];
                                printData[7] = array[2];
                                ReportUtilities.Rpt_Usg_Str(cn, "schlin*recnum,actrec*jobnme,schsub*phsnme,schsub.tsknum,schtsk*tsknme,schlin*strdat,schlin*findat", RptLns[2], printData, ref Dta, ref Wdt, ref GlobalValues.RptHdr);
                            }

                            // This reads ahead: the next row goes into array2 and its field 1 is
                            // compared. Past the end, array2 is a blank array and num3 becomes -1,
                            // which ends the group.
                            array2 = new string[fieldCount + 1];
                            num2++;
                            if (num2 < subLines.Count)
                            {
                                array2 = MBString.ConvertToStringArray(subLines[num2]);
                                num3 = MBString.Str_Num_Val(array2[1]);
                            }
                            else
                            {
                                num3 = -1m;
                            }
                        }

                        // The footer is built from Rcm, which is empty, and array2, which now
                        // holds the row that broke the group, or the blank array after the last
                        // row.
                        if (num9 == -1)
                        {
                            ReportUtilities.Rpt_Usg_Str(cn, Rcm, RptLns[3], array2, ref Dta, ref Wdt, ref GlobalValues.RptHdr);
                        }
                    }

                    // When printing was stopped, neither Rpt_End_Rpt nor the no-records check
                    // runs, but the finally block still restores the slots.
                    if (!stopped)
                    {
                        if (cell != 0)
                        {
                            ReportUtilities.Rpt_End_Rpt(cn, ref Dta);
                        }
                        else
                        {
                            PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }
                    }

                    ReportObjects.DataField1[2] = dataField;
                    ReportObjects.DataField2[2] = dataField2;
                }
            }
            catch (CustomErrorException x)
            {
                Sage.Diagnostics.Log.Exception(x, "", "");
                throw x;
            }
            catch (NoRecordsFoundException x2)
            {
                Sage.Diagnostics.Log.Exception(x2, "", "");
                throw x2;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt10010421. " + ex.Message);
            }
            finally
            {
                // fieldsOverridden stops the finally block from writing the initial empty strings
                // into the slots when a failure happens before they were saved and swapped.
                if (fieldsOverridden)
                {
                    ReportObjects.DataField1[2] = dataField;
                    ReportObjects.DataField2[2] = dataField2;
                }
            }
        }
        #endregion
        #region Gantt scope Report

        /// <summary>
        /// Builds the scope report. Each schlin row under a schsub row expands into one detail line
        /// per day from its start date to its finish date, with date, vndnme, job, phase and task
        /// passed through VarDta. A header prints whenever field 1 changes, preceded by a footer
        /// for the previous value, and Rpt_End_Rpt closes the report unless printing was stopped.
        /// </summary>
        public static void Rpt10010321(string[] RptLns)
        {
            string[] array = new string[4];
            string sqlClause2 = string.Empty;
            string text2 = string.Empty;
            string sqlClause = string.Empty;
            string Dta = string.Empty;
            string Hdr = string.Empty;
            int Wdt = 0;
            int num = 0;
            string Sgs = string.Empty;
            string Usg = string.Empty;
            string Rcm = string.Empty;
            string Fld = string.Empty;
            string Frm = string.Empty;
            int num2 = 0;
            string text = string.Empty;
            string lineSql = string.Empty;
            string Sql = string.Empty;
            int num5 = 0;
            int num6 = 0;
            string lastSub = string.Empty;
            string Whr = string.Empty;
            string usageStringOnly = string.Empty;
            string repSel = string.Empty;
            string lineFields = string.Empty;
            string dataField = string.Empty;
            string dataField2 = string.Empty;
            bool stopped = false;
            bool fieldsOverridden = false;
            try
            {
                using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    sqlClause2 = GlobalValues.AllFld;
                    text2 = StandardReports.Rpt_Fld_Clc();
                    sqlClause = StandardReports.Rpt_Whr_Fld();
                    sqlClause2 = sqlClause2 + text2 + sqlClause;
                    if (StandardReports.Rpt_Chk_Scr(ref sqlClause2) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    Dta = GlobalValues.RptHdr;
                    Hdr = GlobalValues.RptHdr;
                    while (Hdr.Length > 0)
                    {
                        Wdt += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr, "\t"));
                        MBString.Str_Nxt_Str(2, ref Hdr, GlobalValues.CrtLnf);
                    }

                    num = Wdt;
                    string format = "select schsub.subnum,schsub.recnum,schsub.tsknum,schsub.phsnum From schsub";
                    dataField = ReportObjects.DataField1[2];
                    dataField2 = ReportObjects.DataField2[2];
                    ReportObjects.DataField1[2] = "schsub.recnum";
                    ReportObjects.DataField2[2] = "schsub.recnum";
                    fieldsOverridden = true;
                    repSel = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(cn, "schsub.subnum,schsub.recnum,schsub.phsnum", ref Whr);
                    GlobalValues.RepSel = repSel;
                    // BuildNewQuery combines the base select, the filter and the sort.
                    string sqlClause3 = ReportUtilities.BuildNewQuery(format, Whr, " order by schsub.subnum,schsub.recnum,schsub.phsnum,schsub.tsknum");

                    string queryFields = "schsub.subnum,schsub.recnum,schsub.tsknum,schsub.phsnum";
                    // queryFields is replaced through the out parameter, so its initial value is
                    // not used by the read.
                    RowData phaseRows = cn.ReadData(sqlClause3, false, out queryFields, false, false);
                    List<string> subLines = phaseRows.GetFieldData();

                    num2 = subLines.Count;
                    // The slots are restored here before the throw, and the finally block restores
                    // them again.
                    if (num2 == 0)
                    {
                        // No records found
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[2] = dataField;
                        ReportObjects.DataField2[2] = dataField2;
                        throw new NoRecordsFoundException();
                    }

                    string[] array2 = new string[5];
                    // VarDta slots 1 to 5 are filled in the same order as the names in VarLst:
                    // date, vndnme, job, phase, task. Slot 0 is not used.
                    GlobalValues.VarDta = new string[6];
                    GlobalValues.VarLst = "taskdate[*],subsname[*],jobsname[*],phasename[*],taskname[*]";
                    text = "schsub.subnum,schsub.recnum,schsub.tsknum,rscprt^tskdte,rscprt^jobnme,rptrsc^phsnme,rscrpt^tskdsc";
                    foreach (string subLine in subLines)
                    {
                        array2 = MBString.ConvertToStringArray(subLine);
                        Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            stopped = true;
                            break;
                        }

                        // Vendor, job and task text are set once per schsub row. Job and task join
                        // the number and the name with three spaces.
                        GlobalValues.VarDta[2] = MiddleMan.GetField(cn, "actpay", "vndnme", array2[1], "recnum");
                        GlobalValues.VarDta[3] = array2[2] + "   " + MiddleMan.GetField(cn, "actrec", "jobnme", array2[2], "recnum");
                        GlobalValues.VarDta[5] = array2[3] + "   " + MiddleMan.GetField(cn, "schtsk", "tsknme", array2[3], "recnum");
                        array2[3] = MBString.Str_Num_Val(array2[3]).ToString();

                        // start writing the varible portion of the report
                        lineFields = "schlin.strdte,schlin.findte,schlin.phsnum";
                        lineSql = "Select " + lineFields + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(array2[2]).ToString() + " and schlin.tsknum = " + array2[3] + " And schlin.phsnum = " + MBString.Str_Num_Val(array2[4]).ToString();
                        ReportUtilities.Rpt_Whr_Rpt(cn, "schlin.strdte", ref Whr);
                        GlobalValues.RepSel = repSel;
                        if (Whr.Length > 0)
                        {
                            lineSql = lineSql + " And " + Whr;
                        }
                        lineSql += " Order By schlin.StrDte";

                        RowData lineRows = cn.ReadData(lineSql);
                        List<string> lines = lineRows.GetFieldData();
                        num5 = 0;
                        num6 = 0;
                        // The job number is captured before the line loop because printing the
                        // first day blanks array2[2], while later schlin rows still need it for
                        // the phase lookup.
                        string jobNumber = MBString.Str_Num_Val(array2[2]).ToString();
                        foreach (string line in lines)
                        {
                            array = MBString.ConvertToStringArray(line);
                            // A start or finish value that is not a valid date stays 0. A bad
                            // start prints nothing, as does a start later than the finish.
                            if (MBDate.MbIsDate(array[1]))
                            {
                                num5 = MBDate.Date2Num(array[1]);
                            }
                            if (MBDate.MbIsDate(array[2]))
                            {
                                num6 = MBDate.Date2Num(array[2]);
                            }
                            // lastSub persists across schsub rows, so consecutive rows with the
                            // same field 1 share one header. A footer for the previous value
                            // prints only once a header has already been started.
                            if (lastSub != array2[1])
                            {
                                if (lastSub.Length > 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[3], array2, ref Dta, ref Wdt, ref GlobalValues.RptHdr);
                                }
                                ReportUtilities.Rpt_Usg_Str(cn, "schsub.subnum,rscrpt^subnme", RptLns[1], array2, ref Dta, ref Wdt, ref GlobalValues.RptHdr);
                                lastSub = array2[1];
                            }

                            if (array[3].Length == 0)
                            {
                                GlobalValues.VarDta[4] = "0   None";
                            }
                            else
                            {
                                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                                dictionary.Add("phsnum", MBString.Str_Num_Val(array[3]).ToString());
                                dictionary.Add("recnum", jobNumber);
                                GlobalValues.VarDta[4] = array[3] + "   " + MiddleMan.GetField(cn, "jobphs", "phsnme", dictionary);
                            }

                            // Prints one line per day number. Example: start 100 and finish 102
                            // give three lines. The first shows job, phase and task; the next two
                            // show "Continued" for job and phase, a blank task, and cleared
                            // array2[2] and [3]. VarDta[3] and [5] stay changed, so later schlin
                            // rows of the same schsub row also show the job as "Continued".
                            while (MBDate.MbIsDate(array[1]) && num5 <= num6)
                            {
                                GlobalValues.VarDta[1] = MBDate.Num2Date(num5);
                                ReportUtilities.Rpt_Usg_Str(cn, text, RptLns[2], array2, ref Dta, ref Wdt, ref GlobalValues.RptHdr);
                                GlobalValues.VarDta[4] = "Continued";
                                GlobalValues.VarDta[5] = "";
                                GlobalValues.VarDta[3] = "Continued";
                                array2[2] = "";
                                array2[3] = "";
                                num5++;
                            }
                            // These are reset so that an invalid date in the next schlin row
                            // cannot reuse this row's day numbers.
                            num5 = 0;
                            num6 = 0;
                        }

                        array2 = new string[5];
                    }

                    if (!stopped)
                    {
                        ReportUtilities.Rpt_End_Rpt(cn, ref Dta);
                    }
                    ReportObjects.DataField1[2] = dataField;
                    ReportObjects.DataField2[2] = dataField2;
                }
            }
            catch (CustomErrorException x)
            {
                // Same handling as the phase report: known exceptions are logged and rethrown, and
                // any other exception is wrapped with this report's name.
                Sage.Diagnostics.Log.Exception(x, "", "");
                throw x;
            }
            catch (NoRecordsFoundException x2)
            {
                Sage.Diagnostics.Log.Exception(x2, "", "");
                throw x2;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt10010321. " + ex.Message);
            }
            finally
            {
                // As in the phase report, the flag keeps the slots from being overwritten with
                // empty strings when a failure happens before the swap.
                if (fieldsOverridden)
                {
                    ReportObjects.DataField1[2] = dataField;
                    ReportObjects.DataField2[2] = dataField2;
                }
            }
        }
        #endregion

    }
}
