/*
 * Builds two prior-year payroll reports, one for a single quarter and one for the whole year, from
 * the snapshot copy of the employ table. Both public methods follow the same path. They read the
 * year from dbprps.pryear and stop if it is zero, then step back one year. They confirm that
 * snapshot rows exist for that year, build a select with a [payrollyear] filter, and read the
 * rows. Each row the current user may access is written as a detail line, and the totals go into a
 * footer. Both set the shared mController and PrintingStopLight.IsRed, and they change
 * GlobalValues.RepSel for the report heading and put it back on the normal exit paths. The
 * one-argument overloads pass a null drill-down controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		/// <summary>
		/// Prints each employee's gross, FICA and Medicare amounts for the one quarter chosen by
		/// GlobalValues.RptOpt (1 to 4) in the year before dbprps.pryear. It writes one detail line
		/// per accessible employee using RptLns[1], then the closing lines RptLns[2] and RptLns[3],
		/// then a footer RptLns[4] holding the summed quarter totals.
		/// </summary>
		public static void Rpt05010961(string[] RptLns, ZalriRix.DrillDown.Controller Controller)
		{
            // instance declaration
            string szRltOth = string.Empty;
            // Row-position counter that GetBottomDetailRows and CodedReportMiracleWorker update by
            // reference for each detail line.
            int lBotHit = 0;
            // Running line count: it starts as the sum of the counts parsed from the report header
            // and is then handed by reference to every Rpt_Usg_Str and Rpt_Wid_Orp call.
            int lCrtHit = 0;
            string szDtlTxt = string.Empty;
            string szSavRpt = string.Empty;
            string szSavTmp = string.Empty;
            string szRltRow = string.Empty;
            string szSQLStr = string.Empty;
            string szRelStr = string.Empty;
            string szSumFld = string.Empty;
            string szChkTst = string.Empty;
            string szSavRWh = string.Empty;
            string szSavRSl = string.Empty;
            string szRstFld = string.Empty;
            string szSltFld = string.Empty;
            string szSQLFld = string.Empty;
            // Slots 1 to 6 are used, and index 0 is left empty; the detail field list in
            // Rpt_Usg_Str maps these slots in order to recnum, empnme, socsec, qtrgrs, ficwge and
            // medwge.
            string[] AryRpt = new string[12];
            int lRowCnt = 0;
            int lAryCnt = 0;
            string szTrpAry = string.Empty;
            int lONFSta = 0;

            // save original parameters
            string szSavSlt = GlobalValues.RepSel;

            // Custom and no-records exceptions are logged and passed on as they are, and any other
            // exception is logged and wrapped in a CustomErrorException whose message starts with
            // the method name.
            try
            {
                // establish connection
                using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // set instance variable
                    mController = Controller;

                    // get prior quarter year
                    int lYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "dbprps", "pryear", "", ""));

                    //SCR: 8907 - (8/10/2011)
                    //Cleared out Employee QTD for all quarter and reset past quarter flag
                    if (lYear == 0)
                    {
                        // The stop light is set to red before each throw so that the printing side
                        // knows no report was produced.
                        PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.CustomErrorException(PriorYearQuaterlyNotClosedMessage);
                    }				
						
                    // get prior year
                    lYear -= 1;

                    // check for snap shot payroll data
                    //SCR: 10692 - (8/8/2012)
                    decimal cntSS = MiddleMan.Dbs_Qry_Cnt_FromSnapShot(conn, "employ", "", lYear);
                    // A zero count means the snapshot holds no employ rows for the prior year, so
                    // the report stops with the archived-data message.
                    if (cntSS == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.CustomErrorException("Unable to run report for the prior year. Payroll data for " + lYear.ToString() + " was archived. This data only exists in the archive for that year.");
                    }
                    // save where clause
                    szSavRWh = GlobalValues.RepWhr;

                    // set query
                    szSQLStr = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini,employ.socsec";

                    // save original report selection
                    szSavRSl = GlobalValues.RepSel;

                    // check for report option
                    //SCR: 8907 - (8/10/2011)
                    //get the selected quarter fields to display with its quarter\year
                    //if removing past quarter employees,check past quarter employees
                                        
                    switch (GlobalValues.RptOpt)
                    {
                        // Each case adds that quarter's gross, FICA and Medicare columns, which
                        // become fields 6, 7 and 8 of each row, and sets the heading label. When
                        // RptCk1 is 1, it also adds a filter that keeps only employees with gross
                        // pay above zero in that quarter. Any other RptOpt value adds no quarter
                        // columns and no label.
                        case 1:
                            szSQLStr = szSQLStr + ",employ.qt1grs,employ.qt1fic,employ.qt1med";
                            GlobalValues.RepSel = "Quarter One ";
                            if (GlobalValues.RptCk1 == 1)
                            {
                                // The filter is joined with " And " only when a user where clause
                                // already exists. For example, an empty RepWhr becomes "
                                // employ.qt1grs > 0", and "x = 1" becomes "x = 1 And employ.qt1grs
                                // > 0".
                                if (string.IsNullOrEmpty(szSavRWh))
                                { szSavRWh = " employ.qt1grs > 0"; }
                                else
                                { szSavRWh += " And employ.qt1grs > 0"; }
                            }
                            break;
                        case 2:
                            szSQLStr = szSQLStr + ",employ.qt2grs,employ.qt2fic,employ.qt2med";
                            GlobalValues.RepSel = "Quarter Two ";
                            if (GlobalValues.RptCk1 == 1)
                            {
                                if (string.IsNullOrEmpty(szSavRWh))
                                { szSavRWh = " employ.qt2grs > 0"; }
                                else
                                { szSavRWh += " And employ.qt2grs > 0"; }
                            }
                            break;
                        case 3:
                            szSQLStr = szSQLStr + ",employ.qt3grs,employ.qt3fic,employ.qt3med";
                            GlobalValues.RepSel = "Quarter Three ";
                            if (GlobalValues.RptCk1 == 1)
                            {
                                if (string.IsNullOrEmpty(szSavRWh))
                                { szSavRWh = " employ.qt3grs > 0"; }
                                else
                                { szSavRWh += " And employ.qt3grs > 0"; } 
                            }
                            break;
                        case 4:
                            szSQLStr = szSQLStr + ",employ.qt4grs,employ.qt4fic,employ.qt4med";
                            GlobalValues.RepSel = "Quarter Four ";
                            if (GlobalValues.RptCk1 == 1)
                            {
                                if (string.IsNullOrEmpty(szSavRWh))
                                { szSavRWh = " employ.qt4grs > 0"; }
                                else
                                { szSavRWh += " And employ.qt4grs > 0"; } 
                            }
                            break;
                    }

                    // save selection
                    GlobalValues.RepSel += lYear.ToString();

                    // append original selection
                    if (!string.IsNullOrEmpty(szSavRSl))
                        GlobalValues.RepSel = GlobalValues.RepSel + ", " + szSavRSl;

                    // append where clause
                    if (szSavRWh.Length > 0)
                        szSavRWh += " And ";
                    // The year filter is always appended, so the where clause handed to
                    // BuildNewQuery is never empty. With a prior clause it reads "... And
                    // [payrollyear] = " followed by the year.
                    szSavRWh = szSavRWh + "[payrollyear] = " + lYear.ToString();

                    // no inner join select string until all parts are done
                    szRelStr = "Select " + szSQLStr + " From employ";

                    // build new query; check for no order by relationship
                    if (GlobalValues.RptCk2 == 1)
                        szRelStr = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery(szRelStr, szSavRWh, " Order By employ.lstnme, employ.fstnme");
                    else
                        szRelStr = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery(szRelStr, szSavRWh, " Order By employ.recnum");

                    // get defaults
                    szSavRpt = szSQLStr;
                    // The select columns, the calculated fields and the where fields are joined
                    // into one string so that Rpt_Chk_Scr can check them together.
                    szSumFld = StandardReports.Rpt_Fld_Clc();
                    szSltFld = StandardReports.Rpt_Whr_Fld();
                    szSavRpt = szSavRpt + szSumFld + szSltFld;

                    // check for zero in where clause
                    if (StandardReports.Rpt_Chk_Scr(ref szSavRpt) == -1)
                    {
                        // A -1 from the check ends the report quietly: the heading selection is
                        // restored and the method returns without an exception, and leaving the
                        // using block disposes the connection.
                        PrintingStopLight.IsRed = true;
                        GlobalValues.RepSel = szSavSlt;
                        return;
                    }

                    // process data

                    // save
                    szSavTmp = GlobalValues.RptHdr;
                    // szRltOth is a working copy of the header that the loop below consumes.
                    // szSavTmp is the copy that the report writers keep updating by reference.
                    szRltOth = GlobalValues.RptHdr;
                    szDtlTxt = GlobalValues.RptHdr;

                    string szRelFld = string.Empty;

                    // create relation

                    while (szRltOth.Length > 0)
                    {
                        // Each pass adds the numeric value of a token taken from szRltOth to
                        // lCrtHit, and then takes the rest of the line up to CrtLnf. The loop ends
                        // only when these by-reference calls have emptied szRltOth. For example,
                        // two header lines whose tokens read 2 and 3 leave lCrtHit at 5.
                        lCrtHit = (int)(lCrtHit + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref szRltOth, "\t")));
                        lAryCnt = lCrtHit;
                        szRelFld = MBString.Str_Nxt_Str(2, ref szRltOth, GlobalValues.CrtLnf);
                    }

                    // create SQL
                    //SCR: 10405- Archive Db option added to pull the payrollyear from Archive Db

                    RowData rdata = new RowData();
                    // The query is redirected to the snapshot schema by plain text replacement. It
                    // matches only the exact text " From employ " with a space on both sides, as
                    // produced by BuildNewQuery above.
                    szRelStr = szRelStr.Replace(" From employ ", " From [dbo_SnapShot].[employ] ");
                    //SCR: 8907 - (8/10/2011) ReadData   
                    rdata = MiddleMan_Extensions.ReadData_FromSnapShot(conn, szRelStr, szSQLStr);

                    System.Collections.Generic.List<string> lstRead;
                    lstRead = rdata.GetFieldData();
                    //get total count
                    lRowCnt = lstRead.Count;

                    // get number of columns in result set
                    lONFSta = MBString.Str_Ins_Cnt(szSQLStr, ",") + 1;

                    // create array for data

                    string[] aryRptFields = new string[lONFSta + 1];


                    // check for no records found
                    if (lRowCnt == 0)
                    {
                        // An empty result set is reported as no records, with the stop light set
                        // to red first.
                        PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }


                    // loop until end of result set
                    decimal qtrGrsDec;
                    // These grand totals add up only the employees who pass the security check
                    // below.
                    qtrGrsDec = 0;
                    decimal qtrFicDec;
                    qtrFicDec = 0;
                    decimal qtrMedDec;
                    qtrMedDec = 0;

                    // This becomes true once any row passes the security check. If it is still
                    // false after the loop, the report is treated as having no records.
                    bool retVisible = false;

                    foreach (string sr in lstRead)
                    {
                        //loop
                        aryRptFields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(sr);

                        //Added check for frozen print button to cancel report print - SCR 9394

                        System.Windows.Forms.Application.DoEvents();
                        // DoEvents lets the UI handle a click on the frozen print button during a
                        // long loop. If the stop light has turned red, the method restores the
                        // heading selection and returns without writing totals.
                        if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) //if frozen print button clicked
                        {
                            GlobalValues.RepSel = szSavSlt;
                            return;
                        }

                        //-------Payroll Security-07/01/2011
                        decimal dummy_recNum;
                        dummy_recNum = MBString.Str_Num_Val(aryRptFields[1]);
                        // Rows the user may not see are skipped entirely, so they count toward
                        // neither the detail lines nor the totals.
                        if (PayrollSecurity.HasAccessToEmployeeRecord(dummy_recNum))
                        {
                            retVisible = true;
                            AryRpt[1] = dummy_recNum.ToString();

                            // The name is formatted as "Last, First M" from fields 2, 3 and 4,
                            // each trimmed.
                            AryRpt[2] = aryRptFields[2].Trim() + ", " + aryRptFields[3].Trim() + " " + aryRptFields[4].Trim();
                            // Only the tail of the identification number is shown. With a value
                            // such as "123456789", the US format gives "XXX-XX-6789" and the
                            // Canada format gives "XXX-XXX-789". A value of three characters or
                            // fewer is shown as blank.
                            if (aryRptFields[5].Length > 3)
                            {
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    //for CANADA
                                    AryRpt[3] = "XXX-XXX-" + aryRptFields[5].Substring(aryRptFields[5].Length - 3);
                                }
                                else
                                {
                                    //for US
                                    AryRpt[3] = "XXX-XX-" + aryRptFields[5].Substring(aryRptFields[5].Length - 4);
                                }
                            }
                            else
                            { AryRpt[3] = ""; }
                            //4-5-6 in rptlns----
                            decimal dummyQGrs;
                            decimal dummyQFic;
                            decimal dummyQMed;
                            // Fields 6, 7 and 8 hold the chosen quarter's gross, FICA and Medicare
                            // values, in the order the columns were added to the select.
                            dummyQGrs = MBString.Str_Num_Val(aryRptFields[6]);
                            dummyQFic = MBString.Str_Num_Val(aryRptFields[7]);
                            dummyQMed = MBString.Str_Num_Val(aryRptFields[8]);

                            qtrGrsDec += dummyQGrs;
                            qtrFicDec += dummyQFic;
                            qtrMedDec += dummyQMed;

                            AryRpt[4] = MBString.Str_Fmt_Num(dummyQGrs);
                            AryRpt[5] = MBString.Str_Fmt_Num(dummyQFic);
                            AryRpt[6] = MBString.Str_Fmt_Num(dummyQMed);

                          
                            // Writes one detail line from layout RptLns[1] and advances szSavTmp,
                            // lCrtHit and the report header by reference. The next two calls
                            // depend on the updated szSavTmp.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*recnum,employ*empnme,employ*socsec,employ*qtrgrs,employ*ficwge,employ*medwge", RptLns[1], AryRpt, ref szSavTmp, ref lCrtHit, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            // get bottom detail row
                            szRltRow = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, szSavTmp, ref lBotHit);

                            // add code
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], szRltRow, mController, ref lBotHit, "employ.recnum", "employ*recnum", "", "",false);
                        }
                        // Replaces the row buffer with an empty array of the same length before
                        // the next row is converted.
                        aryRptFields = new string[aryRptFields.GetUpperBound(0) + 1];
                    }
                
                    // Totals are written only if at least one employee was visible. Otherwise the
                    // same no-records exception is raised as for an empty result.
                    if (retVisible)
                    {
                        //write totals
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], AryRpt, ref szSavTmp, ref lCrtHit, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.prDetails);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref szSavTmp, ref lCrtHit);
                        //continue
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], AryRpt, ref szSavTmp, ref lCrtHit, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                        // AryRpt is reused for the footer: slots 1 to 3 now hold the grand totals.
                        // Slots 4 to 6 still hold the last employee's values, but the footer field
                        // list names only three fields.
                        AryRpt[1] = MBString.Str_Fmt_Num(qtrGrsDec);
                        AryRpt[2] = MBString.Str_Fmt_Num(qtrFicDec);
                        AryRpt[3] = MBString.Str_Fmt_Num(qtrMedDec);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*qtrgrs,employ*ficwge,employ*medwge", RptLns[4], AryRpt, ref szSavTmp, ref lCrtHit, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.prFooter);
                        // Finishes the report output using the accumulated szSavTmp. This is
                        // reached only after the footer has been written.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(conn, ref szSavTmp);
                    }
                    else
                    {
                        PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }
                }

                // restore
                GlobalValues.RepSel = szSavSlt;
            }
            catch (ZalriRix.ReportManager.CustomErrorException ee)
            {
                // Logs the error and passes it on to the caller.
                Sage.Diagnostics.Log.Exception(ee);
                throw ee;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException noFound)
            {
                Sage.Diagnostics.Log.Exception(noFound);
                throw noFound;
            }
            catch (Exception ex)
            {
                // Any unexpected error is logged, then re-raised as a CustomErrorException that
                // carries this method's name and the original message.
                Sage.Diagnostics.Log.Exception(ex);
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt05010961. " + ex.Message);
            }
        }        

		/// <summary>
		/// Convenience overload that runs the full-year report without a drill-down controller.
		/// </summary>
		public static void Rpt05010971(string[] RptLns)
		{
            Rpt05010971(RptLns, null);
        }
		


        /// <summary>
        /// Prints each employee's gross, FICA and Medicare amounts summed over all four quarters of
        /// the year before dbprps.pryear, using the same layout lines and totals footer as the
        /// single-quarter report.
        /// </summary>
        public static void Rpt05010971(string[] RptLns, ZalriRix.DrillDown.Controller Controller)
        {
            // instance declaration
            string szRltOth = string.Empty;
            int lBotHit = 0;
            int lCrtHit = 0;
            string szDtlTxt = string.Empty;
            string szSavRpt = string.Empty;
            string szSavTmp = string.Empty;
            string szRltRow = string.Empty;
            string szSQLStr = string.Empty;
            string szRelStr = string.Empty;
            string szSumFld = string.Empty;
            string szChkTst = string.Empty;
            string szSavRWh = string.Empty;
            string szSavRSl = string.Empty;
            string szRstFld = string.Empty;
            string szSltFld = string.Empty;
            string szSQLFld = string.Empty;
            string[] AryRpt = new string[12];
            int lRowCnt = 0;
            int lAryCnt = 0;
            string szTrpAry = string.Empty;
            int lONFSta = 0;

            // save original parameters
            string szSavSlt = GlobalValues.RepSel;

            try
            {
                // establish connection
                using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {

                    // set instance variable
                    mController = Controller;


                    // get prior year
                    int lYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "dbprps", "pryear", "", ""));

                    //SCR: 8907 - (8/11/2011)
                    //Cleared out Employee QTD for all quarter and reset past quarter flag
                    if (lYear == 0)
                    {
                        // A zero pryear stops the report, with the stop light set to red before
                        // the exception.
                        PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.CustomErrorException(PriorYearQuaterlyNotClosedMessage);
                    }	
						
                    // get prior year
                    lYear -= 1;

                    // check for snap shot payroll data
                    // SCR: 10405 - change query for rec num - 07/23/2012
                    //SCR: 10692 - (8/8/2012)
                    if(MiddleMan.Dbs_Qry_Cnt_FromSnapShot(conn, "employ", "", lYear)  == 0)
                    {
                        // If the snapshot has no employ rows for the prior year, the data is
                        // treated as archived and the report stops.
                        PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.CustomErrorException("Unable to run report for the prior year. Payroll data for " + lYear.ToString() + " was archived. This data only exists in the archive for that year.");
                    }

                    // save where clause
                    szSavRWh = GlobalValues.RepWhr;

                    // set query
                    szSQLStr = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini,employ.socsec";
                    // Column order sets the field indexes read below: 1 to 5 are identity fields,
                    // 6 to 9 are quarterly gross, 10 to 13 are quarterly FICA, and 14 to 17 are
                    // quarterly Medicare.
                    szSQLStr = szSQLStr + ",employ.qt1grs,employ.qt2grs,employ.qt3grs,employ.qt4grs";
                    szSQLStr = szSQLStr + ",employ.qt1fic,employ.qt2fic,employ.qt3fic,employ.qt4fic";
                    szSQLStr = szSQLStr + ",employ.qt1med,employ.qt2med,employ.qt3med,employ.qt4med";

                    // save original report selection
                    szSavRSl = ZalriRix.ReportManager.GlobalValues.RepSel;

                    // save selection
                    ZalriRix.ReportManager.GlobalValues.RepSel = lYear.ToString();

                    // append original selection
                    if (!string.IsNullOrEmpty(szSavRSl))
                        ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel + ", " + szSavRSl;

                    // no inner join select string until all parts are done
                    szRelStr = "Select " + szSQLStr + " From employ";

                    //SCR:8907 - (8/11/2011)
                    // limit to the prior payroll year
                    if (szSavRWh.Length == 0)
                    { szSavRWh = "[payrollyear] = " + lYear.ToString(); }
                    else
                    { szSavRWh = szSavRWh + " And [payrollyear] = " + lYear.ToString(); }

                    // build new query; check for no order by relationship
                    if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
                        szRelStr = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery(szRelStr, szSavRWh, " Order By employ.lstnme, employ.fstnme");
                    else
                        szRelStr = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery(szRelStr, szSavRWh, " Order By employ.recnum");

                    // get defaults
                    szSavRpt = szSQLStr;
                    // As in the quarter report, the columns, calculated fields and where fields
                    // are joined so that Rpt_Chk_Scr can check them. A -1 result ends the report
                    // quietly.
                    szSumFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    szSltFld = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                    szSavRpt = szSavRpt + szSumFld + szSltFld;


                    // check for zero in where clause
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref szSavRpt) == -1)
                    {
                        // The check failed, so the method restores the heading selection and
                        // returns without an exception or any output.
                        PrintingStopLight.IsRed = true;
                        GlobalValues.RepSel = szSavSlt;
                        return;
                    }


                    // process data

                    // save
                    szSavTmp = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // This header copy is consumed by the loop below, while szSavTmp keeps the
                    // copy passed on to the report writers.
                    szRltOth = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    szDtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;

                    string szRelFld = string.Empty;

                    // create relation
                    while (szRltOth.Length > 0)
                    {
                        // Adds the value of each header token to lCrtHit and consumes the rest of
                        // that line. The loop ends once szRltOth is empty.
                        lCrtHit = (int)(lCrtHit + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref szRltOth, "\t")));
                        lAryCnt = lCrtHit;
                        szRelFld = MBString.Str_Nxt_Str(2, ref szRltOth, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    // create SQL
                    //SCR: 10405- Archive Db option added to pull the payrollyear from Archive Db

                    RowData rdata = new RowData();
                    // Points the query at the snapshot schema. This works only if the built query
                    // contains " From employ " with spaces on both sides.
                    szRelStr = szRelStr.Replace(" From employ ", " From [dbo_SnapShot].[employ] ");
                    //SCR: 8907 - (8/11/2011) ReadData   
                    rdata = MiddleMan_Extensions.ReadData_FromSnapShot(conn, szRelStr, szSQLStr);

                    System.Collections.Generic.List<string> lstRead;
                    lstRead = rdata.GetFieldData();
                    //get total count
                    lRowCnt = lstRead.Count;

                    // get number of columns in result set
                    lONFSta = MBString.Str_Ins_Cnt(szSQLStr, ",") + 1;

                    // create array for data

                    string[] aryRptFields = new string[lONFSta + 1];



                    // check for no records found
                    if (lRowCnt == 0)
                    {
                        // No rows for the prior year: the stop light is set to red and no records
                        // are reported.
                        PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }


                    // loop until end of result set
                    decimal qtrGrsDec;
                    // These are the grand totals of the per-employee yearly sums, for employees
                    // who pass both the security check and the gross filter.
                    qtrGrsDec = 0;
                    decimal qtrFicDec;
                    qtrFicDec = 0;
                    decimal qtrMedDec;
                    qtrMedDec = 0;

                    // This is set as soon as a row passes the security check, before the gross
                    // filter, so an accessible employee who is filtered out still lets the totals
                    // section print.
                    bool retVisible = false;
                    foreach (string sr in lstRead)
                    {
                        //loop
                        aryRptFields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(sr);

                        //Added check for frozen print button to cancel report print - SCR 9394

                        System.Windows.Forms.Application.DoEvents();
                        // Lets the UI handle a cancel click. If the stop light has turned red, the
                        // method restores the heading selection and stops without writing totals.
                        if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) //if frozen print button clicked
                        {
                            GlobalValues.RepSel = szSavSlt;
                            return;
                        }

                        //-------Payroll Security-07/01/2011
                        decimal employeeRecNum;
                        employeeRecNum = MBString.Str_Num_Val(aryRptFields[1]);
                        // Employees the user may not access are skipped and add nothing to any
                        // total.
                        if (PayrollSecurity.HasAccessToEmployeeRecord(employeeRecNum))
                        {
                            retVisible = true;
                            //SCR:8907 - (8/11/2011)
                            //summation for quarter and ficwege and medwage
                            decimal qGrs;
                            decimal qFic;
                            decimal qMed;
                            qGrs = 0;
                            qFic = 0;
                            qMed = 0;

                            // Adds up the four quarterly gross fields. For example, quarters of 0,
                            // 100, 0 and 50 give a qGrs of 150.
                            for (int i = 6; i <= 9; i++)
                            { qGrs = qGrs + MBString.Str_Num_Val(aryRptFields[i]); }

                            // Adds up the four quarterly FICA fields, 10 to 13.
                            for (int i = 10; i <= 13; i++)
                            { qFic = qFic + MBString.Str_Num_Val(aryRptFields[i]); }

                            // Adds up the four quarterly Medicare fields, 14 to 17.
                            for (int i = 14; i <= 17; i++)
                            { qMed = qMed + MBString.Str_Num_Val(aryRptFields[i]); }

                            // The zero-gross filter is applied here rather than in SQL because it
                            // depends on the yearly sum. A RptCk1 of 0 keeps everyone, and a
                            // RptCk1 of 1 keeps only employees whose yearly gross is above zero.
                            // Any other value keeps no one.
                            if (GlobalValues.RptCk1 == 0 
                                || (GlobalValues.RptCk1 == 1 && qGrs > 0))
                            {
                                AryRpt[1] = employeeRecNum.ToString();

                                // The name is built as "Last, First M" from the trimmed fields 2,
                                // 3 and 4.
                                AryRpt[2] = aryRptFields[2].Trim() + ", " + aryRptFields[3].Trim() + " " + aryRptFields[4].Trim();
                                // Only the last three digits (Canada) or the last four (US) of the
                                // identification number are kept. A value of three characters or
                                // fewer becomes blank.
                                if (aryRptFields[5].Length > 3)
                                {
                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        //for CANADA
                                        AryRpt[3] = "XXX-XXX-" + aryRptFields[5].Substring(aryRptFields[5].Length - 3);
                                    }
                                    else
                                    {
                                        //for US
                                        AryRpt[3] = "XXX-XX-" + aryRptFields[5].Substring(aryRptFields[5].Length - 4);
                                    }
                                }
                                else
                                { AryRpt[3] = ""; }

                                // The grand totals add up only employees who are written as detail
                                // lines.
                                qtrGrsDec = qtrGrsDec + qGrs;
                                qtrFicDec = qtrFicDec + qFic;
                                qtrMedDec = qtrMedDec + qMed;

                                AryRpt[4] = MBString.Str_Fmt_Num(qGrs);
                                AryRpt[5] = MBString.Str_Fmt_Num(qFic);
                                AryRpt[6] = MBString.Str_Fmt_Num(qMed);

                                // Writes the detail line and updates szSavTmp, lCrtHit and the
                                // header by reference, which the bottom-row lookup and drill-down
                                // call below rely on.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*recnum,employ*empnme,employ*socsec,employ*qtrgrs,employ*ficwge,employ*medwge", RptLns[1], AryRpt, ref szSavTmp, ref lCrtHit, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                // get bottom detail row
                                szRltRow = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, szSavTmp, ref lBotHit);

                                // add code
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], szRltRow, mController, ref lBotHit, "employ.recnum", "employ*recnum", "", "", false);
                            }
                        }
                        // Resets the row buffer to an empty array of the same length before the
                        // next row.
                        aryRptFields = new string[aryRptFields.GetUpperBound(0) + 1];
                    }
                    // Totals are written only when some row passed the security check. Otherwise
                    // no records are reported.
                    if (retVisible)
                    {
                        //write totals
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], AryRpt, ref szSavTmp, ref lCrtHit, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.prDetails);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref szSavTmp, ref lCrtHit);
                        //continue
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], AryRpt, ref szSavTmp, ref lCrtHit, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                        // Slots 1 to 3 are overwritten with the grand totals for the footer. Slots
                        // 4 to 6 keep the last employee's values.
                        AryRpt[1] = MBString.Str_Fmt_Num(qtrGrsDec);
                        AryRpt[2] = MBString.Str_Fmt_Num(qtrFicDec);
                        AryRpt[3] = MBString.Str_Fmt_Num(qtrMedDec);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*qtrgrs,employ*ficwge,employ*medwge", RptLns[4], AryRpt, ref szSavTmp, ref lCrtHit, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.prFooter);
                        // Completes the report from the accumulated szSavTmp once the footer is in
                        // place.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(conn, ref szSavTmp);
                    }
                    else
                    {
                        //set to red
                        PrintingStopLight.IsRed = true;
                        // No employee was visible, so the report ends as having no records.
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }

                }

                // restore
                GlobalValues.RepSel = szSavSlt;
            }
            catch (ZalriRix.ReportManager.CustomErrorException ee)
            {
                // Logs the custom error and passes it on to the caller.
                Sage.Diagnostics.Log.Exception(ee);
                throw ee;
            }

            catch (ZalriRix.ReportManager.NoRecordsFoundException noFound)
            {
                Sage.Diagnostics.Log.Exception(noFound);
                throw noFound;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // Any other error is logged and re-raised as a CustomErrorException that names
                // this method and keeps the original message.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt05010971. " + ex.Message);
            }


        }

		/// <summary>
		/// Convenience overload that passes a null drill-down controller to the two-argument form.
		/// </summary>
		public static void Rpt05010981(string[] RptLns)
		{			
            Rpt05010981(RptLns, null);
		}
    }
}
