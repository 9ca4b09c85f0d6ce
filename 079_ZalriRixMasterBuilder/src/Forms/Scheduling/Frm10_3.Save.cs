/*
 * Handles the save step of a job-phase scheduling form, plus a few menu, option and chart
 * handlers. Saving validates the job number, the grid and the custom fields, then writes
 * everything in one transaction. The transaction writes the schedule header, its task lines,
 * exception dates and the per-task employee, equipment, subcontractor and predecessor rows. Child
 * rows are linked to task lines through a task-number-to-_idnum map read back after the lines are
 * saved. After the commit, other schedules whose predecessor is this phase are checked for start
 * dates that no longer match. The takeoff-hours menus pass SQL or prebuilt rows to a shared grid
 * form through GlobalConstants.
 */
namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using ZalriRix.DataAccess;
	using ZalriRix.MasterBuilder.CodePort;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using NorveTor.SQL;
	using NorveTor.SQL.Exceptions;
	using Microsoft.Win32;
	using ZalriRix.DateUtilities;
	using ZalriRix.MasterBuilder.Data;
	using ZalriRix.MasterBuilder.Forms.Common;
	using ZalriRix.MasterBuilder.Foundation;
	using ZalriRix.MasterBuilder.UIManagement;
	using ZalriRix.MasterBuilder.UserMessages;
	using ZalriRix.Messaging;
	using ZalriRix.StringUtilities;

    internal partial class Frm10_3 : VbxForm
    {
        /// <summary>
        /// Clicks the toolbar's resize button, so the menu item and the toolbar run the same code.
        /// </summary>
        public void mnu_Sze_Tsk_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            mbToolBar1.toolStrip_CommandButtons.Items["btnResizeTask"].PerformClick();
        }
        /// <summary>
        /// Each check below returns early and leaves the form unchanged. Nothing is written until
        /// every check passes, and Changes is reset only on the success path at the end.
        /// </summary>
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string tasknumberdate = string.Empty;
            string tmpDte = string.Empty;
            // A true result from the security check means the current user may not save.
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }

            if (Text1[0].Text.Length == 0)
            {
                MBMessageBox.mbMsgBox("Cannot save schedule. Missing Job#.");
                return;
            }

            // A result of 0 from the form text check means a field failed and the save stops.
            if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
            {
                return;
            }

            // Any non-zero result from grid validation blocks the save.
            if (DBFunctions.Dbs_Grd_Vld(Grid1, 1, false) != 0)
            {
                return;
            }

            string missingRequiredFields = string.Empty;

            // Custom field data is loaded on demand for the "schedl" record of this job. This lets
            // the checks below run even if the custom fields screen was never opened.
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate("schedl", MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0)
            {
                // When the custom fields panel is open, its own text check runs with the job
                // number. Focus is then given back to the form. When the panel is closed, entries
                // are checked in memory instead, and the screen is opened with the invalid flag
                // set.
                if (customFields != null && customFields.Visible == true)
                {
                    customFields.Focus();
                    if (FormManager.Frm_Vfy_Txt(customFields, MBString.Str_Num_Val(Text1[0].Text)) == 0)
                    {
                        return;
                    }
                    this.Focus();
                }
                else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                {
                    UserDefinedFields.DefInstance.HasInvalidEntry = true;
                    ShowCustomFieldsScreen(false, true);
                    return;
                }
            }
            // missingRequiredFields receives the table.field of the missing entry. It is passed to
            // whichever screen is shown, so focus can go to that field.
            if (!FormManager.HasUDFRequiredFields(_udfMan, MBString.Str_Num_Val(Text1[0].Text), out missingRequiredFields))
            {
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible == true)
                {
                    customFields.MissingTableDotField = missingRequiredFields;
                    customFields.Focus();
                    customFields.SetFocusToMissingRequiredField();
                    return;
                }
                else
                {
                    UserDefinedFields.DefInstance.MissingTableDotField = missingRequiredFields;
                    ShowCustomFieldsScreen(false, true);
                    return;
                }
            }

            // sav_grid2 runs before the schedule is recalculated. If Clc_Sch returns 0 and Fnd_Lst
            // finds a positive value in Grid1, the save is dropped.
            sav_grid2();
            if (Clc_Sch() == 0)
            {
                if (GridManager.Fnd_Lst(Grid1) > 0)
                {
                    return;
                }
            }

            // ThsJob and ThsPhs are normalised through Str_Num_Val. Every row and lookup below
            // therefore uses the same numeric text form of the job and phase.
            ThsJob = MBString.Str_Num_Val(Text1[0].Text).ToString();
            ThsPhs = MBString.Str_Num_Val(schcomb.Text).ToString();

            // tmpAry collects exception-date rows as "task<TAB>date<CR>", in the column order
            // given to SaveGridFromString for schdte further down.
            string tmpAry = "";
            string AryDts = rowZeroExceptionDates;
            // rowZeroExceptionDates is a space-separated list of date numbers. A date is kept only
            // if it lies strictly between JobDsp - 14 and JobEnd. For example, with JobDsp 1000
            // and JobEnd 1200, 990 is kept and 980 or 1200 are dropped. Kept dates are stored
            // under task 0.
            while (AryDts.Length > 0)
            {
                tasknumberdate = (MBString.Str_Nxt_Str(1, ref AryDts, " "));
                if (tasknumberdate.Length > 0 && ((MBString.Str_Num_Val(tasknumberdate) < JobEnd) && (MBString.Str_Num_Val(tasknumberdate) > (JobDsp - 14))))
                {
                    int dateNumber = (int)MBString.Str_Num_Val(tasknumberdate);
                    tmpDte = ZalriRix.DateUtilities.MBDate.Num2Date(dateNumber);
                    tmpAry += "0" + "\t" + tmpDte + "\r";
                }
            }

            // tasksWithExcepDays and exceptionDays are parallel arrays read from index 1. An entry
            // is written only when its task number is positive and its date is not 0.
            for (int I = 1; I <= tasksWithExcepDays.GetUpperBound(0); I++)
            {
                if (tasksWithExcepDays[I] > 0)
                {
                    tasknumberdate = exceptionDays[I].ToString();
                    if (tasknumberdate != "0")
                    {
                        int dateNumber = (int)MBString.Str_Num_Val(tasknumberdate);
                        tmpDte = ZalriRix.DateUtilities.MBDate.Num2Date(dateNumber);
                        tmpAry += tasksWithExcepDays[I].ToString().Trim() + "\t" + tmpDte + "\r";
                    }
                }
            }

            // All writes share one connection and transaction. If an SQLException is thrown,
            // Commit is never reached, and the user sees the message with the form still marked as
            // changed.
            using (Connection currentConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction transaction = currentConnection.BeginTransaction())
                    {
                        string[] ValAry = new string[11];
                        int[] ColCnt = new int[11];

                        List<RecordDataInfo> dataToSave = new List<RecordDataInfo>();

                        // The header record for the schedl table. recnum and schphs also serve as
                        // its lookup key below.
                        dataToSave.Add(new RecordDataInfo("recnum", ThsJob));
                        dataToSave.Add(new RecordDataInfo("schphs", ThsPhs));
                        dataToSave.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
                        dataToSave.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));

                        dataToSave.Add(new RecordDataInfo("strdte", Text1[4].Text));
                        dataToSave.Add(new RecordDataInfo("findte", Text1[7].Text));

                        string tmpVal = string.Empty;
                        // tmpVal starts as the index of the checked Option1 button, 0 to 3, and is
                        // empty if none is checked.
                        for (int I = 0; I <= 3; I++)
                        {
                            if (Option1[I].Checked)
                            {
                                tmpVal = I.ToString();
                            }
                        }

                        // The flags follow in a fixed order, separated by CHR165: start/finish
                        // menu, pred, float, lock, sat, sun, Cal, critical. The menu flag is
                        // "True"/"False", and each check box gives its CheckState as an integer.
                        // Save_Defaults builds the same sequence, so the two layouts must stay in
                        // step.
                        tmpVal = tmpVal +
                            ZalriRix.StringUtilities.MBString.CHR165 + Mnu_StartFinish.Checked.ToString() +
                            ZalriRix.StringUtilities.MBString.CHR165 + System.Convert.ToInt32(chk_pred.CheckState).ToString() +
                            ZalriRix.StringUtilities.MBString.CHR165 + System.Convert.ToInt32(chk_float.CheckState).ToString();
                        tmpVal = tmpVal + ZalriRix.StringUtilities.MBString.CHR165 + System.Convert.ToInt32(chk_lock.CheckState).ToString() +
                            ZalriRix.StringUtilities.MBString.CHR165 + System.Convert.ToInt32(chk_sat.CheckState).ToString() +
                            ZalriRix.StringUtilities.MBString.CHR165 + System.Convert.ToInt32(chk_sun.CheckState).ToString() +
                            ZalriRix.StringUtilities.MBString.CHR165 + System.Convert.ToInt32(chk_Cal.CheckState).ToString() +
                            ZalriRix.StringUtilities.MBString.CHR165 + System.Convert.ToInt32(chk_critical.CheckState).ToString();

                        dataToSave.Add(new RecordDataInfo("chkbox", tmpVal));

                        dataToSave.Add(new RecordDataInfo("ntetxt", Text1[1].Text));
                        dataToSave.Add(new RecordDataInfo("wrkdys", Text1[5].Text));
                        dataToSave.Add(new RecordDataInfo("caldys", Text1[6].Text));

                        var searchCriteria = new Dictionary<string, string>();
                        searchCriteria.Add("schphs", ThsPhs);
                        searchCriteria.Add("recnum", ThsJob);

                        // An empty _idnum means this job and phase has no header yet, so it is
                        // inserted and the new _idnum is returned through the out parameter.
                        // Otherwise the existing record is updated by _idnum.
                        string _idnum = MiddleMan.GetField(transaction, "schedl", "_idnum", searchCriteria);

                        if (_idnum.Length == 0)
                        {
                            MiddleMan.AddNewParentRecord(transaction, "schedl", dataToSave, out _idnum);
                        }
                        else
                        {
                            MiddleMan.IsUpdatedRecord(transaction, "schedl", dataToSave, _idnum, "_idnum");
                        }

                        // The task lines and exception dates are saved against the header's _idnum
                        // together with the job and phase, so SaveGrid and SaveGridFromString work
                        // within this one schedule.
                        searchCriteria = new Dictionary<string, string>();
                        searchCriteria.Add("_idref", _idnum);
                        searchCriteria.Add("recnum", ThsJob);
                        searchCriteria.Add("phsnum", ThsPhs);

                        DBFunctions.SaveGrid(transaction, "schlin", Grid1, searchCriteria);

                        //Save the tables that get inserted by tasknumber

                        string requestedColumnOrder = "schdte.tsknum,schdte.schdte,schdte._idnum";
                        // The column list names _idnum last, while the rows in tmpAry supply only
                        // task and date.
                        DBFunctions.SaveGridFromString(transaction, "schdte", requestedColumnOrder, tmpAry, searchCriteria);

                        // Task lines are read back inside the same transaction, so lines inserted
                        // by SaveGrid above already have an _idnum. Each child row below needs
                        // that _idnum as its _idref.
                        var taskNumberTo_IDRef = new Dictionary<decimal, string>();
                        string tmpSql = "Select tsknum, _idnum from schlin Where recnum = " + ThsJob + " And phsnum = " + ThsPhs + " Order By tsknum";
                        RowData rowData = MiddleMan.ReadData(transaction, tmpSql, true);
                        List<string> rows = rowData.GetFieldData();
                        foreach (var row in rows)
                        {
                            // Converted rows are read from index 1, so index 1 is tsknum and index
                            // 2 is _idnum, in the order of the select list.
                            ValAry = MBString.ConvertToStringArray(row);

                            if (ValAry[1].Length > 0)
                                taskNumberTo_IDRef.Add(MBString.Str_Num_Val(ValAry[1]), ValAry[2]);
                        }

                        string Dta = string.Empty;
                        // The employee, equipment and subcontractor tables are scoped by recnum
                        // and phsnum. The predecessor table further down uses recphs instead.
                        var tableSearchCriteria = new Dictionary<string, string>();
                        tableSearchCriteria.Add("recnum", ThsJob);
                        tableSearchCriteria.Add("phsnum", ThsPhs);

                        // The Emp arrays are parallel and 1-based. A row is written only if its
                        // task number is positive and that task was found among the saved lines. A
                        // task with no line is skipped silently.
                        for (int RwCnt = 1; (RwCnt <= EmpTsk.GetUpperBound(0)); RwCnt++)
                        {
                            if (EmpTsk[RwCnt] > 0)
                            {
                                string _idref = string.Empty;
                                if (taskNumberTo_IDRef.TryGetValue(Convert.ToDecimal(EmpTsk[RwCnt]), out _idref))
                                {
                                    Dta += _idref + "\t" +
                                        EmpTsk[RwCnt].ToString().Trim() + "\t" +
                                        TskEmp[RwCnt] + "\t" +
                                        EmpStr[RwCnt] + "\t" +
                                        EmpEnd[RwCnt] + "\t" +
                                        EmpNte[RwCnt] + "\r";
                                }
                            }
                        }

                        requestedColumnOrder = "schemp._idref,schemp.tsknum,schemp.empnum,schemp.strtme,schemp.endtme,schemp.ntetxt,schemp._idnum";
                        DBFunctions.SaveGridFromString(transaction, "schemp", requestedColumnOrder, Dta, tableSearchCriteria);
                        // Dta is cleared after each SaveGridFromString call, so rows from one
                        // table never carry into the next.
                        Dta = "";

                        // Equipment rows follow the same pattern as employees, built from the
                        // parallel Eqp arrays.
                        for (int RwCnt = 1; (RwCnt <= EqpTsk.GetUpperBound(0)); RwCnt++)
                        {
                            if (EqpTsk[RwCnt] > 0)
                            {
                                string _idref = string.Empty;
                                if (taskNumberTo_IDRef.TryGetValue(Convert.ToDecimal(EqpTsk[RwCnt]), out _idref))
                                {
                                    Dta += _idref + "\t" +
                                        EqpTsk[RwCnt].ToString().Trim() + "\t" +
                                        TskEqp[RwCnt] + "\t" +
                                        EqpStr[RwCnt] + "\t" +
                                        EqpEnd[RwCnt] + "\t" +
                                        EqpNte[RwCnt] + "\r";
                                }
                            }
                        }

                        requestedColumnOrder = "scheqp._idref,scheqp.tsknum,scheqp.eqpnum,scheqp.strtme,scheqp.endtme,scheqp.ntetxt,scheqp._idnum";
                        DBFunctions.SaveGridFromString(transaction, "scheqp", requestedColumnOrder, Dta, tableSearchCriteria);
                        Dta = "";

                        // Subcontractor rows follow the same pattern, built from the parallel Sub
                        // arrays.
                        for (int RwCnt = 1; (RwCnt <= SubTsk.GetUpperBound(0)); RwCnt++)
                        {
                            if (SubTsk[RwCnt] > 0)
                            {
                                string _idref = string.Empty;
                                if (taskNumberTo_IDRef.TryGetValue(Convert.ToDecimal(SubTsk[RwCnt]), out _idref))
                                {
                                    Dta += _idref + "\t" +
                                        SubTsk[RwCnt].ToString().Trim() + "\t" +
                                        TskSub[RwCnt] + "\t" +
                                        SubStr[RwCnt] + "\t" +
                                        SubEnd[RwCnt] + "\t" +
                                        SubNte[RwCnt] + "\r";
                                }
                            }
                        }

                        requestedColumnOrder = "schsub._idref,schsub.tsknum,schsub.subnum,schsub.strtme,schsub.endtme,schsub.ntetxt,schsub._idnum";
                        DBFunctions.SaveGridFromString(transaction, "schsub", requestedColumnOrder, Dta, tableSearchCriteria);
                        Dta = "";

                        tableSearchCriteria = new Dictionary<string, string>();
                        tableSearchCriteria.Add("recnum", ThsJob);
                        tableSearchCriteria.Add("recphs", ThsPhs);

                        // Predecessor rows store the predecessor's job and phase as numbers
                        // through Str_Num_Val. This is the same form GetPredsFromOtherPhases
                        // compares against when it reads schprd by jobnum and phsnum.
                        for (int RwCnt = 1; (RwCnt <= TskNum.GetUpperBound(0)); RwCnt++)
                        {
                            if (TskNum[RwCnt] > 0)
                            {
                                string _idref = string.Empty;

                                if (taskNumberTo_IDRef.TryGetValue(Convert.ToDecimal(TskNum[RwCnt]), out _idref))
                                {
                                    Dta += _idref + "\t" +
                                        TskNum[RwCnt].ToString().Trim() + "\t" +
                                        MBString.Str_Num_Val(PrdJob[RwCnt]).ToString() + "\t" +
                                        MBString.Str_Num_Val(PrdPhs[RwCnt]).ToString() + "\t" +
                                        PrdNum[RwCnt].ToString().Trim() + "\t" +
                                        RelTyp[RwCnt].ToString().Trim() + "\t" +
                                        LedLag[RwCnt].ToString().Trim() + "\t" +
                                        PrdNte[RwCnt] + "\r";
                                }
                            }
                        }

                        requestedColumnOrder = "schprd._idref,schprd.tsknum,schprd.jobnum,schprd.phsnum,schprd.prdnum,schprd.reltyp,schprd.ledlag,schprd.ntetxt,schprd._idnum";
                        DBFunctions.SaveGridFromString(transaction, "schprd", requestedColumnOrder, Dta, tableSearchCriteria);

                        // The job number is passed as both arguments. Attachments and custom
                        // fields are saved in the same transaction as the schedule, and the custom
                        // fields are keyed to the header _idnum.
                        _dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text));
                        _dropMan.Save(transaction);

                        _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                        _udfMan.Save(transaction, _idnum);

                        transaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // This runs after the transaction block has finished, on the same connection, so
                // the query sees the rows just committed.
                otherJobPhasePreds = GetPredsFromOtherPhases(currentConnection);

            }

            // Reached only when the save succeeded. The change counters are cleared, and the phase
            // selector is enabled again.
            Cursor.Current = Cursors.Default;
            MBMessageBox.mbMsgBox("The schedule for this phase has been saved.");
            Changes = 0;
            _udfMan.Changes = false;
            schcomb.Enabled = true;
        }

        //returns the jobs and phases, among the predecessors of the
        //currently loaded job/phase, whose start dates do not match.
        private string GetPredsFromOtherPhases(Connection connection)
        {
            string tmpSql = string.Empty;
            string FldNme = string.Empty;
            string[] ValAry = new string[4];
            string PrdAry = string.Empty;
            if (Text1[0].Text.Length == 0)
            {
                return string.Empty;
            }

            // The job and phase are normalised the same way as in the save, so the text comparison
            // below matches the stored numeric values.
            string thsJbs = MBString.Str_Num_Val(Text1[0].Text).ToString();
            string thsPhs = MBString.Str_Num_Val(schcomb.Text).ToString();

            FldNme = "recnum,recphs,tsknum";
            tmpSql = "Select " + FldNme + " From schprd Where jobnum = " + thsJbs + " And  phsnum = " + thsPhs;
            RowData rowData = MiddleMan_Extensions.ReadData(connection, tmpSql, _skipJobSecurity, false /*_FrmFlg*/);
            List<string> rows = rowData.GetFieldData();
            foreach (var row in rows)
            {
                // Index 1 is recnum, 2 is recphs and 3 is tsknum, in the order of the select list.
                ValAry = MBString.ConvertToStringArray(row);
                string cRecnum = MBString.Str_Num_Val(ValAry[1]).ToString();
                string cRecphs = MBString.Str_Num_Val(ValAry[2]).ToString();
                string cTsknum = MBString.Str_Num_Val(ValAry[3]).ToString();
                if ((cRecnum != thsJbs) || (cRecnum == thsJbs && cRecphs != thsPhs))
                {
                    string tmpVl = "<" + cRecnum + "\t" + cRecphs + "\t" + cTsknum + ">";
                    // The Contains test on the whole bracketed token drops repeats, so each owning
                    // job, phase and task is checked only once.
                    if (!PrdAry.Contains(tmpVl))
                    {
                        PrdAry += tmpVl;
                    }
                }
            }
            return FindStartDateMismatches(connection, PrdAry);
        }

        //string is delimited <recnum\tphase\ttask>
        //find any mismatches in the start date
        //of the predecessor phase vs the start date
        //of the predecessor task. Store mismatches in the returned string.
        private string FindStartDateMismatches(Connection connection, string JobPhaseTask)
        {
            string cRecnum = string.Empty;
            string cPhs = string.Empty;
            string cTsk = string.Empty;
            string tmpSql = string.Empty;
            string FldNme = string.Empty;
            string[] ValAry = new string[3];
            string phsStrtDte = string.Empty;
            string tskStrtDte = string.Empty;
            string RtnAry = string.Empty;

            while (JobPhaseTask.Length > 0)
            {
                string tmpAry = MBString.Str_Nxt_Stx(ref JobPhaseTask, ">");
                cRecnum = MBString.Str_Nxt_Stx(ref tmpAry, "\t").Substring(1);
                cPhs = MBString.Str_Nxt_Stx(ref tmpAry, "\t");
                cTsk = tmpAry;

                FldNme = "strdte";
                tmpSql = "Select " + FldNme + " From schlin Where recnum = " + cRecnum + " And  phsnum = " + cPhs + " And tsknum = " + cTsk + " And linnum = 1";
                RowData rowData = MiddleMan_Extensions.ReadData(connection, tmpSql, _skipJobSecurity, false /*_FrmFlg*/);
                List<string> rows = rowData.GetFieldData();
                if (rows.Count > 0)
                {
                    foreach (var row in rows)
                    {
                        ValAry = MBString.ConvertToStringArray(row);
                        tskStrtDte = ValAry[1];
                        break;
                    }
                }
                else
                {
                    tskStrtDte = string.Empty;
                }

                if (tskStrtDte != string.Empty)
                {
                    var searchCriteria = new Dictionary<string, string>();
                    searchCriteria.Add("recnum", cRecnum);
                    searchCriteria.Add("schphs", cPhs);

                    phsStrtDte = MiddleMan.GetField(connection, "schedl", "strdte", searchCriteria);

                    // The comparison is exact string equality, so two dates must have the same
                    // text to count as matching.
                    if (phsStrtDte != tskStrtDte)
                    { //there is a mismatch in start dates save the mismatch
                        RtnAry = RtnAry + "<" + cRecnum + "\t" + cPhs + ">";
                    }

                }
                //else there is no data to do any comparing. skip this predecessor.

            }
            return RtnAry;
        }

        /// <summary>
        /// Stores the current view option and check box flags as this user's defaults in MscTbl.
        /// The dtanme key is built from "M10M1MNUDF" and the user name, padded to 150 characters.
        /// Any failure is only logged, so a failed save of defaults never interrupts the user.
        /// </summary>
        private void Save_Defaults()
        {
            try
            {
                int[] ColCnt = new int[3];
                string[] ValAry = new string[3];
                ValAry[1] = MBString.Str_Pad_Wrd("M10M1MNUDF" + GlobalConstants.CurUsr, 150, false);
                for (int I = 0; I <= 3; I++)
                {
                    if (Option1[I].Checked)
                    {
                        ValAry[2] = I.ToString();
                    }
                }
                // The flags are first joined with tabs and then converted to CHR165. This gives
                // the same field order and separator as the chkbox value written by
                // Mnu_Save_Click.
                ValAry[2] = ValAry[2] + "\t" + Mnu_StartFinish.Checked.ToString() + "\t" + Convert.ToInt32(chk_pred.CheckState).ToString() + "\t" + Convert.ToInt32(chk_float.CheckState).ToString();
                ValAry[2] = ValAry[2] + "\t" + Convert.ToInt32(chk_lock.CheckState).ToString() + "\t" + Convert.ToInt32(chk_sat.CheckState).ToString() + "\t" + Convert.ToInt32(chk_sun.CheckState).ToString() + "\t" + Convert.ToInt32(chk_Cal.CheckState).ToString() + "\t" + Convert.ToInt32(chk_critical.CheckState).ToString();
                ValAry[2] = ValAry[2].Replace("\t", ZalriRix.StringUtilities.MBString.CHR165);

                using (Connection currentConnection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = currentConnection.BeginTransaction())
                        {
                            // dtalin is updated in the row whose dtanme equals the padded key.
                            MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", ValAry[2], ValAry[1], "dtanme");
                            transaction.Commit();
                        }
                    }
                    catch (SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }
        }

        public void Mnu_Subs_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Runs the view button at index 5 as if it had been clicked.
            Btn_View_Click(Btn_View[5], eventArgs);
        }

        public void mnu_TakeoffHours_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A menu item whose Tag names a restricted action is blocked before any query is
            // built.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())) //restricted event
            {
                return;
            }
            string Sql = string.Empty;
            string Jbs = string.Empty;
            string Nme = string.Empty;
            string TskRec = string.Empty;
            System.Text.StringBuilder Dta = new System.Text.StringBuilder();
            Dta.Append(string.Empty);
            // The grid form reads its query, title and edit mode from GlobalConstants. These must
            // all be set before Frm_Shw_Frm opens it. Only lines with asmnum 0, csttyp 2 and a
            // positive task number are selected.
            Sql = "Select tkflin.tsknum,tkflin.extqty From tkflin Where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and asmnum = 0 and csttyp = 2 and tsknum > 0 Order By tsknum Group By tsknum";
            GlobalConstants.DlgTxt = Sql;
            GlobalConstants.DlgEdt = 0;
            GlobalConstants.DlgTtl = "Takeoff Hours";
            GlobalConstants.AllowGridSortOnGroupedGrid = true;

            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }

        public void mnu_TakeoffHoursPhase_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())) //restricted event
            {
                return;
            }
            // Builds one block of rows per phase in the phase selector, with a total for each task
            // and for the phase. The rows go into GlobalConstants.DlgDta and the grid form is
            // opened with sorting disabled.
            using (Connection currentConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] ValAry = null;
                string[] TskAry = null;
                string[] PhsAry = null;
                string Sql = string.Empty;
                string ThsTsk = string.Empty;
                string PrvTsk = string.Empty;
                string Nme = string.Empty;
                int Rw = 0;
                int Cl = 0;
                string tmpVal = string.Empty;
                decimal TtlTsk;
                TtlTsk = 0;
                string tmpRec = string.Empty;

                System.Text.StringBuilder Dta = new System.Text.StringBuilder();
                Dta.Append(string.Empty);
                string tmpPhs = string.Empty;
                decimal TtlPhs;
                TtlPhs = 0;
                GlobalConstants.DlgDta = "";

                // The arrays, row buffer and phase total are reset for each phase. PhsAry and
                // TskAry start at length 1, so data begins at index 1.
                for (int PhsCnt = 0; (PhsCnt <= schcomb.Items.Count - 1); PhsCnt++)
                {
                    PhsAry = new string[1];
                    TskAry = new string[1];
                    Dta = new System.Text.StringBuilder("");
                    TtlPhs = 0;
                    tmpPhs = schcomb.Items[PhsCnt].ToString();
                    Sql = "Select tkflin.phsnum,tkflin.tsknum,tkflin.extqty From tkflin Where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and phsnum = " + MBString.Str_Num_Val(schcomb.Items[PhsCnt].ToString()).ToString() + " and asmnum = 0 and csttyp = 2 and tsknum > 0 Order by tsknum";
                    ValAry = new string[4];
                    RowData rowData = MiddleMan_Extensions.ReadData(currentConnection, Sql, _skipJobSecurity, false /*_FrmFlg*/);
                    List<string> rows = rowData.GetFieldData();
                    // PhsAry receives the second column, tsknum, and TskAry the third, extqty, one
                    // index per row. Rw ends as the last filled index.
                    foreach (var row in rows)
                    {
                        ValAry = MBString.ConvertToStringArray(row);
                        Array.Resize(ref PhsAry, PhsAry.Length + 1);
                        Array.Resize(ref TskAry, TskAry.Length + 1);
                        Rw = PhsAry.GetUpperBound(0);
                        PhsAry[Rw] = ValAry[2];
                        TskAry[Rw] = ValAry[3];
                    }

                    Cl = 1;
                    // Rows are ordered by tsknum, so equal task numbers are next to each other.
                    // Each run is summed into one task line. For example, tasks 10, 10, 20 with
                    // quantities 2, 3, 4 give 5 for task 10 and 4 for task 20, with a phase total
                    // of 9. When a phase returns no rows, the loop body never runs.
                    while (Cl <= PhsAry.GetUpperBound(0))
                    {
                        ThsTsk = PhsAry[Cl];
                        PrvTsk = ThsTsk;
                        TtlTsk = 0;
                        while (PrvTsk == ThsTsk)
                        {
                            TtlTsk += MBString.Str_Num_Val(TskAry[Cl]);
                            TtlPhs += MBString.Str_Num_Val(TskAry[Cl]);
                            Cl = Cl + 1;
                            if (Cl > Rw)
                            {
                                break;
                            }
                            ThsTsk = PhsAry[Cl];
                        }

                        // The task name is looked up in schtsk using the task number.
                        Nme = MiddleMan.GetField(currentConnection, "schtsk", "tsknme", PrvTsk, "recnum");

                        Dta.Append(tmpPhs + "\t" + PrvTsk + " - " + Nme + "\t" + MBString.Str_Fmt_Cur(decimal.Parse(TtlTsk.ToString())) + "\r");
                        // The phase label is cleared after the first line, so it appears only on
                        // the first row of each phase block.
                        tmpPhs = "";
                    }
                    GlobalConstants.DlgDta += Dta.ToString();
                    // Each phase block ends with a line holding the phase total in the third
                    // column, followed by a blank row.
                    GlobalConstants.DlgDta = GlobalConstants.DlgDta + "\t\t" + MBString.Str_Fmt_Cur(decimal.Parse(TtlPhs.ToString())) + "\r\r";
                }
                GlobalConstants.DlgTxt = Sql;
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgTtl = "Takeoff Hours by Phase";
                GlobalConstants.gblnQGrdDisableSort = true;
                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }
        /// <summary>
        /// Clicks the toolbar's toggle-work-day button, so both controls share one handler.
        /// </summary>
        public void mnu_Wrk_Dys_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            mbToolBar1.toolStrip_CommandButtons.Items["btnToggleWorkDay"].PerformClick();
        }
        /// <summary>
        /// Sets the chart's zoom. Each option sets the scroll step, the days shown per page and the
        /// pixel width of one day: week 7 days at 48, month 28 at 16, quarter 84 at 8, and year 364
        /// at 2. All widths except the year's are scaled by dpiFactor.
        /// </summary>
        private void Option1_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (this.isInitializingComponent)
            {
                return;
            }
            int Dys = 0;
            int Index = Array.IndexOf(this.Option1, eventSender);
            switch (Index)
            {
                case 0:
                    HScroll1.SmallChange = 1;
                    Dys = 7;
                    // A scroll bar can only reach Maximum - LargeChange + 1. Maximum is therefore
                    // moved by the same amount as LargeChange, which keeps the reachable range
                    // unchanged. For example, going from 7 to 28 days adds 21 to Maximum.
                    HScroll1.Maximum = HScroll1.Maximum + Dys - HScroll1.LargeChange;
                    HScroll1.LargeChange = Dys;
                    SlcSze = (int)(48 * GlobalConstants.dpiFactor);
                    break;
                case 1:
                    HScroll1.SmallChange = 7;
                    Dys = 28;
                    HScroll1.Maximum = HScroll1.Maximum + Dys - HScroll1.LargeChange;
                    HScroll1.LargeChange = Dys;
                    SlcSze = (int)(16 * GlobalConstants.dpiFactor);
                    break;
                case 2:
                    HScroll1.SmallChange = 21;
                    Dys = 84;
                    HScroll1.Maximum = HScroll1.Maximum + Dys - HScroll1.LargeChange;
                    HScroll1.LargeChange = Dys;
                    SlcSze = (int)(8 * GlobalConstants.dpiFactor);
                    break;
                case 3:
                    HScroll1.SmallChange = 30;
                    Dys = 364;
                    HScroll1.Maximum = HScroll1.Maximum + Dys - HScroll1.LargeChange;
                    HScroll1.LargeChange = Dys;
                    SlcSze = 2;
                    break;
            }
            // The chart is redrawn only by the button that became checked, and only when SchLod is
            // 0.
            if (((RadioButton)eventSender).Checked && SchLod == 0)
            {
                Picture1.Cursor = Cursors.Arrow;
                lbl_props.Visible = false;
                Dsp_Gnt();
            }
        }

		private void Picture1_DragDrop(ref Control Source, ref int X, ref int Y)
		{
			// The dragged control is placed at the drop point minus the grab offset, so it does
			// not jump to its top-left corner. Zero width and height are passed with
			// BoundsSpecified.Location, which moves the control without resizing it.
			Source.SetBounds(X - PropMX, Y - PropMY, 0, 0, BoundsSpecified.Location);
			// Runs after the control has been moved to its new spot.
			Ovr_Btn_Chk();
		}
		/// <summary>
		/// Passes key presses on the chart to the grid's key handler, so keys typed there act as if
		/// typed in Grid1.
		/// </summary>
		private void Picture1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			Grid1_KeyPressEvent(Grid1, new System.Windows.Forms.KeyPressEventArgs((char)KeyAscii));
		}

	}
}
