/*
 * Builds two scheduling reports from shared report globals. The first is an equipment schedule
 * that prints one line per day of each equipment assignment's schedule lines. The second is a
 * daily calendar that lists, for each day of a required date range, the jobs and tasks active that
 * day, with optional notes and resources. Both methods run the same required-field check and
 * header line count, build SQL text and walk query results. Each printed line goes to Rpt_Usg_Str,
 * which appends to outputLines and advances lineCount against ReportManager.GlobalValues.RptHdr.
 * Values reach a line through the 1-based VarDta slots named by VarLst, or through the row arrays
 * passed in, and each report finishes with Rpt_End_Rpt.
 */
using System;
using System.Windows.Forms;

using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting {
    /// <summary>
    ///  This is a class library for Scheduling reports
    /// </summary>
    public partial class SchedulingReports {

        /// <summary>
        /// Prints the equipment schedule. Rows of scheqp (equipment, job, task, phase) are copied
        /// into a temporary file, and for each one the matching schlin lines supply start and
        /// finish dates. One detail line is printed per calendar day in that range. An equipment
        /// heading is printed when the equipment number changes, with a blank line before every
        /// heading but the first. RptLns[1], [2] and [4] are the heading, detail and blank layouts.
        /// </summary>
        public static void Rpt10010341(string[] RptLns) {
            int[] fieldTypes = new int[2];
            string[] rowValues = new string[4];
            string[] qryInfo = new string[2];
            string allFields = string.Empty;
            string calcFields = string.Empty;
            string whereFields = string.Empty;
            string outputLines = string.Empty;
            string headerText = string.Empty;
            int lineCount = 0;
            string orderBy = string.Empty;
            int connection = 0;
            string sqlMessage = string.Empty;
            string tempFile = string.Empty;
            int recordCount = 0;
            string printFields = string.Empty;
            int fileHandle = 0;
            int fetchResult = 0;
            string lineSql = string.Empty;
            int startDay = 0;
            int endDay = 0;
            string lastEquipment = string.Empty;
            int qryHandle = 0;
            int qryCount = 0;
            int lineResult = 0;
            string whereClause = string.Empty;
            string phaseKey = string.Empty;
            string savedSelection = string.Empty;
            string lineFields = string.Empty;
            string savedField1 = string.Empty;
            string savedField2 = string.Empty;
            bool stopped = false;
            try {
                // check to see if any required fields are empty. if they are, raise an error
                allFields = ReportManager.GlobalValues.AllFld;
                // Rpt_Chk_Scr receives the fixed, calculated and where-clause field lists joined
                // together; -1 means a required field is empty, and the report returns with the
                // stop light red instead of throwing.
                calcFields = ReportManager.StandardReports.Rpt_Fld_Clc();
                whereFields = ReportManager.StandardReports.Rpt_Whr_Fld();
                allFields = allFields + calcFields + whereFields;
                if (ReportManager.StandardReports.Rpt_Chk_Scr(ref allFields) == -1) {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // *** end - this must be used each time the report program
                //     is called.
                //
                // Num_Rpt_Hdr
                outputLines = ReportManager.GlobalValues.RptHdr;
                // The header text is consumed through the ref calls until it is empty. For each
                // header line, a tab-delimited piece is read as a number and added to lineCount,
                // so the count starts at the space the header takes on the page.
                headerText = ReportManager.GlobalValues.RptHdr;
                while (headerText.Length > 0) {
                    lineCount = (int)(lineCount + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref headerText, "\t")));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref headerText, ReportManager.GlobalValues.CrtLnf);
                }
                // The query reads equipment, job record, task and phase. Ordering by equipment
                // first keeps each equipment's rows together, which the heading logic below
                // depends on.
                ReportManager.GlobalValues.RptSql = "select scheqp.eqpnum,scheqp.recnum,scheqp.tsknum,scheqp.phsnum From " + "scheqp";
                orderBy = " order by scheqp.eqpnum,scheqp.recnum,scheqp.phsnum,scheqp.tsknum";
                // DataField1[2] and DataField2[2] are pointed at scheqp.recnum while the where
                // clause is built, and are put back after the record loop whether or not the
                // report was stopped.
                savedField1 = ReportManager.ReportObjects.DataField1[2];
                savedField2 = ReportManager.ReportObjects.DataField2[2];
                ReportManager.ReportObjects.DataField1[2] = "scheqp.recnum";
                ReportManager.ReportObjects.DataField2[2] = "scheqp.recnum";
                // Rpt_Whr_Rpt can change RepSel, so RepSel is saved first and restored right after
                // this call; the same saved value is restored again after the per-record call
                // inside the loop.
                savedSelection = ReportManager.GlobalValues.RepSel;
                ReportManager.ReportUtilities.Rpt_Whr_Rpt("scheqp.eqpnum,scheqp.recnum,scheqp.phsnum", ref whereClause);
                ReportManager.GlobalValues.RepSel = savedSelection;
                // An empty clause means no selection applies, and the query runs over all of
                // scheqp.
                if (whereClause.Length > 0) {
                    ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + " Where " + whereClause;
                }
                ReportManager.GlobalValues.RptSql = ReportManager.GlobalValues.RptSql + orderBy;
                string fileFields = "scheqp.eqpnum,scheqp.recnum,scheqp.tsknum,scheqp.phsnum";
                // Run the S Q L   Command.
                recordCount = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", connection, ZalriRix.DB.DataFunctions.GetDataPath(), ref sqlMessage, ref ReportManager.GlobalValues.RptSql, ref fileFields, ref tempFile);
                // With no rows, the temp file is deleted before NoRecordsFoundException is raised;
                // the matching catch below passes it through unchanged.
                if (recordCount == 0) {
                    ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(tempFile);
                    PrintingStopLight.IsRed = true;
                    throw (new ReportManager.NoRecordsFoundException());
                }
                // record is used from index 1: after a fetch, [1] is equipment, [2] job record
                // number, [3] task number and [4] phase number, in the query's column order.
                string[] record = new string[5];
                // VarDta slots 1 to 5 line up with the names in VarLst: day date, equipment name,
                // job, phase and task.
                ReportManager.GlobalValues.VarDta = new string[6];
                ReportManager.GlobalValues.VarLst = "taskdate[*],eqpsname[*],jobsname[*],phasename[*],taskname[*]";
                printFields = "scheqp.eqpnum,scheqp.recnum,scheqp.tsknum,rscprt^tskdte,rscprt^jobnme,rscrpt^phsnme,rscrpt^tskdsc";
                // Fetch each file
                fetchResult = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(tempFile, out fileHandle, record);
                while (fetchResult != 0) {
                    // DoEvents lets the form handle input between records, so a stop request that
                    // sets PrintingStopLight.IsRed is seen on the next pass.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) {
                        // Explicit exit was requested (user) or by calling print program (runtime error).
                        stopped = true;
                        break;
                    }
                    // These lookups run once per scheqp record, so the equipment, job and task
                    // columns set here serve every schlin row and day of that record. For example,
                    // job 42 with job name Main St gives VarDta[3] = "42   Main St".
                    ReportManager.GlobalValues.VarDta[2] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", record[1], "recnum");
                    ReportManager.GlobalValues.VarDta[3] = record[2] + "   " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", record[2], "recnum");
                    ReportManager.GlobalValues.VarDta[5] = record[3] + "   " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "schtsk", "tsknme", record[3], "recnum");
                    // The task number is replaced by the text of its numeric value so it can be
                    // placed into the SQL as a number.
                    record[3] = ZalriRix.StringUtilities.MBString.Str_Num_Val(record[3]).ToString();
                    lineFields = "schlin.strdte,schlin.findte,schlin.phsnum";
                    // Selects the schedule lines for this job, task and phase; the three numbers
                    // are written straight into the SQL text.
                    lineSql = "Select " + lineFields + " from schlin where schlin.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(record[2]).ToString() + " and schlin.tsknum = " + record[3] + " And schlin.phsnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(record[4]).ToString();
                    // whereClause is rebuilt here for schlin.strdte. The outer query has already
                    // run, so its clause is no longer needed.
                    ReportManager.ReportUtilities.Rpt_Whr_Rpt("schlin.strdte", ref whereClause);
                    ReportManager.GlobalValues.RepSel = savedSelection;
                    if (whereClause.Length > 0) {
                        lineSql = lineSql + " And " + whereClause;
                    }
                    lineSql = lineSql + " Order By schlin.StrDte";
                    string tableName = "schlin";
                    // New buffers are passed to Dbs_Opn_Qry for each record; rowValues[1] to [3]
                    // receive strdte, findte and phsnum.
                    fieldTypes = new int[2];
                    rowValues = new string[4];
                    qryInfo = new string[2];
                    // Run the S Q L   Command.
                    lineResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), lineSql, rowValues, ref tableName, ref qryHandle, ref fieldTypes, ref qryInfo, ref qryCount);
                    // Dates that are not valid stay 0. With the start at 0, the day loop below
                    // prints nothing.
                    startDay = 0;
                    endDay = 0;
                    while (lineResult != 0) {
                        // Date2Num turns a date into a day number, so the day loop can step one
                        // day at a time by adding 1.
                        if (ZalriRix.DateUtilities.MBDate.MbIsDate(rowValues[1])) {
                            startDay = ZalriRix.DateUtilities.MBDate.Date2Num(rowValues[1]);
                        }
                        if (ZalriRix.DateUtilities.MBDate.MbIsDate(rowValues[2])) {
                            endDay = ZalriRix.DateUtilities.MBDate.Date2Num(rowValues[2]);
                        }
                        // lastEquipment starts empty, so the first heading has no blank line
                        // before it. A heading is printed only once a schlin row is found, so
                        // equipment with no matching lines gets none.
                        if (lastEquipment != record[1]) {
                            if (lastEquipment.Length > 0) {
                                // Skip a line between equipment.
                                ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], record, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                            }
                            ReportManager.ReportUtilities.Rpt_Usg_Str("scheqp.eqpnum,rscrpt^eqpnme", RptLns[1], record, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                            lastEquipment = record[1];
                        }
                        // An empty phase gives the fixed text "0   None". Otherwise, jobphs is
                        // searched on phsidx with a key of phase number then job number, each
                        // passed through Str_Pad_Str to 10 characters.
                        if (rowValues[3].Length == 0) {
                            ReportManager.GlobalValues.VarDta[4] = "0   None";
                        } else {
                            string phaseNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(rowValues[3]).ToString();
                            string jobNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(record[2]).ToString();
                            phaseKey = ZalriRix.StringUtilities.MBString.Str_Pad_Str(phaseNumber, " ", 10) + ZalriRix.StringUtilities.MBString.Str_Pad_Str(jobNumber, " ", 10);
                            ReportManager.GlobalValues.VarDta[4] = rowValues[3] + "   " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "jobphs", "phsnme", phaseKey, "phsidx");
                        }
                        // Prints one detail line per day from startDay through endDay inclusive;
                        // for example, days 100 to 102 print three lines. After the first day, the
                        // job and phase columns read Continued, and the task column and record's
                        // job and task fields are blank. Later days of the same row therefore show
                        // mainly the date.
                        while (startDay != 0 && startDay <= endDay) {
                            ReportManager.GlobalValues.VarDta[1] = ZalriRix.DateUtilities.MBDate.Num2Date(startDay);
                            ReportManager.ReportUtilities.Rpt_Usg_Str(printFields, RptLns[2], record, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                            ReportManager.GlobalValues.VarDta[4] = "Continued";
                            ReportManager.GlobalValues.VarDta[5] = "";
                            ReportManager.GlobalValues.VarDta[3] = "Continued";
                            record[2] = "";
                            record[3] = "";
                            startDay = startDay + 1;
                        }
                        // Both day numbers are zeroed after each row, so a following row with
                        // invalid dates prints no days rather than reusing these.
                        lineResult = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(connection, rowValues, lineFields, qryHandle, fieldTypes, qryInfo);
                        startDay = 0;
                        endDay = 0;
                    }
                    // The record's schlin query is closed before the next fetch, and record is
                    // replaced with a fresh array so fields blanked in the day loop start empty
                    // again.
                    ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
                    record = new string[5];
                    fetchResult = ZalriRix.DB.DataFunctions.Dbs_Nxt_NoKil(tempFile, fileHandle, ref record);
                }
                // The footer and temp file deletion happen only when every record was processed.
                if (!stopped) {
                    ReportManager.ReportUtilities.Rpt_End_Rpt(ref outputLines);
                    ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(tempFile);
                }
                // Restores the two data fields swapped in before the query, on both the completed
                // and the stopped path.
                ReportManager.ReportObjects.DataField1[2] = savedField1;
                ReportManager.ReportObjects.DataField2[2] = savedField2;
                return;
            } catch (ReportManager.CustomErrorException ex) {
                throw ex;
            } catch (ReportManager.NoRecordsFoundException ex) {
                throw ex;
            } catch (System.Exception ex) {
                throw new ReportManager.CustomErrorException("Error in Rpt10010341. " + ex.Message);
            }
        }

        /// <summary>
        /// Prints a calendar for every day from Selection1[2] to Selection2[2] inclusive. Under
        /// each day it lists the schlin lines whose start and finish dates span that day, grouped
        /// under one job line per job. A task line is printed only when Fnd_Wrk_Day accepts the
        /// date for that task. Notes follow when RptCk3 is 1, assigned resources when RptCk1 is 1,
        /// and RptCk2 set to 1 ends the page after each day.
        /// </summary>
        public static void Rpt10010221(string[] RptLns) {
            // Daily schedule calendar
            try {
                int[] fieldTypes = new int[2];
                string[] rowValues = new string[2];
                string[] qryInfo = new string[2];
                int[] lineFieldTypes = new int[3];
                string[] lineValues = new string[7];
                string[] lineQryInfo = new string[3];
                string allFields = string.Empty;
                string calcFields = string.Empty;
                string whereFields = string.Empty;
                string outputLines = string.Empty;
                string headerText = string.Empty;
                string fieldList = string.Empty;
                string headerLine = string.Empty;
                int lineCount = 0;
                int pageLength = 0;
                int fieldCount = 0;
                string lineFields = string.Empty;
                string savedSelection = string.Empty;
                string whereClause = string.Empty;
                int lineResult = 0;
                int qryResult = 0;
                int startDay = 0;
                int endDay = 0;
                string reportDate = string.Empty;
                string sql = string.Empty;
                decimal lastJob = 0;
                int lineHandle = 0;
                int qryHandle = 0;
                int lineQryCount = 0;
                int qryCount = 0;
                int connection = 0;
                string jobDates = string.Empty;
                string taskDates = string.Empty;
                int jobFlag1 = 0;
                int jobFlag2 = 0;
                // jobValues is used from index 1: [1] job record number, [2] job name; [2] is
                // later set to CHR165 to mark that the job line has been printed.
                string[] jobValues = new string[3];
                // check to see if any required fields are empty. if they are, raise an error
                allFields = ReportManager.GlobalValues.AllFld;
                calcFields = ReportManager.StandardReports.Rpt_Fld_Clc();
                whereFields = ReportManager.StandardReports.Rpt_Whr_Fld();
                allFields = allFields + calcFields + whereFields;
                // This is the same required-field check as the equipment schedule; a failed check
                // returns without an exception, with the stop light red.
                if (ReportManager.StandardReports.Rpt_Chk_Scr(ref allFields) == -1) {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // *** end - this must be used each time the report program
                //     is called.
                // required criteria
                if (!ZalriRix.DateUtilities.MBDate.MbIsDate(ReportManager.ReportObjects.Selection1[2]) || !ZalriRix.DateUtilities.MBDate.MbIsDate(ReportManager.ReportObjects.Selection2[2])) {
                    PrintingStopLight.IsRed = true;
                    throw (new ReportManager.CustomErrorException("Schedule Calendar requires a valid date range."));
                }
                startDay = ZalriRix.DateUtilities.MBDate.Date2Num(ReportManager.ReportObjects.Selection1[2]);
                endDay = ZalriRix.DateUtilities.MBDate.Date2Num(ReportManager.ReportObjects.Selection2[2]);
                // date of report
                if (startDay == 0 || endDay == 0) {
                    PrintingStopLight.IsRed = true;
                    throw (new ReportManager.CustomErrorException("Schedule Calendar requires a valid date range."));
                }
                // Num_Rpt_Hdr
                if (ReportManager.GlobalValues.RptCk1 == 0) {
                    headerText = ReportManager.GlobalValues.RptHdr;
                    ReportManager.GlobalValues.RptHdr = "";
                    while (headerText.Length > 0) {
                        headerLine = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref headerText, ReportManager.GlobalValues.CrtLnf);
                        if (double.Parse(headerLine.Trim().Substring(0, System.Math.Min(headerLine.Trim().Length, 1))) != 4d) {
                            ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.RptHdr + headerLine + ReportManager.GlobalValues.CrtLnf;
                        }
                    }
                }
                // Counts the header's lines as in the equipment schedule; pageLength keeps that
                // count so a new page can start from it.
                outputLines = ReportManager.GlobalValues.RptHdr;
                headerText = ReportManager.GlobalValues.RptHdr;
                while (headerText.Length > 0) {
                    lineCount = (int)(lineCount + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref headerText, "\t")));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref headerText, ReportManager.GlobalValues.CrtLnf);
                }
                pageLength = lineCount;
                fieldCount = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(fieldList, ",") + 1;
                lineValues = new string[fieldCount + 1];
                // VarDta slots 1 to 4 follow VarLst: day date, resource type label, resource
                // number and resource name.
                ReportManager.GlobalValues.VarDta = new string[5];
                ReportManager.GlobalValues.VarLst = "taskdate[*],resctype[*],rescnum[*],rescname[*]";
                // After each fetch, lineValues holds [1] job record number, [2] task number, [3]
                // task name, [4] start, [5] finish and [6] note text.
                lineFields = "schlin.recnum,schlin.tsknum,schlin.tsknme,schlin.strdte,schlin.findte,schlin.ntetxt";
                savedSelection = ReportManager.GlobalValues.RepSel;
                // The clause on the job's record number and supervisor is built once and reused
                // for every day.
                ReportManager.ReportUtilities.Rpt_Whr_Rpt("actrec.recnum,actrec.sprvsr", ref whereClause);
                ReportManager.GlobalValues.RepSel = savedSelection;
                // Days are stepped by day number, inclusive at both ends; a range of days 10 to 12
                // prints three date sections. An end before the start prints no days, but the
                // report is still ended below.
                for (int day = startDay; day <= endDay; day++) {
                    reportDate = ZalriRix.DateUtilities.MBDate.Num2Date(day);
                    sql = "";
                    if (whereClause.Length > 0) {
                        // With a selection, schlin is joined to actrec so the clause can filter on
                        // job fields. Dates go in as #...# literals, and a line qualifies when it
                        // starts on or before the day and finishes on or after it.
                        sql = "Select " + lineFields + " From schlin,actrec,schlin left join actrec on schlin.recnum = actrec.recnum Where schlin.strdte <= #" + reportDate + "# and schlin.findte >= #" + reportDate + "# And " + whereClause;
                    } else {
                        sql = "Select " + lineFields + " From schlin Where schlin.strdte <= #" + reportDate + "# and schlin.findte >= #" + reportDate + "#";
                    }
                    // Ordering by job record number keeps each job's lines together, which the
                    // lastJob change test depends on.
                    sql = sql + " Order by schlin.recnum";
                    ReportManager.GlobalValues.VarDta[1] = reportDate;
                    // The date heading is printed before any lines are read, so a day with no
                    // matching lines still shows its date.
                    ReportManager.ReportUtilities.Rpt_Usg_Str("schcal^tskdte", RptLns[1], ReportManager.GlobalValues.VarDta, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                    // lastJob is reset for each day so the first line of the day always loads its
                    // job's data and prints its job line.
                    lastJob = 0;
                    string lineTable = "schlin";
                    lineFieldTypes = new int[3];
                    lineValues = new string[7];
                    lineQryInfo = new string[3];
                    // Run the S Q L   Command.
                    lineResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), sql, lineValues, ref lineTable, ref lineHandle, ref lineFieldTypes, ref lineQryInfo, ref lineQryCount);
                    while (lineResult != 0) {
                        string tableName;
                        // On a new job, this block loads the job-level dates (task 0), this task's
                        // dates and two schedl check box flags. It then prints the job line if
                        // Fnd_Wrk_Day accepts the day for this first task.
                        if (lastJob != ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1])) {
                            // Date lists are built as #-delimited strings: two dates d1 and d2
                            // give "#d1#d2#", and no dates leave just "#".
                            jobDates = "#";
                            sql = "select schdte.schdte from schdte where schdte.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1]).ToString() + " and schdte.tsknum = 0";
                            tableName = "schdte";
                            fieldTypes = new int[2];
                            rowValues = new string[2];
                            qryInfo = new string[2];
                            // Run the S Q L   Command.
                            qryResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), sql, rowValues, ref tableName, ref qryHandle, ref fieldTypes, ref qryInfo, ref qryCount);
                            while (qryResult != 0) {
                                jobDates = jobDates + rowValues[1] + "#";
                                qryResult = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(connection, rowValues, "schdte", qryHandle, fieldTypes, qryInfo);
                            }
                            ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
                            taskDates = "#";
                            sql = "select schdte.schdte from schdte where schdte.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1]).ToString() + " and schdte.tsknum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[2]).ToString();
                            fieldTypes = new int[2];
                            rowValues = new string[2];
                            qryInfo = new string[2];
                            tableName = "schdte";
                            qryResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), sql, rowValues, ref tableName, ref qryHandle, ref fieldTypes, ref qryInfo, ref qryCount);
                            while (qryResult != 0) {
                                taskDates = taskDates + rowValues[1] + "#";
                                qryResult = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(connection, rowValues, "schdte", qryHandle, fieldTypes, qryInfo);
                            }
                            ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
                            // chkbox holds values separated by CHR165. Two pieces are read in turn
                            // through the ref calls, and a piece equal to 1 sets its flag to -1,
                            // otherwise 0. Without a schedl row, both flags keep their earlier
                            // values.
                            sql = "select schedl.chkbox from schedl where schedl.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1]).ToString();
                            fieldTypes = new int[2];
                            rowValues = new string[2];
                            qryInfo = new string[2];
                            tableName = "schdte";
                            // Run the S Q L   Command.
                            qryResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), sql, rowValues, ref tableName, ref qryHandle, ref fieldTypes, ref qryInfo, ref qryCount);
                            if (qryResult != 0) {
                                string checkBoxes = rowValues[1];
                                if (ZalriRix.StringUtilities.MBString.Str_Nxt_Str(6, ref checkBoxes, ReportManager.GlobalValues.CHR165).Trim() == "1") {
                                    jobFlag1 = -1;
                                } else {
                                    jobFlag1 = 0;
                                }
                                if (ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref checkBoxes, ReportManager.GlobalValues.CHR165).Trim() == "1") {
                                    jobFlag2 = -1;
                                } else {
                                    jobFlag2 = 0;
                                }
                            }
                            ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
                            // jobValues is rebuilt for each new job, which also clears the printed
                            // marker left by the previous job.
                            jobValues[1] = lineValues[1];
                            jobValues[2] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", lineValues[1], "recnum");
                            if (Fnd_Wrk_Day(reportDate, taskDates, jobDates, jobFlag1, jobFlag2)) {
                                ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.recnum,schcal^jobnme", RptLns[2], jobValues, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                                jobValues[2] = ReportManager.GlobalValues.CHR165;
                            }
                        }
                        // Task dates are read for every line, including the first line of a job,
                        // so each line is judged on its own task's dates together with the job's
                        // dates and flags.
                        taskDates = "#";
                        sql = "select schdte.schdte from schdte where schdte.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1]).ToString() + " and schdte.tsknum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[2]).ToString();
                        fieldTypes = new int[2];
                        rowValues = new string[2];
                        qryInfo = new string[2];
                        tableName = "schdte";
                        // Run the S Q L   Command.
                        qryResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), sql, rowValues, ref tableName, ref qryHandle, ref fieldTypes, ref qryInfo, ref qryCount);
                        while (qryResult != 0) {
                            taskDates = taskDates + rowValues[1] + "#";
                            qryResult = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(connection, rowValues, "schdte", qryHandle, fieldTypes, qryInfo);
                        }
                        ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
                        // A task is printed only for a work day. The job line is printed first if
                        // the marker shows it has not been printed yet, so a job whose first task
                        // was skipped still gets its heading before its first printed task.
                        if (Fnd_Wrk_Day(reportDate, taskDates, jobDates, jobFlag1, jobFlag2)) {
                            if (jobValues[2] != ReportManager.GlobalValues.CHR165) {
                                ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.recnum,schcal^jobnme", RptLns[2], jobValues, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                                jobValues[2] = ReportManager.GlobalValues.CHR165;
                            }
                            // taskValues is used from index 1 with task number, task name, start
                            // and finish in the order the task layout expects.
                            string[] taskValues = new string[5];
                            taskValues[1] = lineValues[2];
                            taskValues[2] = lineValues[3];
                            taskValues[3] = lineValues[4];
                            taskValues[4] = lineValues[5];
                            ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.tsknum,schcal^tsknme", RptLns[3], taskValues, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                            // With RptCk3 set to 1, the line's note text is printed in the
                            // RptLns[4] layout through slot 1.
                            if (ReportManager.GlobalValues.RptCk3 == 1) {
                                taskValues[1] = lineValues[6];
                                ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.ntetxt", RptLns[4], taskValues, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                            }
                            // Each resource group starts from a fresh VarDta with its label in
                            // slot 2. The label is cleared after the first printed entry, so only
                            // the group's first line shows it, and a group with no rows prints
                            // nothing.
                            if (ReportManager.GlobalValues.RptCk1 == 1) {
                                // Employee
                                ReportManager.GlobalValues.VarDta = new string[5];
                                ReportManager.GlobalValues.VarDta[2] = "Employee:";
                                fieldTypes = new int[2];
                                rowValues = new string[2];
                                qryInfo = new string[2];
                                // Employees assigned to this job and task; each is printed as
                                // number, then first and last name looked up in employ.
                                sql = "select empnum from schemp where recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1]).ToString() + " and tsknum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[2]).ToString();
                                tableName = "empnum";
                                // Run the S Q L   Command.
                                qryResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), sql, rowValues, ref tableName, ref qryHandle, ref fieldTypes, ref qryInfo, ref qryCount);
                                while (qryResult != 0) {
                                    ReportManager.GlobalValues.VarDta[3] = rowValues[1] + " - ";
                                    ReportManager.GlobalValues.VarDta[4] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "employ", "fstnme", rowValues[1], "recnum");
                                    ReportManager.GlobalValues.VarDta[4] = ReportManager.GlobalValues.VarDta[4] + " " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "employ", "lstnme", rowValues[1], "recnum");
                                    ReportManager.ReportUtilities.Rpt_Usg_Str("schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[5], ReportManager.GlobalValues.VarDta, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                                    ReportManager.GlobalValues.VarDta[2] = "";
                                    qryResult = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(connection, rowValues, "empnum", qryHandle, fieldTypes, qryInfo);
                                }
                                ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
                                // Equipment
                                ReportManager.GlobalValues.VarDta = new string[5];
                                ReportManager.GlobalValues.VarDta[2] = "Equipment:";
                                fieldTypes = new int[2];
                                rowValues = new string[2];
                                qryInfo = new string[2];
                                // Equipment assigned to this job and task, with the name looked up
                                // in eqpmnt.
                                sql = "select eqpnum from scheqp where recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1]).ToString() + " and tsknum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[2]).ToString();
                                tableName = "eqpnum";
                                // Run the S Q L   Command.
                                qryResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), sql, rowValues, ref tableName, ref qryHandle, ref fieldTypes, ref qryInfo, ref qryCount);
                                while (qryResult != 0) {
                                    ReportManager.GlobalValues.VarDta[3] = rowValues[1] + " - ";
                                    ReportManager.GlobalValues.VarDta[4] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", rowValues[1], "recnum");
                                    ReportManager.ReportUtilities.Rpt_Usg_Str("schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[5], ReportManager.GlobalValues.VarDta, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                                    ReportManager.GlobalValues.VarDta[2] = "";
                                    qryResult = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(connection, rowValues, "eqpnum", qryHandle, fieldTypes, qryInfo);
                                }
                                ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
                                // Subcontractor
                                ReportManager.GlobalValues.VarDta = new string[5];
                                ReportManager.GlobalValues.VarDta[2] = "Subcontractor:";
                                fieldTypes = new int[2];
                                rowValues = new string[2];
                                qryInfo = new string[2];
                                // Subcontractors assigned to this job and task, with the vendor
                                // name looked up in actpay.
                                sql = "select subnum from schsub where recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1]).ToString() + " and tsknum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[2]).ToString();
                                tableName = "subnum";
                                // Run the S Q L   Command.
                                qryResult = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), sql, rowValues, ref tableName, ref qryHandle, ref fieldTypes, ref qryInfo, ref qryCount);
                                while (qryResult != 0) {
                                    ReportManager.GlobalValues.VarDta[3] = rowValues[1] + " - ";
                                    ReportManager.GlobalValues.VarDta[4] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actpay", "vndnme", rowValues[1], "recnum");
                                    ReportManager.ReportUtilities.Rpt_Usg_Str("schcal^rsctyp,schcal^rscnum,schcal^rscnme", RptLns[5], ReportManager.GlobalValues.VarDta, ref outputLines, ref lineCount, ref ReportManager.GlobalValues.RptHdr);
                                    ReportManager.GlobalValues.VarDta[2] = "";
                                    qryResult = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(connection, rowValues, "subnum", qryHandle, fieldTypes, qryInfo);
                                }
                                ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
                            }
                        }
                        // lastJob holds this line's job number so the next line reloads job data
                        // only when the job changes.
                        lastJob = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineValues[1]);
                        lineResult = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(connection, lineValues, lineFields, lineHandle, lineFieldTypes, lineQryInfo);
                        if (lineResult == 0) {
                            lastJob = -1;
                        }
                    }
                    ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref lineHandle, lineQryInfo);
                    // With RptCk2 set to 1, each day closes its own page: the footer is printed,
                    // lineCount is set back to the header's line count, and outputLines restarts
                    // with the header text.
                    if (ReportManager.GlobalValues.RptCk2 == 1) {
                        // Print footer.
                        ReportManager.ReportUtilities.Rpt_End_Rpt(ref outputLines);
                        lineCount = pageLength;
                        // Print Header
                        outputLines = ReportManager.GlobalValues.RptHdr;
                    }
                }
                // Ends the report after the last day, which also covers a day range that printed
                // nothing.
                ReportManager.ReportUtilities.Rpt_End_Rpt(ref outputLines);
                return;
            } catch (ReportManager.CustomErrorException ex) {
                throw ex;
            } catch (ReportManager.NoRecordsFoundException ex) {
                throw ex;
            } catch (System.Exception ex) {
                throw new ReportManager.CustomErrorException("Error in Rpt10010221. " + ex.Message);
            }
        }
    }
}
