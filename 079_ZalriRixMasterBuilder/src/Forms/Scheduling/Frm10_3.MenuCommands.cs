/*
 * Drives part of a scheduling form: it keeps the grid in step with a horizontal date scrollbar,
 * handles menu commands, deletes a whole schedule or one phase, exports the schedule to a
 * tab-separated file, and builds a schedule from takeoff lines. These handlers share the form's
 * Grid1 and its 1-based parallel arrays for employees, equipment, subcontractors, predecessors and
 * exception days. The import fills the grid and those arrays, then runs Mnu_Calculate_Click
 * (Clc_Sch, then Dsp_Gnt) and switches to view button 2. After a successful delete the form is
 * reset through Mnu_New_Click.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.TelemetryClient;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
    internal partial class Frm10_3
        : VbxForm
    {
        /// <summary>
        /// Aligns Grid1 with a scroll position. newScrollValue is compared with each row's column-8
        /// date as a day number minus JobDsp. The first row whose value is at least newScrollValue
        /// - 1 becomes the second visible row. Example: for newScrollValue 10, a row 4 value of 9
        /// passes (9 &gt;= 9), so TopRow becomes 3. finishScroll is used only when no row qualifies
        /// and forceScrollLock is set.
        /// </summary>
        private void HScroll1_Change ( int newScrollValue, int finishScroll)
        {

            int vasLoc = 0;
            int Tst_P = 0;

            lbl_props.Visible = false;
            int val = GridManager.Fnd_Lst ( Grid1 );
            // Nothing is done when there is no job number text or Fnd_Lst reports no filled rows.
            // In that case focus and the Dsp_Gnt redraw are skipped.
            if (Text1[0].Text.Length == 0 || val == 0)
                return;
            // Rows are aligned only while the lock box is checked or forceScrollLock is set.
            // Otherwise the method only refocuses the grid and redraws.
            if (chk_lock.CheckState != CheckState.Unchecked || forceScrollLock == true)
            {
                // The loop below sets IgnMve to -1 while it moves the grid. A call that arrives
                // while IgnMve is nonzero only clears it and refocuses, so it does not start
                // another alignment.
                if ( IgnMve != 0 )
                {
                    IgnMve = 0;
                    FormManager.Frm_Set_Fcs ( Grid1 );
                    return;
                }
                // returns us to the top
                if ( newScrollValue == 0 )
                {
                    // A zero scroll value resets the grid to its first row before the search runs.
                    Grid1.TopRow = 1;
                    IgnMve = 0;
                }
                vasLoc = newScrollValue;
                bool foundRow = false;
                // The upper bound calls Fnd_Lst again on each pass instead of using the earlier
                // val.
                for ( int counter = 1; counter <= GridManager.Fnd_Lst ( Grid1 ); counter ++ )
                {
                    // Column 8 holds the row's date text. Date2Num turns it into a number so it
                    // can be compared with the scroll value.
                    Tst_P = MBDate.Date2Num(Grid1.get_TextMatrix(counter, 8));
                    // now we need to make up for the job we are displaying
                    Tst_P -= JobDsp;
                    if ( Tst_P >= vasLoc - 1 )
                    {
                        foundRow = true;
                        // so if this gets called more than once ...
                        IgnMve = -1;
                        if ( counter > 1 )
                        {
                            // The old TopRow is kept so the code can tell whether the assignment
                            // moved the grid. If the grid did not move and scrolling is forced,
                            // only the scrollbar is set to the requested value.
                            int numRow = Grid1.TopRow;
                            Grid1.TopRow = counter - 1;
                            if ( numRow == Grid1.TopRow &&  forceScrollLock == true)
                            {
                                HScroll1.Value = newScrollValue;
                                break;
                            }
                            // When the row is fully shown, Grt_Mve_Pos repositions Btn_Gtx[1] and
                            // Text2[0] on it. Otherwise both are hidden and TextOffset is reset to
                            // 0.
                            if ( Grid1.RowIsFullyVisible == true )
                            {
                                GridManager.Grt_Mve_Pos ( Btn_Gtx[ 1 ], Grid1, Text2[ 0 ] );
                                break;
                            }
                            else
                            {
                                Btn_Gtx[ 1 ].Visible = false;
                                Grid1.TextOffset = 0;
                                Text2[ 0 ].Visible = false;
                                break;
                            }
                        }
                        else
                        {
                            // A match on the first row pins the grid to the top. When forced at
                            // value 0, the scrollbar is also set back to 0.
                            Grid1.TopRow = 1;
                            if ( forceScrollLock == true && newScrollValue == 0 )
                            {
                                HScroll1.Value = newScrollValue;
                                break;
                            }
                        }

                        break;
                    }
                }
                IgnMve = 0;
                // if we didn't find a row, then must be finished; go to last row
                if ( foundRow == false && forceScrollLock == true)
                {
                    HScroll1.Value = finishScroll;
                    Grid1.TopRow = val;
                }
            }
            // Every path past the early return ends by refocusing the grid and calling Dsp_Gnt.
            // This also holds when the lock is off.
            FormManager.Frm_Set_Fcs ( Grid1 );
            Dsp_Gnt ( );
            return;
        }
        

        /// <summary>
        /// Entering the scrollbar switches off the grid highlight and sends focus straight back to
        /// Grid1.
        /// </summary>
        private void HScroll1_Enter ( System.Object eventSender, System.EventArgs eventArgs )
        {
                Grid1.KillHighlight = true;
            FormManager.Frm_Set_Fcs ( Grid1 );
        }
          

        /// <summary>
        /// Stores the mouse-down point in PropMX and PropMY, with Y shifted up by 3 pixels. It also
        /// disables lbl_props and sets _hasPropBox.
        /// </summary>
        private void lbl_props_MouseDown ( System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs )
        {
            PropMX = eventArgs.X;
            PropMY = eventArgs.Y - 3;
            lbl_props.Enabled = false;
            _hasPropBox = true;

        }
        /// <summary>
        /// Only flips the menu item's check mark; the handler does nothing else.
        /// </summary>
        public void Menu_StartFinish_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            Mnu_StartFinish.Checked = ! Mnu_StartFinish.Checked;
        }    
        /// <summary>
        /// Clc_Sch recalculates first, so Dsp_Gnt then draws the updated results.
        /// </summary>
        public void Mnu_Calculate_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            Clc_Sch ( );
            Dsp_Gnt ( );

        }
        /// <summary>
        /// Only restores the arrow cursor over Picture1.
        /// </summary>
        public void Mnu_Clear_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            Picture1.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Opens help at this form's HelpContextID. The help manager is created for the current
        /// product edition and disposed once ShowHelp returns.
        /// </summary>
        public void mnu_Context_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            using (var help = new HelpViewer.HelpManager (HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition ()))
            {
                help.ShowHelp (HelpContextID);
            }
        }
        /// <summary>
        /// Deletes schedule data for ThsJob after the rights check and a nonzero job number check.
        /// The DeleteSchedule dialog's choice decides the scope: 0 cancels, 1 deletes the entire
        /// schedule, 2 deletes the current phase only. On a SQL error the method returns before
        /// DlgOpt is cleared and before the form is reset.
        /// </summary>
        public void Mnu_Delete_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            string Mpt_Tbe = String.Empty;
            if (UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights) == true)
            {
                return;
            }
            // Str_Num_Val of the job box must not be zero, so a blank or zero job stops the method
            // here with a message.
            if ( MBString.Str_Num_Val(Text1[ 0 ].Text) == decimal.Zero )
            {
                MBMessageBox.mbMsgBox ( "You need to first select a schedule to delete." );
                return;
            }
            FormManager.Frm_Shw_Frm(DeleteSchedule.DefInstance, FormShowEnum.Modal);
            
            // The modal dialog leaves its answer in GlobalConstants.DlgOpt, and that value is read
            // only after the dialog closes.
            int dlgButton = GlobalConstants.DlgOpt;
            switch ( dlgButton )
            {
                case 0:
                    // ( cancel button)
                    return;
                case 1 :
                    // ( entire schedule)
                    string jobKey = MBString.Str_Num_Val(ThsJob).ToString();

                    using(NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            // All seven table deletes and the attachment removal share one
                            // transaction. Commit is reached only when every step completed
                            // without an exception.
                            using (NorveTor.SQL.Transaction Dbq_Dlt = conn.BeginTransaction())
                            {
                                // DeleteRecords takes a select statement that picks the rows to
                                // remove. The detail tables are handled first and the schedl
                                // header last.
                                Mpt_Tbe = "select recnum,phsnum,tsknum,schdte from schdte where recnum = " + jobKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,phsnum,tsknum,empnum,ntetxt from schemp where recnum = " + jobKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,phsnum,tsknum,eqpnum,ntetxt from scheqp where recnum = " + jobKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,phsnum,tsknum,subnum,ntetxt from schsub where recnum = " + jobKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,recphs,tsknum,jobnum,prdnum,reltyp,ledlag,ntetxt from schprd where recnum = " + jobKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,phsnum,linnum,tsknum,tsknme,tskdur,tsktyp,fxddte,notbfr,notaft,strdte,findte,ltestr,ltefin,tskflt,orgstr,orgfin,orgflt,usrdf1,ntetxt from schlin where recnum = " + jobKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,schphs,edtdte,usrnme,strdte,findte,chkbox,ntetxt from schedl where recnum = " + jobKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);

                                // The entire-schedule case always removes the job's attachments
                                // inside the same transaction.
                                _dropMan.DeleteAttachments(Dbq_Dlt);

                                Dbq_Dlt.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException SQLException)
                        {
                            Sage.Diagnostics.Log.Exception(SQLException);
                            UserMessages.MessageStrings.ShowSQLErrorMessage(SQLException.Message);
                            return;
                        }
                        break;
                    }


                    
                
                case 2:
                    // ( this phase only)
                    string phaseJobKey = MBString.Str_Num_Val(ThsJob).ToString();
                    string phaseKey = MBString.Str_Num_Val(ThsPhs).ToString();

                    using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (NorveTor.SQL.Transaction Dbq_Dlt = conn.BeginTransaction())
                            {
                                // The phase case uses the same tables but adds a phase filter. The
                                // column differs by table: phsnum for most, recphs for schprd and
                                // schphs for schedl.
                                Mpt_Tbe = "select recnum,phsnum,tsknum,schdte from schdte where recnum = " + phaseJobKey
                                                                     + " and phsnum = " + phaseKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,phsnum,tsknum,empnum,ntetxt from schemp where recnum = " +
                                                                     phaseJobKey
                                                                     + " and phsnum = " + phaseKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,phsnum,tsknum,eqpnum,ntetxt from scheqp where recnum = " +
                                                                     phaseJobKey
                                                                     + " and phsnum = " + phaseKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,phsnum,tsknum,subnum,ntetxt from schsub where recnum = " +
                                                                     phaseJobKey
                                                                     + " and phsnum = " + phaseKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,recphs,tsknum,jobnum,prdnum,reltyp,ledlag,ntetxt from schprd where recnum = "
                                                                     + phaseJobKey + " and recphs = " + phaseKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,phsnum,linnum,tsknum,tsknme,tskdur,tsktyp,fxddte,notbfr,notaft,strdte,findte,ltestr,ltefin,tskflt,orgstr,orgfin,orgflt,usrdf1,ntetxt from schlin where recnum = " +
                                          phaseJobKey + " and phsnum = " + phaseKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);
                                Mpt_Tbe = "select recnum,schphs,edtdte,usrnme,strdte,findte,chkbox,ntetxt from schedl where recnum = " +
                                          phaseJobKey + " and schphs = " + phaseKey;
                                MiddleMan.DeleteRecords(Dbq_Dlt, Mpt_Tbe);

                                // Attachments are removed only when no schedl row remains for the
                                // job after this phase is deleted, which means the last phase is
                                // gone.
                                if (!MiddleMan.RecordExists(Dbq_Dlt, "schedl", ThsJob, "recnum"))
                                {
                                    _dropMan.DeleteAttachments(Dbq_Dlt);
                                }

                                Dbq_Dlt.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException SQLException)
                        {
                            Sage.Diagnostics.Log.Exception(SQLException);
                            UserMessages.MessageStrings.ShowSQLErrorMessage(SQLException.Message);
                            return; 
                        }
                    break;
                    }
            }
            // DlgOpt is cleared so a later dialog does not start from this answer. Mnu_New_Click
            // then resets the form.
            GlobalConstants.DlgOpt = 0;
            Mnu_New_Click ( Mnu_New, eventArgs );
        }
          

        /// <summary>
        /// Fires the toolbar's btnDrawPredecessor button, so the menu and the toolbar share one
        /// code path.
        /// </summary>
        public void mnu_Drw_Prd_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            mbToolBar1.toolStrip_CommandButtons.Items["btnDrawPredecessor"].PerformClick();
        }     

        /// <summary>
        /// Menu view commands delegate to Btn_View_Click with a fixed button. Index 3 is used here,
        /// 4 for equipment, 2 for Gantt and 1 for the grid.
        /// </summary>
        public void Mnu_Employees_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            Btn_View_Click ( Btn_View[ 3 ], eventArgs );
            return;
        }      

        public void Mnu_Equip_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            Btn_View_Click ( Btn_View[ 4 ], eventArgs );
            return;
        }     

        public void Mnu_Exit_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {

            // Frm_Ext_Msg returns a dialog code based on IsRecordChanged. A 2 keeps the form open.
            // A 6 saves first and closes only if the save left no changes. Any other code closes
            // without saving.
            switch ( FormManager.Frm_Ext_Msg ( IsRecordChanged() ) )
            {
                    case 2:
                    return;
                    case 6:
                    Mnu_Save_Click ( this.Mnu_Save, eventArgs );
                    if (IsRecordChanged() != 0)
                        return;
                    break;
            }

            //close the form;
            Close();
            return;
        }
          

        public void mnu_expt_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            // Menus carrying a Tag are checked with FormActionRestrictedSecurity, and a restricted
            // action ends here.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }
            string Fil_Nme = string.Empty;
            var wix = new StringBuilder();
            wix.Append(string.Empty);

            // An empty result from the save dialog means nothing was chosen, and no file is
            // written.
            string result = IO.FileIO.Fil_Fle_Nme_SaveFileDialog(Fil_Nme, " Schedule_Grid (*.Schedule_Grid)|*.Schedule_Grid",
                                   PathHelper.CompanyDataFolderUNC,
                                   "Save File", "*.Schedule_Grid");

            if ( result.Length > 0 )
            {
                // The grid section covers rows 1 through the last filled row and columns 1 through
                // the schlin.ntetxt column. Grd_Get returns that block as text.
                int Col_Fnd = GridManager.GetColumnNumberOfField(Grid1, "schlin.ntetxt");
                wix = new StringBuilder(GridManager.Grd_Get(Grid1, 1, GridManager.Fnd_Lst(Grid1), 1, Col_Fnd));
                // Each section gets a marker line followed by its text. The order is grid,
                // employees, equipment, subcontractors, predecessors, dates, then the zero line.
                using (IO.GenWriter Dev_Num = new IO.GenWriter (result ))
                {
                    
                    Dev_Num.WriteLine ( "**** Schedule Grid ****" );
                    Dev_Num.WriteLine ( wix.ToString() );
                    wix = new StringBuilder ( "" );
                    Dev_Num.WriteLine ( "**** Employees ****" );
                    // The arrays are 1-based, so index 0 is skipped. GetUpperBound(0) gives the
                    // last used index. Each entry becomes one tab-separated line ending in CrtLnf.
                    for ( int i = 1; i <= EmpTsk.GetUpperBound(0); i++ )
                    {
                        wix.Append ( EmpTsk[ i ] + "\t" + TskEmp[ i ] + "\t" + EmpStr[ i ] + "\t" + EmpEnd[ i ] + "\t" + EmpNte[ i ] + GlobalConstants.CrtLnf  );
                    }
                    Dev_Num.WriteLine ( wix.ToString() );
                    wix = new StringBuilder ( "" );
                    Dev_Num.WriteLine ( "**** Equipment ****" );
                    for ( int i = 1; i <= EqpTsk.GetUpperBound(0); i ++ )
                    {
                        wix.Append ( EqpTsk[ i ] + "\t" + TskEqp[ i ] + "\t" + EqpStr[ i ] + "\t" + EqpEnd[ i ] + "\t" + EqpNte[ i ] + GlobalConstants.CrtLnf  );
                    }
                    Dev_Num.WriteLine ( wix.ToString() );
                    wix = new StringBuilder ( "" );
                    Dev_Num.WriteLine ( "**** Subcontractors ****" );
                    for ( int i = 1; i <= SubTsk.GetUpperBound(0); i ++ )
                    {
                        wix.Append ( SubTsk[ i ] + "\t" + TskSub[ i ] + "\t" + SubStr[ i ] + "\t" + SubEnd[ i ] + "\t" + SubNte[ i ] + GlobalConstants.CrtLnf  );
                    }
                    Dev_Num.WriteLine ( wix.ToString() );
                    wix = new StringBuilder ( "" );
                    Dev_Num.WriteLine ( "**** Predecessors ****" );
                    // Predecessor lines are driven by TskNum's bound. Each line lists ten parallel
                    // fields, from task and predecessor number through PrdEnd.
                    for ( int i = 1; i <= TskNum.GetUpperBound(0); i ++ )
                    {
                        wix.Append ( TskNum[ i ] + "\t" + PrdNum[ i ] + "\t" + RelTyp[ i ] + "\t" + LedLag[ i ] + "\t" + PrdJob[ i ] + "\t" + PrdPhs[ i ] + "\t" + PrdNte[ i ] + "\t" + PrdDsc[ i ] + "\t" + PrdSrt[ i ] + "\t" + PrdEnd[ i ] + GlobalConstants.CrtLnf  );
                    }
                    Dev_Num.WriteLine ( wix.ToString() );
                    wix = new StringBuilder ( "" );
                    Dev_Num.WriteLine ( "**** Dates ****" );
                    for( int i = 1; i <= tasksWithExcepDays.GetUpperBound(0); i++)
                    {
                        wix.Append ( tasksWithExcepDays[ i ] + "\t" + exceptionDays[ i ] + GlobalConstants.CrtLnf  );
                    }
                    Dev_Num.WriteLine ( wix.ToString() );
                    // rowZeroExceptionDates is written as-is after the per-task exception days.
                    Dev_Num.WriteLine("**** Zero Line ****");
                    Dev_Num.WriteLine(rowZeroExceptionDates);
                }
                } 
            return;
        }          
        

        public void Mnu_Gantt_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            Btn_View_Click ( Btn_View[ 2 ], eventArgs );
        }
          

        public void Mnu_Grid_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            Btn_View_Click ( Btn_View[ 1 ], eventArgs );
            return;
        }   

        /// <summary>
        /// Builds a schedule from the job's takeoff lines. Each distinct task becomes a grid row
        /// and is chained to the previous task as its predecessor. Each distinct task-and-vendor
        /// pair becomes a subcontractor entry. Unsaved changes are handled first, with the same
        /// rules as Mnu_Exit_Click.
        /// </summary>
        public void Mnu_Imp_Tkf_Click ( System.Object eventSender, System.EventArgs eventArgs )
        {
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }
            using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string tmpStr = String.Empty;
                string sTsk = String.Empty;
                string valu1 = String.Empty;
                string valu2 = String.Empty;
                string valu4 = String.Empty;
                string valu5 = String.Empty;
                string curTsk = String.Empty;
                string prdTsk = String.Empty;
                string ST = String.Empty;
                int Flt_cnt = 0;
                int TskCnt = 0;
                int SubCnt = 0;

                int checkVar = FormManager.Frm_Ext_Msg(IsRecordChanged());
                switch (checkVar)
                {
                    case 2:
                        return;
                    case 6:

                        Mnu_Save_Click(Mnu_Save, eventArgs);

                        // Import proceeds only if the save cleared all changes. Otherwise the
                        // method returns.
                        if (IsRecordChanged() == 0)

                            break;

                        return;

                }
                string strCombPhase = String.Empty;
                string strPhase = String.Empty;

                // A job number is required because it filters every takeoff query below.
                if (Text1[0].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("You need to first enter a job number.");
                    FormManager.Frm_Set_Fcs(Text1[0]);
                    return;
                }
                // val1 is the job number and val2 the phase shown in schcomb. Phase 0 is treated
                // as all phases, subject to the question below.
                decimal val1 = MBString.Str_Num_Val(Text1[0].Text);
                decimal val2 = MBString.Str_Num_Val(schcomb.Text);

                // is there any takeoff data
                string countSql = "select recnum from tkflin where recnum = " + val1.ToString();
                // Nothing is imported unless tkflin has at least one line for the job.
                if (MiddleMan.Dbs_Qry_Cnt( conn, countSql) == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to continue. Takeoff detail lines not found for this job.");
                    return;
                }
                // need to check for phase only
                if (val2 == 0)
                {
                    // all phases
                    if (schcomb.Items.Count > 1)
                    {
                        // any additional phases?
                        strCombPhase = MBMessageBox.mbMsgBox("This job has multiple phases.\n\nDo you want to combine all phases of the takeoff into this schedule for Phase 0 - None?", (int)(MessageBoxButtons.YesNoCancel) + (int)(MessageBoxDefaultButton.Button2)).ToString();
                        if (strCombPhase == ((int)DialogResult.Cancel).ToString())
                        {
                            return;
                        }
                        if (strCombPhase == ((int)DialogResult.Yes).ToString())
                        {
                            tmpStr = "";
                            strPhase = "";
                        }
                        else if (strCombPhase == ((int)DialogResult.No).ToString())
                        {
                            tmpStr = " and phsnum = 0";
                            strPhase = " and Phase 0 - None";
                        }
                    }
                    else
                    {
                        // no additional phases
                        tmpStr = "";
                        strPhase = "";
                    }
                }
                else
                {
                    // phase only
                    tmpStr = " and phsnum = " + val2.ToString();
                    strPhase = " and Phase " + schcomb.Text.Trim();
                }

                if (MBMessageBox.mbMsgBox("Tasks and vendors will be imported from the takeoff for Job " + Text1[0].Text.Trim() + strPhase + ".\n\nDo you want to continue?", (int)(MessageBoxButtons.YesNo)) == (int)(DialogResult.No))
                    return;
                string[] importStrArr = { "", "","" };
                string result;
                // Rows are sorted by task then vendor, so repeated tasks and task-vendor pairs
                // arrive consecutively. Only tasks above 0 are read.
                string sFRSql = "select tsknum,prmvnd from tkflin"
                                + " where recnum = " + val1.ToString() +
                                tmpStr +
                                           " and tsknum > 0 Order By tkflin.tsknum, tkflin.prmvnd";
                var DB_Data = MiddleMan_Extensions.ReadData(conn,sFRSql, _skipJobSecurity, false);

                System.Collections.Generic.List<string> fieldData = DB_Data.GetFieldData();
                
                if (fieldData.Count == 0)
                {
                    MBMessageBox.mbMsgBox("No tasks found in the takeoff.");
                    return;
                }
                

                foreach (string datObj in fieldData)
                {
                    // The task number is read from element 1 of each row and the vendor from
                    // element 2.
                    importStrArr =  StringUtilities.MBString.ConvertToStringArray(datObj);
                    // A task number different from the previous row starts a new schedule line.
                    // The task name and type come from schtsk, and the type's name from tsktyp.
                    // Each line is appended to ST with a carriage return.
                    if (importStrArr[1] != prdTsk)
                    {
                        result = MiddleMan.GetField(conn, "schtsk", "tsknme,tsktyp", importStrArr[1], "recnum");
                        valu1 = StringUtilities.MBString.Str_Nxt_Str(1, ref result, "\t");
                        valu2 = StringUtilities.MBString.Str_Nxt_Str(1, ref result, "\t");

                        valu5 = MiddleMan.GetField(conn, "tsktyp", "tsknme", valu2, "recnum");

                        ST +=  $"{importStrArr[1]}\t{valu1}\t1\t{valu2} - {valu5}\r";
                        TskCnt = TskCnt + 1;
                        curTsk = prdTsk;
                        // Every task after the first gets a predecessor entry that points to the
                        // task before it, with RelTyp 1 and zero lead/lag. Example: tasks 10, 20,
                        // 30 give the pairs 20←10 and 30←20.
                        if ( curTsk.Length > 0)
                        {
                            Flt_cnt = Flt_cnt + 1;
                            // Each array is resized to Flt_cnt + 1 so index Flt_cnt exists while
                            // index 0 stays unused. Once an entry is added, any longer earlier
                            // contents are cut off.
                            System.Array.Resize(ref TskNum, Flt_cnt + 1);
                            System.Array.Resize(ref PrdNum, Flt_cnt + 1);
                            System.Array.Resize(ref RelTyp, Flt_cnt + 1);
                            System.Array.Resize(ref LedLag, Flt_cnt + 1);
                            System.Array.Resize(ref PrdJob, Flt_cnt + 1);
                            System.Array.Resize(ref PrdPhs, Flt_cnt + 1);
                            System.Array.Resize(ref PrdNte, Flt_cnt + 1);
                            System.Array.Resize(ref PrdDsc, Flt_cnt + 1);
                            System.Array.Resize(ref PrdSrt, Flt_cnt + 1);
                            System.Array.Resize(ref PrdEnd, Flt_cnt + 1);
                            TskNum[ Flt_cnt ] = ( double ) ( MBString.Str_Num_Val(importStrArr[1]) );
                            PrdNum[ Flt_cnt ] = ( double ) ( MBString.Str_Num_Val(curTsk) );
                            RelTyp[ Flt_cnt ] = 1;
                            LedLag[ Flt_cnt ] = 0;
                            PrdJob[ Flt_cnt ] = val1.ToString();
                            PrdPhs[ Flt_cnt ] = val2.ToString();
                            PrdNte[ Flt_cnt ] = "";
                            PrdDsc[ Flt_cnt ] = "";
                            PrdSrt[ Flt_cnt ] = 0;
                            PrdEnd[ Flt_cnt ] = 0;
                        }
                        prdTsk = importStrArr[1];
                    }
                    if ( importStrArr[ 2 ].Length > 0 )
                    {          // true if prmvnd has a value
                        // vendor?
                        if (importStrArr[1] != sTsk || importStrArr[2] != valu4)
                        {
                            SubCnt = SubCnt + 1;
                            System.Array.Resize(ref SubTsk, SubCnt + 1);
                            System.Array.Resize(ref TskSub, SubCnt + 1);
                            System.Array.Resize(ref SubStr, SubCnt + 1);
                            System.Array.Resize(ref SubEnd, SubCnt + 1);
                            System.Array.Resize(ref SubNte, SubCnt + 1);
                            SubTsk[ SubCnt ] = ( double ) ( MBString.Str_Num_Val(importStrArr[1]) );
                            // The vendor number goes through Str_Num_Val and is stored as number
                            // text.
                            TskSub[ SubCnt ] =  MBString.Str_Num_Val(importStrArr[ 2 ]).ToString();
                            SubStr[ SubCnt ] = "";
                            SubEnd[ SubCnt ] = "";
                            SubNte[ SubCnt ] = "";
                            sTsk = importStrArr[1];
                            valu4 = importStrArr[2];
                        }
                    }
                }

                // The grid is cleared and grown to TskCnt + 1 rows when needed. ST is then pasted
                // from row 1, column 0 through the column before Grid1.Col.
                GridManager.Clr_Grd( Grid1);
                if ( TskCnt > Grid1.Rows )
                    Grid1.Rows = TskCnt + 1;
                GridManager.Grd_Put ( Grid1, 1, 0, 1, Convert.ToInt32(Grid1.Col) - 1, ST );
                // The first row's column 5 is set to the current date when at least one task was
                // imported.
                if ( TskCnt > 0 )
                    Grid1.set_TextMatrix(1, 5, MBDate.CurDte() );
                // Recalculating and switching to view button 2 come after the data is in place.
                // Changes = -1 marks the form as modified, and the phase combo is locked.
                Mnu_Calculate_Click( Mnu_Calculate, eventArgs );
                Btn_View_Click ( Btn_View[ 2 ], eventArgs );
                Changes = -1;
                schcomb.Enabled = false;
            } 
            return;

        }
    }
}
