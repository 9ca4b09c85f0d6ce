/*
 * Draws the scheduling Gantt chart onto Picture1 in two passes: a date header with vertical grid
 * lines, non-working-day shading and a today line, in one of four layouts chosen by Option1, then
 * one task bar per visible Grid1 row, aligned with the grid rows. The header runs first. Each task
 * row then calls GoSub_PrtGntFlt for its float line and GoSub_PrtGntAct for predecessor links or
 * off-screen callout boxes. The methods share form state: the
 * taskLeft/taskTop/taskWidth/taskHeight arrays and numberOfTasks, filled per visible line, and the
 * BtnOpn/BtnJob/BtnPhs/Btn_Dtl detail buttons. Dsp_Gnt resets the buttons before GoSub_PrtGntAct
 * creates new ones, and it ends with hi_lite before turning Redraw back on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using Sage.Serialization;
using Sage.Fundamentals.Mathematics;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.Interfaces;
using ZalriRix.ReportManager;
using Sage.Reports;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using System.Linq;
using NorveTor.SQL;
namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	internal partial class Frm10_3
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Repaints the whole chart. Column n shows day number LoopPst + n at x = n * SlcSze, where
		/// LoopPst = JobDsp + HScroll1.Value is the day in the leftmost column. Every drawing call
		/// is made with Redraw off, and the picture is shown again only at the end.
		/// </summary>
		public void Dsp_Gnt()
		{
            String Dy1;
			Int32 Str_Mth;
			Int32 Str_Day;
            Int32 Tst_Mth = 0;
            System.DayOfWeek Str_WkD = System.DayOfWeek.Sunday;
            Boolean IsWorking = false;
            Int32 RowZero_Position = 0;
            Int32 RowZero_Exception_Date = 0;
			Int32 Fst_Row = 0;
			Double Num_Tsk;
            Int32 Str_Day_Num = 0;
            Int32 End_Day_Num = 0;
            Int32 Day_Dif;
            Int32 StrPst;
            Int32 EndPst;
            Int32 XPst = 0;
            Int32 LastValue = 0;
            Int32 LteFin = 0;
            Int32 Fnd = 0;
            Int32 Prd_Row = 0;
            Int32 LoopPst = 0;
            // Header geometry scales with dpiFactor. For example, a factor of 1.5 gives
            // gridLinesTop 30, headerHeight 31 and todayLineTop 60, so today lines in the two
            // day-level layouts start below both header text rows.
            int gridLinesTop = (int)(20 * GlobalConstants.dpiFactor);
            int headerHeight = gridLinesTop + 1;
            int todayLineTop = gridLinesTop * 2;

            // Index 0 is left empty so that a month value 1 to 12 from MBDate.GetMonthValue
            // indexes its label directly.
            String[] TdyTxt = new String[13];
            TdyTxt[1] = "Jan";
            TdyTxt[2] = "Feb";
            TdyTxt[3] = "Mar";
            TdyTxt[4] = "Apr";
            TdyTxt[5] = "May";
            TdyTxt[6] = "Jun";
            TdyTxt[7] = "Jul";
            TdyTxt[8] = "Aug";
            TdyTxt[9] = "Sep";
            TdyTxt[10] = "Oct";
            TdyTxt[11] = "Nov";
            TdyTxt[12] = "Dec";

            if (Picture1.Visible == false) {
                return;
            }

            // The work-day menu item and toolbar button are usable only in the Option1[0] and
            // Option1[1] layouts, the two that show single days.
            mnu_Wrk_Dys.Enabled = (Option1[0].Checked || Option1[1].Checked);
            mbToolBar1.SetCommandButtonEnablement("btnToggleWorkDay", Option1[0].Checked || Option1[1].Checked);
            // Suspends repainting and covers the whole picture with a filled white box (BF), so
            // that no earlier bars or labels remain.
            Picture1.Cls();
            Picture1.PaintBackground = false;
            Picture1.Redraw = false;
            Picture1.Line(new System.Drawing.Point(0, 0), new System.Drawing.Point(Picture1.Width, Picture1.Height), Color.White, VbxRectangleFlag.BF);

			// Restarting the count at 0 makes GoSub_PrtGntAct number the detail buttons it creates
			// on this pass from 1.
			BtnOpn = 0;
			if (Picture1.Visible == true) {
                taskLeft = new int[101];
                taskTop = new int[101];
                taskWidth = new int[101];
                taskHeight = new int[101];
				// With no job shown (JobDsp 0), the picture stays blank white and no header is
				// drawn.
				if (JobDsp == 0) {
					return ;
				}
				// Removes the detail buttons created on the last pass, from index 1 up. Click is
				// unhooked before Dispose. Index 0 is kept because new buttons copy its size,
				// image and style.
				if (BtnJob.GetUpperBound(0) > 0 && FrmSze != -1) {
					for (Int32 IX = 1; IX <= (Btn_Dtl.GetUpperBound(0)); IX++) {
						if (Btn_Dtl[IX]!=null) {
							Btn_Dtl[IX].Visible = false;
							Btn_Dtl[IX].Click -= new System.EventHandler(Btn_Dtl_Click);
							Btn_Dtl[IX].Dispose();
							Btn_Dtl[IX]= null;
						}
					}
					BtnJob = new String[1];
					BtnPhs = new String[1];
				}
				Picture1.DrawStyle = 0;
				Picture1.DrawWidth = 1;
                // get of left position of day
				LoopPst = this.JobDsp + this.HScroll1.Value;
                FstLin = this.Grid1.TopRow;
                int visiblePictureHeight = this.Picture1.Height;
				int pictureWidth = this.Picture1.Width;
                this.Picture1.Line(new System.Drawing.Point(0, gridLinesTop), new System.Drawing.Point(pictureWidth, gridLinesTop));
                //number of days on screen
                var numberOfColumns = (Int32)Math.Floor((pictureWidth / (double)SlcSze));

				// Month layout: only month boundaries and month names are drawn. Tst_Mth starts at
				// 0, so the first column never counts as a month change.
				if (Option1[3].Checked == true) {
					for (var columnNumber = 0; columnNumber <= numberOfColumns; columnNumber++)
					{
                        Int32 dayIndex = columnNumber + LoopPst;
                        Dy1 = MBDate.Num2Date(dayIndex);
                        Str_Mth = MBDate.GetMonthValue(Dy1);
                        Str_Day = MBDate.GetDayValue(Dy1);

						// The today line runs down the middle of its column. For example, SlcSze
						// 20 and column 5 put it at x = 110.
						if (MBDate.Date2Num(Dy1) == MBDate.Date2Num(MBDate.CurDte())) {
							Picture1.DrawStyle = 0;
                            Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze + SlcSze / 2, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze + SlcSze / 2, Picture1.Height), Color.FromArgb(0, 0, 255));
						}
						// A change of month from the previous column draws a boundary line at the
						// left of the new month's first day and prints its name in the top header
						// row.
						if (Str_Mth != Tst_Mth && Tst_Mth > 0) {
							Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze, gridLinesTop + 2), new System.Drawing.Point(columnNumber * SlcSze, Picture1.Height), ColorTranslator.FromOle(12632256));
                            Picture1.CurrentX = columnNumber * SlcSze;
							Picture1.CurrentY = 2;
							Picture1.Print(TdyTxt[Str_Mth]);
						}
						Tst_Mth = Str_Mth;
					}					
				} else if (Option1[2].Checked == true) {

					// Week layout: only the days where Num2Day returns 0 (DayOfWeek.Sunday) get a
					// grid line and a "day month" label. Every non-working day is still shaded.
					for (var columnNumber = 0; columnNumber <= numberOfColumns; columnNumber++)
					{
                        Int32 dayIndex = columnNumber + LoopPst;
                        Dy1 = MBDate.Num2Date(dayIndex);
                        Str_Mth = MBDate.GetMonthValue(Dy1);
                        Str_Day = MBDate.GetDayValue(Dy1);
						Str_WkD = MBDate.Num2Day(columnNumber + LoopPst);

						if (MBDate.Date2Num(Dy1) == MBDate.Date2Num(MBDate.CurDte())) {
							Picture1.DrawStyle = 0;
                            Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze + SlcSze / 2, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze + SlcSze / 2, Picture1.Height), Color.FromArgb(0, 0, 255));
						}

						if (Str_WkD == 0)
                        {
                            Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze, Picture1.Height), ColorTranslator.FromOle(12632256));

                            // IndexOf returns -1 when the day number followed by a space is
                            // absent, so a position of 0 means "not listed". Otherwise it is the
                            // 1-based position; for example, "45001 " in "45000 45001 " gives 7.
                            // The position, together with WorkSat and WorkSun, goes to
                            // MBDate.IsWorkingDate.
                            RowZero_Position = rowZeroExceptionDates.IndexOf(((columnNumber + LoopPst)).ToString().Trim() + " ") + 1;
                            IsWorking = MBDate.IsWorkingDate(0, (columnNumber + LoopPst), RowZero_Position, RowZero_Exception_Date, WorkSat, WorkSun);

							if (IsWorking == false)
                            {
								Picture1.DrawStyle = 0;
                                // Non-working days are filled light grey, starting one pixel right
                                // of the column's grid line so that the line stays visible.
                                Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze + 1, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze + SlcSze, Picture1.Height), Color.FromArgb(235, 235, 235), VbxRectangleFlag.BF);
							}

                            Picture1.CurrentX = columnNumber * SlcSze - 2;
							Picture1.CurrentY = 2;
							Picture1.Print(Str_Day.ToString() + " " + TdyTxt[Str_Mth]);
						}
                        else
                        {
                            RowZero_Position = rowZeroExceptionDates.IndexOf((columnNumber + LoopPst).ToString().Trim() + " ") + 1;
                            IsWorking = MBDate.IsWorkingDate(0, columnNumber + LoopPst, RowZero_Position, RowZero_Exception_Date, WorkSat, WorkSun);
							if (!IsWorking)
                            {
                                Picture1.DrawStyle = 0;
                                // Here the shaded box ends one pixel short of the next column's
                                // left edge.
                                Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze + 1, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze - 1 + SlcSze, Picture1.Height), Color.FromArgb(235, 235, 235), VbxRectangleFlag.BF);
							}
						}
					}					
				} else if (Option1[1].Checked == true) {
					// Option1[1] layout: every day gets a grid line, shading and the first letter
					// of its weekday on the second header row. Each Sunday also gets a short tick
					// in the top row and a "day month yy" label.
					for (var columnNumber = 0; columnNumber <= numberOfColumns; columnNumber++)
					{
                        Int32 dayIndex = columnNumber + LoopPst;
                        Dy1 = MBDate.Num2Date(dayIndex);
                        Str_Mth = MBDate.GetMonthValue(Dy1);
                        Str_Day = MBDate.GetDayValue(Dy1);
						Str_WkD = MBDate.Num2Day(columnNumber + LoopPst);

                        Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze, Picture1.Height), ColorTranslator.FromOle(12632256));

                        RowZero_Position = rowZeroExceptionDates.IndexOf((columnNumber + LoopPst).ToString().Trim() + " ") + 1;
                        IsWorking = MBDate.IsWorkingDate(0, columnNumber + LoopPst, RowZero_Position, RowZero_Exception_Date, WorkSat, WorkSun);
						if (!IsWorking) {
							Picture1.DrawStyle = 0;
                            Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze + 1, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze + SlcSze, Picture1.Height), Color.FromArgb(235, 235, 235), VbxRectangleFlag.BF);
						}
						if (MBDate.Date2Num(Dy1) == MBDate.Date2Num(MBDate.CurDte())) {
							Picture1.DrawStyle = 0;
                            Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze + SlcSze / 2, todayLineTop), new System.Drawing.Point(columnNumber * SlcSze + SlcSze / 2, Picture1.Height), Color.FromArgb(0, 0, 255));
						}
						Picture1.CurrentX = columnNumber * SlcSze + 1;
						Picture1.CurrentY = gridLinesTop + 2;
                        // DayOfWeek.ToString gives the enum name, so "Monday" prints as "M".
                        Picture1.Print(System.Drawing.Color.Transparent, System.Drawing.Color.Black, Str_WkD.ToString().Substring(0, 1));
                        Picture1.ForeColor = System.Drawing.ColorTranslator.FromOle(0);

                        if (MBDate.Num2Day(columnNumber + LoopPst) == 0)
                        {
                            Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze, 1), new System.Drawing.Point(columnNumber * SlcSze, headerHeight - 3), ColorTranslator.FromOle(12632256));
                            Picture1.CurrentX = columnNumber * SlcSze + 1;
							Picture1.CurrentY = 2;
                            // The label takes up to the last two characters of the date string
                            // Dy1.
                            Picture1.Print(Str_Day.ToString() + " " + TdyTxt[Str_Mth] + " " + Dy1.Substring(Dy1.Length - Math.Min(Dy1.Length, 2)));
						}
                    }
                } else {
                    // Format Option 1 - Grid By Day
					for (var columnNumber = 0; columnNumber <= numberOfColumns; columnNumber++)
					{
                        Int32 dayIndex = columnNumber + LoopPst;
                        Dy1 = MBDate.Num2Date(dayIndex);
                        Str_Mth = MBDate.GetMonthValue(Dy1);
                        Str_Day = MBDate.GetDayValue(Dy1);
						Str_WkD = MBDate.Num2Day(columnNumber + LoopPst);

                        Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze, Picture1.Height), ColorTranslator.FromOle(12632256));
						Picture1.CurrentX = columnNumber * SlcSze + 1;
						Picture1.CurrentY = gridLinesTop;

                        RowZero_Position = rowZeroExceptionDates.IndexOf((columnNumber + LoopPst).ToString().Trim() + " ") + 1;
                        IsWorking = MBDate.IsWorkingDate(0, columnNumber + LoopPst, RowZero_Position, RowZero_Exception_Date, WorkSat, WorkSun);
						if (!IsWorking) {
                            Picture1.DrawStyle = 0;
                            Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze + 1, headerHeight + 1), new System.Drawing.Point(columnNumber * SlcSze + SlcSze, Picture1.Height), Color.FromArgb(235, 235, 235), VbxRectangleFlag.BF);
						}
						if (MBDate.Date2Num(Dy1) == MBDate.Date2Num(MBDate.CurDte())) {
							Picture1.DrawStyle = 0;
                            Picture1.Line(new System.Drawing.Point(columnNumber * SlcSze + SlcSze / 2, todayLineTop), new System.Drawing.Point(columnNumber * SlcSze + SlcSze / 2, Picture1.Height), Color.FromArgb(0, 0, 255));
						}
						Picture1.ForeColor = System.Drawing.ColorTranslator.FromOle(0);
                        Picture1.CurrentX = columnNumber * SlcSze + 1;
						Picture1.CurrentY = gridLinesTop + 2;
                        Picture1.Print(System.Drawing.Color.Transparent, System.Drawing.Color.Black, Str_WkD.ToString().Substring(0, 3) + " " + Str_Day.ToString());
                        if (columnNumber % 7 == 0)
                        {
                            Picture1.CurrentX = columnNumber * SlcSze + 1;
                            Picture1.CurrentY = 2;
                            Picture1.Print(TdyTxt[Str_Mth] + " " + Dy1.Substring(6));
                        }
                    }
				}
				// With LoopPst 0 this returns after the header, resetting only the cursor. No task
				// rows are drawn, and the statements after the task loop, hi_lite included, do not
				// run on this path.
				if (LoopPst == 0) {
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					return ;
				}
				// PrvTop is the y of the current task row. It starts below the header and grows by
				// each Grid1 row height, which keeps the bars level with the grid rows.
				Int32 PrvTop = (int)(42 * GlobalConstants.dpiFactor);
                // RowHgt is indexed by grid row, not visible line. It records each walked row's
                // top so that GoSub_PrtGntAct can end predecessor lines at that row.
                int[] RowHgt = new int[1001];
				Int32 CurLin = 0;

                // Walks rows from Grid1.TopRow down (CurLin 1 maps to FstLin). It stops once the
                // next row would start below the picture or the last TskLin row is reached.
                while (PrvTop < visiblePictureHeight && Fst_Row < TskLin.GetUpperBound(0)) {
                    CurLin++;
                    Fst_Row = CurLin + FstLin + -1;
					Num_Tsk = TskLin[Fst_Row];
                    // Only rows with a positive task type in TskTypCol get bars. Other rows only
                    // record geometry and advance PrvTop.
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Fst_Row, TskTypCol)) > 0) {
						Str_Day_Num = StrDte[Fst_Row];
						End_Day_Num = EndDte[Fst_Row];
                        Int32 taskType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Fst_Row, TskTypCol));
                        Int32 taskFloat = TskFlt[Fst_Row];
						// Overlap test: the task starts on or before the last visible day and ends
						// on or after the first visible day.
						if (Str_Day_Num <= LoopPst + (int)Math.Floor((pictureWidth / (double) SlcSze)) && End_Day_Num >= LoopPst) {
							// Example with LoopPst 100 and SlcSze 20: a start of 103 gives Day_Dif
							// 3 and StrPst 61, while a start of 98 gives Day_Dif -2, so the bar is
							// clipped to x = 0.
							Day_Dif = Str_Day_Num - LoopPst;
                            if (Day_Dif <= 0) {
								StrPst = 0;
							} else {
								StrPst = (Day_Dif * SlcSze) + 1;
							}
							// The right edge is one pixel before the column after the end day. An
							// end of 105 gives Day_Dif 6 and EndPst 119. An end beyond the window
							// is clipped to pictureWidth.
							Day_Dif = (End_Day_Num - LoopPst) + 1;
                            if ((Day_Dif * SlcSze) > pictureWidth) {
                                EndPst = pictureWidth;
                            } else {
								EndPst = (Day_Dif * SlcSze) - 1;
                                // In the month layout a tiny SlcSze can make a bar zero pixels
                                // wide. For example, SlcSze 2 with start = end = LoopPst + 3 gives
                                // StrPst 7 and EndPst 7, which is widened to 8.
                                if (EndPst == StrPst && Option1[3].Checked == true) {
									EndPst = EndPst + 1;
								}
							}
                            // taskWidth receives the right edge EndPst, not a width, and
                            // taskHeight receives the bottom y, not a height.
                            taskLeft[CurLin] = StrPst;
                            taskTop[CurLin] = PrvTop;
                            taskWidth[CurLin] = EndPst;
                            taskHeight[CurLin] = PrvTop + this.Grid1.get_RowHeight(Fst_Row);

                            // With chk_critical checked, tasks with positive float are drawn grey,
                            // so zero- and negative-float tasks stand out in their _taskColors
                            // type colour. The value goes through OLE form and back at FillColor.
                            Int32 taskBackgroundColor;
                            //override the bar background color based on context (critical path, complete, etc.)
                            if (taskFloat > 0)
                            {
                                if (chk_critical.CheckState == CheckState.Checked)
                                {
                                    taskBackgroundColor = ColorTranslator.ToOle(Color.FromArgb(220, 220, 220));
                                }
                                else
                                {
                                    taskBackgroundColor = ColorTranslator.ToOle(_taskColors[taskType]);
                                }
                            }
                            else
                            {
                                taskBackgroundColor = ColorTranslator.ToOle(_taskColors[taskType]);
                            }

                            // Text in grid column 2 is printed just right of the bar.
                            String tskNameTxt = Grid1.get_TextMatrix(Fst_Row, 2);

                            // Rows with a height of 1 or less get no bar, label, float line or
                            // predecessor drawing. They still advance PrvTop by their height.
                            if (Grid1.get_RowHeight(Fst_Row) > 1) {
                                Picture1.DrawWidth = 1;
                                Picture1.FillStyle = 0;
                                Picture1.ForeColor = Color.Black;
                                Picture1.FillColor = ColorTranslator.FromOle(taskBackgroundColor);
                                // SetCornerRadius takes the bar's pixel width, so narrow
                                // month-layout bars get square corners.
                                Picture1.RectangleWithFill(new System.Drawing.Point(StrPst, PrvTop + 1),
                                                           new System.Drawing.Point(EndPst, PrvTop + taskBarHeight),
                                                           Color.Black,
                                                           Picture1.FillColor,
                                                           SetCornerRadius(EndPst - StrPst));

								// LastValue and the working-day locals are passed by ref, so
								// GoSub_PrtGntExp may change them before later rows use them.
								GoSub_PrtGntExp(LoopPst, pictureWidth, ref RowZero_Position, ref IsWorking, ref RowZero_Exception_Date,
                                                PrvTop, Fst_Row, ref LastValue);
								Picture1.CurrentX = EndPst + 4;
								Picture1.CurrentY = PrvTop - 1;
                                Picture1.Print(System.Drawing.Color.Transparent, System.Drawing.Color.Black, tskNameTxt);

                                // Float is drawn before predecessors. Both helpers take the bar's
                                // right edge EndPst and its top, PrvTop.
                                GoSub_PrtGntFlt(LoopPst, pictureWidth, PrvTop, Fst_Row, taskFloat, EndPst, ref LteFin, ref XPst);
																
								// Str_Day_Num, End_Day_Num and Fnd are passed by ref, and
								// GoSub_PrtGntAct overwrites them with predecessor data.
								GoSub_PrtGntAct(LoopPst, pictureWidth, PrvTop, Fst_Row, Num_Tsk, ref Str_Day_Num, ref End_Day_Num,
												StrPst, EndPst, ref Fnd, Prd_Row, RowHgt);
							}

                        } else if (Str_Day_Num > LoopPst + (int)Math.Floor((pictureWidth / (double) SlcSze))) {
                            // A task that starts after the visible window has no bar, but both
                            // edges are pinned to the right border. Its float line is then
                            // skipped, and predecessor callouts are placed relative to that
                            // border.
                            StrPst = pictureWidth;
                            EndPst = pictureWidth;

                            GoSub_PrtGntFlt(LoopPst, pictureWidth, PrvTop, Fst_Row, taskFloat, EndPst, ref LteFin, ref XPst);

                            GoSub_PrtGntAct(LoopPst, pictureWidth, PrvTop, Fst_Row, Num_Tsk, ref Str_Day_Num, ref End_Day_Num,
											StrPst, EndPst, ref Fnd, Prd_Row, RowHgt);
						} else if (End_Day_Num < LoopPst) {
							// A task that ended before the window is pinned to x = 0, so
							// predecessor links start at the left border.
							StrPst = 0;
							EndPst = 0;

							GoSub_PrtGntFlt(LoopPst, pictureWidth, PrvTop, Fst_Row, taskFloat, EndPst, ref LteFin, ref XPst);

                            GoSub_PrtGntAct(LoopPst, pictureWidth, PrvTop, Fst_Row, Num_Tsk, ref Str_Day_Num, ref End_Day_Num,
											StrPst, EndPst, ref Fnd, Prd_Row, RowHgt);
						}

                        // The row's top is stored before PrvTop advances, so later calls can aim
                        // predecessor lines at this row.
                        RowHgt[Fst_Row] = PrvTop;
						PrvTop = PrvTop + this.Grid1.get_RowHeight(Fst_Row);
                    } else {
						// The outer test uses Str_Day_Num and End_Day_Num left over from an
						// earlier row. The values are then reloaded from this row and tested again
						// before any geometry is stored. Nothing is drawn for these rows.
						if (Str_Day_Num <= LoopPst + (int)Math.Floor((pictureWidth / (double) SlcSze)) && End_Day_Num >= LoopPst) {
							Str_Day_Num = StrDte[Fst_Row];
							End_Day_Num = EndDte[Fst_Row];
                            Int32 taskType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Fst_Row, TskTypCol));
                            Int32 taskFloat = TskFlt[Fst_Row];
							if (Str_Day_Num <= LoopPst + (int)Math.Floor((pictureWidth / (double) SlcSze)) && End_Day_Num >= LoopPst) {
								Day_Dif = Str_Day_Num - LoopPst;
								if (Day_Dif <= 0) {
									StrPst = 0;
								} else {
									StrPst = (Day_Dif * SlcSze) + 1;
								}
								Day_Dif = (End_Day_Num - LoopPst) + 1;
								if ((Day_Dif * SlcSze) > pictureWidth) {
                                    EndPst = pictureWidth;
								} else {
									EndPst = (Day_Dif * SlcSze) - 1;
                                    if (EndPst == StrPst && Option1[3].Checked == true) {
										EndPst = EndPst + 1;
									}
								}
								taskLeft[CurLin] = StrPst;
								taskTop[CurLin] = PrvTop;
								taskWidth[CurLin] = EndPst;
                                taskHeight[CurLin] = PrvTop + Grid1.get_RowHeight(Fst_Row);
							}

						}
						RowHgt[Fst_Row] = PrvTop;
                        PrvTop = PrvTop + Grid1.get_RowHeight(Fst_Row);
					}
				}
				// Counts every visible line walked, task rows and non-task rows alike.
				numberOfTasks = CurLin;
			}
			
            // Highlighting runs after all bars are drawn, and only then are repainting and
            // background painting turned back on.
            hi_lite();
			Picture1.Redraw = true;
			Picture1.PaintBackground = true;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

        /// <summary>
        /// Returns the bar corner radius for the current layout. The month layout gives 2 only when
        /// the width is over 3 (width 3 gives 0). Option1[1] and Option1[2] give 2, and the default
        /// layout gives 3.
        /// </summary>
        private int SetCornerRadius(int rectangleWidth)
        {
            int cornerRadius = 0;
            if (Option1[3].Checked == true)
            {
                //don't draw a corner radius if the rectangle is two pixels wide since corners never horizontally overlap with that small of width
                if (rectangleWidth > 3)
                {
                    cornerRadius = 2;
                }
            }
            else if (Option1[2].Checked == true || Option1[1].Checked == true)
            {
                cornerRadius = 2;
            }
            else
            {
                cornerRadius = 3;
            }
            return cornerRadius;
        }


		/// <summary>
		/// Draws the predecessor links of task TskNmb, but only when chk_pred is checked. Each
		/// match from Sch_Num_Dbl in TskNum is a predecessor record. If its row, found by Fnd_Prd,
		/// is shown, red connector lines run to it. Otherwise a red arrow and a labelled box appear
		/// left of the task start, with a detail button when FrmSze is 0. The search continues from
		/// fnd + 1 until it returns 0 or less.
		/// </summary>
		void GoSub_PrtGntAct(Int32 FstDay, Int32 PctWdt, int TskTop, Int32 TskLnm, double TskNmb, ref int StrDtn, ref int FinDtn, Int32 LftPst, Int32 RgtPst, ref int fnd, Int32 Rwn, int[] RowHgt)
		{
            String PRDjobNum = string.Empty;
            String PRDphsNum = string.Empty;
            String SqlTxt = string.Empty;
            String PrdTemp = string.Empty;
            Int32 Str_Dys = 0;
            Int32 End_Dys = 0;
            Int32 LinTop = 0;
            Int32 XPst = 0;
            Int32 YPst = 0;
            Int32 PrdTop = 0;
            Int32 StrPst = 0;
            Int32 EndPst = 0;
            Int32 StrTop = 0;
            Int32 EndTop = 0;
            Int32 DwnStr = 0;
            Int32 DwnEnd = 0;
            Int32 DwnTop = 0;
            Int32 DwnBot = 0;
            Int32 TckStr = 0;
            Int32 TckEnd = 0;
            Int32 TckTop = 0;
            Int32 TckBot = 0;
            Int32 LabLenX = 0;
            Int32 LabLen = 0;
            Int32 TxtLen = 0;
            Int32 NrmLen = 0;
            Int32 HasPhs = 0;
            // The connection lives only for this call. Just the callout path uses it, to read the
            // job name and the task description.
            using (Connection ConnectionOne = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (chk_pred.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    fnd = MBNumber.Sch_Num_Dbl(1, TskNum, TskNmb, TskNum.GetUpperBound(0));
                    if (fnd > 0)
                    {

                        // Connectors run at PrdTop - 8, which is two pixels above this row's top,
                        // TskTop.
                        PrdTop = TskTop + 6;
                        while (fnd > 0)
                        {
                            Int32 RelTypX = RelTyp[fnd];
                            Fnd_Prd(TskLnm, ref Rwn, PrdNum[fnd], TskLin);
                            if (Rwn > 0 && (Grid1.get_RowHeight(Rwn) > 1 && Ths_Job_Phs(PrdJob[fnd], PrdPhs[fnd]) != 0))
                            {
                                StrDtn = StrDte[Rwn];
                                FinDtn = EndDte[Rwn];
                                // Pixel x of the predecessor's start, clamped to 0 to PctWdt. For
                                // example, FstDay 100, a start of 104 and SlcSze 20 give 80.
                                Str_Dys = StrDtn - FstDay;
                                Str_Dys *= SlcSze;
                                if (Str_Dys < 0) { Str_Dys = 0; }
                                if (Str_Dys > PctWdt) { Str_Dys = PctWdt; }

                                // Pixel x just past the predecessor's end day: an end of 106 gives
                                // 7 * 20 = 140, before clamping.
                                End_Dys = FinDtn - FstDay + 1;
                                End_Dys *= SlcSze;
                                if (End_Dys < 0) { End_Dys = 0; }
                                if (End_Dys > PctWdt) { End_Dys = PctWdt; }
                                // A predecessor above the first visible row is given a fixed y
                                // near the header. Otherwise the line ends 15 scaled pixels below
                                // that row's recorded top.
                                if (Rwn < Grid1.TopRow) { LinTop = (int)(40 * GlobalConstants.dpiFactor); } else { LinTop = RowHgt[Rwn] + (int)(15 * GlobalConstants.dpiFactor); }
                                Picture1.DrawWidth = 2;

                                // RelTypX picks both anchors. Types 1 and 4 use the predecessor's
                                // end minus 1, types 2 and 3 its start plus 1. Types 1 and 2 start
                                // from this bar's left edge, types 3 and 4 from its right edge.
                                // Each type draws a horizontal run, a drop to LinTop and a short
                                // tick at this bar. Any other value leaves every coordinate at 0,
                                // and the tests below then draw nothing.
                                switch (RelTypX)
                                {
                                    case 1:
                                        End_Dys--;
                                        StrPst = LftPst;
                                        EndPst = End_Dys;
                                        StrTop = PrdTop - 8;
                                        EndTop = PrdTop - 8;
                                        DwnStr = End_Dys;
                                        DwnEnd = End_Dys;
                                        DwnTop = PrdTop - 8;
                                        DwnBot = LinTop;
                                        TckStr = LftPst;
                                        TckEnd = LftPst;
                                        TckTop = PrdTop - 6;
                                        TckBot = PrdTop - 8;
                                        break;
                                    case 2:
                                        Str_Dys++;
                                        StrPst = LftPst;
                                        EndPst = Str_Dys;
                                        StrTop = PrdTop - 8;
                                        EndTop = PrdTop - 8;
                                        DwnStr = Str_Dys;
                                        DwnEnd = Str_Dys;
                                        DwnTop = PrdTop - 8;
                                        DwnBot = LinTop;
                                        TckStr = LftPst;
                                        TckEnd = LftPst;
                                        TckTop = PrdTop - 6;
                                        TckBot = PrdTop - 8;
                                        break;
                                    case 3:
                                        Str_Dys++;
                                        StrPst = RgtPst;
                                        EndPst = Str_Dys;
                                        StrTop = PrdTop - 8;
                                        EndTop = PrdTop - 8;
                                        DwnStr = Str_Dys;
                                        DwnEnd = Str_Dys;
                                        DwnTop = PrdTop - 8;
                                        DwnBot = LinTop;
                                        TckStr = RgtPst;
                                        TckEnd = RgtPst;
                                        TckTop = PrdTop - 6;
                                        TckBot = PrdTop - 8;
                                        break;
                                    case 4:
                                        End_Dys--;
                                        StrPst = RgtPst;
                                        EndPst = End_Dys;
                                        StrTop = PrdTop - 8;
                                        EndTop = PrdTop - 8;
                                        DwnStr = End_Dys;
                                        DwnEnd = End_Dys;
                                        DwnTop = PrdTop - 8;
                                        DwnBot = LinTop;
                                        TckStr = RgtPst;
                                        TckEnd = RgtPst;
                                        TckTop = PrdTop - 6;
                                        TckBot = PrdTop - 8;
                                        break;
                                }
                                // Swapping makes the horizontal run go left to right whichever
                                // side the predecessor is on.
                                if (StrPst > EndPst)
                                {
                                    ZalriRix.NumberUtilities.MBNumber.Swp_Num_Int(ref StrPst, ref EndPst);
                                }
                                // The horizontal run needs to be on screen, of nonzero length, and
                                // below y = 42. The drop and the tick also need an x above 15.
                                if (StrPst <= PctWdt && EndPst >= 0 && StrPst != EndPst && StrTop > 42)
                                {
                                    Picture1.DrawWidth = 1;
                                    Picture1.Line(new System.Drawing.Point(StrPst, StrTop), new System.Drawing.Point(EndPst, EndTop), Color.FromArgb(198, 0, 0));
                                }
                                if (DwnStr <= PctWdt && DwnEnd > 15 && DwnTop > 42)
                                {
                                    Picture1.DrawWidth = 1;
                                    Picture1.Line(new System.Drawing.Point(DwnStr, DwnTop), new System.Drawing.Point(DwnEnd, DwnBot), Color.FromArgb(198, 0, 0));
                                }
                                if (TckStr <= PctWdt && TckEnd > 15 && TckBot > 42)
                                {
                                    Picture1.DrawWidth = 1;
                                    Picture1.Line(new System.Drawing.Point(TckStr, TckTop), new System.Drawing.Point(TckEnd, TckBot), Color.FromArgb(198, 0, 0));
                                }

                            }
                            else
                            {
                                // This path runs when Rwn is 0, the predecessor row is collapsed,
                                // or Ths_Job_Phs returns 0. A callout is then drawn beside this
                                // task's start.
                                Int32 WrkLen = 0;
                                StrDtn = StrDte[TskLnm];
                                Str_Dys = StrDtn - FstDay;
                                Str_Dys *= SlcSze;
                                if (Str_Dys < 0) { Str_Dys = 0; }
                                // This return leaves the whole method, not just this predecessor.
                                // When the task start is off the right edge or at x = 0, no
                                // further predecessors of this task are processed.
                                if (Str_Dys > PctWdt || Str_Dys == 0) { return; }
                                if (TskLnm < Grid1.TopRow) { LinTop = 40; } else { LinTop = TskTop + 7; }
                                // A red line runs ArwLen pixels left from the task start. Three
                                // vertical strokes 3, 5 and 7 pixels tall near its far end form a
                                // small wedge.
                                Int32 ArwLen = (int)(21 * GlobalConstants.dpiFactor);
                                Picture1.DrawWidth = 1;
                                Picture1.Line(new System.Drawing.Point(Str_Dys, LinTop), new System.Drawing.Point(Str_Dys - ArwLen, LinTop), Color.FromArgb(198, 0, 0));
                                Picture1.Line(new System.Drawing.Point(Str_Dys - (ArwLen - 1), LinTop - 1), new System.Drawing.Point(Str_Dys - (ArwLen - 1), LinTop + 1), Color.FromArgb(198, 0, 0));
                                Picture1.Line(new System.Drawing.Point(Str_Dys - (ArwLen - 2), LinTop - 2), new System.Drawing.Point(Str_Dys - (ArwLen - 2), LinTop + 2), Color.FromArgb(198, 0, 0));
                                Picture1.Line(new System.Drawing.Point(Str_Dys - (ArwLen - 3), LinTop - 3), new System.Drawing.Point(Str_Dys - (ArwLen - 3), LinTop + 3), Color.FromArgb(198, 0, 0));
                                // Reads the jobnme field of actrec where recnum matches this
                                // predecessor's job value.
                                String JobNme = ZalriRix.DataAccess.MiddleMan.GetField(ConnectionOne, "actrec", "jobnme", PrdJob[fnd], "recnum");

                                // Descriptions are cached in PrdDsc. An empty entry triggers a
                                // schlin query on the numeric job, phase and task number, storing
                                // elements 1 and 2 of the first row. When no row comes back,
                                // "None" is cached, so later redraws skip the query.
                                if (PrdDsc[fnd] == null || PrdDsc[fnd].Length == 0)
                                {
                                    PRDjobNum = MBString.Str_Num_Val(PrdJob[fnd]).ToString();
                                    PRDphsNum = MBString.Str_Num_Val(PrdPhs[fnd]).ToString();
                                    SqlTxt = "select tsknme,ntetxt from schlin where recnum = " + PRDjobNum + " and phsnum = " + PRDphsNum + " and tsknum = " + PrdNum[fnd].ToString();
                                    String[] RdVals = new String[3];
                                    RowData PrdRows = MiddleMan_Extensions.ReadData(ConnectionOne, SqlTxt, _skipJobSecurity, false);
                                    List<String> PrdFlds = PrdRows.GetFieldData();
                                    if (PrdFlds.Count > 0)
                                    {
                                        RdVals = MBString.ConvertToStringArray(PrdFlds[0]);
                                        PrdDsc[fnd] = RdVals[1];
                                        PrdNte[fnd] = RdVals[2];
                                        PrdTemp = PrdDsc[fnd];
                                    }
                                    else
                                    {
                                        PrdDsc[fnd] = "None";
                                        PrdTemp = PrdDsc[fnd];
                                    }
                                }
                                else
                                {
                                    // On the cached path the phase keeps its raw text from PrdPhs.
                                    PrdTemp = PrdDsc[fnd];
                                    PRDphsNum = PrdPhs[fnd];
                                }
                                // A phase whose numeric value is 0 is blanked, which drops the
                                // phase line from the box.
                                if (MBString.Str_Num_Val(PRDphsNum) == 0) { PRDphsNum = ""; }
                                // The box width comes from the longest of job name, phase and
                                // description at 6.5 pixels per character. For example, 10
                                // characters at dpiFactor 1 give NrmLen 65, so the text starts 65
                                // + 24 pixels left of the arrow start.
                                LabLenX = JobNme.Length;
                                LabLen = PRDphsNum.Length;
                                TxtLen = PrdTemp.Length;
                                if (LabLenX > LabLen) { LabLen = LabLenX; }
                                if (LabLen > TxtLen) { TxtLen = LabLen; }
                                NrmLen = (int)((double)(TxtLen * 6.5) * GlobalConstants.dpiFactor);
                                Picture1.CurrentX = (Str_Dys - NrmLen - (int)(24 * GlobalConstants.dpiFactor));
                                XPst = Picture1.CurrentX;
                                Picture1.CurrentY = TskTop + 1;
                                YPst = Picture1.CurrentY;
                                // Prints the job name, then the phase (when present) 14 scaled
                                // pixels lower, then the description 14 pixels below the last
                                // line.
                                Picture1.Print(System.Drawing.Color.Transparent, System.Drawing.Color.Black, JobNme);
                                if (PRDphsNum.Length > 0)
                                {
                                    Picture1.CurrentX = XPst;
                                    Picture1.CurrentY = YPst + (int)(14 * GlobalConstants.dpiFactor);
                                    YPst = Picture1.CurrentY;
                                    Picture1.Print(System.Drawing.Color.Transparent, System.Drawing.Color.Black, PRDphsNum);
                                    HasPhs = -1;
                                }
                                Picture1.CurrentX = XPst;
                                Picture1.CurrentY = YPst + (int)(14 * GlobalConstants.dpiFactor);
                                Picture1.Print(System.Drawing.Color.Transparent, System.Drawing.Color.Black, PrdTemp);
                                Picture1.DrawWidth = 1;
                                Picture1.FillStyle = 1;
                                // A three-line box is 44 pixels tall and starts one line back up
                                // at the job name. A two-line box is 30 pixels tall.
                                if (HasPhs != 0)
                                {
                                    YPst = YPst - (int)(14 * GlobalConstants.dpiFactor);
                                    WrkLen = (int)(44 * GlobalConstants.dpiFactor);
                                    HasPhs = 0;
                                }
                                else
                                {
                                    WrkLen = (int)(30 * GlobalConstants.dpiFactor);
                                }

                                // The box reaches 28 pixels left of the text to hold the detail
                                // button placed at XPst - 24.
                                Picture1.Rectangle(new System.Drawing.Point(XPst - (int)(28 * GlobalConstants.dpiFactor), YPst), new System.Drawing.Point(XPst + NrmLen, YPst + WrkLen), Color.FromArgb(198, 0, 0), 3);
                                // Both button arrays grow to BtnOpn + 1, so index BtnOpn exists.
                                // Btn_Dtl is only enlarged, never shrunk. Each new button copies
                                // its size, style and image from Btn_Dtl[0] and is centred
                                // vertically on the box.
                                if (FrmSze == 0)
                                {
                                    BtnOpn++;
                                    System.Array.Resize<String>(ref BtnJob, BtnOpn + 1);
                                    System.Array.Resize<String>(ref BtnPhs, BtnOpn + 1);
                                    if (BtnOpn > Btn_Dtl.Length - 1)
                                    {
                                        System.Array.Resize<Button>(ref Btn_Dtl, BtnOpn + 1);
                                    }
                                    Btn_Dtl[BtnOpn] = new System.Windows.Forms.Button();
                                    Btn_Dtl[BtnOpn].SetBounds(XPst - (int)(24 * GlobalConstants.dpiFactor), YPst + WrkLen / 2 - Btn_Dtl[0].Height / 2, Btn_Dtl[0].Width, Btn_Dtl[0].Height, System.Windows.Forms.BoundsSpecified.All);
                                    Btn_Dtl[BtnOpn].UseVisualStyleBackColor = Btn_Dtl[0].UseVisualStyleBackColor;
                                    Btn_Dtl[BtnOpn].Image = Btn_Dtl[0].Image;
                                    Btn_Dtl[BtnOpn].Parent = Picture1;
                                    Btn_Dtl[BtnOpn].BringToFront();
                                    Btn_Dtl[BtnOpn].Visible = true;
                                    Btn_Dtl[BtnOpn].Click += new System.EventHandler(Btn_Dtl_Click);
                                    ToolTip1.SetToolTip(Btn_Dtl[BtnOpn], "Display detail screen");
                                }

                                // A job value that already contains a space is stored as is.
                                // Otherwise the job name is appended after a space.
                                if (PrdJob[fnd].IndexOf(' ') >= 0)
                                {
                                    BtnJob[BtnOpn] = PrdJob[fnd];
                                }
                                else
                                {
                                    BtnJob[BtnOpn] = PrdJob[fnd] + " " + JobNme;
                                }
                                BtnPhs[BtnOpn] = PrdPhs[fnd];
                            }
                            // Searches again from the next index, so every matching predecessor
                            // record is visited in order.
                            fnd = MBNumber.Sch_Num_Dbl(fnd + 1, TskNum, TskNmb, TskNum.GetUpperBound(0));

                        }
                    }
                }
            }
        }

        /// <summary>
        /// When chk_float is checked and the task has positive float, draws a green line at the
        /// bar's bottom edge. It runs from just past the bar's right edge to the task's late-finish
        /// column, with an arrowhead at the far end. Flt and LteFnn are passed back by ref.
        /// </summary>
        private void GoSub_PrtGntFlt(Int32 FstDay, Int32 PctWdt, int TskTop, int TskLnm, int TskFln, Int32 RgtPst, ref int LteFnn, ref int Flt)
        {
            if (chk_float.CheckState == CheckState.Checked && TskFln > 0)
            {
                int pad = 3;
                Picture1.DrawWidth = 1;
                Picture1.DrawStyle = 2;

                // Example: late end 110, FstDay 100 and SlcSze 20 give Flt = 11 * 20 = 220,
                // clamped to 0 to PctWdt.
                LteFnn = LteEnd[TskLnm];
                Flt = LteFnn - FstDay + 1;
                Flt = Flt * SlcSze;
                if (Flt < 0) { Flt = 0; }
                if (Flt > PctWdt) { Flt = PctWdt; }

                // Tasks beginning past the window have RgtPst equal to PctWdt, so they get no
                // float line.
                if (RgtPst < PctWdt && Flt > 0)
                {
                    Picture1.Line(new System.Drawing.Point(RgtPst + 2, TskTop + taskBarHeight),
                                  new System.Drawing.Point(Flt, TskTop + taskBarHeight), Color.Green);

                    Picture1.DrawStyle = 0;

                    //draw the little v shapes at the end of the float bar
                    for (int arrowLineInd = TskTop + taskBarHeight - pad; arrowLineInd <= TskTop + taskBarHeight + pad; arrowLineInd++)
                    {
                        // Each pass draws from three pixels left of the tip to the tip, once for
                        // every y within pad of the bar bottom. Together the passes fill a
                        // seven-row arrowhead.
                        Picture1.Line(new System.Drawing.Point(Flt - 3, arrowLineInd), new System.Drawing.Point(Flt, TskTop + taskBarHeight), Color.Green);
                    }
                    // Extends the shaft four pixels into the arrowhead so that the two join.
                    Picture1.Line(new System.Drawing.Point(Flt - 4, TskTop + taskBarHeight), new System.Drawing.Point(Flt, TskTop + taskBarHeight), Color.Green);
                    Picture1.DrawWidth = 1;
                }

                // Resets to width 1 and DrawStyle 0, whether or not anything was drawn, so that
                // later drawing calls start from those settings.
                Picture1.DrawWidth = 1;
                Picture1.DrawStyle = 0;
            }
        }
    }
}
