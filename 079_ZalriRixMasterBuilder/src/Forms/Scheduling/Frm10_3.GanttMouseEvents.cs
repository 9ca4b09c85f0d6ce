/*
 * Handles mouse and keyboard input for a Gantt chart drawn in Picture1 alongside the task grid
 * Grid1, plus the header text boxes and the grid cell editors. MouseDown finds the task bar under
 * the pointer, records the press point in TskFnd, MseX and MseY, and on a right click fills and
 * positions the lbl_props popup. MouseMove uses those fields to draw XOR preview lines or frames,
 * keeping the last drawn figure in lastLeft, lastWidth, lastTop and lastHeight so it can be
 * erased. MouseUp then acts according to Picture1's current cursor: it adds a predecessor link,
 * shifts a task, resizes it, or toggles a date marker, and then recalculates and redraws. Every
 * handler that edits data sets Changes and disables schcomb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	internal partial class Frm10_3 : VbxForm
	{
		private void Picture1_MouseDown(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			var X = eventArgs.X;
			var Y = eventArgs.Y;
			var idx = 0;
			var rowNumber = 0;
			var tmp = new StringBuilder();
			tmp.Append("");
			var id = 0;
			string n = "";
			string c = "";
			decimal num = 0;
			int rw = 0;
			string ky = "";
			string job = "";
			string phs = "";
			string ln = "";

			// Nothing is hit-tested while Fnd_Lst reports no tasks in the grid.
			if (GridManager.Fnd_Lst(Grid1) == 0)
			{
				return;
			}

			if (eventArgs.Button == System.Windows.Forms.MouseButtons.Right)
			{
				Picture1.Cursor = System.Windows.Forms.Cursors.Default;
			}

			// Lookup the task user clicked on, and setup for dragging and dropping
			TskFnd = 0;
			MseX = X;
			MseY = Y;
			// taskLeft/taskWidth act as a bar's left and right X, and taskTop/taskHeight as its
			// top and bottom Y; task index 1 matches the grid's top visible row.
			for (idx = 1; idx <= numberOfTasks; idx++)
			{
				if (idx <= taskLeft.GetUpperBound(0) && idx <= taskWidth.GetUpperBound(0))
				{
					// In UpArrow mode the X test is skipped, so any point in a task's vertical
					// band selects that task.
					if (((X >= taskLeft[idx] && X <= taskWidth[idx]) || Picture1.Cursor == System.Windows.Forms.Cursors.UpArrow))
					{
						if (Y >= taskTop[idx] && Y <= taskHeight[idx])
						{
							TskFnd = idx;
							// Maps the visible task to its grid row, for example TopRow 5 and
							// TskFnd 3 give row 7, and highlights the whole row.
							Grid1.Row = Grid1.TopRow + TskFnd - 1;
							Grid1.Col = 1;
							Grid1.ColSel = Grid1.Cols - 1;
							Grid1.CellBackColor = System.Drawing.SystemColors.Highlight; //vbHighlight;
							Grid1.CellForeColor = System.Drawing.SystemColors.HighlightText; //vbHighlightText;

							// A press nearer the bar's right edge records relation 3, nearer the
							// left edge relation 1; MouseUp refines this against the target bar.
							if (X - taskLeft[idx] > taskWidth[idx] - X)
							{
								taskRelation = 3;
							}
							else
							{
								taskRelation = 1;
							}
							break;
						}
					}
				}
			}

			// Display Properties of Task

			var Lin = new string[2];
			if (eventArgs.Button == System.Windows.Forms.MouseButtons.Right && TskFnd > 0)
			{
				// Right click on a task: builds the property text from the grid row and looks up
				// names for linked resources.
				using (var Sql2 = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					rowNumber = TskFnd + Grid1.TopRow - 1;
					tmp = new StringBuilder(" Task " + Grid1.get_TextMatrix(rowNumber, 1) + " - " + Grid1.get_TextMatrix(rowNumber, 2) + "  " + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);
					tmp.Append("  Task Type    " + Grid1.get_TextMatrix(rowNumber, TskTypCol) + GlobalConstants.CrtLnf);
					tmp.Append("  Duration       " + Grid1.get_TextMatrix(rowNumber, 3) + " days" + GlobalConstants.CrtLnf);
					tmp.Append("  Start             " + Grid1.get_TextMatrix(rowNumber, 8) + GlobalConstants.CrtLnf);
					tmp.Append("  Finish           " + Grid1.get_TextMatrix(rowNumber, 9) + GlobalConstants.CrtLnf);
					tmp.Append("  Late Start     " + Grid1.get_TextMatrix(rowNumber, 10) + GlobalConstants.CrtLnf);
					tmp.Append("  Late Finish   " + Grid1.get_TextMatrix(rowNumber, 11) + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);

					TskNbr = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(rowNumber, 1)); //TaskNumber

					// Each resource loop treats Sch_Num_Dbl as returning the next index at or
					// after the start whose entry equals TskNbr, and 0 when none is left, which
					// ends the loop.
					id = MBNumber.Sch_Num_Dbl(1, EmpTsk, TskNbr, EmpTsk.GetUpperBound(0));
					if (id > 0)
					{
						tmp.Append("  Employees:" + GlobalConstants.CrtLnf);
						while (id > 0)
						{
							n = MiddleMan.GetField(Sql2, "employ", "fstnme,lstnme", ZalriRix.StringUtilities.MBString.Str_Num_Val(TskEmp[id]).ToString(), "recnum");
							// Tabs between the returned first and last name fields become spaces.
							n = n.Replace("\t", " ");
							tmp.Append("       " + TskEmp[id] + " - " + n + GlobalConstants.CrtLnf);
							id = MBNumber.Sch_Num_Dbl(id + 1, EmpTsk, TskNbr, EmpTsk.GetUpperBound(0));
						}
						tmp.Append(GlobalConstants.CrtLnf);
					}

					id = MBNumber.Sch_Num_Dbl(1, EqpTsk, TskNbr, EqpTsk.GetUpperBound(0));
					if (id > 0)
					{
						tmp.Append("  Equipment:" + GlobalConstants.CrtLnf);
						while (id > 0)
						{
							n = MiddleMan.GetField(Sql2, "eqpmnt", "eqpnme", TskEqp[id], "recnum");
							tmp.Append("       " + TskEqp[id] + " - " + n + GlobalConstants.CrtLnf);
							id = MBNumber.Sch_Num_Dbl(id + 1, EqpTsk, TskNbr, EqpTsk.GetUpperBound(0));
						}
						tmp.Append(GlobalConstants.CrtLnf);
					}

					id = MBNumber.Sch_Num_Dbl(1, SubTsk, TskNbr, SubTsk.GetUpperBound(0));
					if (id > 0)
					{
						tmp.Append("  Subcontractors:" + GlobalConstants.CrtLnf);
						while (id > 0)
						{
							n = MiddleMan.GetField(Sql2, "actpay", "vndnme", TskSub[id], "recnum");
							tmp.Append("       " + TskSub[id] + " - " + n + GlobalConstants.CrtLnf);
							id = MBNumber.Sch_Num_Dbl(id + 1, SubTsk, TskNbr, SubTsk.GetUpperBound(0));
						}
						tmp.Append(GlobalConstants.CrtLnf);
					}

					ky = "";
					// Builds a newline-separated list of the task numbers in rows 1 up to the
					// current row, used as the search key list for Grd_Sch.
					for (idx = 1; idx <= Grid1.Row; idx++)
					{
						ky = ky + Grid1.get_TextMatrix(idx, 1) + GlobalConstants.CrtLnf;
					}
					id = MBNumber.Sch_Num_Dbl(1, TskNum, TskNbr, TskNum.GetUpperBound(0));
					if (id > 0)
					{
						tmp.Append("  Predecessors:" + GlobalConstants.CrtLnf);
						while (id > 0)
						{
							// A predecessor with no stored description is looked up in the grid
							// first; if it is not found there, or Ths_Job_Phs rejects its job and
							// phase, the schlin table is queried instead.
							if (PrdDsc[id] == null || PrdDsc[id].Length == 0)
							{
								num = (decimal)PrdNum[id];
								GridManager.Grd_Sch(2, ref rw, ky, num.ToString());
								if (rw > 0 && Ths_Job_Phs(PrdJob[id], PrdPhs[id]) != 0)
								{
									n = Grid1.get_TextMatrix(rw, 1);
									c = Grid1.get_TextMatrix(rw, 2);
								}
								else
								{
									job = ZalriRix.StringUtilities.MBString.Str_Num_Val(PrdJob[id]).ToString();
									phs = ZalriRix.StringUtilities.MBString.Str_Num_Val(PrdPhs[id]).ToString();
									ln = "select tsknme from schlin where recnum = " + job + " and phsnum = " + phs + " and tsknum = " + PrdNum[id].ToString();
									var tsk_RowData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(Sql2, ln, _skipJobSecurity, false);
									List<string> tsk_Rows = tsk_RowData.GetFieldData();
									if (tsk_Rows.Count > 0)
									{
										n = PrdNum[id].ToString();
										c = Lin[1];
									}
									else
									{
										// "None" is shown when no schlin row matches the
										// predecessor's job, phase and task number.
										c = "None";
									}
								}
							}
							else
							{
								n = PrdNum[id].ToString();
								c = PrdDsc[id];
							}
							tmp.Append("      " + n + " - " + c + GlobalConstants.CrtLnf);
							id = MBNumber.Sch_Num_Dbl(id + 1, TskNum, TskNbr, TskNum.GetUpperBound(0));
						}
					}

					lbl_props.Text = tmp.ToString();
					// Places the popup 12 scaled pixels below and right of the pointer, then flips
					// it above or to the left when it would run past Picture1's bottom or right
					// edge.
					lbl_props.Location = new System.Drawing.Point(X + (int)(GlobalConstants.dpiFactor * 12d), Y + (int)(GlobalConstants.dpiFactor * 12d));
					if (lbl_props.Bottom > Picture1.Height)
					{
						lbl_props.Top = Y - lbl_props.Height - (int)(GlobalConstants.dpiFactor * 6);
					}
					if (lbl_props.Right > Picture1.Width)
					{
						lbl_props.Left = X - lbl_props.Width;
					}

					Ovr_Btn_Chk();
					lbl_props.Visible = true;
				}
			}
			else
			{
				lbl_props.Visible = false;
			}

		}

		private void Picture1_MouseMove(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			var X = eventArgs.X;
			var Y = eventArgs.Y;
			var difX = 0;

			// While the property popup is being dragged, the mouse only moves the popup.
			if (_hasPropBox)
			{
				MovePropertyBox(X, Y);
				return;
			}

			if (TskFnd > 0)
			{
				difX = X - MseX;
				// Cross cursor: rubber-band line from the press point. Reversible drawing XORs, so
				// drawing the previous line again erases it; here lastLeft and lastWidth hold that
				// line's end X and Y.
				if (Picture1.Cursor == System.Windows.Forms.Cursors.Cross)
				{
					if (X > 0 && Y > 0 && X < Picture1.Width && Y < Picture1.Height)
					{
						if (lastLeft > 0)
						{
							DrawLine(MseX, MseY, lastLeft, lastWidth);
						}
						DrawLine(MseX, MseY, X, Y);
						lastLeft = X;
						lastWidth = Y;
					}
				}
				else if (Picture1.Cursor == System.Windows.Forms.Cursors.SizeAll)
				{
					if (lastLeft > 0)
					{
						// SizeAll: the previous frame is erased and the task's bar is redrawn
						// shifted horizontally by the mouse offset difX.
						DrawBox(lastLeft - 1, lastTop, lastWidth, lastHeight - 6);
					}
					lastLeft = taskLeft[TskFnd] + difX;
					lastWidth = taskWidth[TskFnd] + difX;
					lastTop = taskTop[TskFnd];
					lastHeight = taskHeight[TskFnd];
					if (lastLeft > 0)
					{
						DrawBox(lastLeft - 1, lastTop, lastWidth, lastHeight - 6);
					}
				}
				else if (Picture1.Cursor == System.Windows.Forms.Cursors.SizeNWSE)
				{ //vbSizeNSW
					// SizeNWSE: the left edge stays fixed and only the right edge follows the
					// mouse; lastLeft holds the previous right edge for erasing.
					if (lastLeft > 0)
					{
						DrawBox(taskLeft[TskFnd] - 1, taskTop[TskFnd], lastLeft, taskHeight[TskFnd] - 6);
					}
					DrawBox(taskLeft[TskFnd] - 1, taskTop[TskFnd], taskWidth[TskFnd] + difX, taskHeight[TskFnd] - 6);
					lastLeft = taskWidth[TskFnd] + difX;
				}
			}
		}

		private void Picture1_MouseUp(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			int C = 0;
			string ky = "";
			int n = 0;
			double nu1 = 0;
			double nu2 = 0;
			int idx = 0;
			double d = 0;
			int id = 0;
			int i = 0;
			var pSX = 0;
			var pSW = 0;
			var isWrk = false;
			var res = 0;
			decimal X1Prop = 0;
			var bts = 0;
			var X = eventArgs.X;
			var Y = eventArgs.Y;

			// Releasing after a popup drag only ends the drag and re-enables the popup.
			if (_hasPropBox)
			{
				_hasPropBox = false;
				lbl_props.Enabled = true;
				Ovr_Btn_Chk();
				return;
			}

			if (GridManager.Fnd_Lst(Grid1) == 0)
			{
				return;
			}

			var tsk = TskFnd;

			// Clearing TskFnd ends the drag, so later MouseMove events draw nothing until the next
			// press.
			TskFnd = 0;
			// C is the number of day slices (SlcSze pixels each) the mouse moved; rightward moves
			// round to the nearest slice, e.g. SlcSze 20 and a 31 pixel move give floor((31 + 10)
			// / 20) = 2.
			if (X > MseX)
			{
				C = (int)Math.Floor(((double)((X - MseX + SlcSze / 2.0) / SlcSze)));
			}
			else
			{
				C = (int)Math.Floor(((double)((X - MseX) / SlcSze)));
			}

			if (Picture1.Cursor == System.Windows.Forms.Cursors.Cross)
			{ //vbCrosshair
				if (tsk > 0)
				{
					n = 0;
					// Only tasks above the source task are searched, so a link must be drawn
					// upward to a predecessor; releasing anywhere else shows the reminder.
					for (i = 1; i <= tsk - 1; i++)
					{
						if (X >= taskLeft[i] && X <= taskWidth[i])
						{
							if (Y >= taskTop[i] && Y <= taskHeight[i])
							{
								n = i;
								break;
							}
						}
					}
					if (n == 0)
					{
						MBMessageBox.mbMsgBox("Reminder: Predecessor relationships need to be drawn from task to predecessor (upward on Gantt)");
					}
					else
					{
						// Combines the source end with the target end: relation 1 becomes 2 if
						// released nearer the predecessor's left edge, and relation 3 becomes 4 if
						// released nearer its right edge, giving four possible types.
						if (taskRelation == 1 && X - taskLeft[n] < taskWidth[n] - X)
						{
							taskRelation += 1;
						}
						if (taskRelation == 3 && X - taskLeft[n] > taskWidth[n] - X)
						{
							taskRelation += 1;
						}
						nu1 = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(tsk + Grid1.TopRow - 1, 1));
						n += Grid1.TopRow - 1;
						nu2 = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(n, 1));
						// Rejects a pair already present in TskNum/PrdNum, clearing the preview
						// state and redrawing.
						for (i = 1; i <= TskNum.GetUpperBound(0); i++)
						{
							if (TskNum[i] == nu1 && PrdNum[i] == nu2)
							{
								MBMessageBox.mbMsgBox("This Predecessor relationship already exists!", 64);
								tsk = 0;
								lastLeft = 0;
								lastWidth = 0;
								Dsp_Gnt();
								return;
							}
						}
						// Add_Pred_Ary is relied on to grow the parallel predecessor arrays, so
						// the new link is written into the last slot of each.
						Add_Pred_Ary();
						id = TskNum.GetUpperBound(0);
						TskNum[id] = nu1;
						PrdNum[id] = nu2;
						PrdJob[id] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
						PrdPhs[id] = ZalriRix.StringUtilities.MBString.Str_Num_Val(schcomb.Text).ToString();
						RelTyp[id] = taskRelation;
						// Copies the predecessor's description, start, finish and note from its
						// grid row, matched by task number in column 1.
						for (i = 1; i <= Grid1.Rows - 1; i++)
						{
							if (double.Parse(Grid1.get_TextMatrix(i, 1)) == PrdNum[id])
							{
								PrdDsc[id] = Grid1.get_TextMatrix(i, 2);
								PrdSrt[id] = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(i, 8));
								PrdEnd[id] = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(i, 9));
								PrdNte[id] = Grid1.get_TextMatrix(i, 18);
								break;
							}
						}
						LedLag[id] = 0;
						// After any link change the schedule is recalculated, the record is marked
						// changed, and the phase combo is locked.
						Clc_Sch();
						Changes = -1;
						schcomb.Enabled = false;
					}
					Dsp_Gnt();
				}
			}
			else if (Picture1.Cursor == System.Windows.Forms.Cursors.SizeAll)
			{ //vbSizeAll
				if (tsk > 0)
				{
					if (Math.Abs(C) > 0)
					{
						tsk += Grid1.TopRow - 1;

						// SizeAll with a value in column 7: that date is moved by C calendar days.
						if (Grid1.get_TextMatrix(tsk, 7).Length > 0)
						{
							d = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(tsk, 7)) + C;
							Grid1.set_TextMatrix(tsk, 7, MBDate.Num2Date((int)d));
						}
						else
						{
							nu1 = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(tsk, 1));
							n = MBNumber.Sch_Num_Dbl(1, TskNum, nu1, TskNum.GetUpperBound(0));
							// A task with predecessors is moved by adding the working days crossed
							// to the lead/lag of every one of its predecessor links, rather than
							// editing its dates.
							if (n > 0)
							{
								d = MBDate.Date2Num(Grid1.get_TextMatrix(tsk, 8));
								pSX = ((int)(d));
								pSW = 0;
								// Walks one day at a time in the direction of C and counts only
								// working days; e.g. C = 3 with one non-working day among the
								// three gives pSW = 2.
								i = C / Math.Abs(C);
								while (d != C + pSX)
								{
									d += i;
									// bts is the 1-based position of the day number in the
									// space-separated exception list, or 0 when the day is not
									// listed.
									bts = ((rowZeroExceptionDates + " ").IndexOf(d + " ")) + 1;
									isWrk = MBDate.IsWorkingDate(0, (int)d, bts, 0, WorkSat, WorkSun);
									if (isWrk)
									{
										pSW += i;
									}
								}
								while (n > 0)
								{
									LedLag[n] += pSW;
									n = MBNumber.Sch_Num_Dbl(n + 1, TskNum, nu1, TskNum.GetUpperBound(0));
								}
							}
							else
							{
								// A task with no predecessors and no column 7 value gets its start
								// plus C calendar days written into column 5.
								if (Grid1.get_TextMatrix(tsk, 8).Length > 0)
								{
									d = ZalriRix.DateUtilities.MBDate.Date2Num(Grid1.get_TextMatrix(tsk, 8)) + C;
									ky = MBDate.Num2Date((int)d);
									GridManager.Grd_Put(Grid1, tsk, tsk, 5, 5, ky);
								}
							}
						}
					}
					Clc_Sch();
					Dsp_Gnt();
					Changes = -1;
					schcomb.Enabled = false;
				}

			}
			else if (Picture1.Cursor == System.Windows.Forms.Cursors.SizeNWSE)
			{ //vbSizeNSW
				if (tsk > 0 && Math.Abs(C) > 0)
				{
					tsk += Grid1.TopRow - 1;
					// Reads columns 1 to 9 of the row and splits them into Lin, where Lin[3] is
					// the duration and Lin[9] the finish date.
					ky = GridManager.Grd_Get(Grid1, tsk, tsk, 1, 9);
					Lin = new string[10];
					GridManager.Grd_Lin(ref res, ref ky, Lin);
					// Rejects a resize that would bring the duration below one day.
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Lin[3]) + C < 1)
					{
						MBMessageBox.mbMsgBox("Unable to resize task to indicated size!", 64);
						Dsp_Gnt();
					}
					else
					{
						// Counts working days between the finish date and the finish date plus C,
						// adds them to the duration, and never lets the result drop below 1.
						d = MBDate.Date2Num(Lin[9]);
						pSX = ((int)(d));
						pSW = 0;
						i = C / Math.Abs(C);
						while (d != C + pSX)
						{
							d += i;
							bts = ((rowZeroExceptionDates + " ").IndexOf(d + " ")) + 1;
							isWrk = MBDate.IsWorkingDate(0, (int)d, bts, 0, WorkSat, WorkSun);
							if (isWrk)
							{
								pSW += i;
							}
						}
						X1Prop = ZalriRix.StringUtilities.MBString.Str_Num_Val(Lin[3]) + pSW;
						if (X1Prop < 1)
						{
							X1Prop = 1;
						}
						ky = X1Prop.ToString();
						GridManager.Grd_Put(Grid1, tsk, tsk, 3, 3, ky);
						Clc_Sch();
						Dsp_Gnt();
						Changes = -1;
						schcomb.Enabled = false;
					}
				}
			}
			else if (Picture1.Cursor == System.Windows.Forms.Cursors.UpArrow && SlcSze > 10)
			{ //vbUpArrow
				// UpArrow mode with slices wider than 10 pixels: converts X to an absolute day
				// index by adding the chart's start offset JobDsp and the horizontal scroll
				// position.
				idx = ((int)(Math.Floor((double)(X / SlcSze)))) + JobDsp + HScroll1.Value;
				n = 0;
				// A click in the band from 20 to 40 scaled pixels toggles the date on the
				// chart-wide marker (row 0); otherwise it toggles it on the pressed task's grid
				// row.
				if (Y > (int)(GlobalConstants.dpiFactor * 20) && Y < (int)(GlobalConstants.dpiFactor * 40))
				{ // This if-block is for toggling the current date marker
					ToggleDateOnOrOff(0, idx);
				}
				else if (tsk > 0)
				{
					tsk += Grid1.TopRow - 1;
					ToggleDateOnOrOff(tsk, idx);
				}
				Clc_Sch();
				Dsp_Gnt();
			}
			// Cleared so the next drag does not erase a figure that is no longer on screen.
			lastLeft = 0;
			lastWidth = 0;
		}

		private void DrawLine(int x1, int y1, int x2, int y2)
		{
			// Reversible drawing takes screen coordinates, so both ends are converted from
			// Picture1's client coordinates.
			System.Drawing.Point pt1 = Picture1.PointToScreen(new System.Drawing.Point(x1, y1));
			System.Drawing.Point pt2 = Picture1.PointToScreen(new System.Drawing.Point(x2, y2));
			System.Windows.Forms.ControlPaint.DrawReversibleLine(pt1, pt2, System.Drawing.Color.Black);
		}

		/// <summary>
		/// x2 and y2 are the opposite corner, not a size; width and height come from the
		/// screen-space differences.
		/// </summary>
		private void DrawBox(int x1, int y1, int x2, int y2)
		{
			System.Drawing.Point pt1 = Picture1.PointToScreen(new System.Drawing.Point(x1, y1));
			System.Drawing.Point pt2 = Picture1.PointToScreen(new System.Drawing.Point(x2, y2));
			System.Windows.Forms.ControlPaint.DrawReversibleFrame(new System.Drawing.Rectangle(pt1.X, pt1.Y, pt2.X - pt1.X, pt2.Y - pt1.Y), System.Drawing.Color.Black, System.Windows.Forms.FrameStyle.Dashed);
		}

		private void MovePropertyBox(int X, int Y)
		{
			// PropMX and PropMY are the offsets of the grab point within the popup, keeping it
			// fixed under the pointer.
			lbl_props.Left = X - PropMX;
			lbl_props.Top = Y - PropMY;
		}

		private void schcomb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A DspRcd of -1 suppresses the reload, so setting the combo while that flag is set
			// does not reload the record.
			if (DspRcd == -1)
			{
				return;
			}
			Picture1.Cursor = System.Windows.Forms.Cursors.Arrow; //vbDefault
			using (var Sql = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(Sql, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}
		}
		private void schcomb_Enter(Object eventSender, EventArgs eventArgs)
		{

			FormManager.Frm_Cmb_Gfc(schcomb);
		}

		private void schcomb_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			// While security view is on, every key except F7 is swallowed.
			if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			var KeyCode = (int)eventArgs.KeyCode;

			FormManager.Frm_Cmb_Dwn(schcomb, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(schcomb);
			}
		}

		private void schcomb_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// Frm_Cmb_Prs may change the key or clear it to 0; 0 marks the key as handled.
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char)KeyAscii;
		}
		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Text1 is a control array; the sender's index selects the box.
			var Index = Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Index]);
			if (IsRecordChanged() != 0)
			{
				schcomb.Enabled = false;
			}
			LstFcs = 0;
		}

		private void Text1_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			var KeyCode = (int)eventArgs.KeyCode;
			// Dividing KeyData by 0x10000 leaves the modifier bits: 1 for Shift, 2 for Control, 4
			// for Alt.
			var Shift = (int)eventArgs.KeyData / 0x10000;

			// In field-history mode only F12 does anything, opening the history for a box that has
			// some; all keys are swallowed.
			if(IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
				{
					var tb = (VbxTextBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, tb.DataField, "Schedule", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
				return;
			}

			if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			var Index = Array.IndexOf(Text1, eventSender);
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Index], KeyCode, Shift, ref Changes);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Index]);
			}
			if (IsRecordChanged() != 0)
			{
				schcomb.Enabled = false;
			}
		}

		private void Text1_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			var IntValue = Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[IntValue]);
			if (IsRecordChanged() != 0)
			{
				schcomb.Enabled = false;
			}
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char)KeyAscii;
		}

		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			// LstFcs of -1 skips one leave event and resets the flag.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				if (System.Windows.Forms.Form.ActiveForm != null)
				{
					// Acts only when this form is still the active one, comparing titles, so
					// switching to another window does not trigger validation or a load.
					if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
					{
						FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
						var IntValue = Array.IndexOf(Text1, eventSender);
						if (IntValue == 0)
						{
							// Leaving the first box with a value while DspRcd is 0 loads that
							// record.
							if ((Text1[0].Text != "") && (DspRcd == 0))
							{
								using (Connection Sql = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
								{
									Dsp_Rcd(Sql, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
								}
							}
						}
					}
				}
			}
		}

		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// When the selection spans several columns it is collapsed to the current cell,
			// restoring the normal colors first and then applying the selection colors.
			if (Grid1.ColSel != Grid1.Col)
			{
				Grid1.CellBackColor = Grid1.CtlBackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
				Grid1.ColSel = Grid1.Col;
				Grid1.CellBackColor = Grid1.BackColorSel;
				Grid1.CellForeColor = Grid1.ForeColorSel;
			}
			// Text2[0] edits Grid1 and Text2[1] edits whichever Grid2 is shown, so typed text is
			// mirrored into the cell.
			if (Array.IndexOf(Text2, eventSender) == 0)
			{
				Grid1.CtlText = Text2[0].Text;
			}
			else
			{
				Grid2[GrdShw].CtlText = Text2[1].Text;
			}
		}

		private void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
			if (Array.IndexOf(Text2, eventSender) == 0)
			{
				GridManager.Grd_Fcs(Grid1, Text2[0]);
			}
			else
			{
				GridManager.Grd_Fcs(Grid2[GrdShw], Text2[1]);
			}
		}

		private void Text2_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			var KeyCode = (int)eventArgs.KeyCode;
			var Shift = (int)eventArgs.KeyData / 0x10000;
			if (Array.IndexOf(Text2, eventSender) == 0)
			{
				// KeyCode 119 is F8; with exactly one cell selected it opens the pick list, and
				// GridPop tells Pck_Lst which grid to fill.
				if ((KeyCode == 119) && (Grid1.Col == Grid1.ColSel) && (Grid1.Row == Grid1.RowSel))
				{
					using (Connection Sql = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						GridPop = 1;
						Pck_Lst(Sql);
					}
				}
				else
				{
					GridManager.Grt_Dwn(Grid1, Text2[0], KeyCode, ref Changes);
				}
				if (IsRecordChanged() != 0)
				{
					schcomb.Enabled = false;
				}
			}
			else
			{
				// For the secondary grid, Enter is passed on only when the editor does not hold
				// "0"; any edit there marks the record changed.
				if (KeyCode != 13)
				{
					if ((KeyCode == 119) && (Grid2[GrdShw].Col == Grid2[GrdShw].ColSel) && (Grid2[GrdShw].Row == Grid2[GrdShw].RowSel))
					{
						using (Connection Sql = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							GridPop = 2;
							Pck_Lst(Sql);
						}
					}
					else
					{
						GridManager.Grt_Dwn(Grid2[GrdShw], Text2[1], KeyCode, ref Gd2Chg);
					}
					if (Gd2Chg != 0)
					{
						Changes = -1;
						schcomb.Enabled = false;
					}
				}
				else
				{
					if (Text2[1].Text != "0")
					{
						GridManager.Grt_Dwn(Grid2[GrdShw], Text2[1], KeyCode, ref Gd2Chg);
						if (Gd2Chg != 0)
						{
							Changes = -1;
							schcomb.Enabled = false;
						}
					}
				}
			}
		}

		private void Text2_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			// Typing is refused and the editor cleared while the header record is not valid.
			if (!FormManager.Frm_Vld_Rcd(Text1[0]))
			{
				Text2[Array.IndexOf(Text2, eventSender)].Text = "";
				KeyAscii = 0;
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				return;
			}
			if (Array.IndexOf(Text2, eventSender) == 0)
			{
				using (Connection Sql = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					GridManager.Grd_Prt(Sql, Grid1, Text2[0], ref Changes, ref KeyAscii);
					if (IsRecordChanged() != 0)
					{
						schcomb.Enabled = false;
					}
				}
			}
			else
			{
				// The original key is kept because Grd_Prt may clear KeyAscii, and Enter still has
				// to trigger the follow-up below.
				var hld = KeyAscii;
				using (Connection Sql = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					GridManager.Grd_Prt(Sql, Grid2[GrdShw], Text2[1], ref Gd2Chg, ref KeyAscii);
				}
				if (Gd2Chg != 0)
				{
					Changes = -1;
				}
				if (hld == 13)
				{
					// On Enter in Grid2[3], column 5 runs spel_relat, and a zero numeric value in
					// column 2 that is not blank is shown as "0 - None".
					if (GrdShw == 3)
					{
						if (Grid2[3].Col == 5)
						{
							spel_relat();
						}
						if (Grid2[3].Col == 3 && ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2[3].get_TextMatrix(Grid2[3].Row, 2)) == 0 && Grid2[3].get_TextMatrix(Grid2[3].Row, 2).Length > 0)
						{
							Grid2[3].set_TextMatrix(Grid2[3].Row, 2, "0 - None");
						}
					}
				}
			}
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char)KeyAscii;
		}

	}
}
