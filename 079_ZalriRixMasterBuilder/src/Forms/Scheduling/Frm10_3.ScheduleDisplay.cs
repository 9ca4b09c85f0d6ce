/*
 * Loads one job phase's schedule into the scheduling form and shows the selected task's detail in
 * the second grid. Dsp_Rcd recalls a job and rebuilds the phase list and task grid, then calls
 * Red_Sch. Red_Sch empties the shared 1-based parallel arrays through ResetResourceArrays and
 * refills them from the database with exceptions, employees, equipment, subs and predecessors.
 * Dsp_Emp, Dsp_Eqp, Dsp_Sub and Dsp_Prd then read those arrays for the task in Grid1's current row
 * and fill Grid2[GrdShw]. Btn_Cmd_Click sends each toolbar button to its menu handler or sets the
 * chart cursor.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
    partial class Frm10_3
    {
        #region Procedures

        // Load up the grid2 control with a list of predecessors for the selected task
        public void Dsp_Prd(NorveTor.SQL.Connection connection)
        {
            // n is an index into the predecessor arrays and n2 is the grid row being written. Row
            // 0 is never written here, so the first predecessor goes to row 1.
            int n = 0;
            Decimal rcdNum = 0;

            string phsNum = string.Empty;
            string jobNum = string.Empty;

            string phsName = string.Empty;
            GridManager.Clr_Grd(Grid2[3]);
            lbl_grid.Text = GrdNme + Grid1.get_TextMatrix(Grid1.Row, 1) + " " + Grid1.get_TextMatrix(Grid1.Row, 2);
            int n2 = 0;
            Text2[1].Text = "";
            // The task number is the numeric value of column 1 in Grid1's current row. A blank or
            // zero cell skips the loop, so the grid stays cleared.
            TskNbr = (double)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
            if (TskNbr > 0)
            {
                // Sch_Num_Dbl is called with a start index and is called again from n + 1 after
                // each match. The loop treats its result as the next index whose TskNum entry
                // equals TskNbr, and stops when the result is not positive.
                n = MBNumber.Sch_Num_Dbl(1, TskNum, TskNbr, TskNum.GetUpperBound(0));
                while (n > 0)
                {
                    rcdNum = (decimal)PrdNum[n];
                    // A predecessor saved with no job number is shown and kept as one in the job
                    // on display.
                    if (MBString.Str_Num_Val(PrdJob[n]) == 0)
                    {
                        PrdJob[n] = ThsJob;
                    }

                    // The description is read again from the task record keyed by the predecessor
                    // number, so it overwrites whatever Red_Sch stored in PrdDsc.
                    PrdDsc[n] = MiddleMan.GetField(connection, "schtsk", "tsknme", rcdNum.ToString(), "recnum");
                    n2++;
                    Grid2[GrdShw].set_TextMatrix(n2, 1, PrdJob[n]);
                    // A phase with a numeric value of zero shows as a blank cell.
                    if (MBString.Str_Num_Val(PrdPhs[n]) != 0)
                    {
                        jobNum = PrdJob[n];
                        phsNum = PrdPhs[n];

                        // IndexOf returns -1 when there is no hyphen, so the test is true only for
                        // a bare phase number. For example "2" is looked up in jobphs by phase and
                        // job and shown as "2 - " plus the phase name, while "2 - Framing" is
                        // shown as it stands.
                        if (PrdPhs[n].IndexOf('-') + 1 == 0)
                        {
                            Dictionary<string, string> whereClause1 = new Dictionary<string, string>();
                            whereClause1.Add("phsnum", phsNum);
                            whereClause1.Add("recnum", jobNum);
                            phsName = MiddleMan.GetField(connection, "jobphs", "phsnme", whereClause1);

                            Grid2[GrdShw].set_TextMatrix(n2, 2, PrdPhs[n] + " - " + phsName);
                        }
                        else
                        {
                            Grid2[GrdShw].set_TextMatrix(n2, 2, PrdPhs[n]);
                        }
                    }
                    else
                    {
                        Grid2[GrdShw].set_TextMatrix(n2, 2, "");
                    }
                    // The custom format gives three fixed decimals with no forced leading zero.
                    // For example 12.5 shows as "12.500 - " plus the description, and 0.5 shows as
                    // ".500 - ".
                    Grid2[GrdShw].set_TextMatrix(n2, 3, PrdNum[n].ToString("##########.000").Trim() + " - " + PrdDsc[n]);
                    // The relation names are rebuilt on every pass. Slot 0 is left unset, so a
                    // RelTyp of 0 gives an unset cell, and values 1 to 4 pick the labels below.
                    RltNme = new string[5];
                    RltNme[1] = "1 - Start/Finish";
                    RltNme[2] = "2 - Start/Start";
                    RltNme[3] = "3 - Finish/Start";
                    RltNme[4] = "4 - Finish/Finish";
                    Grid2[GrdShw].set_TextMatrix(n2, 4, RltNme[RelTyp[n]]);
                    // A lead/lag of zero shows as blank rather than "0".
                    if (LedLag[n] != 0)
                    {
                        Grid2[GrdShw].set_TextMatrix(n2, 5, LedLag[n].ToString());
                    }
                    else
                    {
                        Grid2[GrdShw].set_TextMatrix(n2, 5, "");
                    }
                    Grid2[GrdShw].set_TextMatrix(n2, 6, PrdNte[n]);
                    n = MBNumber.Sch_Num_Dbl(n + 1, TskNum, TskNbr, TskNum.GetUpperBound(0));
                    // When the row just filled is the grid's last row, one row is added. This
                    // keeps a spare blank row below the data. For example, with Rows = 2 and n2 =
                    // 1, Rows becomes 3.
                    if (n2 == Grid2[GrdShw].Rows - 1) Grid2[GrdShw].Rows = (Grid2[GrdShw].Rows + 1);
                }
            }
            // The change flag is cleared after loading so the freshly displayed rows are not
            // counted as user edits before upd_grid2 runs.
            Gd2Chg = 0;
            upd_grid2(connection);
            Grid2[GrdShw].FocusRect = false;
        }

        // Load up the grid2 control with a list of employees for this had job job
        public void Dsp_Emp(NorveTor.SQL.Connection connection)
        {
            // Uses the same walk as Dsp_Prd over the employee arrays. Each matching index gives
            // one row of employee, start, end and note.
            int n = 0;
            GridManager.Clr_Grd(Grid2[0]);
            lbl_grid.Text = GrdNme + Grid1.get_TextMatrix(Grid1.Row, 1) + " " + Grid1.get_TextMatrix(Grid1.Row, 2);
            int n2 = 0;
            TskNbr = (double)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
            if (TskNbr > 0)
            {
                // EmpTsk holds the task number for each employee row loaded by Red_Sch, and its
                // index lines up with TskEmp, EmpStr, EmpEnd and EmpNte.
                n = MBNumber.Sch_Num_Dbl(1, EmpTsk, TskNbr, EmpTsk.GetUpperBound(0));
                while (n > 0)
                {
                    n2++;
                    Grid2[GrdShw].set_TextMatrix(n2, 1, TskEmp[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 2, EmpStr[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 3, EmpEnd[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 4, EmpNte[n]);
                    n = MBNumber.Sch_Num_Dbl(n + 1, EmpTsk, TskNbr, EmpTsk.GetUpperBound(0));
                    // Adds a row when the last one is filled, so a blank row always follows the
                    // data.
                    if (n2 == Grid2[GrdShw].Rows - 1) Grid2[GrdShw].Rows = (Grid2[GrdShw].Rows + 1);
                }
            }
            Gd2Chg = 0;
            upd_grid2(connection);
            Grid2[GrdShw].FocusRect = false;
        }

        // Load up the grid2 control with a list of equipment for this had job job
        public void Dsp_Eqp(NorveTor.SQL.Connection connection)
        {
            // Same walk as Dsp_Emp, over the equipment arrays keyed by EqpTsk, filling columns 1
            // to 4 with equipment, start, end and note.
            int n = 0;
            GridManager.Clr_Grd(Grid2[1]);
            lbl_grid.Text = GrdNme + Grid1.get_TextMatrix(Grid1.Row, 1) + " " + Grid1.get_TextMatrix(Grid1.Row, 2);
            int n2 = 0;
            TskNbr = (double)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
            if (TskNbr > 0)
            {
                // EqpTsk shares its index with TskEqp, EqpStr, EqpEnd and EqpNte, so each match n
                // reads one equipment row.
                n = MBNumber.Sch_Num_Dbl(1, EqpTsk, TskNbr, EqpTsk.GetUpperBound(0));
                while (n > 0)
                {
                    n2++;
                    Grid2[GrdShw].set_TextMatrix(n2, 1, TskEqp[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 2, EqpStr[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 3, EqpEnd[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 4, EqpNte[n]);
                    n = MBNumber.Sch_Num_Dbl(n + 1, EqpTsk, TskNbr, EqpTsk.GetUpperBound(0));
                    if (n2 == Grid2[GrdShw].Rows - 1) Grid2[GrdShw].Rows = (Grid2[GrdShw].Rows + 1);
                }
            }
            Gd2Chg = 0;
            upd_grid2(connection);
            Grid2[GrdShw].FocusRect = false;
        }

        // Load up the grid2 control with a list of subs for this had job job
        public void Dsp_Sub(NorveTor.SQL.Connection connection)
        {
            // Same walk as Dsp_Emp, over the sub arrays keyed by SubTsk, filling columns 1 to 4
            // with sub, start, end and note.
            int n = 0;
            GridManager.Clr_Grd(Grid2[2]);
            lbl_grid.Text = GrdNme + Grid1.get_TextMatrix(Grid1.Row, 1) + " " + Grid1.get_TextMatrix(Grid1.Row, 2);
            int n2 = 0;
            TskNbr = (double)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
            if (TskNbr > 0)
            {
                // SubTsk shares its index with TskSub, SubStr, SubEnd and SubNte.
                n = MBNumber.Sch_Num_Dbl(1, SubTsk, TskNbr, SubTsk.GetUpperBound(0));
                while (n > 0)
                {
                    n2++;
                    Grid2[GrdShw].set_TextMatrix(n2, 1, TskSub[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 2, SubStr[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 3, SubEnd[n]);
                    Grid2[GrdShw].set_TextMatrix(n2, 4, SubNte[n]);
                    n = MBNumber.Sch_Num_Dbl(n + 1, SubTsk, TskNbr, SubTsk.GetUpperBound(0));
                    if (n2 == Grid2[GrdShw].Rows - 1) Grid2[GrdShw].Rows = (Grid2[GrdShw].Rows + 1);
                }
            }
            // Cleared after the load so displayed rows do not count as grid edits.
            Gd2Chg = 0;
            upd_grid2(connection);
            Grid2[GrdShw].FocusRect = false;                       
        }

        // Load the exception, resource and predecessor arrays for this job phase
        public void Red_Sch()
        {
            string whereClause = string.Empty;
            string fValues = string.Empty;
            string jobNum = string.Empty;

            int n = 0;
            int nn = 0;

            try
            {
                // With no job entered nothing is read, and the arrays keep their previous
                // contents.
                if (Text1[0].Text.Length == 0) return;
                Grid1.Redraw = false;
                // Every array starts again at length 1. Each append below grows an array by one,
                // so the first row read lands at index 1 and slot 0 stays unused.
                ResetResourceArrays();

                // The job and phase are taken as the numeric values of the job box and the phase
                // combo text. They go straight into the where clauses below.
                ThsJob = MBString.Str_Num_Val(Text1[0].Text).ToString();
                ThsPhs = MBString.Str_Num_Val(schcomb.Text).ToString();

                // get exceptions for all tasks
                whereClause = "Select schdte.schdte From schdte Where recnum = " + ThsJob +
                                                   " And phsnum = " + ThsPhs + " And tsknum = 0";
                var array = new string[2];

                // Rows with tsknum 0 hold exception dates that apply to the whole phase.
                RowData rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, whereClause, _skipJobSecurity);


                List<string> rowFieldData = rowData.GetFieldData();
                foreach (string row in rowFieldData)
                {
                    // The converted row is read from index 1, so array[1] is the first selected
                    // column.
                    array = row.ConvertToStringArray();
                    if (array[1].Length > 0)
                    {
                        // rowZeroExceptionDates is a space-separated list of date numbers. IndexOf
                        // + 1 == 0 means the number plus its trailing space is not in the list
                        // yet, so each date is appended once.
                        if ((rowZeroExceptionDates.IndexOf(array[1].Date2Num() + " ") + 1) == 0)
                            rowZeroExceptionDates = rowZeroExceptionDates + array[1].Date2Num() + " ";
                    }
                   
                }

                // load up the exceptions arrays
                whereClause = "Select schdte.tsknum,schdte.schdte,schdte._idnum From schdte Where recnum = " + ThsJob +
                                                   " And phsnum = " + ThsPhs + " And tsknum > 0";
                var array1 = new string[4];

                rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, whereClause, _skipJobSecurity);
                rowFieldData = rowData.GetFieldData();

                foreach (string row1 in rowFieldData)
                {
                    array1 = row1.ConvertToStringArray();
                    // GetUpperBound(0) + 2 is the current length plus one. For example, a length
                    // of 1 with upper bound 0 becomes 2, and n = 1 is the new slot.
                    Array.Resize<double>(ref tasksWithExcepDays, tasksWithExcepDays.GetUpperBound(0) + 2);
                    Array.Resize<int>(ref exceptionDays, exceptionDays.GetUpperBound(0) + 2);
                    n = tasksWithExcepDays.GetUpperBound(0);

                    // tasksWithExcepDays and exceptionDays are parallel, so index n pairs a task
                    // number with one of its exception dates as a date number.
                    tasksWithExcepDays[n] = (double)MBString.Str_Num_Val(array1[1]);
                    exceptionDays[n] = array1[2].Date2Num();
                }

                // Get employee resources
                whereClause = "Select schemp.tsknum,schemp.empnum,schemp.strtme,schemp.endtme,schemp.ntetxt,schemp._idnum From schemp Where recnum = " + ThsJob +
                                                   " And phsnum = " + ThsPhs + " ORDER BY schemp.empnum";
                var array2 = new string[7];

                rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, whereClause, _skipJobSecurity);
                rowFieldData = rowData.GetFieldData();

                foreach (string row2 in rowFieldData)
                {
                    array2 = row2.ConvertToStringArray();

                    // All five employee arrays grow together so they keep the same upper bound.
                    // Dsp_Emp relies on this when it reads them by one index.
                    Array.Resize<double>(ref EmpTsk, EmpTsk.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref TskEmp, TskEmp.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref EmpStr, EmpStr.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref EmpEnd, EmpEnd.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref EmpNte, EmpNte.GetUpperBound(0) + 2);

                    n = EmpTsk.GetUpperBound(0);
                    // The columns are read in select order: task, employee, start, end, note. The
                    // trailing _idnum is not stored.
                    EmpTsk[n] = (double)MBString.Str_Num_Val(array2[1]);
                    TskEmp[n] = array2[2];
                    EmpStr[n] = array2[3];
                    EmpEnd[n] = array2[4];
                    EmpNte[n] = array2[5];
                }

                // Get equipment resources
                whereClause = "Select scheqp.tsknum,scheqp.eqpnum,scheqp.strtme,scheqp.endtme,scheqp.ntetxt,scheqp._idnum From scheqp Where recnum = " + ThsJob +
                                                   " And phsnum = " + ThsPhs + " ORDER BY scheqp.eqpnum";
                var array3 = new string[7];

                rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, whereClause, _skipJobSecurity);
                rowFieldData = rowData.GetFieldData();

                foreach (string row3 in rowFieldData)
                {
                    
                    array3 = row3.ConvertToStringArray();
                    // The equipment arrays grow in step for the same reason as the employee
                    // arrays.
                    Array.Resize<double>(ref EqpTsk, EqpTsk.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref TskEqp, TskEqp.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref EqpStr, EqpStr.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref EqpEnd, EqpEnd.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref EqpNte, EqpNte.GetUpperBound(0) + 2);

                    n = EqpTsk.GetUpperBound(0);
                    EqpTsk[n] = (double)MBString.Str_Num_Val(array3[1]);
                    TskEqp[n] = array3[2];
                    EqpStr[n] = array3[3];
                    EqpEnd[n] = array3[4];
                    EqpNte[n] = array3[5];
                }

                // Get subs resources
                whereClause = "Select schsub.tsknum,schsub.subnum,schsub.strtme,schsub.endtme,schsub.ntetxt,schsub._idnum From schsub Where recnum = " + ThsJob +
                                                   " And phsnum = " + ThsPhs + " ORDER BY schsub.subnum";
                var array4 = new string[7];

                rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, whereClause, _skipJobSecurity);
                rowFieldData = rowData.GetFieldData();

                foreach (string row4 in rowFieldData)
                {
                    array4 = row4.ConvertToStringArray();
                    // The sub arrays grow in step so Dsp_Sub can read them by one index.
                    Array.Resize<double>(ref SubTsk, SubTsk.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref TskSub, TskSub.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref SubStr, SubStr.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref SubEnd, SubEnd.GetUpperBound(0) + 2);
                    Array.Resize<string>(ref SubNte, SubNte.GetUpperBound(0) + 2);

                    n = SubTsk.GetUpperBound(0);
                    SubTsk[n] = (double)MBString.Str_Num_Val(array4[1]);
                    TskSub[n] = array4[2];
                    SubStr[n] = array4[3];
                    SubEnd[n] = array4[4];
                    SubNte[n] = array4[5];
                }


                // get the actual predecessor-related information.  Note that predecessors that are not defined will not show up.
                whereClause = "Select schprd.tsknum,schprd.jobnum,schprd.phsnum,schprd.prdnum,schprd.reltyp,schprd.ledlag,schprd.ntetxt,schprd._idnum From schprd Where recnum = " + ThsJob +
                              " And recphs = " + ThsPhs + " ORDER BY schprd.jobnum,schprd.phsnum,schprd.prdnum";
                var array5 = new string[9];

                rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, whereClause, _skipJobSecurity);
                rowFieldData = rowData.GetFieldData();

                foreach (string row5 in rowFieldData)
                {
                    array5 = row5.ConvertToStringArray();

                    // Add_Pred_Ary runs before each write. The fields are then stored at TskNum's
                    // upper bound, so that call has to grow the predecessor arrays, TskNum
                    // included.
                    Add_Pred_Ary();

                    nn = TskNum.GetUpperBound(0);
                    TskNum[nn] = (double)MBString.Str_Num_Val(array5[1]);
                    // The job is stored as the string of its numeric value. Dsp_Prd later treats a
                    // zero here as the current job.
                    PrdJob[nn] = MBString.Str_Num_Val(array5[2]).ToString();
                    PrdPhs[nn] = array5[3];
                    PrdNum[nn] = (double)MBString.Str_Num_Val(array5[4]);
                    RelTyp[nn] = (int)(MBString.Str_Num_Val(array5[5]));
                    LedLag[nn] = (int)(MBString.Str_Num_Val(array5[6]));

                    PrdNte[nn] = array5[7];
                }


                // This second pass runs after all predecessors are loaded. It looks up each one's
                // name and start and finish dates in its own job and phase. When no schedule line
                // is found, the description and dates for that slot are left as they are.
                for (int ii = 1; ii <= PrdJob.GetUpperBound(0); ii++)
                {
                    jobNum = MBString.Str_Num_Val(PrdJob[ii]).ToString();
                    fValues = MBString.Str_Num_Val(PrdPhs[ii]).ToString();

                    whereClause = "select tsknme,strdte,findte from schlin where recnum = " + jobNum + " and phsnum = " + fValues +
                                  " and tsknum = " + PrdNum[ii];

                    var array6 = new string[4];
                    RowData rowData1 = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, whereClause, _skipJobSecurity);
                    List<string> rowFieldData1 = rowData1.GetFieldData();
                    if (rowFieldData1.Count > 0)
                    {
                        array6 = rowFieldData1[0].ConvertToStringArray();

                        PrdDsc[ii] = array6[1];

                        // An empty date is skipped, so the int slot keeps the value it already
                        // had.
                        if (array6[2].Length > 0)
                        {
                            PrdSrt[ii] = array6[2].Date2Num();
                        }
                        if (array6[3].Length > 0)
                        {
                            PrdEnd[ii] = array6[3].Date2Num();
                        }

                    }
                }

                // Both change flags are cleared before Clc_Sch so that a freshly read schedule
                // does not count as unsaved.
                Changes = 0;
                _udfMan.Changes = false;
                Clc_Sch();
                Grid1.Redraw = true;
            }
            catch (Exception ex)
            {
                // Any failure during the reads is logged and reported. The loop and Clc_Sch do not
                // resume.
                Log.Exception(ex);
                MBMessageBox.mbMsgBox("Unable to read the schedule. Error information: " + ex.Message);
            }
        }

        /// <summary>
        /// Recreates every resource, predecessor and exception array at length 1, with slot 0
        /// unused. Red_Sch's appends and the Sch_Num_Dbl searches, which start at 1, depend on that
        /// 1-based layout. rowZeroExceptionDates is not part of this reset.
        /// </summary>
        public void ResetResourceArrays()
        {
            PrdNum = new double[1];
            TskNum = new double[1];
            RelTyp = new int[1];
            LedLag = new int[1];
            PrdJob = new string[1];
            PrdPhs = new string[1];
            PrdDsc = new string[1];
            PrdSrt = new int[1];
            PrdEnd = new int[1];
            EmpTsk = new double[1];
            TskEmp = new string[1];
            EqpTsk = new double[1];
            TskEqp = new string[1];
            SubTsk = new double[1];
            TskSub = new string[1];
            PrdNte = new string[1];
            EmpNte = new string[1];
            EqpNte = new string[1];
            SubNte = new string[1];
            tasksWithExcepDays = new double[1];
            exceptionDays = new int[1];
            EmpStr = new string[1];
            EmpEnd = new string[1];
            EqpStr = new string[1];
            EqpEnd = new string[1];
            SubStr = new string[1];
            SubEnd = new string[1];
        }
        // Display the record selected by user or show a dialog if record not found
        // This is executed on the current record when recalled and the previous one
        // when dbs_dsp_rcd "No"

        private void Dsp_Rcd(NorveTor.SQL.Connection connection, Decimal RcdNum)
        {
            // Dbs_Dsp_Rcd returns -1, 0 or another value, and each has its own branch. The focus,
            // cursor and grid-position steps at the end run after all three.
            string whereClause = string.Empty;
            string selectClause = string.Empty;
            string lstJob = string.Empty;
            Btn_View[1].PerformClick();
            int x = 0;
            int intRtnVal = MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, "actrec", RcdNum, this, "", ref x);
            if (intRtnVal == -1)
            {
                Grid1.Redraw = false;
                // An empty job box falls back to PrvRcd, which Dbs_Dsp_Rcd receives by reference.
                // Otherwise the requested record number is shown.
                if (Text1[0].Text.Length == 0)
                {
                    Text1[0].Text = PrvRcd.ToString();
                }
                else
                {
                    Text1[0].Text = RcdNum.ToString();
                }
                lstJob = (MiddleMan.GetField(connection, "actrec", "jobnme", Text1[0].Text, "recnum"));
                // The box then reads "number - name". Later code recovers the job as that text's
                // numeric value.
                Text1[0].Text = Text1[0].Text + " - " + lstJob;

                _dropMan.ClearAll();
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

                _udfMan.ClearAll();
                _udfMan.Populate("schedl", MBString.Str_Num_Val(Text1[0].Text));
                _udfMan.ParentRecordExists = true;
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

                // The phase combo is rebuilt only when the job differs from the one last shown.
                // DspRcd is set to -1 while the rebuild runs.
                if (MBString.Str_Num_Val(Text1[0].Text).ToString() != SchJob)
                {
                    DspRcd = -1;
                    schcomb.Enabled = true;
                    schcomb.Items.Clear();
                    // "0 - None" is always index 0. Phases whose number has a value of zero or
                    // less are not added after it.
                    schcomb.Items.Insert(0, "0 - None");
                    schcomb.SelectedIndex = 0;
                    whereClause = "Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() +
                              " ORDER BY jobphs.phsnum";
                    var array = new string[3];

                    RowData rowData1 = MiddleMan_Extensions.ReadData(connection, whereClause, _skipJobSecurity);
                    List<string> rowFieldData1 = rowData1.GetFieldData();
                    foreach (string row1 in rowFieldData1)
                    {
                        array = row1.ConvertToStringArray();

                        if (MBString.Str_Num_Val(array[1]) > 0)
                        {
                            schcomb.Items.Add(array[1] + " - " + array[2]);
                        }
                    }
                    // The previously shown phase is selected again when it has a positive value.
                    // Otherwise "0 - None" stays selected.
                    if (MBString.Str_Num_Val(SchPhs) > 0)
                    {
                        ListBoxManager.Lst_Dft_Cmb(1, schcomb, SchPhs, true);
                    }

                }

                Grid1.Redraw = false;
                // SchJob and SchPhs record what is now on display. Ths_Job_Phs compares against
                // them.
                SchJob = MBString.Str_Num_Val(Text1[0].Text).ToString();
                SchPhs = MBString.Str_Num_Val(schcomb.Text).ToString();

                Red_Hdr();
                selectClause = "schlin.tsknum,schlin.tsknme,schlin.tskdur,schlin.tsktyp,schlin.fxddte,schlin.notbfr,schlin.notaft,schlin.strdte,schlin.findte,schlin.ltestr,schlin.ltefin,schlin.tskflt,schlin.orgdur,schlin.orgstr,schlin.orgfin,schlin.orgflt,schlin.usrdf1,schlin.ntetxt,schlin._idnum";
                // The task lines for the job and phase are read in linnum order into Grid1, using
                // the columns listed in selectClause.
                string chk = "Select " + selectClause +
                           " from schlin where schlin.recnum = " + SchJob + " and schlin.phsnum = " + SchPhs + " ORDER BY schlin.linnum";

                Data.DBFunctions.ReadGrid(connection,chk, selectClause, Grid1, Text2[0],_skipJobSecurity);

                // Red_Sch runs after the grid is filled and takes its job and phase from the same
                // box and combo. It resets the change flags itself, and they are cleared again
                // here after it returns.
                Red_Sch();
                Changes = 0;
                _udfMan.Changes = false;

                // LstBtn picks which detail list to refill: 3 employees, 4 equipment, 5 subs and 6
                // predecessors. Any other value refills none.
                switch (LstBtn)
                {
                    case 3:
                        Dsp_Emp(connection);
                        break;
                    case 4:
                        Dsp_Eqp(connection);
                        break;
                    case 5:
                        Dsp_Sub(connection);
                        break;
                    case 6:
                        Dsp_Prd(connection);
                        break;
                }
                CleanUpGrid2CurrentCellIndicators();
                mbToolBar1.SetCommandButtonEnablement("btnDelete", true);
                Mnu_Delete.Enabled = true;
                Grid1.Redraw = true;
                // LstFcs is held at -1 while the job box is disabled and the data lookup button is
                // turned off, and is then set to 0.
                LstFcs = -1;
                Text1[0].Enabled = false;
                mbToolBar1.SetDataLookupButtonEnablement(false);
                LstFcs = 0;
                DspRcd = 0;
                schcomb.Enabled = true;
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible == true)
                    {
                        customFields.SetFieldHistoryIndicators();
                    }
                }
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;

                // The warning shows once for each job in a row. For example, recalling inactive
                // job 12 warns and stores 12, and recalling 12 again stays silent. Recalling
                // inactive job 14 warns and stores 14, so going back to 12 warns again.
                if (MasterBuilder.Data.DBFunctions.IsInactiveJob(connection, RcdNum) && RcdNum != lastInactiveJobWarned)
                {
                    MBMessageBox.mbMsgBox("Warning: Job " + Text1[0].Text + " is Inactive.");
                    lastInactiveJobWarned = RcdNum;
                }

            }

            else if (intRtnVal == 0)
            {
                // On a return of 0 the field and grid histories are emptied and the custom fields
                // are marked as having no parent record.
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();
                RefreshCustomFields();

                _udfMan.ParentRecordExists = false;

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible == true)
                {
                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, false);
                }

                // The job box is put back to the previous record's number and name when there is
                // one.
                if (PrvRcd > 0)
                {
                    lstJob = (MiddleMan.GetField(connection, "actrec", "jobnme", PrvRcd.ToString(), "recnum"));
                    Text1[0].Text = PrvRcd.ToString() + " - " + lstJob;
                }
            }


            // not record - default to a new record
            else
            {
                // The change count is cleared first, so the new-record call starts with no pending
                // changes recorded.
                Changes = 0;
                Mnu_New_Click("Dsp_Rcd", new EventArgs());
            }

            // EntDta keeps Grid1's current cell text once focus and the grid position have been
            // reset below.
            EntDta = Grid1.CtlText;
            FormManager.Frm_Set_Fcs(Grid1);
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2[0],true);
            GridManager.Grd_Gfc(Grid1);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        // This function returns a true value if  the job/phase passed as
        // parameters are the ones displayed, or false otherwise
        public int Ths_Job_Phs(string JobTst, string PhsTst)
        {
            // The comparison uses numeric values, so job and phase texts with the same numeric
            // value match SchJob and SchPhs even when the text differs.
            if (MBString.Str_Num_Val(JobTst) == MBString.Str_Num_Val(SchJob) && MBString.Str_Num_Val(PhsTst) == MBString.Str_Num_Val(SchPhs))
            {
                // True is returned as -1 and false as 0, so callers test the int rather than a
                // bool.
                return -1;
            }
            return 0;
        }
        #endregion
        //This gets called from the OnCommandButtonClick event for the tool bar.
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The form and chart cursors and lbl_props are reset on every click, including clicks
            // skipped by skipBtnCmd.
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            Picture1.Cursor = System.Windows.Forms.Cursors.Arrow;
            lbl_props.Visible = false;
            if (!skipBtnCmd)
            {
                // The sender is cast to ToolStripButton, and its Name selects the action. A name
                // not listed does nothing.
                switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
                {
                    case "btnSave":

                        Mnu_Save_Click(Mnu_Save, eventArgs);

                        break;
                    case "btnNew":

                        Mnu_New_Click(Mnu_New, eventArgs);

                        break;
                    case "btnRecall":

                        Mnu_Recall_Click(Mnu_Recall, eventArgs);

                        break;
                    case "btnAttachments":

                        Mnu_Attachments_Click(Mnu_Attachments, eventArgs);

                        break;
                    case "btnDelete":

                        Mnu_Delete_Click(Mnu_Delete, eventArgs);

                        break;
                    case "btnUserDefinedFields":

                        Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);

                        break;
                    case "btnNotes":

                        Mnu_Notes_Click(Mnu_Notes, eventArgs);

                        FormManager.Frm_Set_Fcs(Grid1);

                        break;
                    case "btnCalculate":

                        Mnu_Calculate_Click(Mnu_Calculate, eventArgs);

                        break;
                    case "btnPrint":

                        Mnu_Print_Click(Mnu_Print, eventArgs);

                        break;
                    case "btnMoveTask":

                        // The four chart tools only set Picture1's cursor. Move, resize,
                        // predecessor and work-day each get their own cursor, which is how the
                        // mode is shown on the chart.
                        Picture1.Cursor = System.Windows.Forms.Cursors.SizeAll;

                        break;
                    case "btnResizeTask":

                        Picture1.Cursor = System.Windows.Forms.Cursors.SizeNWSE;

                        break;
                    case "btnDrawPredecessor":

                        Picture1.Cursor = System.Windows.Forms.Cursors.Cross;

                        break;
                    case "btnToggleWorkDay":

                        Picture1.Cursor = System.Windows.Forms.Cursors.UpArrow;

                        break;

                }
                // On a bolted entry screen the flag is set after one dispatch. Nothing here clears
                // it, so later clicks only reset the cursors until other code clears it.
                if (_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true; //use this to skip executing actual button commands through clicking the toolbar
                }
            }
        }
    }
}
