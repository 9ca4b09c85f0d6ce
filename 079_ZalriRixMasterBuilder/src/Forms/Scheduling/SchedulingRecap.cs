/*
 * Shows each schedule row whose finish date is today or later in two places: a job grid on the
 * left, and a drawn timeline of bars on the right. The job status check boxes filter the rows, and
 * the Week/Month/Quarter/Year options set the timeline scale. Red_Sch reads the rows once into the
 * parallel Rec* arrays. Then Fil_Grd copies the rows the check boxes allow into Grid1, Clc_Sch
 * works out the overall date span and the scrollbar range from the grid, and Dsp_Gnt paints
 * Picture1 from the grid, SlcSze and the scrollbar. Filter changes rerun those last three steps
 * from the cached arrays, and the filter and scale can be saved per user in MscTbl and restored on
 * Shown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ZalriRix.MasterBuilder.UserMessages;

using NorveTor.SQL;
namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
    internal partial class SchedulingRecap : CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Rebuilds the Rec* arrays from schedl and then redraws everything. It must run before
        /// Chk_Box, because Chk_Box only refilters what is cached here.
        /// </summary>
        public void Red_Sch(NorveTor.SQL.Connection connection)
        {
            string RecFld = string.Empty;
            string JobLst = string.Empty;
            string NewJob;
            int RecNbr;

            // Each array restarts at length 1 because index 0 is never used. Rows are stored from
            // index 1, and the later loops run from 1 to GetUpperBound(0).
            RecJob = new string[1];
            RecPhs = new string[1];
            RecSrt = new string[1];
            RecFin = new string[1];
            RecSts = new string[1];
            RecNte = new string[1];

            // The first query only collects the record numbers of schedules that have not finished
            // yet; the rows for each job are fetched one job at a time below.
            string WhrClse = "select recnum from schedl where findte >= #" + DateUtilities.MBDate.CurDte() + "#";

            string[] TmpArry = new string[2];
            ZalriRix.DataAccess.RowData data = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, WhrClse);
            System.Collections.Generic.List<string> Records = data.GetFieldData();
            foreach (string TmpRec in Records)
            {
                TmpArry = StringUtilities.MBString.ConvertToStringArray(TmpRec);
                // Wrapping both sides in tabs makes the search match whole entries only. For
                // example, with JobLst "12\t", the candidate "2" searches "\t12\t" for "\t2\t",
                // finds nothing, and is added. Duplicate record numbers are therefore listed once.
                if (("\t" + JobLst).IndexOf("\t" + TmpArry[1] + "\t", StringComparison.Ordinal) < 0)
                {
                    JobLst = JobLst + TmpArry[1] + "\t";
                }
            }
            // Str_Nxt_Str takes JobLst by reference, so each pass removes the next entry and the
            // loop ends once the list is used up.
            while (JobLst.Length > 0)
            {
                NewJob = StringUtilities.MBString.Str_Nxt_Str(1, ref JobLst, "\t");
                RecFld = "schedl.schphs,schedl.strdte,schedl.findte,schedl.ntetxt";
                WhrClse = "select schphs,strdte,findte,ntetxt from schedl " +
                            "where recnum = " + StringUtilities.MBString.Str_Num_Val(NewJob).ToString() +
                            " and findte >= #" + DateUtilities.MBDate.CurDte() + "#";
                TmpArry = new string[5];

                ZalriRix.DataAccess.RowData schedlData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, WhrClse);
                System.Collections.Generic.List<string> RowData = schedlData.GetFieldData();
                foreach (string TmpRec in RowData)
                {
                    TmpArry = StringUtilities.MBString.ConvertToStringArray(TmpRec);
                    // All the row arrays grow by one together so that one index (RecNbr, the new
                    // upper bound) addresses the same schedule row in each of them.
                    Array.Resize(ref RecJob, RecJob.GetUpperBound(0) + 2);
                    Array.Resize(ref RecPhs, RecPhs.GetUpperBound(0) + 2);
                    Array.Resize(ref RecSrt, RecSrt.GetUpperBound(0) + 2);
                    Array.Resize(ref RecFin, RecFin.GetUpperBound(0) + 2);
                    Array.Resize(ref RecNte, RecNte.GetUpperBound(0) + 2);
                    RecNbr = RecJob.GetUpperBound(0);
                    RecJob[RecNbr] = NewJob;
                    // An empty phase is stored as "0" so that later numeric conversions and the
                    // "phase - name" text in Fil_Grd always have a value to work with.
                    if (TmpArry[1].Length == 0)
                    {
                        RecPhs[RecNbr] = "0";
                    }
                    else
                    {
                        RecPhs[RecNbr] = TmpArry[1];
                    }
                    RecSrt[RecNbr] = TmpArry[2];
                    RecFin[RecNbr] = TmpArry[3];
                    RecNte[RecNbr] = TmpArry[4];
                }
            }

            // RecSts is not grown inside the loop. It is reallocated here at the final size and
            // filled with one system status per row, looked up by the row's job number.
            RecSts = new string[RecJob.GetUpperBound(0) + 1];
            for (int CurRow = 1; CurRow <= RecJob.GetUpperBound(0); CurRow++)
            {
                RecSts[CurRow] = 
                    ZalriRix.BusinessLogic.JobWarnings.GetJobSystemStatus(connection, 
                                                                          StringUtilities.MBString.Str_Num_Val(RecJob[CurRow]))
                                                                                              .ToString();
            }
            // The order matters: Clc_Sch reads its dates back out of the grid that Fil_Grd fills,
            // and Dsp_Gnt needs the JobDsp start day that Clc_Sch sets.
            Fil_Grd(connection);
            Clc_Sch();
            Dsp_Gnt();
        }

        /// <summary>
        /// Writes the cached rows whose status is allowed by the check boxes into Grid1, one row
        /// per schedule, starting at row 1. It looks up job titles and phase names per row over the
        /// given connection.
        /// </summary>
        private void Fil_Grd(NorveTor.SQL.Connection connection)
        {
            string WhrClse = string.Empty;
            string JobTtle = string.Empty;
            string PhaTtle = string.Empty;
            int CurRow = 0;

            for (int HldRow = 1; HldRow <= RecJob.GetUpperBound(0); HldRow++)
            {
                // Status 1 is shown only while Check1 is checked, 3 only with Check2 and 4 only
                // with Check3. A row with any other status never reaches the grid.
                if (((StringUtilities.MBString.Str_Num_Val(RecSts[HldRow]) == 1) && (Check1.CheckState == CheckState.Checked))
                    || ((StringUtilities.MBString.Str_Num_Val(RecSts[HldRow]) == 3) && (Check2.CheckState == CheckState.Checked))
                    || ((StringUtilities.MBString.Str_Num_Val(RecSts[HldRow]) == 4) && (Check3.CheckState == CheckState.Checked)))
                {
                    CurRow++;
                    // One blank row is kept below the last written row. For example, with 21 rows,
                    // writing the 20th entry grows the grid to 22 rows.
                    if (CurRow == Grid1.Rows - 1)
                    {
                        Grid1.Rows++;
                    }
                    JobTtle = ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", RecJob[HldRow], "recnum");
                    Grid1.set_TextMatrix(CurRow, 1, RecJob[HldRow] + " - " + JobTtle);
                    WhrClse = "select phsnme from jobphs " +
                                "where recnum = " + StringUtilities.MBString.Str_Num_Val(RecJob[HldRow]).ToString() +
                                " and phsnum = " + StringUtilities.MBString.Str_Num_Val(RecPhs[HldRow]).ToString();
                    string[] TmpArry = new string[2];
                    ZalriRix.DataAccess.RowData phasedata = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, WhrClse);
                    System.Collections.Generic.List<string> Phases = phasedata.GetFieldData();
                    // If jobphs has no row for this job and phase, the cell reads, for example, "0
                    // - None" instead of a phase name.
                    if (Phases.Count == 0)
                    {
                        Grid1.set_TextMatrix(CurRow, 2, RecPhs[HldRow] + " - None");
                    }
                    else
                    {
                        TmpArry = StringUtilities.MBString.ConvertToStringArray(Phases[0]);
                        Grid1.set_TextMatrix(CurRow, 2, RecPhs[HldRow] + " - " + TmpArry[1]);
                    }
                    // Columns 3 to 6 hold start date, finish date, status and notes. Clc_Sch and
                    // Dsp_Gnt read their dates and status from these cells rather than from the
                    // Rec* arrays.
                    Grid1.set_TextMatrix(CurRow, 3, RecSrt[HldRow]);
                    Grid1.set_TextMatrix(CurRow, 4, RecFin[HldRow]);
                    Grid1.set_TextMatrix(CurRow, 5, RecSts[HldRow]);
                    Grid1.set_TextMatrix(CurRow, 6, RecNte[HldRow]);
                }
            }
            // The current cell is moved back to row 1, column 1 and its colours are set to the
            // grid defaults before GridManager re-renders and resizes the grid.
            Grid1.Row = 1;
            Grid1.Col = 1;
            Grid1.CellBackColor = Grid1.BackColor;
            Grid1.CellForeColor = Grid1.ForeColor;
            UIManagement.GridManager.Grd_Ren(Grid1, 1);
            UIManagement.GridManager.Grd_Sze(Grid1, 0, 0);
        }

        /// <summary>
        /// Scans the filled grid rows for the earliest start and latest finish and sizes HScroll1
        /// so that scrolling covers that span.
        /// </summary>
        private void Clc_Sch()
        {
            int StrDte = 0;
            int FinDte=0;

            for (int CurRow = 1; CurRow <= UIManagement.GridManager.Fnd_Lst(Grid1); CurRow++)
            {
                // An empty date cell leaves StrDte or FinDte at the previous row's value, so a
                // blank date does not reset the span.
                if (Grid1.get_TextMatrix(CurRow, 3).Length > 0)
                {
                    StrDte = DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(CurRow, 3));
                }
                if (Grid1.get_TextMatrix(CurRow, 4).Length > 0)
                {
                    FinDte = DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(CurRow, 4));
                }
                // The swap is called when JobDsp is still unset (0) or later than this row's
                // start. Swp_Num_Lng receives both by reference. JobEnd is treated the same way
                // with the latest finish.
                if (JobDsp > StrDte || JobDsp == 0)
                {
                    NumberUtilities.MBNumber.Swp_Num_Lng(ref JobDsp, ref StrDte);
                }
                if (JobEnd < FinDte || JobEnd == 0)
                {
                    NumberUtilities.MBNumber.Swp_Num_Lng(ref JobEnd, ref FinDte);
                }
            }
            // A scrollbar's Value can reach at most Maximum - LargeChange + 1, so this sets the
            // scroll range to 0 through JobEnd - JobDsp days. For example, JobDsp 100, JobEnd 400
            // and LargeChange 14 give Maximum 313, so the largest Value is 300.
            HScroll1.Maximum = JobEnd - JobDsp + HScroll1.LargeChange - 1;
        }

        private void Btn_Opn_Sch_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The sender's position in Btn_Opn_Sch is the same index Dsp_Gnt used when it stored
            // that bar's job and phase in BtnJob and BtnPhs.
            GlobalConstants.RcpJob = BtnJob[Array.IndexOf(Btn_Opn_Sch, eventSender)];
            GlobalConstants.RcpPhs = BtnPhs[Array.IndexOf(Btn_Opn_Sch, eventSender)];
            System.String tmpStr = BtnJob[Array.IndexOf(Btn_Opn_Sch, eventSender)] + '\t' + BtnPhs[Array.IndexOf(Btn_Opn_Sch, eventSender)];
            Frm10_3 tmpFrm10_3 = null;
            // RcpRtn holds one "job<tab>phase|" entry per detail form opened from here. An entry
            // already present makes the click show a message instead of opening a second form.
            if (GlobalConstants.RcpRtn.IndexOf(tmpStr + '|') >= 0)
            {
                Messaging.MBMessageBox.mbMsgBox("This schedule is already open.");
            }
            else
            {
                GlobalConstants.RcpRtn = GlobalConstants.RcpRtn + tmpStr + '|';
                using (tmpFrm10_3 = new Frm10_3())
                {
                    Application.DoEvents();
				    // DlgOpt is set just before the detail form is shown through FormManager,
				    // inside a using block that disposes the form when the call returns.
				    GlobalConstants.DlgOpt = 1;
				    UIManagement.FormManager.Frm_Shw_Frm(tmpFrm10_3, 1);
                }
            }
        }

        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Chk_Box();
        }

        private void Check2_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Chk_Box();
        }

        private void Check3_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Chk_Box();
        }

        /// <summary>
        /// Shared by all three status check boxes. It clears the grid and rebuilds it, the date
        /// span and the chart from the cached Rec* arrays; schedl is not read again.
        /// </summary>
        private void Chk_Box()
        {
            // FrmLod is nonzero while SchedulingRecap_Shown restores the saved check states. This
            // keeps each of those three changes from triggering its own rebuild, and Shown calls
            // Chk_Box once afterwards.
            if (FrmLod != 0)
            {
                return;
            }
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                UIManagement.GridManager.Grd_Ers(Grid1, 1, 0, 1, 0);

                Fil_Grd(connection);
                Clc_Sch();
                Dsp_Gnt();
                UIManagement.FormManager.Frm_Set_Fcs(Grid1);
            }
        }

        private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Picture2.Visible = false;
        }

        /// <summary>
        /// Sets the grid headers and the starting Year scale, then reads and draws the schedules.
        /// </summary>
        private void SchedulingRecap_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            int I = 0;
            // Resetting BtnJob and BtnPhs to length 1 means no bar buttons are counted yet, so
            // Dsp_Gnt's first draw has nothing to dispose.
            BtnJob = new string[1];
            BtnPhs = new string[1];

            Option1[3].Checked = true;
            // SlcSze is the width in pixels of one day on the chart. Two pixels per day matches
            // the Year option checked just above.
            SlcSze = 2;
            Grid1.Redraw = false;

            formBasicCaption = this.Text;
            UIManagement.FormManager.Frm_Frm_Lod(ref Changes, "schedl", this);
            // The split area is stretched down to just above the status bar, less a gap of 8
            // pixels scaled by dpiFactor.
            splitContainer1.Height = StatusBar1.Top - splitContainer1.Top - (int)(8 * GlobalConstants.dpiFactor); 

            Grid1.set_RowHeight(0, Grid1.get_RowHeight(0) * 2);
            
            HScroll1.SmallChange = 7;
            I = 14;
            // Moving Maximum by the same amount LargeChange moves keeps Maximum - LargeChange, and
            // so the largest reachable Value, unchanged.
            HScroll1.Maximum = HScroll1.Maximum + I - HScroll1.LargeChange;
            HScroll1.LargeChange = I;
            // Column 0 is the fixed column, so 7 columns give the six data columns 1 to 6 that
            // Fil_Grd writes.
            Grid1.Cols = 7;
            Grid1.set_TextMatrix(0, 1, "Job");
            Grid1.set_TextMatrix(0, 2, "Phase");
            Grid1.set_TextMatrix(0, 3, "Start Date");
            Grid1.set_TextMatrix(0, 4, "Finish Date");
            Grid1.set_TextMatrix(0, 5, "Status");
            Grid1.set_TextMatrix(0, 6, "Notes");
            for (int Row = 1; Row < Grid1.Cols; Row++)
            {
                Grid1.set_ColAlignment(Row, 1);
            }

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                Red_Sch(connection);
            }
            Grid1.Redraw = true;
            // Frame1 is placed directly to the right of Label1's text.
            Frame1.Left = Label1.Left + Label1.Width;

            WindowState = UIManagement.FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Cuts DlgTxt down to at most DlgRtn.Length + 1 characters. For example, DlgRtn "ab" and
        /// DlgTxt "abcdef" leave "abc". Running it a second time changes nothing.
        /// </summary>
        private void SchedulingRecap_Closing(System.Object eventSender, CancelEventArgs eventArgs)
        {
            GlobalConstants.DlgTxt = GlobalConstants.DlgTxt.Substring(0, Math.Min(GlobalConstants.DlgTxt.Length, GlobalConstants.DlgRtn.Length + 1));
        }

        private void SchedulingRecap_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (this.isInitializingComponent)
            {
                return;
            }
            // FrmSze is -1 only while this redraw runs. That makes Dsp_Gnt reuse the bar buttons
            // instead of disposing them, and it is set back to 0 right after.
            FrmSze = -1;
            Dsp_Gnt();
            FrmSze = 0;
            UIManagement.FormManager.Frm_Set_Fcs(Grid1);
            // The title is rebuilt from the caption saved in Load, to fit the new width.
            this.Text = UIManagement.FormManager.GetDynamicWindowTitle(this.formBasicCaption,
                                                                      this.Width, this.Font, this.ControlBox, 
                                                                      this.MinimizeBox, this.MaximizeBox);
        }

        private void SchedulingRecap_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            UIManagement.FormManager.Frm_Unl_Glb(this);
        }

        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Only a double-click in the Notes column opens the notes panel. It shows the row's
            // job, phase and full note text, and Command1 hides it again.
            if (Grid1.Col == 6)
            {
                lbl_job.Text = "Job " + Grid1.get_TextMatrix(Grid1.Row, 1);
                lbl_phase.Text = "Phase " + Grid1.get_TextMatrix(Grid1.Row, 2);
                Text2.Text = Grid1.get_TextMatrix(Grid1.Row, 6);
                Picture2.BringToFront();
                Picture2.Visible = true;
            }
        }

        private void Grid1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Key code 27 is Escape, which closes the form through the same path as File > Exit.
            if (KeyAscii == 27)
            {
                Mnu_Exit_Click(Mnu_File, eventArgs);
            }
            // A key code of 0 is marked handled so that the grid ignores it.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Scrolls the chart so that the top grid row's start date appears 10 days from the left
        /// edge. For example, with StrDte 1050 and JobDsp 1000, Value becomes 40.
        /// </summary>
        private void Grid1_Scroll(System.Object eventSender, System.EventArgs eventArgs)
        {
            int StrDte = 0;
            if (UIManagement.GridManager.Fnd_Lst(Grid1) >= Grid1.TopRow)
            {
                StrDte = DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(Grid1.TopRow, 3));
                if (StrDte > 0 && JobDsp > 0)
                {
                    try
                    {
                        // A value outside the scrollbar's range makes the assignment throw. That
                        // case is logged, the old position stays, and the chart is still redrawn.
                        HScroll1.Value = StrDte - JobDsp - 10;
                    }
                    catch (System.Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                    }
                }

            }
            Dsp_Gnt();
        }

        /// <summary>
        /// Moves focus to Picture1 and redraws. Dsp_Gnt reads the position from HScroll1 itself.
        /// </summary>
        private void HScroll1_Change(int newScrollValue)
        {
            UIManagement.FormManager.Frm_Set_Fcs(Picture1);
            Dsp_Gnt();
        }

        private void HScroll1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Picture1.Enabled)
            {
                UIManagement.FormManager.Frm_Set_Fcs(Picture1);
            }
        }

        private void HScroll1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            HScroll1_Change(eventArgs.NewValue);
        }

        public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Opens help at this form's HelpContextID for the current product edition, and
            // disposes the help manager afterwards.
            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
                helpManager.ShowHelp(HelpContextID);
        }

        public void mnu_DefCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The per-user defaults key is "RecapStatus" plus the current user, padded by
            // Str_Pad_Wrd to 150 characters, the same way mnu_DefSave_Click builds it.
            string MscFld = "RecapStatus" + GlobalConstants.CurUsr;
            MscFld = StringUtilities.MBString.Str_Pad_Wrd(MscFld, 150, false);

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                    {
                        // The transaction is committed only when Dbs_Del_Rcd reports success.
                        // Otherwise it is disposed without a commit.
                        if (MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(transaction, "msctbl", MscFld, "dtanme", 0))
                        {
                            transaction.Commit();
                        }
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException se)
                {
                    // SQL failures are logged and shown to the user instead of being thrown.
                    Sage.Diagnostics.Log.Exception(se, string.Empty, string.Empty);
                    MessageStrings.ShowSQLErrorMessage(se.Message);
                }
            }
        }

        public void mnu_DefSave_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int[] MscArry = new int[3];

            string[] TmpArry = new string[3];
            string MscFld = "RecapStatus" + GlobalConstants.CurUsr;
            MscFld = StringUtilities.MBString.Str_Pad_Wrd(MscFld, 150, false);
            TmpArry[1] = MscFld;
            // CheckState converts to 0 for Unchecked, 1 for Checked and 2 for Indeterminate. The
            // three states are joined with tabs in Check1, Check2, Check3 order.
            TmpArry[2] = Convert.ToInt32(Check1.CheckState).ToString() + "\t" + Convert.ToInt32(Check2.CheckState).ToString() + "\t" + Convert.ToInt32(Check3.CheckState).ToString();
            // The index of the checked scale option is appended: 0 Week, 1 Month, 2 Quarter, 3
            // Year. With every box checked and Year selected, the value is "1\t1\t1\t3" before the
            // tabs are replaced.
            for (int Row = 0; Row <= 3; Row++)
            {
                if (Option1[Row].Checked)
                {
                    TmpArry[2] = TmpArry[2] + "\t" + Row.ToString();
                }
            }
            // Tabs are replaced with the CHR165 separator for storage. SchedulingRecap_Shown
            // reverses this before splitting the value.
            TmpArry[2] = TmpArry[2].Replace("\t", StringUtilities.MBString.CHR165);
            //update
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                    {
                        // Writes the value into dtalin of the MscTbl row whose dtanme is the
                        // padded key.
                        ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", TmpArry[2], TmpArry[1], "dtanme");

                        transaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException se)
                {
                    Sage.Diagnostics.Log.Exception(se, string.Empty, string.Empty);
                    MessageStrings.ShowSQLErrorMessage(se.Message);
                }
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The closing handler is called directly before Close, which raises Closing again; the
            // truncation it does is unchanged by a second pass.
            SchedulingRecap_Closing(this, new CancelEventArgs(true));
            this.Close();
        }

        /// <summary>
        /// Runs for any button in the group whose state changes, checked or not. Only a sender that
        /// ends up checked repaints.
        /// </summary>
        private void Option1_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (this.isInitializingComponent)
            {
                return;
            }
            int I = 0;
            // The sender's position in Option1 selects the scale: 0 Week, 1 Month, 2 Quarter, 3
            // Year.
            int Index = Array.IndexOf(this.Option1, eventSender);

            switch (Index)
            {
                case 0:
                    HScroll1.SmallChange = 1;
                    I = 7;
                    // Each case shifts Maximum by the change in LargeChange, so the reachable
                    // range stays 0 to JobEnd - JobDsp. For example, Maximum 313 with LargeChange
                    // 14 becomes 306 with LargeChange 7, and the largest Value stays 300.
                    HScroll1.Maximum = HScroll1.Maximum + I - HScroll1.LargeChange;
                    HScroll1.LargeChange = I;
                    // Day widths are 48, 16 and 8 pixels, scaled by dpiFactor, for Week, Month and
                    // Quarter, and a fixed 2 pixels for Year. SchedulingRecap_Shown uses the same
                    // table.
                    SlcSze = (int)(48 * GlobalConstants.dpiFactor);
                    break;
                case 1:
                    HScroll1.SmallChange = 7;
                    I = 28;
                    HScroll1.Maximum = HScroll1.Maximum + I - HScroll1.LargeChange;
                    HScroll1.LargeChange = I;
                    SlcSze = (int)(16 * GlobalConstants.dpiFactor);
                    break;
                case 2:
                    HScroll1.SmallChange = 21;
                    I = 84;
                    HScroll1.Maximum = HScroll1.Maximum + I - HScroll1.LargeChange;
                    HScroll1.LargeChange = I;
                    SlcSze = (int)(8 * GlobalConstants.dpiFactor);
                    break;
                case 3:
                    HScroll1.SmallChange = 30;
                    I = 364;
                    HScroll1.Maximum = HScroll1.Maximum + I - HScroll1.LargeChange;
                    HScroll1.LargeChange = I;
                    SlcSze = 2;
                    break;
            }


            if (((RadioButton)eventSender).Checked)
            {
                Picture1.Cursor = System.Windows.Forms.Cursors.Arrow;
                Dsp_Gnt();
            }
        }

        /// <summary>
        /// Repaints Picture1: a date header for the current scale, then one bar per visible grid
        /// row from TopRow down, each with an open button and a label. Each day is a column SlcSze
        /// pixels wide.
        /// </summary>
        public void Dsp_Gnt()
        {
            string CurFld = string.Empty;
            int CurDte = 0;
            int CurDay = 0;
            int PrvDay = 0;
            DayOfWeek WrkDte = DayOfWeek.Sunday;
            string TmpStr = string.Empty;
            int SchCnt = 0;
            bool WrkDay = false;
            string[] YrStr = new string[13];
            int CurSch = 0;
            int Y = 0;
            int StrDte = 0;
            int FinDte = 0;
            int X1 = 0;
            int Y1 = 0;
            int XPos = 0;
            int Max2 = 0;
            int Min2 = 0;
            int[] HldCol = null;

            // HgtAdj is the header line's height. MinCol starts the day lines just below it, and
            // MinMod is the lower end of the short tick marks.
            int HgtAdj = (int)(20 * GlobalConstants.dpiFactor);
            int MinCol = (HgtAdj + 1);
            int MinMod = HgtAdj * 2;

            Picture1.Cls();
            Picture1.PaintBackground = false;
            Picture1.Redraw = false;
            // Erases the whole surface with a white filled rectangle, because PaintBackground is
            // off while drawing.
            Picture1.Line(new System.Drawing.Point(0, 0), new System.Drawing.Point(Picture1.Width, Picture1.Height), System.Drawing.Color.White, CodePort.Controls.VbxRectangleFlag.BF); 
            // Month names sit at indexes 1 to 12 so that GetMonthValue's result can index them
            // directly. Index 0 is unused.
            YrStr[1] = "Jan";
            YrStr[2] = "Feb";
            YrStr[3] = "Mar";
            YrStr[4] = "Apr";
            YrStr[5] = "May";
            YrStr[6] = "Jun";
            YrStr[7] = "Jul";
            YrStr[8] = "Aug";
            YrStr[9] = "Sep";
            YrStr[10] = "Oct";
            YrStr[11] = "Nov";
            YrStr[12] = "Dec";
            BtnOpn = 0;
            // Arrays of 101 entries hold each drawn bar's rectangle (Xp1, Yp1, Xp2, Yp2) and its
            // grid row (XPX), indexed by the bar's position from the top starting at 1.
            Xp1 = new int[101];
            Yp1 = new int[101];
            Xp2 = new int[101];
            Yp2 = new int[101];
            XPX = new int[101];
            Picture1.Redraw = false;
            // True only when buttons exist and FrmSze is not -1. With FrmSze 0, ~0 is -1 and the
            // test passes, so the buttons are disposed. During a resize, FrmSze is -1, ~(-1) is 0,
            // and the buttons are kept for reuse. Index 0, the designer's template button, is
            // never disposed.
            if (((BtnJob.GetUpperBound(0) > 0 ? -1 : 0) & ~(this.FrmSze)) != 0)
            {
                for (int RowIdx = 1; RowIdx <= BtnJob.GetUpperBound(0); RowIdx++)
                {
                    Btn_Opn_Sch[RowIdx].Visible = false;
                    Btn_Opn_Sch[RowIdx].Dispose();
                    Btn_Opn_Sch[RowIdx] = null;
                }

                BtnJob = new string[1];
                BtnPhs = new string[1];
            }
            Picture1.DrawStyle = 0;
            Picture1.DrawWidth = 1;
            X1 = 0;
            // X1 is the day number shown in column 0: the earliest start plus the scroll offset,
            // or today plus the offset when no start has been found.
            if (JobDsp != 0)
            {
                X1 = JobDsp + HScroll1.Value;
            }
            else
            {
                X1 = DateUtilities.MBDate.Date2Num(DateUtilities.MBDate.CurDte()) + HScroll1.Value;
            }
            Y1 = Grid1.TopRow;
            int Maxy = Picture1.Height;
            int Maxx = Picture1.Width;
            Picture1.Line(new System.Drawing.Point(0, HgtAdj), new System.Drawing.Point(Maxx, HgtAdj));
            if (Option1[3].Checked)
            {
                // Maxx / SlcSze is integer division. For example, a width of 551 at 2 pixels gives
                // columns 0 to 275, one per day.
                for (int Xf = 0; Xf <= Math.Floor((double)(Maxx / SlcSze)); Xf++)
                {
                    int J2 = Xf + X1;
                    CurFld = DateUtilities.MBDate.Num2Date(J2);
                    CurDte = DateUtilities.MBDate.GetMonthValue(CurFld);
                    CurDay = DateUtilities.MBDate.GetDayValue(CurFld);
                    // Today is marked by a vertical line through the middle of its column.
                    if (DateUtilities.MBDate.Date2Num(CurFld) == DateUtilities.MBDate.Date2Num(DateUtilities.MBDate.CurDte()))
                    {
                        Picture1.DrawStyle = 0;
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze + SlcSze / 2, MinCol + 1), new System.Drawing.Point(Xf * SlcSze + SlcSze / 2, Picture1.Height), System.Drawing.Color.FromArgb(0, 0, 255));
                    }
                    // A month change draws a boundary line and the new month's name. PrvDay is 0
                    // only in the first column, so column 0 never gets one.
                    if (CurDte != PrvDay && PrvDay > 0)
                    {
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze, HgtAdj + 2), new System.Drawing.Point(Xf * SlcSze, Picture1.Height), System.Drawing.ColorTranslator.FromOle((12632256)));
                    }
                    if (CurDte != PrvDay && PrvDay > 0)
                    {
                        Picture1.CurrentX = Xf * SlcSze;
                        Picture1.CurrentY = 2;
                        Picture1.Print(YrStr[CurDte]);
                    }
                    PrvDay = CurDte;
                }
            }
            else if (Option1[2].Checked)
            {
                // Quarter view: a full-height line and a "day month" label at each column whose
                // weekday is DayOfWeek 0, which is Sunday.
                for (int Xf = 0; Xf <= Maxx / SlcSze; Xf++)
                {
                    int J2 = Xf + X1;
                    CurFld = DateUtilities.MBDate.Num2Date(J2);
                    CurDte = DateUtilities.MBDate.GetMonthValue(CurFld);
                    CurDay = DateUtilities.MBDate.GetDayValue(CurFld);
                    WrkDte = DateUtilities.MBDate.Num2Day(Xf + X1);

                    if (DateUtilities.MBDate.Date2Num(CurFld) == DateUtilities.MBDate.Date2Num(DateUtilities.MBDate.CurDte()))
                    {
                        Picture1.DrawStyle = 0;
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze + SlcSze / 2, MinCol + 1), new System.Drawing.Point(Xf * SlcSze + SlcSze / 2, Picture1.Height), System.Drawing.Color.FromArgb(0, 0, 255));
                    }
                    if (WrkDte == 0)
                    {
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze, MinCol + 1), new System.Drawing.Point(Xf * SlcSze, Picture1.Height), System.Drawing.ColorTranslator.FromOle((12632256)));
                        SchCnt = TmpStr.IndexOf((Xf + X1).ToString().Trim()) + 1;
                        Picture1.CurrentX = Xf * SlcSze - 2;
                        Picture1.CurrentY = 2;
                        Picture1.Print(CurDay.ToString() + " " + YrStr[CurDte]);
                    }
                    else
                    {
                        SchCnt = TmpStr.IndexOf((Xf + X1).ToString().Trim()) + 1;
                    }
                }
            }
            else if (Option1[1].Checked)
            {
                // Month view: a full-height line on Sundays and a short tick on other days.
                // Non-working days are shaded, and each column is labelled with the first letter
                // of its weekday name.
                for (int Xf = 0; Xf <= Math.Floor((double)(Maxx / SlcSze)); Xf++)
                {
                    int J2 = Xf + X1;
                    CurFld = DateUtilities.MBDate.Num2Date(J2);
                    CurDte = DateUtilities.MBDate.GetMonthValue(CurFld);
                    CurDay = DateUtilities.MBDate.GetDayValue(CurFld);
                    WrkDte = DateUtilities.MBDate.Num2Day(Xf + X1);
                    if (WrkDte == 0)
                    {
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze, MinCol + 1), new System.Drawing.Point(Xf * SlcSze, Picture1.Height), System.Drawing.ColorTranslator.FromOle((12632256)));
                    }
                    else
                    {
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze, MinCol + 1), new System.Drawing.Point(Xf * SlcSze, MinMod), System.Drawing.ColorTranslator.FromOle((12632256)));
                    }
                    SchCnt = TmpStr.IndexOf((Xf + X1).ToString().Trim()) + 1;
                    // IsWorkingDate also takes the Saturday and Sunday working flags from
                    // GlobalConstants. A day it rejects is filled with a light grey box.
                    WrkDay = DateUtilities.MBDate.IsWorkingDate(0,
                                            Xf + X1, SchCnt, CurSch, 
                                            GlobalConstants.SatWrk, GlobalConstants.SunWrk);
                    if (!WrkDay)
                    {
                        Picture1.DrawStyle = 0;
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze + 1, MinCol + 1), new System.Drawing.Point(Xf * SlcSze - 1 + SlcSze, Picture1.Height), System.Drawing.Color.FromArgb(240, 240, 240), CodePort.Controls.VbxRectangleFlag.BF);
                    }
                    if (DateUtilities.MBDate.Date2Num(CurFld) == DateUtilities.MBDate.Date2Num(DateUtilities.MBDate.CurDte()))
                    {
                        Picture1.DrawStyle = 0;
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze + SlcSze / 2, MinMod), new System.Drawing.Point(Xf * SlcSze + SlcSze / 2, Picture1.Height), System.Drawing.Color.FromArgb(0, 0, 255));
                    }
                    Picture1.CurrentX = Xf * SlcSze + 1;
                    Picture1.CurrentY = HgtAdj + 2;
                    Picture1.Print(WrkDte.ToString().Substring(0, 1));
                    Picture1.ForeColor = System.Drawing.ColorTranslator.FromOle(0);
                    if (WrkDte == 0)
                    {
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze, 1), new System.Drawing.Point(Xf * SlcSze, MinCol - 3), System.Drawing.ColorTranslator.FromOle((12632256)));
                        Picture1.CurrentX = Xf * SlcSze + 1;
                        Picture1.CurrentY = 2;
                        // A Sunday's header reads, for example, "7 Mar" followed by the last two
                        // characters of the date text.
                        Picture1.Print(CurDay.ToString() + " " + YrStr[CurDte] + " " + CurFld.Substring(CurFld.Length - Math.Min(CurFld.Length, 2)));
                    }
                }
            }
            else
            {
                // Week view, the remaining option: each column shows a three-letter weekday and
                // the day number, and every seventh column also shows the month above.
                for (int Xf = 0; Xf <= Math.Floor((double)(Maxx / SlcSze)); Xf++)
                {
                    int J2 = Xf + X1;
                    CurFld = DateUtilities.MBDate.Num2Date(J2);
                    CurDte = DateUtilities.MBDate.GetMonthValue(CurFld);
                    CurDay = DateUtilities.MBDate.GetDayValue(CurFld);
                    WrkDte = DateUtilities.MBDate.Num2Day(Xf + X1);
                    if (WrkDte == 0)
                    {
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze, MinCol + 1), new System.Drawing.Point(Xf * SlcSze, Picture1.Height), System.Drawing.ColorTranslator.FromOle((12632256)));
                    }
                    else
                    {
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze, MinCol + 1), new System.Drawing.Point(Xf * SlcSze, MinMod), System.Drawing.ColorTranslator.FromOle((12632256)));
                    }
                    Picture1.CurrentX = Xf * SlcSze + 1;
                    Picture1.CurrentY = HgtAdj;
                    SchCnt = TmpStr.IndexOf((Xf + X1).ToString().Trim()) + 1;
                    WrkDay = DateUtilities.MBDate.IsWorkingDate(0, Xf + X1, SchCnt, 
                                                                                CurSch, 
                                                                                GlobalConstants.SatWrk, 
                                                                                GlobalConstants.SunWrk);
                    if (!WrkDay)
                    {
                        Picture1.DrawStyle = 0;
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze + 1, MinCol + 1), new System.Drawing.Point(Xf * SlcSze + SlcSze - 1, Picture1.Height), System.Drawing.Color.FromArgb(240, 240, 240), CodePort.Controls.VbxRectangleFlag.BF);
                    }
                    if (DateUtilities.MBDate.Date2Num(CurFld) == DateUtilities.MBDate.Date2Num(DateUtilities.MBDate.CurDte()))
                    {
                        Picture1.DrawStyle = 0;
                        Picture1.Line(new System.Drawing.Point(Xf * SlcSze + SlcSze / 2, MinCol + 1), new System.Drawing.Point(Xf * SlcSze + SlcSze / 2, Picture1.Height), System.Drawing.Color.FromArgb(0, 0, 255));
                    }
                    Picture1.ForeColor = System.Drawing.ColorTranslator.FromOle(0);
                    Picture1.CurrentX = Xf * SlcSze + 1;
                    Picture1.CurrentY = HgtAdj + 2;
                    Picture1.Print(WrkDte.ToString().Substring(0, 3) + " " + CurDay.ToString());

                    if ((Xf % 7) == 0)
                    {
                        Picture1.CurrentX = Xf * SlcSze + 1;
                        Picture1.CurrentY = 2;
                        Picture1.Print(YrStr[CurDte] + " " + CurFld.Substring(6));
                    }
                }
            }
            // With a zero start day the header is left as drawn and no bars are added.
            if (X1 == 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }
            //--------Draw Bars-----------------------
            int HgtAdj2 = (int)(42 * GlobalConstants.dpiFactor);
            // Bars start 42 pixels down (scaled) and are 14 pixels tall. Each row then steps down
            // by the matching grid row's height. Drawing stops at the bottom of Picture1 or after
            // the last filled grid row.
            int HgtAdj3 = (int)(14 * GlobalConstants.dpiFactor);

            // HldCol is indexed by grid row number and records each drawn row's bar top.
            HldCol = new int[1001];
            int CurRow = 0;
            Picture1.DrawWidth = 1;
            Picture1.FillStyle = 0;
            while (HgtAdj2 < Maxy && Y < UIManagement.GridManager.Fnd_Lst(Grid1))
            {
                CurRow++;
                // Bar rows follow the grid's scroll: bar 1 is grid row TopRow.
                Y = CurRow + Y1 - 1;
                if (Grid1.get_TextMatrix(Y, 3).Length > 0)
                {
                    StrDte = DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(Y, 3));
                }
                if (Grid1.get_TextMatrix(Y, 4).Length > 0)
                {
                    FinDte = DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(Y, 4));
                }

                // Bar edges are day offsets from X1 times SlcSze. For example, X1 1000, SlcSze 16,
                // start 1003 and finish 1005 give a left edge of 3*16+1 = 49 and a right edge of
                // 6*16-1 = 95. A start at or before X1 clamps to 0.
                Min2 = StrDte - X1;
                if (Min2 <= 0)
                {
                    Max2 = 0;
                } else {
                    Max2 = Min2 * SlcSze + 1;
                }
                Min2 = FinDte - X1;

                // A finish past the visible width clamps the right edge to Maxx.
                if ((Min2 + 1) * SlcSze > Maxx)
                {
                    XPos = Maxx;
                } else {
                    XPos = (Min2 + 1) * SlcSze - 1;
                }

                Xp1[CurRow] = Max2;
                Yp1[CurRow] = HgtAdj2;
                Xp2[CurRow] = XPos;
                Yp2[CurRow] = HgtAdj2 + Grid1.get_RowHeight(Y);
                XPX[CurRow] = Y;
                // Bars with status 1 are light grey and those with 3 or 4 are cornflower blue. Any
                // other status keeps the previous bar's fill colour.
                switch (Grid1.get_TextMatrix(Y, 5))
                {
                    case "1":
                        Picture1.FillColor = System.Drawing.Color.LightGray;
                        break;
                    case "3":
                    case "4":
                        Picture1.FillColor = System.Drawing.Color.CornflowerBlue;
                        break;
                }

                int CurCornerRadius = SetCornerRadius(XPos - Max2);
                Picture1.RectangleWithFill(new System.Drawing.Point(Max2, HgtAdj2 + 1), new System.Drawing.Point(XPos, HgtAdj2 + HgtAdj3), System.Drawing.Color.Black, Picture1.FillColor,
                                           CurCornerRadius);

                Picture1.CurrentX = XPos + 7;
                Picture1.CurrentY = HgtAdj2 - 2;
                // BtnOpn numbers the bars drawn in this pass. A new button is created only when
                // the arrays are too short, so buttons kept across a resize are reused.
                BtnOpn = BtnOpn + 1;
                if (BtnJob.GetUpperBound(0) < BtnOpn)
                {
                    Array.Resize(ref BtnJob, BtnOpn + 1);
                    Array.Resize(ref BtnPhs, BtnOpn + 1);
                    if (Btn_Opn_Sch.Length < (BtnOpn + 1))
                        Array.Resize(ref Btn_Opn_Sch, BtnOpn + 1);

                    Btn_Opn_Sch[BtnOpn] = new System.Windows.Forms.Button();
                    ToolTip1.SetToolTip(Btn_Opn_Sch[BtnOpn], ToolTip1.GetToolTip(_Btn_Opn_Sch_0));
                }
                // Each bar button copies its image, style and size from the designer's hidden
                // template at index 0, and is placed just right of its bar.
                Btn_Opn_Sch[BtnOpn].Image = Btn_Opn_Sch[0].Image;
                Btn_Opn_Sch[BtnOpn].UseVisualStyleBackColor = Btn_Opn_Sch[0].UseVisualStyleBackColor; 
                Btn_Opn_Sch[BtnOpn].SetBounds(Picture1.CurrentX, Picture1.CurrentY - 1, Btn_Opn_Sch[0].Width, Btn_Opn_Sch[0].Height, System.Windows.Forms.BoundsSpecified.All);
                Btn_Opn_Sch[BtnOpn].Parent = Picture1;
                Btn_Opn_Sch[BtnOpn].BringToFront();
                Btn_Opn_Sch[BtnOpn].Visible = true;
                // Any earlier Click handler is removed before one is added, so reused buttons
                // run it once per click.
                Btn_Opn_Sch[BtnOpn].Click -= new System.EventHandler(this.Btn_Opn_Sch_Click);
                Btn_Opn_Sch[BtnOpn].Click += new System.EventHandler(this.Btn_Opn_Sch_Click);
                // BtnJob and BtnPhs hold the numeric values Str_Num_Val takes from the row's Job
                // and Phase cells, at the button's own index, for Btn_Opn_Sch_Click.
                BtnJob[BtnOpn] = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Y, 1)).ToString();
                BtnPhs[BtnOpn] = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Y, 2)).ToString();
                // The "job / phase" label is printed after the button plus a 2-pixel gap.
                Picture1.CurrentX = Picture1.CurrentX + Btn_Opn_Sch[0].Width + 2;
                //----transparent label
                Picture1.Print(System.Drawing.Color.Transparent, System.Drawing.Color.Black,  Grid1.get_TextMatrix(Y, 1) + " / " + Grid1.get_TextMatrix(Y, 2));
                HldCol[Y] = HgtAdj2;
                HgtAdj2 = HgtAdj2 + Grid1.get_RowHeight(Y);
            }

            Picture1.Redraw = true;
            Picture1.PaintBackground = true;
            UIManagement.FormManager.Frm_Set_Fcs(Grid1);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        // <summary>Sets the corner radius based on the width of the rectangle</summary>
        private int SetCornerRadius(int rectangleWidth)
        {
            // Year bars get radius 2 only when wider than 3 pixels, so a 1-day bar at 2 pixels per
            // day stays square. Month and Quarter use 2, and Week uses 3.
            int CurrentCornerRadius = 0;
            if (Option1[3/*Year*/].Checked)
            {
                if (rectangleWidth > 3)
                    CurrentCornerRadius = 2;
            }
            else if (Option1[2/*Quarter*/].Checked || Option1[1/*Month*/].Checked)
                CurrentCornerRadius = 2;
            else
                CurrentCornerRadius = 3;
            return CurrentCornerRadius;
        }

        private void Picture1_KeyPress(int KeyAscii)
        {
            // Escape here closes the form just as it does in the grid.
            if (KeyAscii == 27)
            {
                Mnu_Exit_Click(Mnu_File, new System.EventArgs());
            }
        }

        /// <summary>
        /// Passed by reference to Frm_Frm_Lod in Load.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Width in pixels of one day column on the chart.
        /// </summary>
        int SlcSze;

        /// <summary>
        /// -1 only while a resize redraw runs, telling Dsp_Gnt to keep its bar buttons.
        /// </summary>
        int FrmSze;
        /// <summary>
        /// Number of bar buttons placed by the latest Dsp_Gnt pass.
        /// </summary>
        int BtnOpn;
        /// <summary>
        /// Nonzero while saved defaults are being applied. Chk_Box returns immediately while it is
        /// set.
        /// </summary>
        int FrmLod;

        /// <summary>
        /// Earliest start and latest finish day numbers found by Clc_Sch. 0 means not set yet.
        /// </summary>
        int JobDsp;
        int JobEnd;
        int[] Xp1;
        int[] Yp1;
        int[] Xp2;
        int[] Yp2;
        int[] XPX;
        /// <summary>
        /// Job and phase for each bar button, at the same index as in Btn_Opn_Sch, starting at 1.
        /// </summary>
        string[] BtnJob;
		string[] BtnPhs;
		/// <summary>
		/// Parallel arrays filled by Red_Sch, one schedule row per index from 1: job number, phase,
		/// start, finish, system status and note text.
		/// </summary>
		string[] RecJob;
		string[] RecPhs;
		string[] RecSrt;
		string[] RecFin;
		string[] RecSts;
		string[] RecNte;
        /// <summary>
        /// True only while InitializeComponent runs in the constructor. Resize and option events
        /// return early during that time.
        /// </summary>
        private bool isInitializingComponent;

        private void splitContainer1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Moving the splitter changes Picture1's width, so the number of visible day columns
            // changes and the chart is redrawn.
            Dsp_Gnt();
        }

        private void SchedulingRecap_Shown(object sender, EventArgs e)
        {
            // Restores the user's saved filter and scale, if any, after the form first appears.
            // Without a saved value the Load defaults stay.
            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                this.Text = UIManagement.FormManager.GetDynamicWindowTitle(this.formBasicCaption,
                                                                      this.Width, this.Font, this.ControlBox,
                                                                      this.MinimizeBox, this.MaximizeBox);
                Option1[3].Checked = true;
                int I = 0;
                Grid1.Redraw = false;
                string MscFld = "RecapStatus" + GlobalConstants.CurUsr;
                // The key is built like the save and clear menu keys but upper-cased before the
                // lookup.
                MscFld = StringUtilities.MBString.Str_Pad_Wrd(MscFld, 150, false).ToUpper();
                string MscTmp = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", MscFld, "dtanme");
                MscTmp = MscTmp.Replace(ZalriRix.StringUtilities.MBString.CHR165, "\t");
                if (MscTmp.Length > 0)
                {
                    FrmLod = -1;
                    // The saved value is read in the order mnu_DefSave_Click wrote it: three check
                    // states, then the scale index left in MscTmp.
                    Check1.CheckState = (CheckState)int.Parse(StringUtilities.MBString.Str_Nxt_Str(1, ref MscTmp, "\t"));
                    Check2.CheckState = (CheckState)int.Parse(StringUtilities.MBString.Str_Nxt_Str(1, ref MscTmp, "\t"));
                    Check3.CheckState = (CheckState)int.Parse(StringUtilities.MBString.Str_Nxt_Str(1, ref MscTmp, "\t"));
                    I = (int)StringUtilities.MBString.Str_Num_Val(MscTmp);
                    // Setting the radio buttons raises Option1_CheckedChanged, which also moves
                    // the scrollbar settings for the restored scale.
                    for (int Row = 0; Row <= 3; Row++)
                    {
                        if (Row == I)
                        {
                            Option1[Row].Checked = true;
                        }
                        else
                        {
                            Option1[Row].Checked = false;
                        }
                    }
                    switch (I)
                    {
                        case 0:
                            SlcSze = (int)(48 * GlobalConstants.dpiFactor);  // week
                            break;
                        case 1:
                            SlcSze = (int)(16 * GlobalConstants.dpiFactor);
                            break;
                        case 2:
                            SlcSze = (int)(8 * GlobalConstants.dpiFactor);
                            break;
                        case 3:
                            SlcSze = 2;
                            break;
                    }
                    // FrmLod is cleared before Chk_Box, because Chk_Box returns without rebuilding
                    // while it is nonzero.
                    FrmLod = 0;
                    Chk_Box();
                }
                Grid1.Redraw = true;
            }
        }

    }
}
