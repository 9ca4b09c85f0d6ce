/*
 * Grid, chart and event helpers for a scheduling form. One of four detail grids at a time
 * (employees, equipment, subcontractors, predecessors) is shown beside the main task grid, Grid1.
 * Detail assignments are held in parallel arrays keyed by task number. The form-level state is
 * shared across these methods: GrdShw picks the active detail grid and is read by the save,
 * refresh and edit handlers. The -1 values in Changes and Gd2Chg mark unsaved edits, and JobStr
 * carries the earliest start date found while schedule data is checked. Header settings and
 * predecessor dates are read from the database, and the Gantt bar of the selected task is
 * highlighted on Picture1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	partial class Frm10_3 : VbxForm
	{
		#region External code for Visual Basic 6.0 compatibility (code to support events and default form instance handling).
		#region External code to replace built-in events for Visual Basic 6.0 compatibility.
		/// <summary>
		/// Shows only detail grid Idx (0 to 3) and hides the Gantt picture, its scrollbar and
		/// Frame2, then calls the resize handler so the layout is worked out again for the grid now
		/// shown. The predecessor grid (3) gets a narrower column 1 than the other grids.
		/// </summary>
		public void Sze_Grd(int Idx)
		{
			for (int a = 0; a <= 3; a++)
			{
				Grid2[a].Visible = false;
			}
			Grid2[Idx].Visible = true;
			if (Idx == 3)
			{
				// Column 1 of the predecessor grid is set to 60 wide; the other grids use 140.
				Grid2[Idx].set_ColWidth(1, 60);
			}
			else
			{
				Grid2[Idx].set_ColWidth(1, 140);
			}
			// GrdShw is read later by sav_grid2, upd_grid2 and the Text2 handlers to know which
			// grid is active.
			GrdShw = Idx;
			lbl_grid.Visible = true;
			lbl_grid.Text = GrdNme;
			Picture1.Visible = false;
			HScroll1.Visible = false;
			Frame2.Visible = false;
			Frm10_3_Resize(this, new EventArgs());
		}
		/// <summary>
		/// Redraws the bar of the previously selected task in black and outlines the newly selected
		/// Grid1 row's bar in white. LstRow carries the bar index from one call to the next.
		/// </summary>
		public void hi_lite()
		{
			int TopLstRow = 0;
			if (Picture1.Visible)
			{
				// Nothing is drawn while the picture shows the cross cursor.
				if (!(Picture1.Cursor == Cursors.Cross))
				{
					// Column 0 of the top visible row holds a line number, so subtracting 1 gives
					// the offset from grid rows to bar indexes. Example: top row shows 11, so
					// TopLstRow is 10, and selected row 14 maps to bar 4.
					TopLstRow = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.TopRow, 0)) - 1;
					// A selected row above the visible rows has no drawn bar, so the method
					// returns without drawing.
					if (TopLstRow > Grid1.Row)
					{
						return;
					}
					Picture1.FillStyle = 1;
					// A taskTop value above 1 means that bar was drawn; index 0 means no previous
					// selection.
					if (LstRow != 0 && taskTop[LstRow] > 1)
					{
						lastLeft = taskLeft[LstRow];
						lastWidth = taskWidth[LstRow];
						lastTop = taskTop[LstRow];
						lastHeight = lastTop + taskBarHeight;
						Picture1.ForeColor = ColorTranslator.FromOle(0);
						Picture1.DrawStyle = 0;
						Picture1.DrawWidth = 1;
						// taskWidth is used as the right edge of the bar, which is why the corner
						// radius takes lastWidth - lastLeft.
						Picture1.Rectangle(new Point(lastLeft, lastTop + 1), new Point(lastWidth, lastHeight), Picture1.ForeColor, SetCornerRadius(lastWidth - lastLeft));
					}
					if (taskTop[Grid1.Row - TopLstRow] > 1)
					{
						Picture1.ForeColor = Color.FromArgb(255, 255, 255);
						Picture1.DrawStyle = 1;
						Picture1.DrawWidth = 1;
						lastLeft = taskLeft[Grid1.Row - TopLstRow];
						lastWidth = taskWidth[Grid1.Row - TopLstRow];
						lastTop = taskTop[Grid1.Row - TopLstRow];
						lastHeight = lastTop + taskBarHeight;
						// LstRow is stored so the next call can restore this bar in black.
						LstRow = Grid1.Row - TopLstRow;
						Picture1.Rectangle(new Point(lastLeft, lastTop + 1), new Point(lastWidth, lastHeight), Picture1.ForeColor, SetCornerRadius(lastWidth - lastLeft));
						Picture1.ForeColor = ColorTranslator.FromOle(0);
					}
				}
			}
			// lastLeft is cleared on every exit path that gets this far, including when the
			// picture is hidden.
			lastLeft = 0;
		}

		/// <summary>
		/// Saves the active detail grid through the matching Chg_ routine, but only if Gd2Chg is
		/// set. It clears the flag and returns that routine's error code, or 0 when nothing was
		/// saved or GrdShw is outside 0 to 3.
		/// </summary>
		public int sav_grid2()
		{
			int odbcErr = 0;
			if (Gd2Chg != 0)
			{
				switch (GrdShw)
				{
					case 0 :
						odbcErr = Chg_Emp(); 
						break;
					case 1 :
						odbcErr = Chg_Eqp(); 
						break;
					case 2 :
						odbcErr = Chg_Sub(); 
						break;
					case 3 :
						odbcErr = Chg_Prd(); 
						break;
					default:
						break;
				}
				Gd2Chg = 0;
			}
			return odbcErr;
		}

		/// <summary>
		/// Turns each numeric record number in column 1 of the active detail grid into "number -
		/// name". The name is looked up by recnum in the table for that grid. Example: "12" in the
		/// equipment grid becomes "12 - " plus the eqpnme of record 12.
		/// </summary>
		public void upd_grid2(NorveTor.SQL.Connection connection)
		{
			string TblNme = String.Empty;
			string FldNme = String.Empty;
			string Nme = String.Empty;
			int indx = GrdShw;
			switch (indx)
			{
				case 0 :
					// Employees use two fields, so the returned name arrives tab-separated; the
					// tab is replaced by a space further down.
					TblNme = "employ"; FldNme = "fstnme,lstnme"; 
					break;
				case 1 :
					TblNme = "eqpmnt"; FldNme = "eqpnme"; 
					break;
				case 2 :
					TblNme = "actpay"; FldNme = "vndnme"; 
					break;
				case 3 :
					TblNme = "actrec"; FldNme = "jobnme"; 
					break;
				default:
					break;
			}
			// Rows are walked from 1 to the last filled row reported by Fnd_Lst; row 0 is the
			// header.
			for (int a = 1; a <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid2[GrdShw]); a++)
			{
				if (ZalriRix.StringUtilities.MBString.IsNumeric(Grid2[GrdShw].get_TextMatrix(a, 1)))
				{
					Nme = ZalriRix.DataAccess.MiddleMan.GetField(connection, TblNme, FldNme, Grid2[GrdShw].get_TextMatrix(a, 1).ToString().Trim(), "recnum");
					if (GrdShw == 0)
					{
						Nme = Nme.Replace("\t", " ");
					}
					Grid2[GrdShw].set_TextMatrix(a, 1, Grid2[GrdShw].get_TextMatrix(a, 1) + " - " + Nme);
				}
			}
			// After the rewrite, the edit box is loaded with the current cell and the grid is
			// sized if row 1 has content. The edit button is then placed over that cell.
			Text2[1].Text = Grid2[GrdShw].get_TextMatrix(Grid2[GrdShw].Row, Grid2[GrdShw].Col);
			if (Grid2[GrdShw].get_TextMatrix(1, 1).Length > 0)
			{
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Sze(Grid2[GrdShw], 1, 2);
			}
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx2[1], Grid2[GrdShw], Text2[1]);
		}

		/// <summary>
		/// Makes every Btn_Dtl button from index 1 to the upper bound of BtnJob visible, then hides
		/// any whose rectangle overlaps the lbl_props label.
		/// </summary>
		public void Ovr_Btn_Chk()
		{
			for (int a = 1; a <= BtnJob.GetUpperBound(0); a++)
			{
				if (Btn_Dtl[a].Visible == false)
				{
					Btn_Dtl[a].Visible = true;
				}
				// Vertical overlap check: the button's top edge lies within the label's height, or
				// the button spans the label's top.
				if ((Btn_Dtl[a].Top >= lbl_props.Top && Btn_Dtl[a].Top <= lbl_props.Top + lbl_props.Height) || (Btn_Dtl[a].Top + Btn_Dtl[a].Height >= lbl_props.Top && Btn_Dtl[a].Top <= lbl_props.Top + lbl_props.Height))
				{
					// Horizontal overlap check with the same rule on left edges and widths; both
					// checks must pass before the button is hidden.
					if ((Btn_Dtl[a].Left >= lbl_props.Left && Btn_Dtl[a].Left <= lbl_props.Left + lbl_props.Width) || (Btn_Dtl[a].Left + Btn_Dtl[a].Width >= lbl_props.Left && Btn_Dtl[a].Left <= lbl_props.Left + lbl_props.Width))
					{
						Btn_Dtl[a].Visible = false;
					}
				}
			}
		}
		// constructs a string of non-working dates to exclude from task due dates
		private void Get_Cal_Dte()
		{
			// wrksts = 2 selects the calendar rows whose dates are collected here.
			string SQLQuery = "select caldte from calend where wrksts = 2";

			var rowData = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, SQLQuery);
			List<string> rs = rowData.GetFieldData();

			foreach (string record in rs)
			{
				var Res1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(record);

				// Each date's number is kept as a space-terminated token in rowZeroExceptionDates.
				// IndexOf + 1 equal to 0 means the token is not there yet, so each date is added
				// only once.
				if (((rowZeroExceptionDates + " ").IndexOf(ZalriRix.DateUtilities.MBDate.Date2Num(Res1[1]).ToString() + " ") + 1) == 0)
				{
					rowZeroExceptionDates = rowZeroExceptionDates + ZalriRix.DateUtilities.MBDate.Date2Num(Res1[1]).ToString() + " ";
				}
			}
		}

		// translates numeric relation entry to predecessor description
		private void spel_relat()
		{
			// Column 4 of the current predecessor row holds the relation code typed by the user.
			switch ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2[3].get_TextMatrix(Grid2[3].Row, 4)))
			{
				case 1:
				{
					Grid2[3].set_TextMatrix(Grid2[3].Row, 4, "1 - Start/Finish");
					break;
				}
				case 2:
				{
					Grid2[3].set_TextMatrix(Grid2[3].Row, 4, "2 - Start/Start");
					break;
				}
				case 3:
				{
					Grid2[3].set_TextMatrix(Grid2[3].Row, 4, "3 - Finish/Start");
					break;
				}
				case 4:
				{
					Grid2[3].set_TextMatrix(Grid2[3].Row, 4, "4 - Finish/Finish");
					break;
				}
				// 0 leaves the cell as it is.
				case 0:
				{
					break;
				}
				default:
				{
					// Any code other than 0 to 4 is reported and the cell is emptied.
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Relation you entered is not valid.");
					Grid2[3].set_TextMatrix(Grid2[3].Row, 4, String.Empty);
					break;
				}
			}
		}
		/// <summary>
		/// Loads the schedule header for job SchJob and phase SchPhs into the header fields, option
		/// buttons, menu checks and checkboxes. The import menus are enabled only when no header
		/// row exists.
		/// </summary>
		private void Red_Hdr()
		{
			string[] Res1 = new string[5];
			int KeyVal = 0;
			string SQLQuery = "Select edtdte,usrnme,chkbox,ntetxt From schedl where recnum = " + SchJob + " and schphs = " + SchPhs;

			var rowData = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, SQLQuery, _skipJobSecurity);
			List<string> rs = rowData.GetFieldData();

			if (rs.Count > 0)
			{
				Res1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rs[0]);
				Text1[2].Text = Res1[1];
				Text1[3].Text = Res1[2];
				SchLod = -1;
				// chkbox holds several values separated by CHR165. Each Str_Nxt_Str call with ref
				// Res1[3] takes the next value, so the order of these assignments must match the
				// stored order: option index, start/finish menu, then the eight checkboxes.
				KeyVal = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165));
				// KeyVal is used directly as an index into Option1, so the stored value must be a
				// valid option index.
				Option1[KeyVal].Checked = true;
				Mnu_StartFinish.Checked = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165)) != 0;
				chk_pred.CheckState = (CheckState)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165));
				chk_float.CheckState = (CheckState)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165));
				chk_lock.CheckState = (CheckState)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165));
				chk_sat.CheckState = (CheckState)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165));
				chk_sun.CheckState = (CheckState)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165));
				chk_Cal.CheckState = (CheckState)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165));
				chk_critical.CheckState = (CheckState)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Res1[3], ZalriRix.StringUtilities.MBString.CHR165));
				SchLod = 0;
				// Non-empty note text sets the notes toolbar image and is shown in Text1[1].
				if (Res1[4].Length > 0)
				{
					mbToolBar1.SetNotesImage(true);
					Text1[1].Text = Res1[4];
				}
				else
				{
					mbToolBar1.SetNotesImage(false);
				}
				DisplayImportantNote(String.Empty);
				mnu_impt.Enabled = false;
			}
			else
			{
				mnu_impt.Enabled = true;
				ImportantNotes.Visible = false;
			}
			Mnu_ImpSchGrd.Enabled = mnu_impt.Enabled;
			Mnu_Imp_Tkf.Enabled = mnu_impt.Enabled;
			// The active detail grid is erased from row 1 down, whether or not a header was found.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ers(Grid2[GrdShw], 1, 0, 1, 0);
		}

		/// <summary>
		/// For each Grid1 row from Srow to ERow, only when the column span includes column 1,
		/// removes every employee, equipment, subcontractor and predecessor entry tied to that
		/// row's task number. All four detail grids are then erased.
		/// </summary>
		private void Del_Task(int Srow, int ERow, int SCol, int Ecol)
		{
			int a = 0;

			for (int c = Srow; c <= ERow; c++)
			{
				if ((SCol <= 1 && Ecol >= 1))
				{
					TskNbr = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 1));
					if (TskNbr > 0)
					{
						// Sch_Num_Dbl returns the index of the next entry equal to TskNbr,
						// searching from the given start, and the loop ends when it returns 0.
						// Each search restarts at a + 1 so every match is cleared once.
						a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(1, EmpTsk, TskNbr, EmpTsk.GetUpperBound(0));
						while (a > 0)
						{
							EmpTsk[a] = 0;
							TskEmp[a] = String.Empty;
							EmpStr[a] = String.Empty;
							EmpEnd[a] = String.Empty;
							EmpNte[a] = String.Empty;
							a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(a + 1, EmpTsk, TskNbr, EmpTsk.GetUpperBound(0));
						}
						ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ers(Grid2[0], 1, 0, 1, 0);

						a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(1, EqpTsk, TskNbr, EqpTsk.GetUpperBound(0));
						while (a > 0)
						{
							EqpTsk[a] = 0;
							TskEqp[a] = String.Empty;
							EqpStr[a] = String.Empty;
							EqpEnd[a] = String.Empty;
							EqpNte[a] = String.Empty;
							a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(a + 1, EqpTsk, TskNbr, EqpTsk.GetUpperBound(0));
						}

						ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ers(Grid2[1], 1, 0, 1, 0);
						a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(1, SubTsk, TskNbr, SubTsk.GetUpperBound(0));

						while (a > 0)
						{
							SubTsk[a] = 0;
							TskSub[a] = String.Empty;
							SubStr[a] = String.Empty;
							SubEnd[a] = String.Empty;
							SubNte[a] = String.Empty;
							a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(a + 1, SubTsk, TskNbr, SubTsk.GetUpperBound(0));
						}
						ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ers(Grid2[2], 1, 0, 1, 0);

						// Predecessor entries are found by the task they belong to (TskNum), not
						// by the predecessor number.
						a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(1, TskNum, TskNbr, TskNum.GetUpperBound(0));
						while (a > 0)
						{
							TskNum[a] = 0;
							PrdJob[a] = String.Empty;
							PrdPhs[a] = String.Empty;
							PrdDsc[a] = String.Empty;
							PrdNum[a] = 0;
							RelTyp[a] = 0;
							LedLag[a] = 0;
							PrdNte[a] = String.Empty;
							a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(a + 1, TskNum, TskNbr, TskNum.GetUpperBound(0));
						}
						ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ers(Grid2[3], 1, 0, 1, 0);
					}
				}
			}
		}
		/// <summary>
		/// Copies task number, name, duration and the fixed, not-before and not-after dates of each
		/// Grid1 row into arrays indexed by grid row. Returns -1 on success, or 0 after a message
		/// if a task has no type.
		/// </summary>
		private int Vld_Grd_Dta(int[] FxdDte, int[] NotBfr, int[] NotAft, ref int NumLin)
		{
			int a;

			for (a = 1; a <= Grid1.Rows - 1; a++)
			{
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(a, 1)) > 0)
				{
					// Only rows with a positive task number are copied; the other rows leave their
					// array slots as they were.
					TskLin[a] = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(a, 1));
					TskNme[a] = Grid1.get_TextMatrix(a, 2);
					TskDur[a] = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(a, 3));
					if (Grid1.get_TextMatrix(a, 5).Length > 0)
					{
						FxdDte[a] = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(a, 5));
					}
					if (Grid1.get_TextMatrix(a, 6).Length > 0)
					{
						NotBfr[a] = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(a, 6));
					}
					if (Grid1.get_TextMatrix(a, 7).Length > 0)
					{
						NotAft[a] = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(a, 7));
					}
					// NumLin ends as the last grid row that holds a task.
					NumLin = a;
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(a, TskTypCol)) == 0)
					{
						System.Windows.Forms.Cursor.Current = Cursors.Default;
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to calculate schedule. Missing task type on line# " + a.ToString());
						return 0;
					}
				}
				// JobStr is lowered to the earliest fixed date in column 5. Example: JobStr 0 and
				// fixed dates 100 then 90 give 100, then 90.
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(a, 5)) > 0)
				{
					if ((JobStr > 0 && ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(a, 5)) < JobStr) || JobStr == 0)
					{
						JobStr = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(a, 5));
					}
				}
			}
			return -1;
		}
		/// <summary>
		/// Finds the first predecessor entry for the task on Grid1 row 1 and sets JobStr from that
		/// predecessor's finish date (relation 1 or 4) or start date (other types). It reads the
		/// date from schlin and leaves JobStr unchanged when no entry, row or valid date is found.
		/// </summary>
		private void Look_For_Link()
		{
			int a = 0;
			string TblNme = String.Empty;
			string JobNum = String.Empty;
			string PhsNum = String.Empty;
			string TskNum = String.Empty;
			string SQLQuery = String.Empty;

			// The local TskNum string hides the array field of the same name, so the array is
			// reached through this.
			a = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Dbl(0, this.TskNum, (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 1)), this.TskNum.GetUpperBound(0));

			if (a > 0)
			{
				if (RelTyp[a] == 1 || RelTyp[a] == 4)
				{
					TblNme = "findte";
				}
				else
				{
					TblNme = "strdte";
				}
				JobNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(PrdJob[a]).ToString();
				PhsNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(PrdPhs[a]).ToString();
				TskNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(PrdNum[a].ToString()).ToString();
				SQLQuery = "select " + TblNme + " from schlin where recnum = " + JobNum + " and phsnum = " + PhsNum + " and tsknum = " + TskNum + "";
				string[] Res1 = new string[2];

				var rowData = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, SQLQuery, _skipJobSecurity);
				List<string> rs = rowData.GetFieldData();

				if (rs.Count > 0)
				{
					Res1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rs[0]);
					if (ZalriRix.DateUtilities.MBDate.MbIsDate(Res1[1]))
					{
						JobStr = ZalriRix.DateUtilities.MBDate.Date2Num(Res1[1]);
					}
				}
			}
		}
		/// <summary>
		/// Grows all ten predecessor arrays by one element each (upper bound + 2 is old length +
		/// 1). This keeps them the same length, so a single index addresses one relation across all
		/// of them.
		/// </summary>
		private void Add_Pred_Ary()
		{
			Array.Resize<double>(ref TskNum, TskNum.GetUpperBound(0) + 2);
			Array.Resize<double>(ref PrdNum, PrdNum.GetUpperBound(0) + 2);
			Array.Resize<int>(ref RelTyp, RelTyp.GetUpperBound(0) + 2);
			Array.Resize<int>(ref LedLag, LedLag.GetUpperBound(0) + 2);
			Array.Resize<string>(ref PrdJob, PrdJob.GetUpperBound(0) + 2);
			Array.Resize<string>(ref PrdPhs, PrdPhs.GetUpperBound(0) + 2);
			Array.Resize<string>(ref PrdNte, PrdNte.GetUpperBound(0) + 2);
			Array.Resize<string>(ref PrdDsc, PrdDsc.GetUpperBound(0) + 2);
			Array.Resize<int>(ref PrdSrt, PrdSrt.GetUpperBound(0) + 2);
			Array.Resize<int>(ref PrdEnd, PrdEnd.GetUpperBound(0) + 2);
		}
		/// <summary>
		/// Appends a relation making the task on Grid1 row Row follow LstTsk, using type 1
		/// (Start/Finish in spel_relat) with no lead or lag. The current job and phase are taken
		/// from Text1[0] and schcomb.
		/// </summary>
		private void Add_Pred_Rel(int Row, double LstTsk, string LstDsc)
		{
			int n = 0;

			Add_Pred_Ary();
			// After Add_Pred_Ary the new slot is the last index, the same in every predecessor
			// array.
			n = TskNum.GetUpperBound(0);
			TskNum[n] = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Row, 1));
			PrdNum[n] = LstTsk;
			RelTyp[n] = 1;
			LedLag[n] = 0;
			PrdJob[n] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
			PrdPhs[n] = ZalriRix.StringUtilities.MBString.Str_Num_Val(schcomb.Text).ToString();
			PrdDsc[n] = LstDsc;
			// Dates are read from columns 8 and 9 of the row above, so Row must be at least 1;
			// when column 8 is empty the dates stay unset.
			if (Grid1.get_TextMatrix(Row - 1, 8).Length > 0)
			{
				PrdSrt[n] = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(Row - 1, 8));
				PrdEnd[n] = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(Row - 1, 9));
			}
			Changes = -1;
			// Marks the form changed and locks the phase selector once a relation has been added.
			schcomb.Enabled = false;
		}
		/// <summary>
		/// Checks Grid1 for repeated task numbers. Returns 0 and sets Row to the first row that
		/// repeats an earlier value, or -1 when all are unique. Either way TskLst is left as the
		/// tab-delimited list built so far.
		/// </summary>
		public int Vfy_Tsk_Num(ref string TskLst, ref int Row)
		{
			int a;

			TskLst = "\t";
			for (a = 1; a <= Grid1.Rows - 1; a++)
			{
				if (Grid1.get_TextMatrix(a, 1).Trim().Length > 0)
				{
					// Every number in TskLst has a tab before and after it, so a search for one
					// number cannot match part of another. Example: rows 1, 2, 1 build "\t1\t2\t",
					// and row 3 finds "\t1\t" and returns with Row = 3.
					if (TskLst.IndexOf("\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(a, 1)).ToString("##########.###").Trim() + "\t") >= 0)
					{
						Row = a;
						return 0;
					}
					TskLst = TskLst + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(a, 1)).ToString("##########.###").Trim() + "\t";
				}
			}
			return -1;
		}

		/// <summary>
		/// Commits the edit box when it loses focus: index 0 edits Grid1 and index 1 edits the
		/// active detail grid. The box is hidden afterwards.
		/// </summary>
		private void Text2_Leave(Object eventSender, EventArgs eventArgs)
		{
			int a = 0;

			if (Array.IndexOf(Text2, eventSender) == 0)
			{
				GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
				if (Form.ActiveForm != null)
				{
					// The leave-cell handler runs only when this form is the active one, compared
					// by window title.
					if (this.Text == Form.ActiveForm.Text)
					{
						Grid1_LeaveCell(Grid1, eventArgs);
					}
				}
				a = ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text2[0], Grid1, Btn_Gtx[1]);
			}
			else
			{
				// For the predecessor grid the job number in column 1 becomes JobAct, and the
				// leave-cell and move steps are skipped. The change flags are still set below.
				if (GrdShw == 3)
				{
					GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2[GrdShw].get_TextMatrix(Grid2[GrdShw].Row, 1)).ToString();
				}
				if (GrdShw != 3)
				{
					if (Form.ActiveForm != null)
					{
						if (this.Text == Form.ActiveForm.Text)
						{
							Grid2_LeaveCell(Grid2[GrdShw], eventArgs);
						}
					}
					a = ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text2[1], Grid2[GrdShw], Btn_Gtx2[1]);
				}
				Gd2Chg = -1;
				Changes = -1;
			}
			Text2[Array.IndexOf(Text2, eventSender)].Visible = false;
		}

		private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
			// MouseButtons.Left is 0x100000 and Right is 0x200000, so this division gives 1 for
			// left and 2 for right.
			int a = (int)eventArgs.Button / 0x100000;
			int index = Array.IndexOf(Text2, eventSender);

			switch (index)
			{
				case 0:
				{
					GridPop = 1;
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mse_Dwn(a, Mnu_PopUp, Text2[Array.IndexOf(Text2, eventSender)], Grid1, this, "17,18", ref TextPop);
					break;
				}
				case 1:
				{
					GridPop = 2;
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mse_Dwn(a, Mnu_PopUp, Text2[Array.IndexOf(Text2, eventSender)], Grid2[GrdShw], this, "17,18", ref TextPop);
					break;
				}
			}
		}

		/// <summary>
		/// EndScroll events are skipped, so the change handler runs only for the moves that lead up
		/// to it.
		/// </summary>
		private void HScroll1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
		{
			if (eventArgs.Type != ScrollEventType.EndScroll)
			{
				HScroll1_Change(eventArgs.NewValue, 0);
			}
		}

		/// <summary>
		/// On first display this sets the window title to fit the width, opens the custom fields
		/// screen for bolted entry with data, and loads the schedule. It then sets focus and fills
		/// the attachment manager for the job in Text1[0]. The connection is closed when the block
		/// ends.
		/// </summary>
		private void Frm10_3_Shown(Object sender, EventArgs e)
		{
			using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
				_udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;

				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, true);
				}

				Lod_Sch(connection);
				if (Text1[0].Enabled == true)
				{
					// Focus goes to Text2[0] first and then to Text1[0], so the job field ends up
					// focused.
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text2[0]);
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);
				}
				// When opened from the job desktop, focus goes to the task grid instead, and the
				// flag is reset so this happens only once.
				if (mblnLoadedFromJobDesktop)
				{
					mblnLoadedFromJobDesktop = false;
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
				}
				_dropMan.Populate("actrec", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), "schedl", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, String.Empty);
			}
		}

		private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// FrmSze is -1 only while the Gantt chart is redrawn for the new splitter position.
			if (Picture1.Visible)
			{
				FrmSze = -1;
				Dsp_Gnt();
				FrmSze = 0;
			}
			// The Grid1 edit box and button are moved after every splitter move, whether or not
			// the chart is visible.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2[0]);
		}

		private void Frm10_3_DragDrop(object sender, DragEventArgs e)
		{
			// Only a successful file store shows the paperclip and marks the form changed.
			if (_dropMan.StoreFiles(e))
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}

		private void Frm10_3_DragEnter(object sender, DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
		}

		/// <summary>
		/// Points the attachment manager at the current job and opens the attachments form. It then
		/// sets Changes if attachments changed, and shows the paperclip only if undeleted items
		/// remain.
		/// </summary>
		private void Mnu_Attachments_Click(object sender, EventArgs e)
		{
			bool loadPaperclip = false;
			_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
			ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance, 1);
			if (_dropMan.Changes)
			{
				Changes = -1;
			}
			if (_dropMan.HasUndeletedItems())
			{
				loadPaperclip = true;
			}

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(loadPaperclip, this);
		}
		private void Frm10_3_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			// Only the space key goes through BlockKeyEntry, whose result decides whether the key
			// is handled.
			if (eventArgs.KeyCode == Keys.Space)
			{
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}
		}

		private void chk_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			// While field history is shown, every key on a checkbox is swallowed, and F12 opens
			// the history for the checkbox's DataField if it has any.
			if (IsShowingFieldHistory)
			{
				if (((VbxCheckBox)sender).HasChangeHistory)
				{
					if (eventArgs.KeyCode == Keys.F12)
					{
						ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, ((VbxCheckBox)sender).DataField, "Schedule", Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
			}
		}

		private void Mnu_UserDefinedFields_Click(object sender, System.EventArgs e)
		{
			ShowCustomFieldsScreen(false, true);
		}
		#endregion
		#endregion
	}
}
