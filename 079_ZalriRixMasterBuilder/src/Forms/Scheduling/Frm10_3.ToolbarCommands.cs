/*
 * Drives the toolbar buttons, view switches, check boxes, load, close and resize of a scheduling
 * form that shows a job's task list in Grid1 and either a Gantt chart or one of four resource
 * grids beside it. Toolbar clicks go through Btn_Dta_Click, which dispatches on the button Name;
 * record lookups there end in Dsp_Rcd, and "Go to Today" scrolls whichever view Frame2's
 * visibility selects. SchLod acts as a shared guard: while it is nonzero, the check-box handlers
 * skip recalculation, which lets RecallDefaults and chk_Cal set several boxes and recalculate only
 * once. MyOnLoad runs once per form, from either Load or BackgroundLoad, configures the toolbar
 * before restoring the saved view options, and ends by selecting the grid view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.EncryptionUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CustomFields;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.FieldHistory;
using ZalriRix.MasterBuilder.MBToolbarConfigurations;
using ZalriRix.MasterBuilder.SchedulingInformation;
using ZalriRix.MasterBuilder.Serialization;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.StringUtilities.DelimitedData;

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	internal partial class Frm10_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal rtn = 0m;
			decimal phs = 0m;
			bool bDoDefault = true;

			Picture1.Cursor = Cursors.Arrow;
			lbl_props.Visible = false;
			Gd2Chg = 0;

			// A result of 2 leaves the current record and form as they are, and 6 saves first. If
			// the save still leaves changes pending, the lookup is dropped.
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			// The window is only disabled after the unsaved-changes prompt, so the early returns
			// above never leave it disabled.
			WindowEnabled = false;
			switch(((ToolStripButton)eventSender).Name)
			{
				case "btnLookup":
					rtn = DBFunctions.Dbs_Wnd_Rcd(Text1[0], "actrec");
					
					break;
				case "btnShortcut":
					FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
					
					break;
				case "btnSchedules":
					// The lookup returns a tab-separated string with the record number first and,
					// optionally, a phase. For example "125\t3" gives rtn 125 and phs 3, while
					// "125" leaves phs at 0.
					string[] lookupResult = (DBFunctions.Dbs_Wnd_Rcd_For_JobAndPhaseBasedLookup("schedl", "recnum", "schphs", MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(schcomb.Text), this)).Split('\t');
					rtn = MBString.Str_Num_Val(lookupResult[0]);
					if (lookupResult.Length > 1)
					{
						phs = MBString.Str_Num_Val(lookupResult[1]);
					}
					break;
				case "btnGoToToday":
					ScrollToToday();
					// Scrolling is the whole action here, so the record-loading step below is
					// skipped.
					bDoDefault = false;
					break;
			}

			if (bDoDefault && rtn > 0m)
			{
				// A new record is loaded only when the job or the phase differs from the one on
				// screen. Picking the record already shown does nothing.
				if (rtn != MBString.Str_Num_Val(Text1[0].Text) || phs != MBString.Str_Num_Val(SchPhs))
				{
					// The form is cleared with Mnu_New first. SchPhs is then assigned before
					// Dsp_Rcd is called, so the phase chosen in the lookup is set when the record
					// loads.
					Mnu_New.PerformClick();
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					SchPhs = phs.ToString();
					using (Connection dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(dbConnection, rtn);
					}
				}
			}

			WindowEnabled = true;
			FormManager.Frm_Set_Fcs(Grid1);

		}


        /// <summary>
        /// Scroll the current view such that we are looking at today's date
        /// </summary>
        private void ScrollToToday()
        {
            // starting date should be defined
            if (MBDate.MbIsDate(Text1[4].Text) == false)
            {
                // Both scroll paths below read schedule dates from Text1, so nothing is done
                // without a valid start date.
                MBMessageBox.mbMsgBox("Unable to calculate. Could not find a starting date for the schedule.");
                return;
            }

            // forceScrollLock is held true only while the chosen scroll routine runs, then
            // released.
            forceScrollLock = true;
            // Frame2 is only made visible by the Gantt view in Btn_View_Click, so this picks the
            // Gantt chart over the task grid.
            if (Frame2.Visible == true)
            {
                ScrollGanttToToday();
            }
            else
            {
                ScrollGridToToday();
            }
            
            forceScrollLock = false;
        }

        private void ScrollGanttToToday()
        {
            // calculate the start offset of the hscroll value that will represent today
            int today = MBDate.Date2Num(MBDate.CurDte());
            // The target is today's day number minus the visible window width, floored at 0. For
            // example, today 1000 with JobDsp 30 gives 970.
            scrollToToday = Math.Max(today - JobDsp, 0);

            // gantt needs to scroll down to the determined position plus the process window size to scroll to today's date
            // Reminder that JobDsp is the "window size", i.e. number of columns visible on screen without scrolling
            int maxVisibleColDate = Convert.ToInt32(MBDate.Date2Num(Text1[7].Text));
            // delta is the finish date's day number (Text1[7]) minus the window width. It is
            // passed to HScroll1_Change together with the target position.
            int delta = maxVisibleColDate - JobDsp;
            HScroll1_Change(scrollToToday, delta);
        }


        private void ScrollGridToToday()
        {
            // Scroll down to TODAY level in grid
            int pFirstLine = GridManager.Fnd_Lst(Grid1);
            // A zero from Fnd_Lst means there are no task lines, so there is nothing to scroll.
            if (pFirstLine == 0)
                return;

            DateTime Today = MBDate.GetDateTime(MBDate.CurDte()).Date;
            DateTime schStartDate = MBDate.GetDateTime(Text1[4].Text).Date;
            DateTime schFinDate = MBDate.GetDateTime(Text1[7].Text).Date;

            // If today is on or before the schedule start, the top row is set to 1. If today is
            // after the finish, the last task line is put on top. Otherwise the rows are searched.
            if (Today > schStartDate)
            {
                if (Today > schFinDate)
                {
                    Grid1.TopRow = pFirstLine;
                }
                else
                {
                    // Rows 2 up to pFirstLine-1 are scanned, and column 8 is read as each task's
                    // start date. The search stops at the first task starting after today. If no
                    // row qualifies, TopRow is left unchanged.
                    for (int i = 2; i < pFirstLine; i++)
                    {
                        schStartDate = MBDate.GetDateTime(Grid1.get_TextMatrix(i, 8)).Date;
                        if (Today < schStartDate)
                        {
                            // The row before the first future task goes on top. For example, if
                            // row 6 is the first task starting after today, TopRow becomes 5.
                            // Setting i also ends the loop together with the break.
                            Grid1.TopRow = i = i - 1;
                            break;
                        }
                    }
                }
            }
            else
            {
                Grid1.TopRow = 1;
            }
        }


		private void Btn_Dtl_Click(Object eventSender, EventArgs eventArgs)
		{
			object[] Source = Btn_Dtl;
            // The position of the clicked button in Btn_Dtl picks the matching BtnJob and BtnPhs
            // entries that Open_Sched reads.
            Open_Sched(Array.IndexOf(Source, eventSender));
        }

		private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
			Picture1.Cursor = Cursors.Arrow;
			lbl_props.Visible = false;
			int Index;

			object[] Source = Btn_Gtx;
			Index = Array.IndexOf(Source, eventSender);

			// Only button index 1 acts. On column 1 it imports a task list from schtsk into the
			// grid, and on other columns it opens the generic grid window.
			if (Convert.ToInt32(Index) == 1)
			{
				if (Grid1.Col == 1)
				{
					using (Connection dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						// WndTbl is assigned before Imp_Lst, and the same table name is passed to
						// it.
						GlobalConstants.WndTbl = "schtsk";
						GridManager.Imp_Lst(dbConnection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,2,4", "schtsk.recnum,schtsk.tsknme,schtsk.tsktyp", -1, 3, 0, Text2[0]);

						if (IsRecordChanged() != 0)
						{
							// As elsewhere in this form, schcomb is disabled whenever the record
							// has unsaved changes.
							schcomb.Enabled = false;
						}
						GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2[0]);
					}
				}
				else
				{
					GridManager.Grd_Wnd(Grid1, Text2[0], ref Changes);
				}
			}
			
		}

		private void Btn_Gtx2_Click(Object eventSender, EventArgs eventArgs)
		{
			int Index;

			object[] Source = Btn_Gtx2;
			Index = Array.IndexOf(Source, eventSender);

			if (Convert.ToInt32(Index) == 1)
			{
				// WndSrc is reset to 0 before opening the window on whichever Grid2 is currently
				// shown (GrdShw).
				GlobalConstants.WndSrc = 0;
				GridManager.Grd_Wnd(Grid2[GrdShw], Text2[1], ref Changes);

				if (IsRecordChanged() != 0)
				{
					schcomb.Enabled = false;
				}
			}

		}
		
		private void Open_Sched(int Idx)
		{
			// Override Frm_pup_mnu to be sure the same job/phase isn't open
			// in multiple windows.

			string Rpt;
			string LstTmp;
			Frm10_3 fchild10_3;

			LstTmp = BtnJob[Idx];
			// The key is "*" plus the first pipe-separated field of the button's job entry.
			// GlobalConstants.SchLst keeps tab-separated keys, and the search looks for the key
			// followed by a tab. IndexOf+1 of 0 means it was not found.
			Rpt = "*" + MBString.Str_Nxt_Str(1, ref LstTmp, "|");
			if (GlobalConstants.SchLst.IndexOf(Rpt + "\t") + 1 == 0)
			{
				///Both the Scheduling modules pull up the form details w/o saving,
				///Hence setting up the focus on the Picture Box kept at the bottom.
				FormManager.Frm_Set_Fcs(Picture1);


				// The new form is shown with DlgOpt 1 and the RcpJob/RcpPhs values. These values
				// are set just around the Frm_Shw_Frm call and cleared right after it. DlgOpt is
				// not reset here.
				fchild10_3 = new Frm10_3();
				GlobalConstants.DlgOpt = 1;
				GlobalConstants.RcpJob = MBString.Str_Num_Val(BtnJob[Idx]).ToString();
				GlobalConstants.RcpPhs = MBString.Str_Num_Val(BtnPhs[Idx]).ToString();
				if (GlobalConstants.SchLst.Length == 0)
				{
					// On the first opening, the list is seeded with this form's own job number,
					// followed by the new key.
					GlobalConstants.SchLst = "* " + MBString.Str_Num_Val(Text1[0].Text).ToString() + "\t" + Rpt;
				}
				else
				{
					GlobalConstants.SchLst = GlobalConstants.SchLst + "\t" + Rpt;
				}
				FormManager.Frm_Shw_Frm(fchild10_3, 1);
				// After the child is shown, this form runs its own Red_Sch, Clc_Sch and Dsp_Gnt.
				Red_Sch();
				Clc_Sch();
				Dsp_Gnt();

				GlobalConstants.RcpJob = "";
				GlobalConstants.RcpPhs = "";
				return;
			}
			MBMessageBox.mbMsgBox("This job is already open in another window.");
		}

		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			Picture1.Cursor = Cursors.Arrow;
			lbl_props.Visible = false;
            object[] Source = Btn_Sht;
            // Each shortcut button maps by array position to the Text1 field of the same index.
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Source, eventSender)]);
        }

		private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((Control)eventSender).Tag != null)
			{
				//If current user doesn't have SECURITY rights to the screen/control and is trying to change a record, kick them out.
				if (FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
				{
					return;
				}
			}
			int Idx;
			using (Connection dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{

				Picture1.Cursor = Cursors.Arrow;
				lbl_props.Visible = false;
				// Make sure the grid loses focus when another control is clicked.
				FormManager.Frm_Set_Fcs(Grid1);

				object[] Source = Btn_View;
				// LstBtn records which view button was pressed. sav_grid2 runs before the view
				// changes.
				LstBtn = Array.IndexOf(Source, eventSender);
				sav_grid2();
				Source = Btn_View;
				switch(Array.IndexOf(Source, eventSender))
				{
					case 1:
						splitContainer1.Panel2Collapsed = true;
						Frame2.Visible = false;
						// Returning to the task grid resets LstBtn to 0 and hides the Gantt tools.
						LstBtn = 0;
						SetGanttToolsEnablement(false);
						break;
					case 2:
						// The Gantt view opens only when nothing is unsaved, or when Clc_Sch
						// returns nonzero.
						if (IsRecordChanged() == 0 || Clc_Sch() != 0)
						{
							Grid1.KillHighlight = true;
							splitContainer1.Panel2Collapsed = false;
							Text2[1].Visible = false;
							lbl_grid.Visible = false;
							Grid2[GrdShw].Visible = false;
							Frame2.Visible = true;

							//Adjust the horiz scroller
							if (Grid1.get_TextMatrix(Grid1.TopRow, 8).Length > 0)
							{
								// The top row's start date (column 8) is turned into a day number.
								// The scroll value becomes that number minus the window width,
								// clamped to the range 0 to Maximum-(LargeChange+1). For example,
								// Idx 500 and JobDsp 30 give 470. With Maximum 400 and LargeChange
								// 7 that value is capped to 392. A JobDsp of 0 always gives 0.
								Idx = Convert.ToInt32(MBDate.Date2Num(Grid1.get_TextMatrix(Grid1.TopRow, 8)));
								if ((Idx - JobDsp) < 0 || JobDsp == 0)
								{
									HScroll1.Value = 0;
								}
								else if ((Idx - JobDsp) > HScroll1.Maximum - (HScroll1.LargeChange + 1))
								{
									HScroll1.Value = HScroll1.Maximum - (HScroll1.LargeChange + 1);
								}
								else
								{
									HScroll1.Value = Idx - JobDsp;
								}
							}
							else
							{
								HScroll1.Value = 0;
							}
							Picture1.Visible = true;
							HScroll1.Visible = true;

							// Every dynamically created detail button from 1 to BtnOpn is hidden
							// and disposed, and the count is reset before Dsp_Gnt redraws the
							// chart.
							for (Idx = 1; Idx <= BtnOpn; Idx++)
							{
								if (Btn_Dtl[Idx] != null)
								{
									Btn_Dtl[Idx].Visible = false;
									Btn_Dtl[Idx].Dispose();
									Btn_Dtl[Idx] = null;
								}
							}
							BtnOpn = 0;

							Dsp_Gnt();

							Btn_Gtx2[1].Visible = false;
							SetGanttToolsEnablement(true);
						}
						break;
					case 3:
						// Cases 3 to 6 each set the caption prefix and size Grid2 slot 0 to 3
						// before filling it from the database, and each disables the Gantt tools.
						splitContainer1.Panel2Collapsed = false;
						GrdNme = "Employees: ";
						Sze_Grd(0);
						Dsp_Emp(dbConnection);
						SetGanttToolsEnablement(false);
						break;
					case 4:
						splitContainer1.Panel2Collapsed = false;
						GrdNme = "Equipment: ";
						Sze_Grd(1);
						Dsp_Eqp(dbConnection);
						SetGanttToolsEnablement(false);
						break;
					case 5:
						splitContainer1.Panel2Collapsed = false;
						GrdNme = "Subcontractors: ";
						Sze_Grd(2);
						Dsp_Sub(dbConnection);
						SetGanttToolsEnablement(false);
						break;
					case 6:
						splitContainer1.Panel2Collapsed = false;
						GrdNme = "Predecessors: ";
						Sze_Grd(3);
						Dsp_Prd(dbConnection);
						SetGanttToolsEnablement(false);
						break;
					case 7:
						//Auduit/Recap View
						Mnu_Recap.PerformClick();
						break;
				}
				// This runs after every view change, including a Gantt request refused at case 2.
				CleanUpGrid2CurrentCellIndicators();
			}			
		}

		private void SetGanttToolsEnablement(bool enablement)
		{
			mnu_Clear.Enabled = enablement;
			mnu_Drw_Prd.Enabled = enablement;
			mnu_Mve_Tsk.Enabled = enablement;
			Mnu_Preds.Enabled = enablement;
			mnu_Sze_Tsk.Enabled = enablement;
			
			mbToolBar1.SetCommandButtonEnablement("btnResizeTask", enablement);
			mbToolBar1.SetCommandButtonEnablement("btnMoveTask", enablement);
			mbToolBar1.SetCommandButtonEnablement("btnDrawPredecessor", enablement);

			// The work-day toggle needs the Gantt tools enabled and also Option1[0] or Option1[1]
			// checked. The other tools follow the flag alone.
			mnu_Wrk_Dys.Enabled = (enablement) && (Option1[0].Checked || Option1[1].Checked);
			mbToolBar1.SetCommandButtonEnablement("btnToggleWorkDay", (enablement) && (Option1[0].Checked || Option1[1].Checked));
		}

		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			Picture1.Cursor = Cursors.Arrow;
			lbl_props.Visible = false;
            object[] Source = Btn_Wnd;
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Source, eventSender)], ref Changes);
            if (IsRecordChanged() != 0)
            {
                schcomb.Enabled = false;
            }
        }

		private void chk_Cal_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{

			// Nothing runs while SchLod is nonzero, which is the case during RecallDefaults and
			// the nested box changes below.
			if (SchLod == 0)
			{
				Picture1.Cursor = Cursors.Arrow;
				Changes = -1;
				schcomb.Enabled = false;

				if (chk_Cal.CheckState == CheckState.Checked)
				{
					// Turn it on, so make sure saturday and sunday (if the company works them) are too.
					if (GlobalConstants.SatWrk != 0)
					{
						if (WorkSat == 0)
						{
							// SchLod is raised before each programmatic change, so
							// chk_sat_CheckStateChanged updates WorkSat without recalculating. One
							// Mnu_Calculate then runs below for all the changes.
							SchLod = -1;
							chk_sat.CheckState = CheckState.Checked;
						}
					}
					else
					{
						if (WorkSat != 0)
						{
							SchLod = -1;
							chk_sat.CheckState = CheckState.Unchecked;
						}
					}

					if (GlobalConstants.SunWrk != 0)
					{
						if (WorkSun == 0)
						{
							SchLod = -1;
							chk_sun.CheckState = CheckState.Checked;
						}
					}
					else
					{
						if (WorkSun != 0)
						{
							SchLod = -1;
							chk_sun.CheckState = CheckState.Unchecked;
						}
					}

					SchLod = 0;
				}

				// The schedule is recalculated even when the calendar box is turned off. The
				// Saturday and Sunday boxes are then left as they are.
				Mnu_Calculate.PerformClick();

				FormManager.Frm_Set_Fcs(Grid1);
			}

		}

		private void chk_critical_Click(Object eventSender, EventArgs eventArgs)
		{
			if (SchLod == 0)
			{
				// Critical-path display only redraws the chart. Unlike float and predecessors, it
				// does not mark the record changed.
				Dsp_Gnt();
			}
		}

		private void chk_critical_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			// Each CheckStateChanged handler here forwards to its Click counterpart, so a
			// programmatic check-state change takes the same path as a click.
			chk_critical_Click(eventSender, eventArgs);
		}

		private void chk_float_Click(Object eventSender, EventArgs eventArgs)
		{
			if (SchLod == 0)
			{
				//'Do Not Recalc, Because If Previews Values Are . . .
				Picture1.Cursor = Cursors.Default;
				lbl_props.Visible = false;
				Changes = -1;
				schcomb.Enabled = false;

				Dsp_Gnt();

			}
		}

		private void chk_float_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			chk_float_Click(eventSender, eventArgs);
		}

		private void chk_lock_Click(Object eventSender, EventArgs eventArgs)
		{
			if (SchLod == 0)
			{
				Picture1.Cursor = Cursors.Arrow;
				lbl_props.Visible = false;
				schcomb.Enabled = false;
                FormManager.Frm_Set_Fcs(Grid1);
                // Lock only re-runs the scroll routine with zero arguments. It does not mark the
                // record changed or redraw the chart.
                HScroll1_Change(0, 0);
			}
		}

		private void chk_lock_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			chk_lock_Click(eventSender, eventArgs);
		}

		private void chk_pred_Click(Object eventSender, EventArgs eventArgs)
		{
			if (SchLod == 0)
			{
				//'Do Not Recalc, Because If Previews Values Are . . .
				Picture1.Cursor = Cursors.Arrow;
				lbl_props.Visible = false;
				Changes = -1;
				schcomb.Enabled = false;

				Dsp_Gnt();

			}
		}

		private void chk_pred_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			chk_pred_Click(eventSender, eventArgs);
		}

		private void chk_sat_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			// The CheckState number is negated, so Checked (1) gives -1 and Unchecked (0) gives 0.
			// WorkSat is updated even while SchLod suppresses the recalculation.
			WorkSat = (int)chk_sat.CheckState * -1;
			if (SchLod == 0)
			{
				Picture1.Cursor = Cursors.Default;
				Changes = -1;
				schcomb.Enabled = false;

				Mnu_Calculate.PerformClick();

				FormManager.Frm_Set_Fcs(Grid1);
			}

		}

		private void chk_sun_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			// WorkSun is derived the same way as WorkSat, and is updated before the SchLod check.
			WorkSun = (int)chk_sun.CheckState * -1;
			if (SchLod == 0)
			{
				Picture1.Cursor = Cursors.Arrow;
				Changes = -1;
				schcomb.Enabled = false;

				Mnu_Calculate.PerformClick();

				FormManager.Frm_Set_Fcs(Grid1);
			}

		}

		private void Frm10_3_Click(Object eventSender, EventArgs eventArgs)
		{
			Picture1.Cursor = Cursors.Arrow;
		}
		
		public void BackgroundLoad()
		{
			MyOnLoad();
		}

		private void MyOnLoad()
		{
			// MyOnLoad is reachable from both Load and BackgroundLoad. OnLoadRan makes the second
			// call a no-op.
			if (OnLoadRan)
			{
				return;
			}

			OnLoadRan = true;

			int Iy;

			BtnJob = new string[1];
			BtnPhs = new string[1];
			// The array is sized 5 so that relationship types 1 to 4 index it directly. Slot 0
			// stays unset.
			RltNme = new string[5];

			RltNme[1] = "1 - Start/Finish";
			RltNme[2] = "2 - Start/Start";
			RltNme[3] = "3 - Finish/Start";
			RltNme[4] = "4 - Finish/Finish";	
			// Redraw is held off on all five grids during setup and turned back on after the
			// column changes below.
			Grid1.Redraw = false;
			for (int idx = 0; idx <= 3; idx++)
			{
				Grid2[idx].Redraw = false;
			}

			formBasicCaption = this.Text;
			otherGridControls = new List<Control> { splitContainer1 };

			// The toolbar is built before Frm_Frm_Lod, so buttons added there exist when the form
			// is loaded.
			ConfigureToolBar();

			ThsFle = "schlin";
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

			ImportantNotes.SetFonts();

			// bolted udfs
			_udfMan.Populate("schedl", MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);		//See comment in FormManager.SetUDFDefaults as to why this is done
			// The custom-field manager is populated for the current schedl record number, defaults
			// are applied, and the manager is marked as docked or not.
			_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			splitContainer1.Height = Frame3.Top - splitContainer1.Top - (int)(4 * GlobalConstants.dpiFactor);
			//NEW REDESIGN 4/2/2008: 12 px fudge factor to get grid2 to match the splitContainer
			Grid2[0].Width = splitContainer1.Panel2.Width + (int)(12 * GlobalConstants.dpiFactor);
			Grid2[1].Width = splitContainer1.Panel2.Width + (int)(12 * GlobalConstants.dpiFactor);
			Grid2[2].Width = splitContainer1.Panel2.Width + (int)(12 * GlobalConstants.dpiFactor);
			Grid2[3].Width = splitContainer1.Panel2.Width + (int)(12 * GlobalConstants.dpiFactor);
			Picture1.Width = splitContainer1.Panel2.Width - (int)(12 * GlobalConstants.dpiFactor);

			Grid1.MaxRows = 5000;
			FrmSave = GlobalConstants.PmSave;
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

			// TskTypCol is the position of schlin.tsktyp in Grid1's comma-separated Tag, matched
			// in lower case.
			TskTypCol = MBString.Str_Ins_Col(Convert.ToString(Grid1.Tag).ToLower(), "schlin.tsktyp", ",");
			Grid1.set_ColWidth(4, (int)(80 * GlobalConstants.dpiFactor));
			Grid2[3].set_ColWidth(3, (int)(100 * GlobalConstants.dpiFactor));	//Those grids are hidden outside view but need calculations
			Grid2[3].set_ColWidth(4, (int)(100 * GlobalConstants.dpiFactor));	//Those grids are hidden outside view but need calculations
			Grid2[3].set_ColAlignment(3, 0);
			Grid2[3].set_ColAlignment(4, 0);

			mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
			//Make sure that the Delete button is disabled when the form loads (MC40150).
			Mnu_Delete.Enabled = false;

			//If they're a supervisor, they can change history
			if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}


			

			
			Grid1.Redraw = true;
			for (int idx = 0; idx <= 3; idx++)
			{
				// On each Grid2, column 0 is hidden by giving it zero width.
				Grid2[idx].set_ColWidth(0, 0);
				Grid2[idx].Redraw = true;
			}
				
			// The header row is doubled in height, and every column from 1 on has its alignment
			// code raised by one.
			Grid1.set_RowHeight(0, Grid1.get_RowHeight(0) * 2);

			for (Iy = 1; Iy < Grid1.Cols; Iy++)
			{
				Grid1.set_ColAlignment(Iy, Grid1.get_ColAlignment(Iy) + 1);
			}
			HScroll1.SmallChange = 1;
			Iy = 7;
			// Maximum moves by the same amount LargeChange changes, so the highest reachable value
			// (Maximum-LargeChange+1) stays the same. For example, Maximum 100 and LargeChange 10
			// reach 91, and so do 97 and 7.
			HScroll1.Maximum = HScroll1.Maximum + Iy - HScroll1.LargeChange;
			HScroll1.LargeChange = Iy;
			SlcSze = (int)(16 * GlobalConstants.dpiFactor);
			Option1[1].Checked = true;
			GrdShw = 0;
			BtnOpn = 0;
			ResetResourceArrays();
			GetTaskColors();

			using (Connection dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The saved view options are applied before the grid view is selected, and SchLod
				// keeps them from triggering recalculation.
				RecallDefaults(dbConnection);
			}

			// Clicking view button 1 starts the form in the task-grid layout with the Gantt tools
			// disabled.
			Btn_View[1].PerformClick();

			StatusBar1.Items[1].Text = string.Empty;

			foreach (ToolStripMenuItem mi in MainMenu1.Items)
			{
				AddMenuItemHandlers(mi);
			}

			// The resize runs once here so the layout reflects the final sizes. It returns early
			// if InitializeComponent is still running.
			Frm10_3_Resize(this, new EventArgs());

			WindowState = FormManager.GetDefaultWindowState(this);
		}

		private void Frm10_3_Load(Object eventSender, EventArgs eventArgs)
		{
			MyOnLoad();
		}

		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowTakeoffDataControl(Text1[0], false);
			
			// A secondary lookup button is added beside the data control. Its click reaches
			// Btn_Dta_Click, where the "btnSchedules" case handles it.
			mbToolBar1.AddSecondaryLookupToDataControl("btnSchedules", "Schedules", "Display Schedules lookup window");

			// Configure additional toolbar buttons
			mbToolBar1.AddAdditionalFunctionalityButton("btnGoToToday", "Go to Today", "Scroll schedule to start at today's date");

			mbToolBar1.RemoveButtonSet_CutCopyPaste();
			mbToolBar1.RemoveCommandButton("btnFind");

			// Add More command buttons
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Delete, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.MoveTask, "btnPrint", MBToolBar.InsertRelation.InsertBefore, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.ResizeTask, "btnPrint", MBToolBar.InsertRelation.InsertBefore, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.DrawPredecessor, "btnPrint", MBToolBar.InsertRelation.InsertBefore, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.ToggleWorkDay, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			// Handlers are attached after all buttons are added, so the new buttons receive them
			// too. Only ToolStripButton items are wired.
			foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Dta_Click;
				}
			}

			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
					item.MouseEnter += Btn_Cmd_MouseEnter;
					item.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}
			
		}

        private void RecallDefaults(Connection connection)
		{
			int Idx = 0;
			string Str_Rcl;

			// The key combines a fixed prefix with the current user, padded to 150 characters and
			// upper-cased. An empty result leaves every control as it is.
			Str_Rcl = MiddleMan.GetField(connection, "MscTbl", "DtaLin", MBString.Str_Pad_Wrd("M10M1MNUDF" + GlobalConstants.CurUsr, 150, false).ToUpper(), "dtanme");
			if (Str_Rcl.Length > 0)
			{
				// CHR165 separators are turned into tabs. Then one field is consumed per control
				// in a fixed order: the option index, the start/finish flag, and seven check
				// states. The stored string must list its fields in this same order.
				Str_Rcl = Str_Rcl.Replace(MBString.CHR165, "\t");
				SchLod = -1;

				Idx = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));
				Option1[Idx].Checked = true;
				// Convert.ToBoolean on a string accepts only "True" or "False", ignoring case.
				Mnu_StartFinish.Checked = Convert.ToBoolean(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));
				chk_pred.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));
				chk_float.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));
				chk_lock.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));
				chk_sat.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));
				chk_sun.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));
				chk_Cal.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));
				chk_critical.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Rcl, "\t"));

				// SchLod is cleared only after all nine fields are applied, so none of the
				// check-box handlers recalculates along the way.
				SchLod = 0;
			}
		}
		private void Frm10_3_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			// an unloading eventArgs raised by the close button or windows close buttons
			switch(eventArgs.CloseReason)
			{
				// Only these three close reasons prompt about unsaved changes. Any other reason
				// closes the form without asking.
				case CloseReason.WindowsShutDown :
				case CloseReason.UserClosing :
				case CloseReason.TaskManagerClosing :
					/// Run The Save & Exit Event
					switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case 2 :
							//Let the form stay open
							eventArgs.Cancel = true;
							return;
						case 6 :
							// If the save still leaves changes pending, the close is cancelled.
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (IsRecordChanged() != 0)
							{
								// User let the form stay open when saving the form
								eventArgs.Cancel = true;
								return;
							}
							break;
					}
					break;
			}
		}

        private void Frm10_3_Resize(Object eventSender, EventArgs eventArgs)
		{

			// Resize events raised while InitializeComponent runs are ignored.
			if (isInitializingComponent)
			{
				//No use resizing while we're still loading
				return;
			}

			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2[0]);
			Grid1.Redraw = true;

			//Resize the schedule here
			if (Grid2[GrdShw].Visible)
			{
				Grid2[GrdShw].Redraw = false;
				GridManager.Grd_Scrl(Grid2[GrdShw], Btn_Gtx2[1], Text2[1]);
				Grid2[GrdShw].Redraw = true;
			}
			if (Picture1.Visible)
			{
				// FrmSze is set to -1 only for the duration of this redraw.
				FrmSze = -1;
				Dsp_Gnt();
				FrmSze = 0;
			}
			//'Tell the FTB what to do with maximized/minimized state (and it won't steal focus this way)
			_udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

			//Fix docked UDF resize issue when the size of parent and the docked window are different
			if (_udfMan.IsBoltedEntryScreen)
			{
				// When the form is maximized, an open docked custom-field window is closed and its
				// visible flag is not saved. Otherwise the window is moved to the form's right
				// edge, and its height is capped at the form's height.
				if (WindowState == FormWindowState.Maximized)
				{
					if (customFields != null)
					{
						//Close the Udf window when parent window is maximized
						customFields.Close();
						customFields = null;

						//disable the saving of visible flag when docked window is closed as above closing docked udf window
						_udfMan.SaveDocking(false);
					}
				}
				else if (customFields != null)
				{
					customFields.Left = (this.Left + this.Width);
					customFields.Top = (this.Top);
					if (customFields.Height > this.Height)
					{
						customFields.Height = this.Height;
					}
				}
			}

			//resize data control here so that toolstrip can use up free space
			mbToolBar1.ResizeJobDataControl();
			// The caption is rebuilt from the caption saved at load, fitted to the new width.
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

		}
	}
}
