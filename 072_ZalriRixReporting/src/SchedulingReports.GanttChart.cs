/*
 * Builds a paginated Gantt chart report of scheduled tasks, with one run of pages for each job and
 * phase that the report's selection picks from schlin. Rpt10010521 first checks the report screen
 * and scales the design objects in GlobalValues.ObjDta to the paper. It then loads the task-type
 * colors and the distinct job/phase pairs. For each pair it reads the schedule's start and finish
 * days and walks that range in page-wide slices, reading the phase's task rows again for every
 * slice and appending tagged Box, Text and Line entries to _reportPage. Finished pages collect in
 * a ReportPages list handed to ReportUtilities.SetReportPages at the end, while the helpers share
 * static state such as _graphics and the GlobalValues page counters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// A .Net translation of the legacy SchedulingReports.cs file
    /// </summary>
    public partial class SchedulingReports
    {
        #region Rpt10010521
        /// <summary>
        /// Gantt Chart Report
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt10010521( string[] RptLns )
        {
            string                                  strOrgDat1 = string.Empty;
            string                                  strOrgDat2 = string.Empty;
            string                                  strPhs = string.Empty;
            string                                  strTskNam = string.Empty;
            string                                  strQryDbn = string.Empty;
            string                                  strPrtFlg = string.Empty;
            decimal                                 decTskDur = 0;
            // First day shown on the first page of the current job/phase; comparing it with
            // intDayTop tells whether the page being drawn still starts at the phase's first day,
            // which decides whether the number and name columns are printed.
            int                                     intOldRec = 0;
            int                                     intTskIdx = 0;
            int                                     intTaskDtl = 0;
            int                                     intTaskHgt = 0;
            // Day numbers from MBDate.Date2Num: intDayTop is the first day on the current page and
            // moves right one page width at a time until it reaches intDayBot, the phase's finish
            // day.
            int                                     intDayTop = 0;
            int                                     intDayBot = 0;
            // Vertical position of the row being drawn; it grows by 18 for each task row, plus 16
            // more when the original-schedule bar is shown.
            int                                     intDayRph = 0;
            int                                     intMaxNam = 0;
            int                                     intTaskLft = 0;
            int                                     intTaskTop = 0;
            int                                     intTxtLgh = 0;
            int                                     intTskSdt = 0;
            int                                     intTskEdt = 0;
            int                                     intRecNum = 0;
            int                                     intOrgSdt = 0;
            int                                     intOrgEdt = 0;
            int                                     intTypNum = 0;
            int                                     intOrgStr = 0;
            int                                     intOrgFin = 0;
            int                                     intBgnLft = 0;
            int                                     intBotOfs = 0;
            int                                     intRptWdt = 0;
            int                                     intRcdNum = 0;
            int                                     intTxtLft = 0;
            int                                     intTxtWdt = 0;
            int                                     intVertOfs = 0;
            int                                     intHorzOfs = 0;
            int                                     intObjHgt = 0;
            int                                     intTests = 0;
            int                                     intPosTxt = 0;
            Color                                   clrProBar = Color.LightGray;
            // Parallel lists filled by PopulateTaskLists: the color at position i belongs to the
            // task type number at position i.
            List<int>                               intTskTyp = new List<int>();
            List<Color>                             colTskCol = new List<Color>();
            // Parallel lists filled by PopulateJobAndPhaseLists: colPhsLst[i] holds the
            // comma-wrapped phase numbers for job colJobLst[i].
            List<string>                            colJobLst = new List<string>();
            List<string>                            colPhsLst = new List<string>();
            // Gathers every finished page for all jobs and phases; it is published once, after all
            // loops end.
            ReportPages                             reportPages = new ReportPages();

            try
            {
                // - - - - - - - - - - - - - Rpt3102sd initializes as follows:
                string strInpFld = GlobalValues.AllFld + StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld();
                // A result of -1 stops the report before any shared state below is changed, so
                // there is nothing to restore here.
                if ( StandardReports.Rpt_Chk_Scr( ref strInpFld ) == -1 )
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                PrintDocument printDoc = PrinterSetup.GetDocument();

                // Must run before any layout reads ObjDta, because it rescales the detail box and
                // shifts the other design objects to the current paper.
                StretchFormDesignComponents( ref GlobalValues.ObjDta );
                PopulateTaskLists( ref intTskTyp, ref colTskCol );
                // Width of one day on the chart; GetViewSize never returns zero, which the many
                // divisions by intBoxVal below rely on.
                int intBoxVal = GetViewSize();

                // - - - - - - - - - - - - - Set up user controlled parameters in the java program
                int intUsrSdt = MBDate.Date2Num( MBDate.CurDte() );
                // Both first data fields are pointed at schlin.recnum for this report; the
                // original values are kept so the catch blocks can put them back.
                strOrgDat1 = ReportObjects.DataField1[1];
                strOrgDat2 = ReportObjects.DataField2[1];
                ReportObjects.DataField1[1] = "schlin.recnum";
                ReportObjects.DataField2[1] = "schlin.recnum";

                // - - - - - - - - - - - - - Set up variables for Rpt10022
                PopulateJobAndPhaseLists( ref colJobLst, ref colPhsLst );

                // - - - - - - - - - - - -  - Rpt10010521 initializes as follows:
                printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
                // jx walks colPhsLst in step with colJobLst, so each job gets its own phase
                // string.
                int jx = 0;
                string strJbcJst = string.Empty;
                foreach ( string strJbcVal in colJobLst )
                {
                    strJbcJst = colPhsLst[jx++];
                    // Drops the leading comma, so a stored ",1,2," becomes "1,2," for the phase
                    // loop.
                    strJbcJst = strJbcJst.Substring( 1 );

                    // The loop ends only once Str_Nxt_Str has consumed the whole list through its
                    // ref argument.
                    while ( strJbcJst.Length > 0 )
                    {
                        // Lets the UI process events so a stop request can set PrintingStopLight
                        // between phases.
                        Application.DoEvents();
                        if ( PrintingStopLight.IsRed )
                            return;

                        strPhs = MBString.Str_Nxt_Str( 1, ref strJbcJst, "," );
                        GetFirstAndLastDays( strJbcVal, strPhs, ref intDayTop, ref intDayBot );
                        // Moves the first day back until Num2Day returns 0, so every phase's pages
                        // start on that same day boundary; intDayBot is left unchanged.
                        for ( ; (int)MBDate.Num2Day( intDayTop ) != 0; intDayTop-- ) { ; }
                        intOldRec = intDayTop;
                        // Page counters restart for each job/phase.
                        GlobalValues.DspPgn = 1;
                        GlobalValues.PagRpc = 0;

                        AddNamesToRepSel( strJbcVal, strPhs );
                        // Widest rendered tsknum among this phase's rows; the name column starts
                        // 1.5 times this width to the right of the number column.
                        int intTasWth = GetLongestTaskName( strJbcVal, strPhs );

                        // - - - - - - - - - - - - - Set up variables for Rpt10001
                        string[] strBndLne = new string [10];
                        string strRptNam = "schlin";
                        // Query fields land in strBndLne 1-based in this order: [1] strdte, [2]
                        // findte, [3] tsknum, [4] tsknme, [5] tsktyp, [6] ltefin, [7] orgstr, [8]
                        // orgfin, [9] tskflt.
                        string strFldLst = "strdte,findte,tsknum,tsknme,tsktyp,ltefin,orgstr,orgfin,tskflt";
                        GlobalValues.RptSql = "Select " + strFldLst + " from " + strRptNam + " where recnum =" + strJbcVal + " and phsnum =" + strPhs + " order by linnum";

                        strQryDbn = string.Empty;
                        // Builds the row set named in strQryDbn; it is read again from its first
                        // row for every page of this phase and deleted only after the phase's last
                        // page.
                        CBFunctions.Dbs_Qry_Fil( "T", 0, DataFunctions.GetDataPath(), ref strRptNam, 
                            ref GlobalValues.RptSql, ref strFldLst, ref strQryDbn );

                        // Each pass draws one page covering the next intTaskDtl / intBoxVal days;
                        // when the adjusted first day is not before the finish day, no page is
                        // produced.
                        while ( intDayTop < intDayBot ) // - - - - - - - - Loop for each page of the report
                        {
                            // PagRpc counts the phase's pages, overflow pages included, and RepPag
                            // carries that count as text.
                            GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                            GlobalValues.DspPgn = 1;
                            GlobalValues.PagRpc++;
                            GlobalValues.RepPag = GlobalValues.PagRpc.ToString();

                            // - - - - - - - - - - - - - Sets up for new Page
                            ReportUtilities.ResetReportFile();
                            strPrtFlg = "";
                            // Flag 1 requests the first-page layout; the overflow pages below pass
                            // 2.
                            ReportUtilities.Rpt_Rvw_Pge( ref strPrtFlg, true, 1, GlobalValues.PagRpc );

                            List<ReportRows> rowsOfPgs = ReportUtilities.GetReportPages();
                            _reportPage = rowsOfPgs[0];
                            // Index in ObjDta of the detail box whose Width and Height bound the
                            // text drawn on this page.
                            intRecNum = ReportUtilities.Rpt_Fnd_Det( GlobalValues.DspPgn, GlobalValues.ObjDta );

                            // Receives the chart geometry for the new page through its ref
                            // arguments, among them intTaskTop, intTaskHgt, intTaskLft, intTaskDtl
                            // and the row position intDayRph.
                            GanttNewPgeFmt( intRecNum, ref intTaskTop, ref intTaskHgt, ref intDayRph, intOldRec, intDayTop,
                                ref intTaskLft, ref intTaskDtl, intBoxVal, ref intOrgStr, ref intHorzOfs, ref intVertOfs,
                                ref intObjHgt, ref intOrgFin );

                            // Returns nonzero while a row was read into strBndLne; zero ends the
                            // row loop.
                            intMaxNam = DataFunctions.Dbs_Fst_Fil( strQryDbn, out intRcdNum, strBndLne );
                            while ( intMaxNam != 0 ) // - - - - - - - - Loop for each line of the report
                            {
                                // When the next row would come within 52 units of the chart's
                                // bottom, the current page is stored and a continuation page with
                                // the second-page layout starts for the same date range.
                                if ( intDayRph > intTaskTop + intTaskHgt - 52 )
                                {
                                    GlobalValues.DspPgn = 2;
                                    GlobalValues.PagRpc++;
                                    GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                                    GlobalValues.RptPgn = 0;

                                    ReportUtilities.ResetReportFile();

                                    reportPages.AddPage( _reportPage, 2 );

                                    strPrtFlg = "";
                                    ReportUtilities.Rpt_Rvw_Pge( ref strPrtFlg, true, 2, GlobalValues.PagRpc );
                                    rowsOfPgs = ReportUtilities.GetReportPages();
                                    _reportPage = rowsOfPgs[0];
                                    intRecNum = ReportUtilities.Rpt_Fnd_Det( GlobalValues.DspPgn, GlobalValues.ObjDta );
                                    GanttNewPgeFmt( intRecNum, ref intTaskTop, ref intTaskHgt, ref intDayRph, intOldRec, intDayTop,
                                        ref intTaskLft, ref intTaskDtl, intBoxVal, ref intOrgStr, ref intHorzOfs, ref intVertOfs,
                                        ref intObjHgt, ref intOrgFin );
                                }

                                // - - - - - - - - - - - - - Set up Fld data
                                decTskDur = MBString.Str_Num_Val( strBndLne[ 3 ] );
                                strTskNam = strBndLne[ 4 ];
                                intTskSdt = MBDate.Date2Num( strBndLne[ 1 ] );
                                intTskEdt = MBDate.Date2Num( strBndLne[ 2 ] );
                                // tsktyp selects the bar color, ltefin is the target day of the
                                // linking line, and tskflt decides the gray bar option.
                                intTskIdx = (int) MBString.Str_Num_Val( strBndLne[ 5 ] );
                                intPosTxt = MBDate.Date2Num( strBndLne[ 6 ] );
                                intTypNum = (int) MBString.Str_Num_Val( strBndLne[ 9 ] );

                                // decTskDur holds the parsed tsknum field; a row is drawn only
                                // when it is positive and its start date gives a positive day
                                // number.
                                if ( decTskDur > 0 && intTskSdt > 0 )
                                {
                                    intTxtLgh = GetTextWidth( strTskNam );

                                    // - - - - - - Prints task duration
                                    if ( intOldRec == intDayTop )
                                    {
                                        // The number and name columns print only on pages whose
                                        // left edge is still the phase's first day, starting 266
                                        // units left of the chart area.
                                        intHorzOfs = intTaskLft - 266;
                                        intVertOfs = intDayRph;
                                        intObjHgt = 12;
                                        GanttNewPrtObj( intObjHgt, intVertOfs, intHorzOfs, GlobalValues.ObjDta[ intRecNum ].Width, GlobalValues.ObjDta[ intRecNum ].Height, decTskDur.ToString() );

                                        // Example: a widest number of 20 puts the name 30 units to
                                        // the right of the number.
                                        intHorzOfs = intHorzOfs + (int)( (decimal)intTasWth * 1.5M );
                                        intVertOfs = intDayRph;

                                        // Trims the name one character at a time until it ends
                                        // before the chart area, or until it is empty.
                                        while ( intHorzOfs + intTxtLgh >= intTaskLft &&
                                            strTskNam.Length > 0 )
                                        {
                                            strTskNam = strTskNam.Substring( 0, strTskNam.Length - 1 );
                                            intTxtLgh = GetTextWidth( strTskNam );
                                        }

                                        GanttNewPrtObj( intObjHgt, intVertOfs, intHorzOfs, GlobalValues.ObjDta[ intRecNum ].Width, GlobalValues.ObjDta[ intRecNum ].Height, strTskNam );
                                    }

                                    // - - - - - - Prints binding lines
                                    if ( intTskSdt <= intDayTop + intTaskDtl / intBoxVal && intTskEdt >= intDayTop )
                                    {
                                        // Reached when the task overlaps the visible days
                                        // intDayTop through intDayTop + intTaskDtl / intBoxVal.
                                        // The bar span is clamped to the chart: with intBoxVal 12,
                                        // intDayTop 100, start 103 and end 105, intBgnLft is 36
                                        // and intBotOfs 72, a bar 36 wide covering three days.
                                        intBgnLft = ( intTskSdt - intDayTop ) * intBoxVal;
                                        if ( intTskSdt - intDayTop < 0 ) { intBgnLft = 0; }
                                        intBotOfs = ( intTskEdt - intDayTop + 1 ) * intBoxVal;
                                        if ( intBotOfs > intTaskDtl ) { intBotOfs = intTaskDtl; }

                                        // IndexOf returns -1 for a task type missing from tsktyp,
                                        // and the list indexer then throws; the general catch
                                        // turns that into a CustomErrorException.
                                        clrProBar = colTskCol[ intTskTyp.IndexOf( intTskIdx ) ];

                                        // With option RptCk3 set, rows whose tskflt is above zero
                                        // are drawn in Gainsboro instead of their type color.
                                        if ( GlobalValues.RptCk3 != 0 && intTypNum > 0 )
                                            clrProBar = System.Drawing.Color.Gainsboro;

                                        // Space left to the right of the bar: the detail box's
                                        // Width less its Left, less the bar's right end and a
                                        // 6-unit gap.
                                        intRptWdt = GlobalValues.ObjDta[ intRecNum ].Width - GlobalValues.ObjDta[ intRecNum ].Left;
                                        intRptWdt -= ( intTaskLft + intBotOfs + 6 );

                                        // intTests is 0 only when the name is narrower than that
                                        // space, which puts the label right of the bar; a space of
                                        // zero or less forces the left-hand placement.
                                        if ( intRptWdt > 0 )
                                            intTests = intTxtLgh / intRptWdt;
                                        else
                                            intTests = 1;
                                        if ( intTests == 0 )
                                            intTxtLft = intTaskLft + intBotOfs + 6;
                                        else
                                        {
                                            // Otherwise the name ends 20 units left of the bar's
                                            // start and is trimmed until it begins right of
                                            // intTaskLft; a bar starting past the box's Width gets
                                            // no label.
                                            intTxtLft = intTaskLft + intBgnLft - intTxtLgh - 20;
                                            while ( intTxtLft <= intTaskLft && strTskNam.Length > 0 )
                                            {
                                                strTskNam = strTskNam.Substring( 0, strTskNam.Length - 1 );
                                                intTxtLgh = GetTextWidth( strTskNam );
                                                intTxtLft = intTaskLft + intBgnLft - intTxtLgh - 20;
                                            }
                                            if ( intTaskLft + intBgnLft > GlobalValues.ObjDta[ intRecNum ].Width ) { strTskNam = ""; }
                                        }

                                        // Each drawing item is a tag string followed by its
                                        // property string; text items also carry a font name, the
                                        // text and a closing tag.
                                        _reportPage.Add( "-*Box*-" );
                                        _reportPage.Add( ReportUtilities.GetPropertyString( DashStyle.Solid, 1,
                                            intTaskLft + intBgnLft, intBotOfs - intBgnLft, intDayRph, 12, 0,
                                            Color.Black, clrProBar ) );

                                        // - - - - - - Prints Text
                                        _reportPage.Add( "-*Text*-" );
                                        // Uses the same font and size GetTextWidth measures with,
                                        // so the trimming above matches what is printed.
                                        _reportPage.Add( "Times New Roman" );
                                        _reportPage.Add( ReportUtilities.GetPropertyString( 10, Color.Black,
                                            Color.White, false, false, false, intDayRph, intTxtLft,
                                            GlobalValues.ObjDta[ intRecNum ].Width, GlobalValues.ObjDta[ intRecNum ].Height,
                                            PageObject.eAlignment.LEFT ) );
                                        _reportPage.Add( strTskNam );
                                        _reportPage.Add( "-*Text*-" );
                                    }
                                    else if ( intTskSdt > intOldRec + intTaskDtl / intBoxVal )
                                    {
                                        intBgnLft = intTaskDtl;
                                        intBotOfs = intTaskDtl;
                                    }
                                    else if ( intTskEdt < intOldRec )
                                    {
                                        intBgnLft = 0;
                                        intBotOfs = 0;
                                    }


                                    // - - - - - - Prints linking lines
                                    if ( GlobalValues.RptCk2 != 0 && intTskEdt != intPosTxt && intTskEdt <= intDayTop + intTaskDtl / intBoxVal && intPosTxt >= intDayTop )
                                    {
                                        // With option RptCk2 set and the task's end differing from
                                        // ltefin, a horizontal connector runs from the task's end
                                        // to its ltefin day along the bar's lower edge, its far
                                        // end clamped to the chart's right edge.
                                        intTests = intTskEdt - intDayTop + 1;
                                        if ( intTests < 0 )
                                            intTxtLft = 0;
                                        else
                                            intTxtLft = ( intTests * intBoxVal ) + intTaskLft;
                                        intTests = intPosTxt - intDayTop + 1;
                                        if ( intTests * intBoxVal > intTaskDtl + intTaskLft )
                                            intTxtWdt = intTaskDtl + intTaskLft;
                                        else
                                            intTxtWdt = ( intTests * intBoxVal ) + intTaskLft;
                                        _reportPage.Add( "-*Line*-" );
                                        _reportPage.Add( ReportUtilities.GetPropertyString( DashStyle.Solid, 1, intTxtLft,
                                            intTxtWdt, intDayRph + 12, intDayRph + 12, Color.DarkGray ) );
                                        _reportPage.Add( "-*Line*-" );
                                        // A short diagonal stroke ending at the connector's right
                                        // end marks its direction.
                                        _reportPage.Add( ReportUtilities.GetPropertyString( DashStyle.Solid, 1, intTxtWdt - 6,
                                            intTxtWdt, intDayRph + 17, intDayRph + 12, Color.DarkGray ) );
                                    }

                                    // - - - - - - Prints task, 3
                                    if ( GlobalValues.RptCk1 == 1 )
                                    {
                                        // With RptCk1 set to 1, a thinner bar for the original
                                        // start and finish (orgstr, orgfin) is drawn 15 units
                                        // below the task bar, using the same clamping as the main
                                        // bar.
                                        if ( strBndLne[7] != "" )
                                            intOrgSdt = MBDate.Date2Num( strBndLne[7] );
                                        if ( strBndLne[8] != "" )
                                            intOrgEdt = MBDate.Date2Num( strBndLne[8] );

                                        if ( intOrgSdt <= intDayTop + intTaskDtl / intBoxVal && intOrgEdt >= intDayTop )
                                        {
                                            intTests = intOrgSdt - intDayTop;
                                            if ( intTests < 0 )
                                                intBgnLft = 0;
                                            else
                                                intBgnLft = intTests * intBoxVal;
                                            intTests = intOrgEdt - intDayTop + 1;
                                            if ( intTests * intBoxVal > intTaskDtl )
                                                intBotOfs = intTaskDtl;
                                            else
                                                intBotOfs = intTests * intBoxVal;

                                            _reportPage.Add( "-*Box*-" );
                                            _reportPage.Add( ReportUtilities.GetPropertyString( DashStyle.Solid, 1,
                                                intTaskLft + intBgnLft, intBotOfs - intBgnLft, intDayRph + 15, 10, 0,
                                                Color.Black, clrProBar ) );
                                        }

                                        // Makes room for the second bar whether or not it fell on
                                        // this page.
                                        intDayRph = intDayRph + 16;
                                    }

                                    // - - - - - - Font Title offset
                                    intDayRph = intDayRph + 18;
                                }

                                // A fresh array is passed, so the next read starts from an empty
                                // array.
                                strBndLne = new string[10];
                                // The row set stays available: the next page reads it again from
                                // its first row.
                                intMaxNam = DataFunctions.Dbs_Nxt_NoKil( strQryDbn, intRcdNum, ref strBndLne );
                            }

                            // - - - - - - - - - - - - - Routines to initialize for the next page
                            intDayTop = intDayTop + ( intTaskDtl / intBoxVal );
                            // The preceding step moved intDayTop right by one page of days, for
                            // example 840 / 12 = 70 days. The finished page is stored here and the
                            // next pass starts a fresh one.
                            ReportUtilities.ResetReportFile();
                            GlobalValues.RptPgn = 0;
                            reportPages.AddPage( _reportPage, 2 );
                        }
                        // - - - - - - - - - - - Close routines after report has finished for a job/phase
                        DataFunctions.Delete( strQryDbn );
                    }
                }
                // - - - - - - - - - - - Close routines after the entire report has finished
                ReportUtilities.SetReportPages( reportPages );
            }
            catch ( CustomErrorException ex )
            {
                // Errors already wrapped by this report go up unchanged.
                throw ex; //just pass this along, we want the DBLD to know about it
            }
            catch ( NoRecordsFoundException exc )
            {
                // No matching rows: signals a stop, restores the data fields changed earlier and
                // rethrows.
                PrintingStopLight.IsRed = true;
                ResetDataFieldValues( strOrgDat1, strOrgDat2 );
                throw exc;
            }
            catch ( Exception e )
            {
                // Any other failure, such as an invalid schedule date, restores the data fields
                // and is rethrown wrapped, with the report's name in the message.
                ResetDataFieldValues( strOrgDat1, strOrgDat2 );
                throw new CustomErrorException( "Error in Rpt10010521. " + e.Message );
            }
        }
        /// <summary>
        /// Rescales the report design to the selected paper, and does nothing when either paper
        /// dimension is not positive. The detail box is resized by the paper's change, the
        /// printable size is reset from the printer, and the other design objects are moved or
        /// grown by the detail box's change.
        /// </summary>
        private static void StretchFormDesignComponents( ref List<PageObject> pageObjects )
        {
            // - - - - - - - - - - - - Setup Pageconstants
            int pgeWth = PrinterSetup.GetPaperSizeWidth();
            int pgeHgt = PrinterSetup.GetPaperSizeHeight();

            //adjust the paper height and width to be orientation specific
            if ( pgeWth > 0 && pgeHgt > 0 )
            {
                // Orients the paper: portrait keeps width no greater than height, and any other
                // setting keeps height no greater than width.
                if ( PrinterSetup.Orientation == "P" )
                {
                    if ( pgeWth > pgeHgt )
                    {
                        MBNumber.Swp_Num_Int( ref pgeHgt, ref pgeWth );
                    }
                }
                else
                {
                    if ( pgeHgt > pgeWth )
                    {
                        MBNumber.Swp_Num_Int( ref pgeHgt, ref pgeWth );
                    }
                }

                // - - - - - - - - - - - - Rpt10001 initializes as follows:
                int intRecNum = ReportUtilities.Rpt_Fnd_Det( GlobalValues.DspPgn, GlobalValues.ObjDta );
                // The detail box's Width and Height before scaling, and the old page width in the
                // same units, are kept for the offsets and ratios below.
                int intOrigTop = GlobalValues.ObjDta[ intRecNum ].Height;
                int intOrigLeft = GlobalValues.ObjDta[ intRecNum ].Width;
                int intOrigPageWth = (int)( GlobalValues.PgeWdt * 100F );

                //update the object list so that we don't lose the master report box measurements
                GlobalValues.ObjDta[ intRecNum ].Width = (int)( GlobalValues.ObjDta[ intRecNum ].Width *
                    ( pgeWth / ( GlobalValues.PgeWdt * 100F ) ) );
                // Example: PgeWdt 8.5 and a paper width of 1100 scale a Width of 850 by 1100 / 850
                // to 1100; height uses the same rule. Dividing the int paper size by a float
                // avoids integer division.
                GlobalValues.ObjDta[ intRecNum ].Height = (int)( GlobalValues.ObjDta[ intRecNum ].Height *
                    ( pgeHgt / ( GlobalValues.PgeHgt * 100F ) ) );

                //now reset the printable area based on the printer constraints
                GlobalValues.PgeWdt = PrinterSetup.GetPrinterWidth() / 100F;
                // The printable area is then taken from the printer, divided by 100 to match
                // PgeWdt and PgeHgt, and oriented like the paper.
                GlobalValues.PgeHgt = PrinterSetup.GetPrinterHeight() / 100F;

                if ( PrinterSetup.Orientation == "P" )
                {
                    if ( GlobalValues.PgeWdt > GlobalValues.PgeHgt )
                    {
                        MBNumber.Swp_Num_Sng( ref GlobalValues.PgeWdt, ref GlobalValues.PgeHgt );
                    }
                }
                else
                {
                    if ( GlobalValues.PgeHgt > GlobalValues.PgeWdt )
                    {
                        MBNumber.Swp_Num_Sng( ref GlobalValues.PgeWdt, ref GlobalValues.PgeHgt );
                    }
                }

                // How far the detail box grew in each direction; the loop below applies these
                // offsets to the other objects.
                int offSetTop = GlobalValues.ObjDta[ intRecNum ].Height - intOrigTop;
                int offSetLeft = GlobalValues.ObjDta[ intRecNum ].Width - intOrigLeft;

                // pageObjects is GlobalValues.ObjDta itself, passed by ref, so these changes are
                // what the page layout later reads.
                foreach ( PageObject pageObject in pageObjects )
                {
                    if ( pageObject.Type == PageObject.eElementType.BOX )
                    {
                        // Every box, the detail box included, takes the detail box's new size.
                        if ( pageObject.Height != GlobalValues.ObjDta[ intRecNum ].Height ||
                            pageObject.Width != GlobalValues.ObjDta[ intRecNum ].Width )
                        {
                            //adjust the master report border
                            pageObject.Height = GlobalValues.ObjDta[ intRecNum ].Height;
                            pageObject.Width = GlobalValues.ObjDta[ intRecNum ].Width;
                        }
                    }
                    else
                    {
                        // Objects placed below the detail box's top move down by the height
                        // growth.
                        if ( pageObject.Top > GlobalValues.ObjDta[ intRecNum ].Top )
                        {
                            pageObject.Top += offSetTop;
                        }

                        // Objects with Left above 96 keep their relative position on the new page
                        // width: a Left of 425 on an old width of 850 becomes 550 on a width of
                        // 1100.
                        if ( pageObject.Left > 96 )
                        {
                            pageObject.Left = (int)( GlobalValues.PgeWdt * 100F * ( (float)pageObject.Left / (float)intOrigPageWth ) );
                        }

                        if ( pageObject.Type == PageObject.eElementType.TEXT ||
                            pageObject.Type == PageObject.eElementType.LINE )
                        {
                            // Text and line objects also grow by the detail box's change in each
                            // dimension.
                            pageObject.Height += offSetTop;

                            pageObject.Width += offSetLeft;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets GlobalValues.RepSel to the selection text for this job and phase, such as "Job = 12
        /// - name, Phase = 3 - name", looking the names up in actrec and jobphs.
        /// </summary>
        private static void AddNamesToRepSel( string job, string phase )
        {
            string strCurDbn = DataFunctions.GetDataPath();
            string strJobNme = CBFunctions.Dbs_Get_Fld( strCurDbn, "actrec", "jobnme", job, "recnum" );

            // jobphs and schedl are looked up by the phase and then the job, each padded with
            // spaces to 10 characters.
            string strKeyIdx = MBString.Str_Pad_Str( phase, " ", 10 ) + MBString.Str_Pad_Str( job, " ", 10 );
            string strPhaNme =  CBFunctions.Dbs_Get_Fld( strCurDbn, "jobphs", "phsnme", strKeyIdx, "phsidx" );

            // A phase with no stored name is labelled None.
            if ( strPhaNme == "" ) { strPhaNme = "None"; }
            GlobalValues.RepSel = "Job = " + job + " - " + strJobNme + ", Phase = " + phase + " - " + strPhaNme;
        }
        /// <summary>
        /// Reads the phase's schedule start and finish from schedl as day numbers. A missing or
        /// invalid date throws, and Rpt10010521 wraps that as a CustomErrorException.
        /// </summary>
        private static void GetFirstAndLastDays(string job, string phase, ref int firstDay, ref int lastDay )
        {
            string strCurDbn = DataFunctions.GetDataPath();
            string strKeyIdx = MBString.Str_Pad_Str( phase, " ", 10 ) + MBString.Str_Pad_Str( job, " ", 10 );
            string strSdtVal = CBFunctions.Dbs_Get_Fld( strCurDbn, "schedl", "strdte", strKeyIdx, "phsidx" );
            string strEdtVal = CBFunctions.Dbs_Get_Fld( strCurDbn, "schedl", "findte", strKeyIdx, "phsidx" );

            if ( MBDate.MbIsDate( strSdtVal ) && MBDate.MbIsDate( strEdtVal ) )
            {
                firstDay = MBDate.Date2Num( strSdtVal );
                lastDay = MBDate.Date2Num( strEdtVal );
                return;
            }
            throw new Exception( "The start or finish date for job#" + job + " , Phase#" + phase + " is not valid." );
        }
        /// <summary>
        /// Puts back the two data field values saved at the start of Rpt10010521.
        /// </summary>
        private static void ResetDataFieldValues( string text1_1, string text2_1 )
        {
            ReportObjects.DataField1[ 1 ] = text1_1;
            ReportObjects.DataField2[ 1 ] = text2_1;
        }
        /// <summary>
        /// Fills parallel lists of task type numbers and colors from tsktyp, in recnum order.
        /// </summary>
        private static void PopulateTaskLists( ref List<int> taskType, ref List<Color> taskColor )
        {
            int intQryIdx = 0;
            int intRecNum = 0;

            string strCurDbn = DataFunctions.GetDataPath();
            string strFldLst = "recnum,tskclr";
            string strSqlCmd = "Select " + strFldLst + " from tsktyp order by recnum";
            int[] intSrtTyp = new int[ 2 ];
            string[] strTmpArr = new string[ 3 ];
            string[] strSrtTmp = new string[ 2 ];
            
            // Rows are read 1-based into strTmpArr, with [1] recnum and [2] tskclr; a zero return
            // means no more rows.
            int intRtnVal = CBFunctions.Dbs_Opn_Qry( 0, strCurDbn, strSqlCmd, strTmpArr, ref strFldLst, ref intQryIdx, ref intSrtTyp, ref strSrtTmp, ref intRecNum );

            while ( intRtnVal != 0 )
            {
                taskType.Add( (int)MBString.Str_Num_Val( strTmpArr[ 1 ] ) );
                Color taskNum = POConvert.ToColorFromARGB( strTmpArr[ 2 ], '|' );
                // A color that does not report IsKnownColor falls back to Blue.
                if ( !taskNum.IsKnownColor )
                    taskNum = Color.Blue;
                taskColor.Add( taskNum );
                intRtnVal = CBFunctions.Dbs_Nxt_Qry( 0, strTmpArr, strFldLst, intQryIdx, intSrtTyp, strSrtTmp );
            }
            CBFunctions.Dbs_Cls_Qry( ref intQryIdx, strSrtTmp );
        }
        /// <summary>
        /// Maps the view option to the width of one day on the chart: 1 gives 42, 2 gives 12, 3
        /// gives 4, 4 gives 1, and any other value falls back to 42.
        /// </summary>
        private static int GetViewSize()
        {
            switch ( GlobalValues.RptOpt )
            {
                case 1:
                    return 42;
                case 2:
                    return 12;
                case 3:
                    return 4;
                case 4:
                    return 1;
            }
            return 42;
        }
        /// <summary>
        /// Collects the distinct jobs in the schlin rows matching the report's selection, in order
        /// of first appearance, and for each job a comma-wrapped list of its distinct phases.
        /// </summary>
        private static void PopulateJobAndPhaseLists( ref List<string> jobList, ref List<string> phaseList )
        {
            int intQryIdx = 0;
            int intReser = 0;

            string strCurDbn = DataFunctions.GetDataPath();
            // RepSel is saved before Rpt_Whr_Rpt builds the where clause and restored after it, so
            // this method leaves RepSel as it was.
            string strSavRpt = GlobalValues.RepSel;
            string strWhrSql = string.Empty;
            string strPrgJbn = "schlin.recnum,schlin.phsnum";

            ReportUtilities.Rpt_Whr_Rpt( strPrgJbn, ref strWhrSql );
            GlobalValues.RepSel = strSavRpt;
            GlobalValues.RptSql = "Select " + strPrgJbn + " from schlin";
            // With no selection criteria, every schlin row is read.
            if ( strWhrSql.Trim().Length > 0 ) { GlobalValues.RptSql = GlobalValues.RptSql + " where " + strWhrSql; }
            string[] asbValues = new string[ 3 ];
            int[] sortTypes = new int[ 2 ];
            string[] srtStrArr = new string[ 2 ];
            int intRtnVal = CBFunctions.Dbs_Opn_Qry( 0, strCurDbn, GlobalValues.RptSql, asbValues, ref strPrgJbn, ref intQryIdx, ref sortTypes, ref srtStrArr, ref intReser );
            int jobIndex = 0;

            // An empty result throws NoRecordsFoundException, which Rpt10010521 handles by
            // stopping and restoring its data fields.
            if ( intRtnVal == 0 ) { throw new NoRecordsFoundException(); }
            while ( intRtnVal != 0 )
            {
                // [1] holds the job and [2] the phase; each new job gets a phase string that
                // starts as a single comma.
                if ( !jobList.Contains( asbValues[ 1 ] ) )
                {
                    jobList.Add( asbValues[ 1 ] );
                    phaseList.Add( "," );
                }

                jobIndex = jobList.IndexOf( asbValues[ 1 ] );

                // An empty phase is treated as phase 0.
                if ( asbValues[ 2 ] == "" ) { asbValues[ 2 ] = "0"; }

                // Searching for the phase wrapped in commas avoids matching part of another
                // number: rows (5,1), (5,12), (5,1), (7,empty) give jobs 5 and 7 with phases
                // ",1,12," and ",0,".
                if ( phaseList[ jobIndex ].IndexOf( "," + asbValues[ 2 ] + "," ) == -1 )
                {
                    phaseList[ jobIndex ] += asbValues[ 2 ] + ",";
                }
                intRtnVal = CBFunctions.Dbs_Nxt_Qry( 0, asbValues, strPrgJbn, intQryIdx, sortTypes, srtStrArr );
            }

            CBFunctions.Dbs_Cls_Qry( ref intQryIdx, srtStrArr );

        }
        /// <summary>
        /// Returns the widest rendered width of the first selected field, tsknum, across the
        /// phase's schlin rows, or 0 when there are none.
        /// </summary>
        private static int GetLongestTaskName( string job, string phase )
        {
            int intMaxWth = 0;
            int intTasLen = 0;
            int intQryIdx = 0;
            int intReser = 0;

            string[] asbValues = new string[ 3 ];
            int[] sortTypes = new int[ 2 ];
            string[] srtStrArr = new string[ 2 ];
            string strFldLst = "tsknum,tsknme";
            string strSqlCmd = "select " + strFldLst + " from schlin where recnum = " + job + " and phsnum = " + phase;

            int intRtnVal = CBFunctions.Dbs_Opn_Qry( 0, DataFunctions.GetDataPath(), strSqlCmd, asbValues, ref strFldLst, ref intQryIdx, ref sortTypes, ref srtStrArr, ref intReser );

            while ( intRtnVal != 0 )
            {
                intTasLen = GetTextWidth( asbValues[ 1 ] );
                if ( intTasLen > intMaxWth )
                    intMaxWth = intTasLen;
                intRtnVal = CBFunctions.Dbs_Nxt_Qry( 0, asbValues, strFldLst, intQryIdx, sortTypes, srtStrArr );
            }

            CBFunctions.Dbs_Cls_Qry( ref intQryIdx, srtStrArr );

            return intMaxWth;
        }
        /// <summary>
        /// Measures text in Times New Roman 10 with the shared _strFormat and truncates the width
        /// to an int.
        /// </summary>
        private static int GetTextWidth( string text )
        {
            // The Graphics object is created once from a new Form and kept in _graphics for all
            // later calls.
            if ( _graphics == null )
            {
                Form _frmDefault = new Form();
                _graphics = _frmDefault.CreateGraphics();
            }

            return (int)(_graphics.MeasureString( text, 
                new System.Drawing.Font( "Times New Roman", 10F ),
                new System.Drawing.Point( 0, 0 ), _strFormat ).Width);
        }
        #endregion Rpt10010521
        #region Rpt10010721
        /// <summary>
        /// Wrapper method to call the actual method with the drilldown controller specified
        /// </summary>
        /// <param name="RptLns"></param>
        public static void Rpt10010721( string[] RptLns )
        {
            // The cast to Controller picks the overload that takes a drill-down controller,
            // passing none.
            Rpt10010721( RptLns, (Controller)null );
        }
        #endregion Rpt10010721        
    }
}
