using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// Generates a gantt chart of the job schdeule.
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt10010521(string[] RptLns)
        {
            // These vars need to be restored after the report is complete
            string oldDataField1 = string.Empty;
            string oldDataField2 = string.Empty;
            bool dataFieldsOverridden = false;

            string sPhase = string.Empty;       //Phase number
            string sTaskNme = string.Empty;     //Task Name
            decimal dTaskNum = 0;               //Task number
            int iStrDte = 0;                    //Start date of the current page
            int iFinDte = 0;                    //Finish date of the schedule
            int iFstDte = 0;                    //Start date of the first page
            int iTopMrg = 0;                    //Top gantt page margin
            int iGrpWdt = 0;                    //Width of gantt box
            int iGrpHgt = 0;                    //Height of gantt box
            int iGrpLft = 0;                    //Left side of gantt box
            int iTopLne = 0;                    //Current line position
            int iPgeBrk = 0;                    //Page print bottom break
            int iNotLft = 0;                    //Position for task text
            int iTxtTop = 0;                    //Text top
            int iWdtLne = 0;                    //Line Width of task
            int iTskStr = 0;                    //Task start date
            int iTskFin = 0;                    //Task finish date
            int iTskTyp = 0;                    //Task type
            int iLteFin = 0;                    //Task late finish date
            int iTskFlt = 0;                    //Task float
            int iNotWdt = 0;                    //Text width
            int iYPStr = 0;                     //Bar start position
            int iYPFin = 0;                     //Bar finish position
            int iNxtBrd = 0;                    //Next object border from right side of current text
            int iCmpStr = 0;                    //Late finish line start
            int iCmpFin = 0;                    //Late finish line finish
            int iOrgStr = 0;                    //Original Start date
            int iOrgFin = 0;                    //Original Finish date

            int iViewSize;          //Determines whether to print by day, week, biweek or month

            Color colBakCol = Color.LightGray;
            ReportPages Rpts = new ReportPages();

            try
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {

                    string ls_cSQL = GlobalValues.AllFld + StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld();

                    if (StandardReports.Rpt_Chk_Scr(ref ls_cSQL) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    using (PrintDocument pd = PrinterSetup.GetDocument())
                    {
                        StretchFormDesignComponents(ref GlobalValues.ObjDta);

                        List<int> taskType = new List<int>();
                        List<Color> taskColor = new List<Color>();

                        // Get task names and colors
                        PopulateTaskLists(connection, ref taskType, ref taskColor);

                        // Get the view size
                        iViewSize = GetViewSize();

                        // Override the default data fields so that the results are sorted and paginated correctly
                        oldDataField1 = ReportObjects.DataField1[1];
                        oldDataField2 = ReportObjects.DataField2[1];
                        // Both data fields are overridden with schlin.recnum; they must be
                        // restored through ResetDataFieldValues, which the finally block calls
                        // here.
                        dataFieldsOverridden = true;
                        ReportObjects.DataField1[1] = "schlin.recnum";
                        ReportObjects.DataField2[1] = "schlin.recnum";

                        List<string> Jobs = new List<string>();
                        List<string> Phases = new List<string>();

                        PopulateJobAndPhaseLists(connection, ref Jobs, ref Phases);

                        pd.PrintPage += ReportUtilities.PrintAllPages;

                        int iJobCount = 0;
                        string sPhaseList = string.Empty;

                        // With phases, we have to use the selection criteria
                        foreach (string sJobList in Jobs)
                        {
                            // Phases is parallel to Jobs; each entry starts with a leading comma,
                            // removed here so Str_Nxt_Str can walk the list.
                            sPhaseList = Phases[iJobCount++];
                            sPhaseList = sPhaseList.Substring(1);

                            while (sPhaseList.Length > 0)
                            {
                                // Keeps the UI responsive and lets a cancel set PrintingStopLight
                                // between phases.
                                Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                    return;

                                sPhase = StringUtilities.MBString.Str_Nxt_Str(1, ref sPhaseList, ",");

                                GetFirstAndLastDays(connection, sJobList, sPhase, ref iStrDte, ref iFinDte);

                                // The month view starts on the first of the month, the other views at the start of the week
                                if (iViewSize == 1)
                                {
                                    // Month view: the first page starts on the first day of the
                                    // month containing the schedule start.
                                    System.DateTime d = MBDate.Parse(MBDate.Num2Date(iStrDte));
                                    string sDte = MBDate.CreateDate(d.Month.ToString(), d.Year.ToString());
                                    iStrDte = MBDate.Date2Num(sDte);
                                }
                                else
                                {
                                    // Other views step back one day at a time until Num2Day
                                    // returns 0, so the first page starts on that weekday.
                                    while (MBDate.Num2Day(iStrDte) != 0)
                                    {
                                        iStrDte--;
                                    }
                                }

                                // Kept so later pages can tell they are not the first time page;
                                // task numbers and names are printed only on the first.
                                iFstDte = iStrDte;
                                GlobalValues.DspPgn = 1;
                                GlobalValues.PagRpc = 0;

                                AddNamesToRepSel(connection, sJobList, sPhase);

                                // Now get page two xpos for data fields
                                int xVal2 = GetLongestTaskName(connection, sJobList, sPhase);


                                string[] sRcd = new string[10];
                                string sTble = "schlin";
                                string sFlds = "strdte,findte,tsknum,tsknme,tsktyp,ltefin,orgstr,orgfin,tskflt";
                                string sqlSelect = "Select " + sFlds + " from " + sTble + " where recnum = " + ToSqlNumber(sJobList) + " and phsnum = " + ToSqlNumber(sPhase) + " order by linnum";
                                RowData res = connection.ReadData(sqlSelect);
                                List<string> list = res.GetFieldData();

                                // One pass of this loop produces one time slice of the chart; all
                                // tasks are drawn again on each slice.
                                while (iStrDte < iFinDte)
                                {
                                    GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                                    GlobalValues.DspPgn = 1;
                                    GlobalValues.PagRpc++;
                                    GlobalValues.RepPag = GlobalValues.PagRpc.ToString();

                                    ReportUtilities.ResetReportFile();

                                    string xval = "";
                                    ReportUtilities.Rpt_Rvw_Pge(connection, ref xval, true, 1, GlobalValues.PagRpc);

                                    List<ReportRows> pages = ReportUtilities.GetReportPages();
                                    _reportPage = pages[0];

                                    int DfltIx = ReportUtilities.Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);

                                    GanttNewPgeFmt(DfltIx, ref iTopMrg, ref iGrpHgt, ref iTopLne, iFstDte, iStrDte, ref iGrpLft, ref iGrpWdt, iViewSize, ref iPgeBrk, ref iNotLft, ref iTxtTop, ref iWdtLne);
                                    // Process it
                                    foreach (string str in list)
                                    {
                                        sRcd = MBString.ConvertToStringArray(str);

                                        // A new continuation page starts once the current line is
                                        // within 52 units of the bottom of the gantt box, leaving
                                        // room for one task row (18) plus an original-date row
                                        // (16) and the late-finish arrow below the bar.
                                        if (iTopLne > iTopMrg + iGrpHgt - 52)
                                        {
                                            GlobalValues.DspPgn = 2;
                                            GlobalValues.PagRpc++;
                                            GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                                            GlobalValues.RptPgn = 0;
                                            ReportUtilities.ResetReportFile();

                                            // Record the first page
                                            Rpts.AddPage(_reportPage, 2);
                                            
                                            xval = "";
                                            ReportUtilities.Rpt_Rvw_Pge(connection, ref xval, true, 2, GlobalValues.PagRpc);

                                            pages = ReportUtilities.GetReportPages();
                                            _reportPage = pages[0];

                                            DfltIx = ReportUtilities.Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                                            GanttNewPgeFmt(DfltIx, ref iTopMrg, ref iGrpHgt, ref iTopLne, iFstDte, iStrDte, ref iGrpLft, ref iGrpWdt, iViewSize, ref iPgeBrk, ref iNotLft, ref iTxtTop, ref iWdtLne);
                                        }

                                        dTaskNum = StringUtilities.MBString.Str_Num_Val(sRcd[3]);
                                        sTaskNme = sRcd[4];

                                        iTskStr = MBDate.Date2Num(sRcd[1]);
                                        iTskFin = MBDate.Date2Num(sRcd[2]);
                                        iTskTyp = (int)StringUtilities.MBString.Str_Num_Val(sRcd[5]);
                                        iLteFin = MBDate.Date2Num(sRcd[6]);
                                        iTskFlt = (int)StringUtilities.MBString.Str_Num_Val(sRcd[9]);

                                        if (dTaskNum > 0 && iTskStr > 0)
                                        {
                                            // Text display
                                            iNotWdt = GetTextWidth(sTaskNme);

                                            // If first, print the task number on the gantt chart
                                            if (iFstDte == iStrDte)
                                            {
                                                // The task number is placed 266 units to the left of
                                                // the gantt box.
                                                iNotLft = iGrpLft - 266;
                                                iTxtTop = iTopLne;
                                                iWdtLne = 12;
                                                GanttNewPrtObj(iWdtLne, iTxtTop, iNotLft, GlobalValues.ObjDta[DfltIx].Width, GlobalValues.ObjDta[DfltIx].Height, dTaskNum.ToString());
                                                // Task names start after the task-number column,
                                                // spaced by 1.5 times the widest name width.
                                                iNotLft += (int)(xVal2 * 1.5M);   // Add some space
                                                iTxtTop = iTopLne;

                                                // While text spans into the chart, shorten the string
                                                while ((iNotLft + iNotWdt) >= iGrpLft && sTaskNme.Length > 0)
                                                {
                                                    sTaskNme = sTaskNme.Substring(0, sTaskNme.Length - 1);
                                                    iNotWdt = GetTextWidth(sTaskNme);
                                                }

                                                GanttNewPrtObj(iWdtLne, iTxtTop, iNotLft, GlobalValues.ObjDta[DfltIx].Width, GlobalValues.ObjDta[DfltIx].Height, sTaskNme);
                                            }

                                            // The visible window runs from iStrDte for iGrpWdt /
                                            // iViewSize days, so iViewSize is the width of one
                                            // day. With iGrpWdt 840 and the week view (12), the
                                            // page covers 70 days.
                                            if (iTskStr <= iStrDte + iGrpWdt / iViewSize && iTskFin >= iStrDte)
                                            {
                                                if (iTskStr - iStrDte < 0)
                                                    iYPStr = 0;
                                                else
                                                    iYPStr = (iTskStr - iStrDte) * iViewSize;

                                                // The +1 makes the bar include the finish day
                                                // itself: a task starting and finishing on iStrDte
                                                // is one day wide, 12 units in the week view.
                                                int width = iTskFin - iStrDte + 1;

                                                // The bar is clipped at the right edge of the gantt
                                                // box; tasks running past this page are continued on
                                                // the next time page.
                                                if (width * iViewSize > iGrpWdt)
                                                    iYPFin = iGrpWdt;
                                                else
                                                    iYPFin = width * iViewSize;

                                                // IndexOf returns -1 for a task type not in the
                                                // tsktyp table, which makes the indexer throw; the
                                                // outer catch turns that into a
                                                // CustomErrorException.
                                                colBakCol = taskColor[taskType.IndexOf(iTskTyp)];
                                                // When RptCk3 is set, tasks with positive float are
                                                // drawn in Gainsboro in place of their task-type
                                                // colour.
                                                if (GlobalValues.RptCk3 != 0 && iTskFlt > 0)
                                                    colBakCol = Color.Gainsboro;

                                                // Make sure we don't go off of the page
                                                //By default, attempt to right-align text field, but ensure that it is aligned from the left if there is not enough space.
                                                int rightSideWhiteSpace = GlobalValues.ObjDta[DfltIx].Width - GlobalValues.ObjDta[DfltIx].Left - (iGrpLft + iYPFin + 6);

                                                int taskNumColumnWidth;
                                                if (rightSideWhiteSpace > 0)
                                                    taskNumColumnWidth = iNotWdt / rightSideWhiteSpace;
                                                else
                                                    taskNumColumnWidth = 1;

                                                if (taskNumColumnWidth == 0)
                                                    iNxtBrd = iGrpLft + iYPFin + 6;
                                                else
                                                {
                                                    // Move based on where the end is
                                                    iNxtBrd = iGrpLft + iYPStr - iNotWdt - 20;
                                                    // Placing the name to the left of the bar start,
                                                    // trimmed one character at a time until it clears
                                                    // the left side of the gantt box or is empty.
                                                    while (iNxtBrd <= iGrpLft && sTaskNme.Length > 0)
                                                    {
                                                        sTaskNme = sTaskNme.Substring(0, sTaskNme.Length - 1);
                                                        iNotWdt = GetTextWidth(sTaskNme);
                                                        iNxtBrd = iGrpLft + iYPStr - iNotWdt - 20;
                                                    }

                                                    // It's totally off the page, blank it out
                                                    if (iGrpLft + iYPStr > GlobalValues.ObjDta[DfltIx].Width)
                                                        sTaskNme = "";
                                                }

                                                _reportPage.Add("-*Box*-");
                                                // Bar height is 12; width is iYPFin - iYPStr, with
                                                // both measured from the left of the gantt box.
                                                _reportPage.Add(ReportUtilities.GetPropertyString(DashStyle.Solid, 1f, iGrpLft + iYPStr, iYPFin - iYPStr, iTopLne, 12, 0, Color.Black, colBakCol));
                                                _reportPage.Add("-*Text*-");
                                                _reportPage.Add("Times New Roman");
                                                _reportPage.Add(ReportUtilities.GetPropertyString(10f, Color.Black, Color.White, false, false, false, iTopLne, iNxtBrd, GlobalValues.ObjDta[DfltIx].Width, GlobalValues.ObjDta[DfltIx].Height, PageObject.eAlignment.Left));
                                                _reportPage.Add(sTaskNme);
                                                _reportPage.Add("-*Text*-");
                                            }
                                            else if (iTskStr > iFstDte + iGrpWdt / iViewSize)
                                            {
                                                // None
                                                iYPStr = iGrpWdt;
                                                iYPFin = iGrpWdt;
                                            }
                                            else if (iTskFin < iFstDte)
                                            {
                                                // None
                                                iYPStr = 0;
                                                iYPFin = 0;
                                            }

                                            // Late-finish line: drawn only when RptCk2 is set, the
                                            // late finish differs from the finish, and the span
                                            // between them overlaps this page's window.
                                            if (GlobalValues.RptCk2 != 0 && iTskFin != iLteFin && iTskFin <= iStrDte + iGrpWdt / iViewSize && iLteFin >= iStrDte)
                                            {
                                                // The line starts just after the finish day, hence
                                                // +1; a finish before the window pins it to the left
                                                // edge.
                                                int iDays = iTskFin - iStrDte + 1;
                                                if (iDays < 0)
                                                    iCmpStr = iGrpLft;
                                                else
                                                    iCmpStr = iDays * iViewSize + iGrpLft;

                                                iDays = iLteFin - iStrDte + 1;
                                                // Clipped to the right edge of the gantt box, as for
                                                // the task bar.
                                                if (iDays * iViewSize > iGrpWdt)
                                                    iCmpFin = iGrpWdt + iGrpLft;
                                                else
                                                    iCmpFin = iDays * iViewSize + iGrpLft;

                                                _reportPage.Add("-*Line*-");
                                                // Horizontal line at the bottom edge of the 12-unit
                                                // bar.
                                                _reportPage.Add(ReportUtilities.GetPropertyString(System.Drawing.Drawing2D.DashStyle.Solid, 1, iCmpStr, iCmpFin, iTopLne + 12, iTopLne + 12, Color.DarkGray));
                                                // The right part
                                                _reportPage.Add("-*Line*-");
                                                // Short diagonal stroke ending at iCmpFin, forming
                                                // an arrowhead at the late finish date.
                                                _reportPage.Add(ReportUtilities.GetPropertyString(System.Drawing.Drawing2D.DashStyle.Solid, 1, iCmpFin - 6, iCmpFin, iTopLne + 17, iTopLne + 12, Color.DarkGray));
                                            }

                                            // Original dates are shown only when RptCk1 is 1; each
                                            // task then takes an extra 16 units of height.
                                            if (GlobalValues.RptCk1 == 1)
                                            {
                                                // An empty original date leaves the value from the
                                                // previous task in place, since iOrgStr and iOrgFin
                                                // are not reset per task.
                                                if (sRcd[7] != "")
                                                    iOrgStr = MBDate.Date2Num(sRcd[7]);
                                                if (sRcd[8] != "")
                                                    iOrgFin = MBDate.Date2Num(sRcd[8]);

                                                if (iOrgStr <= iStrDte + iGrpWdt / iViewSize && iOrgFin >= iStrDte)
                                                {
                                                    int ststrt;
                                                    ststrt = iOrgStr - iStrDte;
                                                    if (ststrt < 0)
                                                        iYPStr = 0;
                                                    else
                                                        iYPStr = ststrt * iViewSize;

                                                    ststrt = iOrgFin - iStrDte + 1;
                                                    if (ststrt * iViewSize > iGrpWdt)
                                                        iYPFin = iGrpWdt;
                                                    else
                                                        iYPFin = ststrt * iViewSize;

                                                    _reportPage.Add("-*Box*-");
                                                    // The original-date bar sits 15 units below the task
                                                    // line and is 10 units high, below the main bar.
                                                    _reportPage.Add(ReportUtilities.GetPropertyString(System.Drawing.Drawing2D.DashStyle.Solid, 1f, iGrpLft + iYPStr, iYPFin - iYPStr, iTopLne + 15, 10, 0, Color.Black, colBakCol));
                                                }

                                                iTopLne = iTopLne + 16;
                                            }

                                            // Each task row advances 18 units: the 12-unit bar
                                            // plus spacing.
                                            iTopLne = iTopLne + 18;
                                        }

                                        sRcd = new string[10];
                                    }
                                    // Advance to the next time page by exactly the days one page
                                    // shows; the outer loop stops once this reaches the schedule
                                    // finish.
                                    iStrDte = iStrDte + iGrpWdt / iViewSize;

                                    ReportUtilities.ResetReportFile();
                                    GlobalValues.RptPgn = 0;

                                    Rpts.AddPage(_reportPage, 2);
                                }
                            }
                        }

                        ReportUtilities.SetReportPages(Rpts);
                    }
                }
            }
            catch (CustomErrorException e)
            {
                Sage.Diagnostics.Log.Exception(e);
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Sage.Diagnostics.Log.Exception(e);
                // This stops it after we've already printed a page
                PrintingStopLight.IsRed = true;

                // Restore data fields
                ResetDataFieldValues(oldDataField1, oldDataField2);
                throw e;
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e);
                ResetDataFieldValues(oldDataField1, oldDataField2);
                throw new CustomErrorException("Error in Rpt10010521. " + e.Message);
            }
            finally
            {
                if (dataFieldsOverridden)
                    ResetDataFieldValues(oldDataField1, oldDataField2);
            }
        }

        /// <summary>
        /// Stretches the default report designer page dimensions to fit the current printer paper size, thus enabling the report
        /// to fit on the current paper size.
        /// </summary>
        /// <param name="pageObjects">Input List of PageObject as returned from the default report design tool</param>
        private static void StretchFormDesignComponents(ref List<PageObject> pageObjects)
        {
            
            int iPaperSizeX = PrinterSetup.GetPaperSizeWidth();
            int iPaperSizeY = PrinterSetup.GetPaperSizeHeight();

            if (iPaperSizeX > 0 && iPaperSizeY > 0)
            {
                // Make sure that the paper width and height match the orientation
                if (PrinterSetup.Orientation == "P")
                {
                    // Swap if printer height < printer width
                    if (iPaperSizeX > iPaperSizeY)
                    {
                        // In portrait the paper width must be the smaller side; the swap makes X
                        // and Y follow the orientation.
                        MBNumber.Swp_Num_Int(ref iPaperSizeY, ref iPaperSizeX);
                    }
                }
                else
                {
                    // Swap if printer height > printer width
                    if (iPaperSizeY > iPaperSizeX)
                    {
                        MBNumber.Swp_Num_Int(ref iPaperSizeY, ref iPaperSizeX);
                    }
                }

                int iDfltIx = ReportUtilities.Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                int iDfltHgt = GlobalValues.ObjDta[iDfltIx].Height;
                int iDfltWdt = GlobalValues.ObjDta[iDfltIx].Width;

                // The old page width in hundredths, captured before PgeWdt is replaced below, so
                // item positions can be rescaled from it.
                int iPageWdt = (int)(GlobalValues.PgeWdt * 100);
                
                // Reset the actual value
                GlobalValues.ObjDta[iDfltIx].Width = (int)(GlobalValues.ObjDta[iDfltIx].Width * (float) (iPaperSizeX / (GlobalValues.PgeWdt * 100)));
                GlobalValues.ObjDta[iDfltIx].Height = (int)(GlobalValues.ObjDta[iDfltIx].Height * (float) (iPaperSizeY / (GlobalValues.PgeHgt * 100)));

                // Get the printer width and height
                GlobalValues.PgeWdt = (float)PrinterSetup.GetPrinterWidth() / 100;
                GlobalValues.PgeHgt = (float) PrinterSetup.GetPrinterHeight() / 100;

                // Make sure that the field width/height match the orientation
                if (PrinterSetup.Orientation == "P")
                {
                    // Swap if printer height < printer width
                    if (GlobalValues.PgeWdt > GlobalValues.PgeHgt)
                    {
                        MBNumber.Swp_Num_Sng(ref GlobalValues.PgeWdt, ref GlobalValues.PgeHgt);
                    }
                }
                else
                {
                    // Swap if printer height > printer width
                    if (GlobalValues.PgeHgt > GlobalValues.PgeWdt)
                    {
                        MBNumber.Swp_Num_Sng(ref GlobalValues.PgeWdt, ref GlobalValues.PgeHgt);
                    }
                }

                // Calcuate the deltas
                int iHgtDlt = GlobalValues.ObjDta[iDfltIx].Height - iDfltHgt;
                int iWdtDlt = GlobalValues.ObjDta[iDfltIx].Width - iDfltWdt;

                // Loop through the items and reset the start positions to match the new page dimensions.
                foreach (PageObject Item in pageObjects)
                {
                    // If this is the page item, set it to the default width and height.
                    if (Item.Type == ZalriRix.ReportManager.PageObject.eElementType.Page)
                    {
                        // The page object itself takes the scaled size and is not shifted or
                        // stretched further.
                        if (Item.Height != GlobalValues.ObjDta[iDfltIx].Height || Item.Width != GlobalValues.ObjDta[iDfltIx].Width)
                        {
                            Item.Height = GlobalValues.ObjDta[iDfltIx].Height;
                            Item.Width = GlobalValues.ObjDta[iDfltIx].Width;
                        }

                        continue;
                    }

                    // Only items below the page object's top move down by the height growth.
                    if (Item.Top > GlobalValues.ObjDta[iDfltIx].Top)
                        Item.Top += iHgtDlt;


                    // Add horizontal margin for large widths.
                    if (Item.Left > 96)
                    {
                        // Reset to % of new scale.
                        Item.Left = (int)((GlobalValues.PgeWdt * 100) * ((float)(Item.Left / (float)iPageWdt)));
                    }

                    // Add to the height and width of a box or line, as the case may be with most lines.
                    if (Item.Type == ZalriRix.ReportManager.PageObject.eElementType.Box || Item.Type == ZalriRix.ReportManager.PageObject.eElementType.Line)
                    {
                        Item.Height += iHgtDlt;
                        Item.Width += iWdtDlt;
                    }
                }
            }
        }



        /// <summary>
        /// Adds the job and phase names to the RepSel field of GlobalValues
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="job"></param>
        /// <param name="phase"></param>
        private static void AddNamesToRepSel(Connection connection, string job, string phase)
        {
            string jobName = MiddleMan.GetField(connection, "actrec", "jobnme", job, "recnum");

            Dictionary<string, string> fieldDictionary = new Dictionary<string, string>();
            fieldDictionary.Add("phsnum", phase);
            fieldDictionary.Add("recnum", job);
            string phaseName = MiddleMan.GetField(connection, "jobphs", "phsnme", fieldDictionary);

            // A phase with no name in jobphs is shown as "None".
            if (phaseName == "")
            {
                phaseName = "None";
            }
            GlobalValues.RepSel = "Job = " + job + " - " + jobName + ", Phase = " + phase + " - " + phaseName;
        }

        /// <summary>
        /// Gets the first and last days from a given job and phase
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="job"></param>
        /// <param name="phase"></param>
        /// <param name="firstDay"></param>
        /// <param name="lastDay"></param>
        private static void GetFirstAndLastDays(Connection connection, string job, string phase, ref int firstDay, ref int lastDay)
        {
            // Get the schedule start and finish dates
            Dictionary<string, string> fieldDictionary = new Dictionary<string, string>();
            fieldDictionary.Add("schphs", phase);
            fieldDictionary.Add("recnum", job);
            string startDate = MiddleMan.GetField(connection, "schedl", "strdte", fieldDictionary);
            string finishDate = MiddleMan.GetField(connection, "schedl", "findte", fieldDictionary);

            // Both schedule dates must be valid; otherwise the phase cannot be laid out and an
            // exception stops the report.
            if (MBDate.MbIsDate(startDate) && MBDate.MbIsDate(finishDate))
            {
                firstDay = MBDate.Date2Num(startDate); ;
                lastDay = MBDate.Date2Num(finishDate);
                return;
            }
            throw new Exception("The start or finish date for job#" + job + " , Phase#" + phase + " is not valid.");

        }

        /// <summary>
        /// Resets the default data field values to prevent the override from interfering with other reports
        /// </summary>
        /// <param name="text1_1"></param>
        /// <param name="text2_1"></param>
        private static void ResetDataFieldValues(string text1_1, string text2_1)
        {
            ReportObjects.DataField1[1] = text1_1;
            ReportObjects.DataField2[1] = text2_1;
        }

        /// <summary>
        /// Selects the task numbers and task colors from the database 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="taskType"></param>
        /// <param name="taskColor"></param>
        private static void PopulateTaskLists(Connection connection, ref List<int> taskType, ref List<Color> taskColor)
        {
            string sFlds = "recnum,tskclr";
            string sql  = "Select " + sFlds + " from tsktyp order by recnum";
            string[] sRcd = new string[3];
            RowData tasks = connection.ReadData(sql);

            foreach (string str in tasks.GetFieldData())
            {
                sRcd = MBString.ConvertToStringArray(str);
                taskType.Add((int)StringUtilities.MBString.Str_Num_Val(sRcd[1]));
                Color taskClr = POConvert.ToColorFromARGB(sRcd[2], '|');
                // Any colour that is not a known named colour is replaced by blue.
                if (!taskClr.IsKnownColor)
                    taskClr = Color.Blue;
                taskColor.Add(taskClr);
            }
        }

        /// <summary>
        /// Gets the view size for GlobalValues
        /// </summary>
        /// <returns></returns>
        private static int GetViewSize()
        {
            // The returned value is the width of one day on the chart: 42 for the day view, 12
            // week, 4 biweek, 1 month. Any other option uses the day view.
            switch (GlobalValues.RptOpt)
            {
                case 1:
                    return 42;

                case 2:
                    return 12;

                case 3:
                    return 4;

                case 4:
                    return 1;

                default:
                    return 42;
            }
        }

        /// <summary>
        /// Based on RepSel, populates all necessary Job and Phase 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="jobList"></param>
        /// <param name="phaseList"></param>
        private static void PopulateJobAndPhaseLists(Connection connection, ref List<string> jobList, ref List<string> phaseList)
        {
            int iJobIx = 0;
            
            string sraSel = GlobalValues.RepSel;
            string sAllFlds = "schlin.recnum,schlin.phsnum";
            string sWhrCls = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, sAllFlds, ref sWhrCls);

            // RepSel is restored because Rpt_Whr_Rpt takes it by way of GlobalValues.
            GlobalValues.RepSel = sraSel;


            string sqlSelect = "Select " + sAllFlds + " from schlin";
            if (sWhrCls.Trim().Length > 0)
                sqlSelect += " where " + sWhrCls;

            string[] sRcd = new string[3];
            RowData res = connection.ReadData(sqlSelect);
            List<string> list = res.GetFieldData();

            // No schedule lines match the selection, so the report ends with
            // NoRecordsFoundException.
            if (list.Count == 0)
            {
                throw new NoRecordsFoundException();
            }

            foreach (string str in list)
            {
                sRcd = MBString.ConvertToStringArray(str);

                // If not in list, create a list of phases
                if (!jobList.Contains(sRcd[1]))
                {
                    jobList.Add(sRcd[1]);
                    // Each phase list starts as "," so that every phase is stored as ",n," style
                    // text.
                    phaseList.Add(",");
                }

                // Get the job index
                iJobIx = jobList.IndexOf(sRcd[1]);

                // A blank phase number is treated as phase 0.
                if (sRcd[2] == "")
                    sRcd[2] = "0";

                // If not contains, add it
                if (phaseList[iJobIx].IndexOf("," + sRcd[2] + ",") == -1)
                    phaseList[iJobIx] = phaseList[iJobIx] + sRcd[2] + ",";
            }
        }

        /// <summary>
        /// Gets the width of the longest task number
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="job"></param>
        /// <param name="phase"></param>
        /// <returns></returns>
        private static int GetLongestTaskName(Connection connection, string job, string phase)
        {
            int iNotWdt = 0;
            int iNotMax = 0;
            string[] sRcd = new string[3];
            string sFlds = "tsknum,tsknme";

            string sqlSelect = "select " + sFlds + " from schlin where recnum = " + ToSqlNumber(job) + " and phsnum = " + ToSqlNumber(phase);
            RowData res = connection.ReadData(sqlSelect);
            List<string> list = res.GetFieldData();

            foreach (String str2 in list)
            {
                sRcd = MBString.ConvertToStringArray(str2);
                iNotWdt = GetTextWidth(sRcd[1]);
                if (iNotWdt > iNotMax)
                    iNotMax = iNotWdt;
            }
            return iNotMax;
        }

        /// <summary>
        /// Gets the text width of the text, assuming Times New Roman 10 point font
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static int GetTextWidth(string text)
        {
            int width = 0;

            // A graphics context is created once from a hidden form and reused for all text
            // measurement.
            if (_graphics == null)
            {
                Form form = new Form();
                _graphics = form.CreateGraphics();
            }

            using (Font drawFont = new Font("Times New Roman", 10))
            {
                width = (int)_graphics.MeasureString(text, drawFont, new PointF(0, 0), _strFormat).Width;
            }

            return width;
        }

        /// <summary>
        /// Formats a numeric key value for use in a SQL statement
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToSqlNumber(string value)
        {
            // Converted through a numeric value so that only a number, in invariant format, goes
            // into the SQL text.
            return MBString.Str_Num_Val(value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns tasks by phase by job
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt10010721(string[] RptLns)
        {
            Rpt10010721(RptLns, null);
        }
    }
}
