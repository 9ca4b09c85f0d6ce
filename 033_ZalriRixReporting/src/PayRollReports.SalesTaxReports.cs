/*
 * Builds two prior-year quarterly wage reports, Rpt05010161 and Rpt05010162, from the snapshot
 * copy of the payroll tables. Each one reads the current payroll year from dbprps and steps back
 * one year. It checks that snapshot employee rows exist for that year, then builds an employee
 * query from the shared filter in GlobalValues.RepWhr, and Rpt_Chk_Scr must approve the field list
 * before any output. For each employee the caller may see, it appends these to RepOut through
 * Rpt_Usg_Str: header lines, an identity line, gross, FICA or CPP, and Medicare or EI lines, then
 * one line per empqtd deduction row. Both methods share several pieces of state:
 * GlobalValues.RepSel, which they rewrite to show the year and restore at TheExit; the static
 * mController used for drill-down; and PrintingStopLight.IsRed, which halts the loop and marks
 * failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;


namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{

        #region ----- RPT05010161 -----
        /// <summary>
        /// Reads line templates from RptLns at indexes 1 through 12 and never reads index 0.
        /// Controller is stored in the shared mController field before any output, so drill-down
        /// rows registered below use it. Every error leaves the method as CustomErrorException or
        /// NoRecordsFoundException after being logged.
        /// </summary>
        public static void Rpt05010161(string[] RptLns,
		ZalriRix.DrillDown.Controller Controller)
		{
		  // This is the prior year 941 report
			int myPayRollYear = 0;
			string RepPth = string.Empty;
			int RowNum = 0;
			int PagNum = 0;
			string RptHdr = string.Empty;
			string tRptHdr = string.Empty;
			string tRptHdr1 = string.Empty;
			string RepOut = string.Empty;
			string CntLn = string.Empty;
			string SavPth = string.Empty;
			string RepWhr = string.Empty;
			string RepFld = string.Empty;
			string AdnFld = string.Empty;
			string WhrFld = string.Empty;
			string SAVERepSel = string.Empty;
			string RepSel = string.Empty;
			string Fields = string.Empty;
			string strQuery = string.Empty;
			// Slot values handed to every Rpt_Usg_Str call, filled from index 1 upward. The array
			// is never cleared, so a slot that a line doesn't set keeps whatever an earlier line
			// or employee put there.
			string[] sArray = new string[12];
            int RecCount = 0;
            int FldCnt = 0;
            string DtlRows = string.Empty;
            string ChkKey = string.Empty;
            // Passed by reference to GetBottomDetailRows and CodedReportMiracleWorker, so its
            // value carries from one employee to the next.
            int reccnt = 0;
			//... Init. pieces

            RepSel = ZalriRix.ReportManager.GlobalValues.RepSel;

			// Every exception raised inside is logged by the handlers below. The two
			// report-specific types are rethrown as they are, and anything else is wrapped in
			// CustomErrorException.
			try
			  {
                // The connection is disposed when the using block ends, including when an
                // exception leaves it or the goto jumps to TheExit, which sits inside the block.
                using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // mController is a static field shared with Rpt05010162, so
                    // CodedReportMiracleWorker receives the controller from the most recent call.
                    mController = Controller;

                    //.. FORM 941 QUERY

                    myPayRollYear = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(conn, "dbprps", "pryear", "", ""));

                    // A year of zero leaves no prior year to select, so the run stops with
                    // PriorYearQuaterlyNotClosedMessage.
                    if (myPayRollYear == 0)
                    {
                        // Turns the shared stop light red before throwing; the same flag is what
                        // ends the employee loop below.
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.CustomErrorException(PriorYearQuaterlyNotClosedMessage);
                    }
                    else
                    {
                        // The report covers the year before the stored one: a stored year Y
                        // selects rows whose payrollyear is Y - 1.
                        myPayRollYear = myPayRollYear - 1;
                        // Counts employ rows in the snapshot for that year with no extra filter.
                        // Zero means none are there, and the run ends with a message naming the
                        // year.
                        var PriorYear941Count = MiddleMan.Dbs_Qry_Cnt_FromSnapShot(conn, "employ", string.Empty, myPayRollYear);
                        if (PriorYear941Count == 0)
                        {
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.CustomErrorException("Unable to run report for the prior year. Payroll data for "
                             + myPayRollYear.ToString() + " was archived. This data only exists in the archive for that year.");
                        }
                    }

                    // Starts from the caller's shared filter; the year condition is appended
                    // below.
                    RepWhr = ZalriRix.ReportManager.GlobalValues.RepWhr;
                    // The order of these 17 columns fixes the positions read from RowVals: 1
                    // recnum; 2 to 4 fstnme, midini and lstnme; 5 socsec; 6 to 9 quarterly gross;
                    // 10 to 13 FICA; 14 to 17 Medicare.
                    RepFld = "employ.recnum,employ.fstnme,employ.midini,employ.lstnme,employ.socsec,";
                    RepFld += "employ.qt1grs,employ.qt2grs,employ.qt3grs,employ.qt4grs,";
                    RepFld += "employ.qt1fic,employ.qt2fic,employ.qt3fic,employ.qt4fic,";
                    RepFld += "employ.qt1med,employ.qt2med,employ.qt3med,employ.qt4med";

                    // Saves the selection text, then rewrites it so the year comes first and any
                    // earlier text follows after a comma. For year Y and earlier text "A", it
                    // becomes "Y, A".
                    SAVERepSel = ZalriRix.ReportManager.GlobalValues.RepSel;
                    ZalriRix.ReportManager.GlobalValues.RepSel = myPayRollYear.ToString();

                    if (!string.IsNullOrEmpty(SAVERepSel))
                    {
                        ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel + ", " + SAVERepSel;
                    }

                    // Adds " And " only when a filter already exists. An empty filter gives just
                    // "[payrollyear] = Y", while "X = 1" gives "X = 1 And [payrollyear] = Y".
                    if (RepWhr.Length > 0)
                    {
                        RepWhr = RepWhr + " And ";
                    }
                    RepWhr = RepWhr + "[payrollyear] = " + myPayRollYear.ToString();

                    // The table is named here without a schema; the snapshot schema is swapped in
                    // later, after BuildNewQuery has combined select, filter and ordering.
                    string SelQry = "Select " + RepFld + " From employ";

                    // An RptCk1 of 1 sorts employees by last, first and middle name; any other
                    // value sorts by record number.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        strQuery = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery(SelQry, RepWhr, " Order By employ.lstnme, employ.fstnme, employ.midini");
                    }
                    else
                    {
                        strQuery = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery(SelQry, RepWhr, " Order By employ.recnum");
                    }

                    // Fields is only passed to Rpt_Chk_Scr for checking; the query that actually
                    // runs selects RepFld alone.
                    Fields = RepFld + "empqtd.clcnum,payded.clcnme,empqtd.dedrte,empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr";
                    AdnFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    WhrFld = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                    Fields = Fields + AdnFld + WhrFld;

                    // A result of -1 turns the stop light red and skips the whole report body, so
                    // no rows are read and Rpt_End_Rpt is not called. Control then falls through
                    // to TheExit.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref Fields) == -1)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // RepOut starts as the header text, so every later line is appended after
                        // it.
                        RepOut = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        RepPth = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr;

                        // Walks a copy of the header with Str_Nxt_Str, which consumes RepPth by
                        // reference. Each pass adds the number taken from a tab-separated piece to
                        // RowNum, so row counting starts past the header. The loop ends only once
                        // RepPth is empty.
                        while (RepPth.Length > 0)
                        {
                            RowNum = (int)(RowNum + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref RepPth, "\t")));
                            PagNum = RowNum;
                            SavPth = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref RepPth, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                        }

                        // get the data from the dbDataSource
                        RowData selectedData = new RowData();
                        // Points the query at the snapshot schema. Replace matches only " From
                        // employ " with a space on each side, so if the built query lacks that
                        // exact text, it is left unchanged.
                        strQuery = strQuery.Replace(" From employ ", " From [dbo_SnapShot].[employ] ");

                        // Reads the RepFld columns; each entry from GetFieldData is one employee
                        // row, in the query's sort order.
                        selectedData = MiddleMan_Extensions.ReadData_FromSnapShot(conn, strQuery, RepFld);

                        List<string> selectFieldData = selectedData.GetFieldData();
                        RecCount = selectFieldData.Count;

                        // Counts commas to get the column count: the 16 commas in RepFld give 17.
                        // The array gets one extra slot because positions are read from 1.
                        FldCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(RepFld, ",") + 1;
                        string[] RowVals = new string[FldCnt + 1];

                        // An empty result ends the run as NoRecordsFoundException rather than
                        // producing an empty report.
                        if (RecCount == 0)
                        {
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }
                        // Tracks whether at least one row passed the access check, since rows can
                        // exist yet all be hidden from the caller.
                        bool foundOne941 = false;

                        foreach (string selectRow in selectFieldData)
                        {
                            RowVals = ZalriRix.StringUtilities.MBString.ConvertToStringArray(selectRow);
                            // Lets the window process pending messages between employees; this is
                            // when the stop light can be turned red to end the run.
                            System.Windows.Forms.Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                // Jumps past the rest of the report, including Rpt_End_Rpt, and
                                // only restores RepSel. Output already appended to RepOut stays
                                // there.
                                goto TheExit;
                            }

                            Decimal ssn;
                            // The value checked and printed as the employee key is employ.recnum
                            // from position 1, not the socsec column.
                            ssn = ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[1]);
                            // Rows the caller may not see are skipped entirely, with no lines
                            // written for them.
                            if (ZalriRix.DataAccess.PayrollSecurity.HasAccessToEmployeeRecord(ssn))
                            {
                                // Running totals for the gross, FICA and Medicare groups, reset
                                // for each employee.
                                Decimal RepPth1 = 0;
                                Decimal RepPth2 = 0;
                                Decimal RepOut1 = 0;

                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[1], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                // Passes line numbers 4 and 5 as one group, together with the
                                // header, before those lines are written.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "4,5", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref RepOut, ref RowNum);

                                if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                    sArray[1] = "Social Insurance#";
                                else
                                    sArray[1] = "Social Security#";
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "socsec*label_", RptLns[4], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                foundOne941 = true;
                                sArray[1] = ssn.ToString();
                                string EmpName = string.Empty;

                                // The middle initial is added only when present, so an empty one
                                // leaves a single space between first and last name.
                                if (RowVals[3].Length > 0)
                                {
                                    EmpName = RowVals[2] + " " + RowVals[3] + " " + RowVals[4];
                                }
                                else
                                {
                                    EmpName = RowVals[2] + " " + RowVals[4];
                                }

                                sArray[2] = EmpName;

                                // Masks all but the tail of socsec: the Canadian layout keeps 3
                                // characters, the other keeps 4. For example, "123456789" becomes
                                // "XXX-XX-6789". Values of 3 characters or fewer print as empty.
                                if (RowVals[5].Length > 3)
                                {
                                    if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                        sArray[3] = "XXX-XXX-" + RowVals[5].Substring(RowVals[5].Length - 3);
                                    else
                                        sArray[3] = "XXX-XX-" + RowVals[5].Substring(RowVals[5].Length - 4);
                                }
                                else
                                {
                                    sArray[3] = "";
                                }
                                // Writes the identity line from slots 1 to 3: key, name and masked
                                // number.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*recnum,employ*fulnme,employ*socsec", RptLns[5], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                DtlRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[5] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RepOut, ref reccnt);
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[5], DtlRows, mController, ref reccnt, "employ.recnum", "employ*recnum", "", "", false);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "7,8,9", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref RepOut, ref RowNum);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[8], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                // Adds the four quarterly gross values; for 100, 200, 300 and 400,
                                // the total slot gets Str_Fmt_Num of 1000.
                                for (int i = 6; i < 10; i++)
                                {
                                    RepPth1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[i]);
                                }
                                sArray[1] = RowVals[6];
                                sArray[2] = RowVals[7];
                                sArray[3] = RowVals[8];
                                sArray[4] = RowVals[9];
                                sArray[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(RepPth1);
                                // The gross line takes the four quarters in slots 1 to 4 and the
                                // formatted total in slot 5.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*qt1grs,employ*qt2grs,employ*qt3grs,employ*qt4grs,employ*ytdgrs", RptLns[9], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                for (int i = 10; i < 14; i++)
                                {
                                    RepPth2 += ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[i]);
                                }

                                // The FICA and Medicare lines shift every value one slot right, so
                                // that slot 1 can hold a country-dependent label.
                                if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                    sArray[1] = "CPP Wages";
                                else
                                    sArray[1] = "FICA Wages";
                                sArray[2] = RowVals[10];
                                sArray[3] = RowVals[11];
                                sArray[4] = RowVals[12];
                                sArray[5] = RowVals[13];
                                // The FICA total goes in slot 6, after the label and four
                                // quarters.
                                sArray[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(RepPth2);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*ficwge,employ*qt1fic,employ*qt2fic,employ*qt3fic,employ*qt4fic,employ*ytdfic", RptLns[10], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                // Sums positions 14 to 17, the quarterly Medicare values.
                                for (int i = 14; i < 18; i++)
                                {
                                    RepOut1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[i]);
                                }
                                if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                    sArray[1] = "EI Wages";
                                else
                                    sArray[1] = "Medicare Wages";
                                sArray[2] = RowVals[14];
                                sArray[3] = RowVals[15];
                                sArray[4] = RowVals[16];
                                sArray[5] = RowVals[17];
                                sArray[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(RepOut1);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*medwge,employ*qt1med,employ*qt2med,employ*qt3med,employ*qt4med,employ*ytdmed", RptLns[11], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                // Lists the seven deduction columns; they become positions 1 to 7
                                // of each returned row.
                                ChkKey = "empqtd.clcnum,payded.clcnme,empqtd.dedrte,empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr";
                                // Selects distinct deduction rows for this employee and year from
                                // the snapshot, ordered by calculation number. The join to payded
                                // on calculation number supplies clcnme.
                                string strQry1 = "Select Distinct " + ChkKey + " from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] Where [empqtd].[recnum] = " + ssn.ToString() + " And [empqtd].[payrollyear] = " + myPayRollYear.ToString() + " Order By [empqtd].[clcnum]";


                                RowData QtdData = new RowData();

                                // get the data from the dbDataSource
                                QtdData = MiddleMan_Extensions.ReadData_FromSnapShot(conn, strQry1, ChkKey);

                                // With no rows returned, no deduction lines are written for this
                                // employee.
                                List<string> AddFields = QtdData.GetFieldData();
                                string[] AddFields2 = new string[8];

                                foreach (string CheckRec in AddFields)
                                {
                                    Decimal QtrsTtl;
                                    QtrsTtl = 0;

                                    AddFields2 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(CheckRec);

                                    // Positions 4 to 7 are the four quarterly amounts; their sum
                                    // goes in slot 8.
                                    for (int i = 4; i < 8; i++)
                                    {
                                        QtrsTtl += ZalriRix.StringUtilities.MBString.Str_Num_Val(AddFields2[i]);
                                    }

                                    // Copies all seven columns unchanged into slots 1 to 7.
                                    for (int i = 1; i < 8; i++)
                                    {
                                        sArray[i] = AddFields2[i];
                                    }
                                    sArray[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(QtrsTtl);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "empqtd*clcnum,empqtd*clcnme,empqtd*dedrte,empqtd*fstqtr,empqtd*scdqtr,empqtd*thdqtr,empqtd*fthqtr,empqtd*clcttl", RptLns[12], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                }
                            }
                            RowVals = new string[RowVals.GetUpperBound(0) + 1];
                        }

                        // Reached when rows were found but the access check rejected every one of
                        // them.
                        if (!foundOne941)
                        {
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }

                        // Finishes RepOut. This runs only when the loop completed without the stop
                        // light turning red.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(conn, ref RepOut);
                    }

                    //.. 941 QUERY END

                    TheExit:
                    ZalriRix.ReportManager.GlobalValues.RepSel = RepSel;
                }
			  }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // Logs and rethrows errors raised on purpose above, so callers see their original
                // message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw (ex);
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                // Logs and rethrows the no-records case the same way.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw (ex);
            }
            catch (Exception ex)
            {
                // Any other failure is logged and wrapped, keeping only its message after a prefix
                // naming the report.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt05010161. " + ex.Message);
            }           
        }

        #endregion


        #region ----- RPT05010162 -----
		
        /// <summary>
        /// Overload without drill-down: it passes a null controller, which is then stored in
        /// mController for the run.
        /// </summary>
        public static void Rpt05010162(string[] RptLns)
        {
            Rpt05010162(RptLns, null);
        }

        /// <summary>
        /// Prior-year report in the same shape as Rpt05010161, but it shows the paypst, payrt1,
        /// salary, lstrse and dtehre columns instead of socsec. It reads line templates at indexes
        /// 1 through 13.
        /// </summary>
        public static void Rpt05010162(string[] RptLns, ZalriRix.DrillDown.Controller Controller)
        {
			int myPayRollYear = 0;
			string RepPth = string.Empty;
			int RowNum = 0;
			int PagNum = 0;
			string RptHdr = string.Empty;
			string tRptHdr = string.Empty;
			string tRptHdr1 = string.Empty;
			string RepOut = string.Empty;
			string CntLn = string.Empty;
			string SavPth = string.Empty;
			string RepWhr = string.Empty;
			string RepFld = string.Empty;
			string AdnFld = string.Empty;
			string WhrFld = string.Empty;
			string SAVERepSel = string.Empty;
			string RepSel = string.Empty;
			string Fields = string.Empty;
			string strQuery = string.Empty;
			// Shared slot array, never cleared between lines or employees, as in Rpt05010161.
			string[] sArray = new string[12];
            int RecCount = 0;
            int FldCnt = 0;
            string DtlRows = string.Empty;
            string ChkKey = string.Empty;
            // Carried by reference through the drill-down calls across all employees.
            int reccnt = 0;

			//... Init. pieces
            RepSel = ZalriRix.ReportManager.GlobalValues.RepSel;

			// Handlers below log every exception and rethrow it, or wrap it in
			// CustomErrorException.
			try
			  {
                // Disposed when the block ends, including on exception or the jump to TheExit.
                using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Stores the controller, which may be null when called through the short
                    // overload, in the shared static field.
                    mController = Controller;

                    //.. FORM 941 QUERY

                    myPayRollYear = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(conn, "dbprps", "pryear", "", ""));

                    // A zero year stops the run before any query is built.
                    if (myPayRollYear == 0)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.CustomErrorException(PriorYearQuaterlyNotClosedMessage);
                    }
                    else
                    {
                        // Reports on the year before the stored one, Y - 1.
                        myPayRollYear = myPayRollYear - 1;
                        // Zero snapshot employee rows for that year end the run with a message
                        // naming the year.
                        var PriorYear941Count = MiddleMan.Dbs_Qry_Cnt_FromSnapShot(conn, "employ", string.Empty, myPayRollYear);
                        if (PriorYear941Count == 0)
                        {
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.CustomErrorException("Unable to run report for the prior year. Payroll data for "
                             + myPayRollYear.ToString() + " was archived. This data only exists in the archive for that year.");
                        }
                    }

                    RepWhr = ZalriRix.ReportManager.GlobalValues.RepWhr;
                    // The order of these 21 columns fixes the RowVals positions: 1 recnum; 2 to 4
                    // names; 5 paypst; 6 payrt1; 7 salary; 8 lstrse; 9 dtehre; 10 to 13 gross; 14
                    // to 17 FICA; 18 to 21 Medicare.
                    RepFld = "employ.recnum,employ.fstnme,employ.midini,employ.lstnme,employ.paypst,employ.payrt1,employ.salary,employ.lstrse,employ.dtehre,";
                    RepFld += "employ.qt1grs,employ.qt2grs,employ.qt3grs,employ.qt4grs,";
                    RepFld += "employ.qt1fic,employ.qt2fic,employ.qt3fic,employ.qt4fic,";
                    RepFld += "employ.qt1med,employ.qt2med,employ.qt3med,employ.qt4med";
                    // Saves the selection so it can follow the year after a comma in the rewritten
                    // text.
                    SAVERepSel = ZalriRix.ReportManager.GlobalValues.RepSel;

                    ZalriRix.ReportManager.GlobalValues.RepSel = myPayRollYear.ToString();

                    if (!string.IsNullOrEmpty(SAVERepSel))
                    {
                        ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel + ", " + SAVERepSel;
                    }

                    // Adds " And " only when a filter already exists before appending the year
                    // condition.
                    if (RepWhr.Length > 0)
                    {
                        RepWhr = RepWhr + " And ";
                    }
                    RepWhr = RepWhr + "[payrollyear] = " + myPayRollYear.ToString();

                    string SelQry = "Select " + RepFld + " From employ";

                    // An RptCk1 of 1 sorts by name; any other value sorts by record number.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        strQuery = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery(SelQry, RepWhr, " Order By employ.lstnme, employ.fstnme, employ.midini");
                    }
                    else
                    {
                        strQuery = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery(SelQry, RepWhr, " Order By employ.recnum");
                    }

                    // Used only for the Rpt_Chk_Scr check; the executed query selects RepFld.
                    Fields = RepFld + "empqtd.clcnum,payded.clcnme,empqtd.dedrte,empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr";
                    AdnFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    WhrFld = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                    Fields = Fields + AdnFld + WhrFld;

                    // A result of -1 turns the stop light red and skips the report body, falling
                    // through to TheExit.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref Fields) == -1)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        RepOut = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        RepPth = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr;

                        // Consumes a copy of the header to advance RowNum past the header rows.
                        while (RepPth.Length > 0)
                        {
                            RowNum = (int)(RowNum + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref RepPth, "\t")));
                            PagNum = RowNum;
                            SavPth = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref RepPth, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                        }

                        // get the data from the dbDataSource
                        RowData selectedData = new RowData();
                        // Points the query at the snapshot schema only where the exact text " From
                        // employ " appears.
                        strQuery = strQuery.Replace(" From employ ", " From [dbo_SnapShot].[employ] ");

                        selectedData = MiddleMan_Extensions.ReadData_FromSnapShot(conn, strQuery, RepFld);

                        List<string> selectFieldData = selectedData.GetFieldData();
                        RecCount = selectFieldData.Count;

                        // The 20 commas give 21 columns, plus one slot because positions start at
                        // 1.
                        FldCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(RepFld, ",") + 1;
                        string[] RowVals = new string[FldCnt + 1];

                        // No employee rows ends the run as NoRecordsFoundException.
                        if (RecCount == 0)
                        {
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }

                        // Maps position number to position name; built once before the employee
                        // loop.
                        System.Collections.Generic.Dictionary<int, string> payEmployees = new System.Collections.Generic.Dictionary<int, string>();

                        // This lookup uses ReadData on paypst rather than the snapshot, so names
                        // come from the current table.
                        string PstQry = "Select paypst.recnum, paypst.pstnme from paypst Order by paypst.recnum";
                        ZalriRix.DataAccess.RowData PaypstData = MiddleMan_Extensions.ReadData(conn, PstQry);

                        System.Collections.Generic.List<string> AllPaypst = PaypstData.GetFieldData();

                        string[] PaypstDataArr = new string[3];

                        foreach (string item in AllPaypst)
                        {
                            PaypstDataArr = ZalriRix.StringUtilities.MBString.ConvertToStringArray(item);
                            // Only the first row for a given number is kept; later duplicates are
                            // ignored.
                            int _paystid = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(PaypstDataArr[1]);
                            if (!payEmployees.ContainsKey(_paystid))
                            {
                                payEmployees.Add(_paystid, PaypstDataArr[2]);
                            }
                        }

                        // Stays false if the access check rejects every row.
                        bool foundOne941 = false;

                        foreach (string selectRow in selectFieldData)
                        {
                            RowVals = ZalriRix.StringUtilities.MBString.ConvertToStringArray(selectRow);
                            // Lets pending messages run between employees, so the stop light can
                            // end the run.
                            System.Windows.Forms.Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                // Skips the rest of the report, including Rpt_End_Rpt, and only
                                // restores RepSel.
                                goto TheExit;
                            }

                            Decimal ssn;
                            // Position 1 is employ.recnum, used both for the access check and as
                            // the printed key.
                            ssn = ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[1]);
                            // Rows the caller may not see produce no output.
                            if (ZalriRix.DataAccess.PayrollSecurity.HasAccessToEmployeeRecord(ssn))
                            {
                                Decimal RepPth1 = 0;
                                Decimal RepPth2 = 0;
                                Decimal RepOut1 = 0;

                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[1], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "4,5", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref RepOut, ref RowNum);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                foundOne941 = true;
                                sArray[1] = ssn.ToString();
                                string EmpName = string.Empty;
                                // The middle initial is included only when non-empty.
                                if (RowVals[3].Length > 0)
                                {
                                    EmpName = RowVals[2] + " " + RowVals[3] + " " + RowVals[4];
                                }
                                else
                                {
                                    EmpName = RowVals[2] + " " + RowVals[4];
                                }
                                sArray[2] = EmpName;
                                string Empdesc = string.Empty;
                                // Shows the position as "number - name", so 12 mapped to "Clerk"
                                // prints "12 - Clerk". A number missing from the map leaves slot 3
                                // empty.
                                if (payEmployees.TryGetValue((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[5]), out Empdesc))
                                {
                                    sArray[3] = RowVals[5] + " - " + Empdesc;
                                }
                                else
                                {
                                    sArray[3] = "";
                                }
                                // payrt1, salary, lstrse and dtehre go into slots 4 to 7 as read,
                                // without formatting.
                                sArray[4] = RowVals[6];
                                sArray[5] = RowVals[7];
                                sArray[6] = RowVals[8];
                                sArray[7] = RowVals[9];
                                // The identity line here takes seven slots.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*recnum,employ*fulnme,employ*positn,employ*regrte,employ*salary,employ*lstrse,employ*dtehre", RptLns[5], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                DtlRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[5] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RepOut, ref reccnt);
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[5], DtlRows, mController, ref reccnt, "employ.recnum", "employ*recnum", "", "", false);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "7,8,9", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref RepOut, ref RowNum);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[8], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                // Gross quarters sit at positions 10 to 13 here, four later than
                                // in Rpt05010161.
                                for (int i = 10; i < 14; i++)
                                {
                                    RepPth1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[i]);
                                }
                                sArray[1] = RowVals[10];
                                sArray[2] = RowVals[11];
                                sArray[3] = RowVals[12];
                                sArray[4] = RowVals[13];
                                sArray[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(RepPth1);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*qt1grs,employ*qt2grs,employ*qt3grs,employ*qt4grs,employ*ytdgrs", RptLns[9], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                // FICA quarters sit at positions 14 to 17.
                                for (int i = 14; i < 18; i++)
                                {
                                    RepPth2 += ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[i]);
                                }

                                if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                    sArray[1] = "CPP Wages";
                                else
                                    sArray[1] = "FICA Wages";
                                sArray[2] = RowVals[14];
                                sArray[3] = RowVals[15];
                                sArray[4] = RowVals[16];
                                sArray[5] = RowVals[17];
                                sArray[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(RepPth2);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*ficwge,employ*qt1fic,employ*qt2fic,employ*qt3fic,employ*qt4fic,employ*ytdfic", RptLns[10], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                // Medicare quarters sit at positions 18 to 21.
                                for (int i = 18; i < 22; i++)
                                {
                                    RepOut1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(RowVals[i]);
                                }
                                if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                    sArray[1] = "EI Wages";
                                else
                                    sArray[1] = "Medicare Wages";
                                sArray[2] = RowVals[18];
                                sArray[3] = RowVals[19];
                                sArray[4] = RowVals[20];
                                sArray[5] = RowVals[21];
                                sArray[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(RepOut1);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*medwge,employ*qt1med,employ*qt2med,employ*qt3med,employ*qt4med,employ*ytdmed", RptLns[11], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[12], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                ChkKey = "empqtd.clcnum,payded.clcnme,empqtd.dedrte,empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr";
                                // Selects distinct deduction rows for this employee and year from
                                // the snapshot, ordered by calculation number.
                                string strQry1 = "Select Distinct " + ChkKey + " from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] Where [empqtd].[recnum] = " + ssn.ToString() + " And [empqtd].[payrollyear] = " + myPayRollYear.ToString() + " Order By [empqtd].[clcnum]";

                                RowData QtdData = new RowData();

                                // get the data from the dbDataSource
                                QtdData = MiddleMan_Extensions.ReadData_FromSnapShot(conn, strQry1, ChkKey);

                                List<string> AddFields = QtdData.GetFieldData();
                                string[] AddFields2 = new string[8];

                                foreach (string CheckRec in AddFields)
                                {
                                    Decimal QtrsTtl;
                                    QtrsTtl = 0;

                                    AddFields2 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(CheckRec);

                                    // Positions 4 to 7 hold the quarterly amounts summed into slot
                                    // 8.
                                    for (int i = 4; i < 8; i++)
                                    {
                                        QtrsTtl += ZalriRix.StringUtilities.MBString.Str_Num_Val(AddFields2[i]);
                                    }

                                    for (int i = 1; i < 8; i++)
                                    {
                                        sArray[i] = AddFields2[i];
                                    }
                                    sArray[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(QtrsTtl);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "empqtd*clcnum,empqtd*clcnme,empqtd*dedrte,empqtd*fstqtr,empqtd*scdqtr,empqtd*thdqtr,empqtd*fthqtr,empqtd*clcttl", RptLns[13], sArray, ref RepOut, ref RowNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                }
                            }
                            RowVals = new string[RowVals.GetUpperBound(0) + 1];
                        }
                
                        // Rows existed, but none passed the access check.
                        if (!foundOne941)
                        {
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }

                        // Finishes RepOut; this is skipped when the stop light ended the loop.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(conn, ref RepOut);
                    }

                    // Reached after normal completion, after a -1 from Rpt_Chk_Scr, or through the
                    // stop-light jump; RepSel is put back to its value on entry.
                    TheExit:
                    ZalriRix.ReportManager.GlobalValues.RepSel = RepSel;
                }
			  }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // Logs and rethrows errors raised on purpose above.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw (ex);
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                // Logs and rethrows the no-records case.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw (ex);
            }
            catch (Exception ex)
            {
                // Wraps any other failure, keeping its message after a prefix naming this report.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt05010162. " + ex.Message);
            }
		}

        #endregion
		
	}
}
