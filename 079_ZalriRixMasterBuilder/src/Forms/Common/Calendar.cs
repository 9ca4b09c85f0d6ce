/*
 * Draws a month-view calendar as a 7-column by 6-row grid on the CalDay picture box, marks working
 * and off days, highlights dates that have appointments, and lets the user move the selected date
 * with toolbar buttons, keys, clicks or the date box. CalDte holds the selected date as text.
 * Every navigation path saves the old value in CurDay and then calls Dsp_Mth, which redraws the
 * whole month when the month or year differs from LstMth/LstYer, and otherwise only moves the blue
 * selection box. Setting LstMth to 0 forces a full redraw after data or size changes. When
 * GlobalConstants.PckLst is nonzero the form works as a multi-date picker: ChkDte collects
 * comma-terminated dates, check marks are drawn for them, and Insert Selected Dates returns them
 * sorted through GlobalConstants.CmpCal.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.StringUtilities;
using NorveTor.SQL ;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.BusinessLogic;
using System.Drawing.Drawing2D;
using ZalriRix.MasterBuilder.CodePort.Controls;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    /// <summary>
    /// A single form class with a lazily created shared default instance (DefInstance). It is used
    /// either to pick one date or, in pick-list mode, several.
    /// </summary>
    class Calendar : VbxForm
    {

        #region Declarations
        /// <summary>
        /// Zero-based grid cell index of the date last boxed by Dsp_Mth, stored as text (DayNum +
        /// FrtDay - 2). The partial redraw parses it to find the box to erase.
        /// </summary>
        private string LstDay = string.Empty;
        /// <summary>
        /// The currently selected date as text. It is the date every click, key and toolbar action
        /// moves, and the one returned on close.
        /// </summary>
        private string CalDte = string.Empty;
        /// <summary>
        /// The previously selected date. Dsp_Mth uses it to find the column of the old selection
        /// box it must erase during a partial redraw.
        /// </summary>
        private string CurDay = string.Empty;
        /// <summary>
        /// Month of the last full redraw. Any caller that sets it to 0 makes the next Dsp_Mth call
        /// clear and repaint the whole grid.
        /// </summary>
        private int LstMth;
        private int LstYer;
        /// <summary>
        /// First day of the displayed month, as set by Dsp_Mth. CalDay_Click reads it to find the
        /// weekday offset, so it is only meaningful after Dsp_Mth has run.
        /// </summary>
        private string FstDay = string.Empty;
        /// <summary>
        /// Button and cell index captured in CalDay_MouseDown. The Click and DoubleClick handlers
        /// that fire afterwards read them, because those events carry no coordinates.
        /// </summary>
        private MouseButtons MseBtn;
        /// <summary>
        /// Passed by reference to FormManager.Frm_Frm_Lod when the form loads.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Pick-list dates, each followed by a comma, e.g. "d1,d2,". The removal code cuts 11
        /// characters per entry, so each date text is expected to be 10 characters long.
        /// </summary>
        private string ChkDte = string.Empty;
        private int MseDay;
        /// <summary>
        /// True only while InitializeComponent runs, so that Calendar_Resize ignores resize events
        /// raised during construction.
        /// </summary>
        private bool isInitializingComponent;
        static Calendar m_vb6FormDefInstance;
        /// <summary>
        /// Set by the DefInstance getter around its own constructor call, so the constructor knows
        /// to register itself as the default instance.
        /// </summary>
        static bool m_InitializingDefInstance;
        private string formBasicCaption = string.Empty;
        #endregion

        #region Functions
        /// <summary>
        /// Toggles the stored work status for one date in calend. A value of 1 becomes 2 and a
        /// value of 2 becomes 1. A missing row is inserted with status 2. Any other stored number
        /// is left unchanged. Prt_Cap and Prt_CapNoRead treat 2 as the reverse of the day's normal
        /// state, so each call flips how that day is shown.
        /// </summary>
        public void Chg_Wrk(Connection connection, string CurDay)
        {
            int WrkSts = 0;
            string Wsts = string.Empty;
            Wsts = MiddleMan.GetField(connection, "calend", "wrksts", CurDay, "caldte");
            if ((Wsts != ""))
            {
                // The field text comes back tab-delimited; only its first piece is converted to
                // the status number.
                WrkSts = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Wsts, "\t"));
                if (WrkSts != 1)
                {
                    if (WrkSts == 2)
                    {
                        try
                        {
                            // Each write runs in its own transaction and is committed at once. SQL
                            // errors are shown to the user and swallowed, so the caller redraws
                            // either way.
                            using (Transaction tranaction = connection.BeginTransaction())
                            {
                                var result = MiddleMan.IsUpdatedField(tranaction, "calend", "wrksts", "1", CurDay, "caldte", false);
                                tranaction.Commit();
                            }
                        }
                        catch (SQLException sqlException)
                        {
                            MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                        }
                    }
                }
                else
                {
                    try
                    {
                        using (Transaction tranaction = connection.BeginTransaction())
                        {
                            var result = MiddleMan.IsUpdatedField(tranaction, "calend", "wrksts", "2", CurDay, "caldte", false);
                            tranaction.Commit();
                        }
                    }
                    catch (SQLException sqlException)
                    {
                        MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                    }
                }
            }
            else
            {
                // No calend row exists for this date yet, so a new one is created already in the
                // flipped state 2 with an empty note.
                List<RecordDataInfo> recordDataInfo = new List<RecordDataInfo>();
                recordDataInfo.Add(new RecordDataInfo("caldte", CurDay));
                recordDataInfo.Add(new RecordDataInfo("wrksts", "2"));
                recordDataInfo.Add(new RecordDataInfo("ntetxt", ""));
                try
                {
                    using (Transaction tranaction = connection.BeginTransaction())
                    {
                        string parentALLFKey = string.Empty;
                        MiddleMan.AddNewParentRecord(tranaction, "calend", recordDataInfo, out parentALLFKey);
                        tranaction.Commit();
                    }
                }
                catch (SQLException sqlException)
                {
                    MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                }
            }
        }

        /// <summary>
        /// Sorts ChkDte in place by comparing adjacent entries as text, and returns it. After a
        /// swap it steps back so the previous pair is checked again; this is a gnome sort. Example:
        /// "B,C,A," leaves c=2 alone, swaps at c=3 to "B,A,C,", steps back to c=2 and swaps to
        /// "A,B,C,". The order is chronological only when the date text sorts that way.
        /// </summary>
        private string Sort_Dates()
        {
            string Sort_DatesRet = default;
            string a = string.Empty;
            string b = string.Empty;
            // The comma count equals the entry count because every entry, including the last, ends
            // with a comma.
            for (int c = 2; c <= MBString.Str_Ins_Cnt(ChkDte, ","); c++)
            {
                b = MBString.Str_Mid_Str(c, ChkDte, ",");
                a = MBString.Str_Mid_Str(c - 1, ChkDte, ",");
                if (string.Compare(b, a) < 0)
                {
                    ChkDte = MBString.Str_Mid_Rpc(c - 1, ChkDte, b, ",");
                    ChkDte = MBString.Str_Mid_Rpc(c, ChkDte, a, ",");
                    // Stepping back 2 combined with the loop's c++ re-tests pair (c-2, c-1). At c
                    // == 2 there is no earlier pair, so the loop simply moves on.
                    if (c > 2)
                    {
                        c -= 2;
                    }
                }
            }
            Sort_DatesRet = ChkDte;
            return Sort_DatesRet;
        }

        /// <summary>
        /// Dispatches the command toolbar buttons wired in ConfigureToolBar by their Name to the
        /// matching menu handlers.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnInsertDates":
                    Mnu_Pick_Click(Mnu_Pick, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Apt_Click(Mnu_Apt, eventArgs);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Maps the data toolbar buttons onto the keyboard handler using Keys codes: 33 PageUp for
        /// the previous month, 37 Left for the previous day, 39 Right for the next day and 34
        /// PageDown for the next month.
        /// </summary>
        private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
        {
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnPreviousPage":
                    CalDay_KeyDown(33, 0);
                    break;
                case "btnPrevious":
                    CalDay_KeyDown(37, 0);
                    break;
                case "btnToday":
                    // CurDay must hold the old date before CalDte changes, or Dsp_Mth cannot erase
                    // the old selection box.
                    CurDay = CalDte;
                    CalDte = MBDate.CurDte();
                    Dsp_Mth();
                    FormManager.Frm_Set_Fcs(CalDay);
                    break;
                case "btnNext":
                    CalDay_KeyDown(39, 0);
                    break;
                case "btnNextPage":
                    CalDay_KeyDown(34, 0);
                    break;
                default:
                    break;
            }
            FormManager.Frm_Set_Fcs(CalDay);
        }
        /// <summary>
        /// In pick-list mode, clicking a weekday header toggles every date in that column for the
        /// displayed month. Array.IndexOf gives the column 1..7. Subtracting FrtDay finds that
        /// weekday in the first week, which can fall in the previous month. Example: the month
        /// starts on Wednesday (FrtDay 4) and Monday (2) is clicked, so the start is the 1st minus
        /// 2 days; adding 0..5 weeks and keeping only same-month dates gives the 6th, 13th, 20th
        /// and 27th.
        /// </summary>
        public void butDay_Click(object eventSender, EventArgs eventArgs)
        {
            int Cnt = default;
            int TmpMonth = default;
            string TmpDay = string.Empty;
            string ThsDay = string.Empty;
            int FrtDay = default;
            if (GlobalConstants.PckLst != 0)
            {
                FstDay = MBDate.SetToFirstOfTheMonth(CalDte);
                FrtDay = (int)MBDate.Parse(FstDay).DayOfWeek + 1;
                ThsDay = MBDate.AddDays(FstDay, Array.IndexOf(ButDay, eventSender) - FrtDay);
                TmpMonth = MBDate.Parse(CalDte).Month;
                for (int r = 0; r <= 5; r++)
                {
                    TmpDay = MBDate.AddDays(ThsDay, 7 * r);
                    if (MBDate.Parse(TmpDay).Month == TmpMonth)
                    {
                        if (ChkDte.IndexOf(TmpDay + ",") >= 0)
                        {
                            Cnt = ChkDte.IndexOf(TmpDay + ",") + 1;
                            // Removes the matched entry and its comma: 10 characters of date plus
                            // 1 comma starting at IndexOf.
                            ChkDte = ChkDte.Substring(0, Math.Min(ChkDte.Length, (Cnt - 1))) + ChkDte.Substring(Cnt + 10);
                        }
                        else
                        {
                            ChkDte = ChkDte + TmpDay + ",";
                        }
                    }
                }
            }
            // A full redraw is needed because check marks can change in several cells at once.
            LstMth = 0;
            Dsp_Mth();
            FormManager.Frm_Set_Fcs(CalDay);
        }

        /// <summary>
        /// Turns the cell captured in MouseDown into a date. Cell index MseDay minus FrtDay plus 1
        /// is the day offset from the 1st. Example: a 464x198 grid clicked at (140,70) gives MseDay
        /// 16; with the month starting on Wednesday (FrtDay 4) the offset is 13, so the 14th. A
        /// right click toggles that date's work status when the subscription is active and the user
        /// has save rights. A left click only selects the date.
        /// </summary>
        private void CalDay_Click(Object eventSender, EventArgs eventArgs)
        {
            string Cdt = string.Empty;
            int FrtDay = default;
            string ThsDay = string.Empty;
            CurDay = CalDte;
            ThsDay = MBDate.SetToFirstOfTheMonth(CalDte);
            // FrtDay comes from the FstDay field, which Dsp_Mth set when the current month was
            // drawn, not from the ThsDay computed just above.
            FrtDay = (int)MBDate.Parse(FstDay).DayOfWeek + 1;
            if (MseBtn == System.Windows.Forms.MouseButtons.Right)
            {
                if (GlobalConstants.IsExpiredSubscription)
                {
                    int rtnValue = 0;
                    MessageStrings.Std_Msg(35, ref rtnValue, "");
                }
                else if (GlobalConstants.PmSave != 0 || Security.IsCurrentUserSupervisor)
                {
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Cdt = MBDate.AddDays(ThsDay, MseDay - FrtDay + 1);
                        Chg_Wrk(connection, Cdt);
                        // Forcing a full redraw repaints the "Off" label of the changed day.
                        LstMth = 0;
                        if (CalDte != Cdt)
                        {
                            CalDte = Cdt;
                            Dsp_Mth();
                        }
                        else
                            Dsp_Mth();
                    }
                }
                else
                    MBMessageBox.mbMsgBox("You have not been granted rights to save changes.");
            }
            else
            {
                CalDte = MBDate.AddDays(ThsDay, MseDay - FrtDay + 1);
                Dsp_Mth();
            }
        }

        /// <summary>
        /// A left double-click either toggles the selected date in the pick list or, outside pick
        /// mode, returns it through CmpCal and CldPst and closes the form. Click fires first, so
        /// CalDte already holds the double-clicked cell's date.
        /// </summary>
        private void CalDay_DoubleClick(Object eventSender, EventArgs eventArgs)
        {
            int Cnt = default;
            if (MseBtn == System.Windows.Forms.MouseButtons.Left)
            {
                if (GlobalConstants.PckLst != 0)
                {
                    if (ChkDte.IndexOf(CalDte) >= 0)
                    {
                        Cnt = ChkDte.IndexOf(CalDte) + 1;
                        ChkDte = ChkDte.Substring(0, Math.Min(ChkDte.Length, (Cnt - 1))) + ChkDte.Substring(Cnt + 10);
                    }
                    else
                    {
                        ChkDte = ChkDte + CalDte + ",";
                    }
                    Dsp_Mth();
                }
                else
                {
                    GlobalConstants.CmpCal = CalDte;
                    GlobalConstants.CldPst = CalDte;
                    Close();
                }
            }
        }

        /// <summary>
        /// Not bound to a KeyDown event here; the toolbar and menu code call it with Keys codes as
        /// ints. Each move saves CurDay before changing CalDte so that the partial redraw can erase
        /// the old box. Arrow keys move by a day or a week, and page keys move by a month.
        /// </summary>
        private void CalDay_KeyDown(int KeyCode, int Shift)
        {
            object IRtn = null;
            string TDate = string.Empty;
            switch (KeyCode)
            {
                case (int)Keys.Enter:
                    CalDay_DoubleClick(CalDay, new System.EventArgs());
                    break;
                case (int)Keys.Escape:
                    IRtn = 0;
                    Mnu_Exit_Click(Mnu_Exit, new System.EventArgs());
                    break;
                case (int)Keys.PageUp:
                    CurDay = CalDte;
                    CalDte = MBDate.AddMonths(CalDte, -1);
                    Dsp_Mth();
                    break;
                case (int)Keys.PageDown:
                    CurDay = CalDte;
                    CalDte = MBDate.AddMonths(CalDte, 1);
                    Dsp_Mth();
                    break;
                case (int)Keys.Left:
                    CurDay = CalDte;
                    CalDte = MBDate.AddDays(CalDte, -1);
                    Dsp_Mth();
                    break;
                case (int)Keys.Up:
                    CurDay = CalDte;
                    CalDte = MBDate.AddDays(CalDte, -7);
                    Dsp_Mth();
                    break;
                case (int)Keys.Right:
                    CurDay = CalDte;
                    CalDte = MBDate.AddDays(CalDte, 1);
                    Dsp_Mth();
                    break;
                case (int)Keys.Down:
                    CurDay = CalDte;
                    CalDte = MBDate.AddDays(CalDte, 7);
                    Dsp_Mth();
                    break;
                case (int)Keys.End:
                case (int)Keys.Home:
                case (int)Keys.F1:
                    break;
            }
        }
        /// <summary>
        /// Records which button was pressed and which cell lies under the pointer, using integer
        /// division by the cell size. Example: in a 464x198 grid, cells are 66x33, so (140,70)
        /// gives column 2, row 2 and cell 2 + 2*7 = 16.
        /// </summary>
        private void CalDay_MouseDown(Object eventSender, MouseEventArgs eventArgs)
        {
            MouseButtons button = eventArgs.Button;
            int X = eventArgs.X;
            int Y = eventArgs.Y;
            int NtyPnl = Y / (CalDay.Height / 6);
            int NtyDay = X / (CalDay.Width / 7);
            MseBtn = button;
            MseDay = NtyDay + NtyPnl * 7;
        }
        /// <summary>
        /// Draws the check image from Picture1 in 1-based cell DayNum, centred horizontally and set
        /// one third of the image height above the cell's middle. Example with 66x33 cells, a 16x16
        /// image and DayNum 17: column 2, row 2, so left = 132+33-8 = 157 and top = 66+16-5 = 77.
        /// </summary>
        public void Drw_Chk(int DayNum)
        {
            int Wid = default;
            int Hgt = default;
            int LftPos = default;
            int TopPos = default;
            Wid = CalDay.Width / 7;
            Hgt = CalDay.Height / 6;
            LftPos = Wid * ((DayNum - 1) % 7) + Wid / 2 - Picture1.Width / 2;
            TopPos = Hgt * (((DayNum - 1)) / 7) + Hgt / 2 - Picture1.Height / 3;
            CalDay.PaintPicture(Picture1.Image, LftPos, TopPos);
        }

        /// <summary>
        /// Redraws the grid lines. The vertical lines sit one pixel left of header buttons 2..7, so
        /// the columns stay aligned with the buttons after ResizeControls. The five horizontal
        /// lines split the height into six rows.
        /// </summary>
        public void Drw_Lns()
        {
            int LftPos = default;
            int Cnt = default;
            CalDay.DrawWidth = 1;
            // The minimized check reads the shared default instance's window state, not this
            // object's.
            if (DefInstance.WindowState != System.Windows.Forms.FormWindowState.Minimized)
            {
                for (LftPos = 1; LftPos <= 6; LftPos++)
                {
                    CalDay.Line(new Point(ButDay[LftPos + 1].Left - 1, 0), new Point(ButDay[LftPos + 1].Left - 1, CalDay.Height));
                }
                for (Cnt = 1; Cnt <= 5; Cnt++)
                {
                    CalDay.Line(new Point(0, Cnt * (CalDay.Height / 6)), new Point(CalDay.Width, Cnt * (CalDay.Height / 6)));
                }
            }
        }
        /// <summary>
        /// Before the first draw, grants PmSave when any of the current user's groups in grplst has
        /// pmsave "Y". ~PmSave is 0 only when PmSave is already -1, so the lookup is skipped once
        /// the right has been granted.
        /// </summary>
        private void Calendar_Load(Object eventSender, EventArgs eventArgs)
        {
            string Scf = string.Empty;
            string cntbok = string.Empty;
            object buffer = null;
            if (~GlobalConstants.PmSave != 0)
            {
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    cntbok = MiddleMan.GetField(connection, "usrlst", "group1,group2,group3,group4,group5", MBString.Str_Pad_Wrd(GlobalConstants.CurUsr.ToUpper(), 128, false), "usrnme");
                    // The loop ends only when cntbok becomes empty or a group grants the right.
                    // Each pass takes the next comma-separated group number out of cntbok through
                    // the ref parameter.
                    while (cntbok.Length > 0)
                    {
                        buffer = MiddleMan.GetField(connection, "grplst", "pmsave", MBString.Str_Nxt_Str(1, ref cntbok, ","), "recnum");
                        if (Convert.ToString(buffer) == "Y")
                        {
                            GlobalConstants.PmSave = -1;
                            break;
                        }
                    }
                }
            }
            Scf = "mscfld";
            // Starts on today. The first actual drawing happens later, when Calendar_Shown calls
            // ResizeControls.
            CalDte = MBDate.CurDte();
            formBasicCaption = this.Text;

            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, Scf, this);
            Mnu_Saturday.Checked = GlobalConstants.SatWrk != 0;
            Mnu_Sunday.Checked = GlobalConstants.SunWrk != 0;
            StatusBar1.Items[0].Text =
                "Click right mouse button to change day to Work or Off. Double click to import date.";
        }
        /// <summary>
        /// Puts the date box in the data toolbar, keeps only the Notes command and inserts Insert
        /// Dates before it, then routes every ToolStripButton click to Btn_Dta_Click or
        /// Btn_Cmd_Click. Calendar_Shown later removes btnInsertDates outside pick mode.
        /// </summary>
        private void ConfigureToolBar()
        {
            //Configure the "Data" toolbar
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowCalendarDataControl(Text1[0]);

            //Configure the "Commands" toolbar
            mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnNotes" });
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.InsertDates, 
                "btnNotes",
                MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.SetCommandButtonToolTip("btnNotes", "Enter appointments for the selected date");

            //Wire up the controls in the toolbars.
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
                }
            }
        }

        /// <summary>
        /// Renders the month for CalDte. When the month or year differs from the last full draw, it
        /// clears the canvas, loads the month's calnte dates, prints every day with its work label
        /// and appointment styling, and boxes the selection. Otherwise it erases the old box at
        /// CurDay/LstDay, refreshes the check mark and caption of the new cell, and boxes CalDte.
        /// In both paths it updates the date box and the toolbar notes image.
        /// </summary>
        public void Dsp_Mth()
        {
            int X = default;
            int LftPos = default;
            int AptDay = default;
            int TopPs = default;
            int CelNum = default;
            string ThsDay = string.Empty;
            int WrkMth = default;
            int DayNum = default;
            int MonNum = default;
            int YerNum = default;
            string[] AptDays = null;
            int FrtDay = default;
            string[] Apts = null;
            int DteCnt = 0;
            string CalDay_Record = "caldte";
            if (DefInstance.WindowState != System.Windows.Forms.FormWindowState.Minimized)
            {
                // Dsp_Btn opens its own connection and runs on every call, so the notes image
                // follows the selected date even without a full redraw.
                Dsp_Btn(CalDte);
                FstDay = MBDate.SetToFirstOfTheMonth(CalDte);
                // DayOfWeek is 0 for Sunday, so adding 1 gives the 1-based header column of the
                // 1st, matching ButDay[1] = Sunday.
                FrtDay = (int)MBDate.Parse(FstDay).DayOfWeek + 1;
                MonNum = MBDate.GetMonthValue(CalDte);
                DayNum = MBDate.GetDayValue(CalDte);
                YerNum = MBDate.GetYearValue(CalDte);
                if (MonNum != LstMth || YerNum != LstYer)
                {
                    CalDay.Cls();
                    Drw_Lns();
                    // One query fetches every appointment date in the month, so the 37-cell loop
                    // can mark appointment days without a query per cell.
                    string Select_Statement = $"SELECT {CalDay_Record} FROM calnte WHERE " +
                                              $"caldte BETWEEN #{MBDate.GetFirstDayOfMonth(CalDte)}# AND " +
                                              $"#{MBDate.GetLastDayOfMonth(CalDte)}#";
                    RowData Rows = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database,
                        Select_Statement);
                    var data = Rows.GetFieldData();
                    foreach (string g in data)
                    {
                        Apts = MBString.ConvertToStringArray(g);
                        ++DteCnt;
                        // AptDays is 1-based with slot 0 unused, matching HitDay's loop from 1. It
                        // stays null when no rows are returned, which is why HitDay is called only
                        // when DteCnt > 0.
                        Array.Resize(ref AptDays, DteCnt + 1);
                        AptDays[DteCnt] = Apts[1];
                    }
                    // Cells 0..36 cover the leading blank cells plus up to 31 days. Cells before
                    // FrtDay - 1 belong to no date and are skipped. Example: FrtDay 4 means the
                    // 1st is in cell 3.
                    for (TopPs = 0; TopPs <= 36; TopPs++)
                    {
                        if (TopPs >= FrtDay - 1)
                        {
                            ThsDay = MBDate.AddDays(FstDay, TopPs - FrtDay + 1);
                            WrkMth = MBDate.GetMonthValue(ThsDay);
                            if (WrkMth == MonNum)
                            {
                                if (GlobalConstants.PckLst != 0)
                                {
                                    if (ChkDte.IndexOf(ThsDay) >= 0)
                                    {
                                        Drw_Chk(TopPs + 1);
                                    }
                                    else
                                    {
                                        Rmv_Chk(TopPs + 1);
                                    }
                                }
                                if (DteCnt > 0)
                                {
                                    Prt_CapNoRead(TopPs, ThsDay, HitDay(AptDays, ThsDay));
                                }
                                else
                                {
                                    Prt_CapNoRead(TopPs, ThsDay, false);
                                }
                            }
                            else
                            {
                                // Days that roll into the next month get no caption, and their
                                // check area is cleared.
                                Rmv_Chk(TopPs + 1);
                            }
                        }
                    }
                    CalDay.DrawWidth = 4;
                    X = ButDay[(int)MBDate.Parse(CalDte).DayOfWeek + 1].Left + 2;
                    // The row of the selection is the integer quotient of its zero-based cell
                    // index by 7. Example: the 14th with FrtDay 4 is cell 16, which is row 2.
                    if (Math.Floor((double)((DayNum + FrtDay - 2) / 7)) > 0)
                    {
                        TopPs = (int)Math.Floor(CalDay.Height / new decimal(6)) * (int)Math.Floor((double)((DayNum + FrtDay - 2) / 7)) + 3;
                    }
                    else
                    {
                        TopPs = 1;
                    }
                    LftPos = X + ButDay[(int)MBDate.Parse(CalDte).DayOfWeek + 1].Width - 6;
                    AptDay = 0;
                    AptDay = (int)Math.Floor((double)((DayNum + FrtDay - 2) / 7));
                    // Bottom edge of the box for each row, with 33-pixel rows in a 198-high grid.
                    // Row 0 spans 1..31. Row 2 spans 69..97 (33*2+3 to 69+33-5). Row 5 stops at
                    // 195 (168+33-6) so the box stays inside the canvas.
                    switch (AptDay)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            AptDay = TopPs + (int)Math.Floor(CalDay.Height / new decimal(6)) - 5;
                            break;
                        case 5:
                            AptDay = TopPs + (int)Math.Floor(CalDay.Height / new decimal(6)) - 6;
                            break;
                        case 0:
                            AptDay = (int)Math.Floor(CalDay.Height / new decimal(6)) - 2;
                            break;
                    }
                    CalDay.Line(new Point(X, TopPs), new Point(LftPos, AptDay), Color.Blue,
                        VbxRectangleFlag.B);
                    LstDay = ((DayNum + FrtDay - 2)).ToString();
                    CalDay.DrawWidth = 1;
                }
                else
                {
                    // CurDay is empty when no navigation has happened yet; the current date is
                    // used then, so the erase step still has a column.
                    if (CurDay == "")
                    {
                        CurDay = CalDte;
                    }
                    CalDay.DrawWidth = 4;
                    // The erase uses CurDay's weekday column and the stored LstDay row, and draws
                    // in the background colour over the old blue box.
                    X = ButDay[(int)MBDate.Parse(CurDay).DayOfWeek + 1].Left + 2;
                    if (Math.Floor(double.Parse(LstDay) / 7d) > 0)
                    {
                        TopPs = (int)Math.Floor(CalDay.Height / new decimal(6)) * (int)Math.Floor(double.Parse(LstDay) / 7d) + 3;
                    }
                    else
                    {
                        TopPs = 1;
                    }
                    LftPos = X + ButDay[(int)MBDate.Parse(CurDay).DayOfWeek + 1].Width - 6;
                    AptDay = 0;
                    AptDay = (int)Math.Floor(double.Parse(LstDay) / 7d);
                    switch (AptDay)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            AptDay = TopPs + (int)Math.Floor(CalDay.Height / new decimal(6)) - 5;
                            break;
                        case 5:
                            AptDay = TopPs + (int)Math.Floor(CalDay.Height / new decimal(6)) - 6;
                            break;
                        case 0:
                            AptDay = (int)Math.Floor(CalDay.Height / new decimal(6)) - 2;
                            break;
                    }
                    CalDay.Line(new Point(X, TopPs), new Point(LftPos, AptDay), CalDay.BackColor,
                        VbxRectangleFlag.B);
                    // 1-based cell number of the new date, the numbering Drw_Chk and Rmv_Chk
                    // expect; Prt_Cap receives the zero-based index CelNum - 1.
                    CelNum = MBDate.GetDayValue(CalDte) + FrtDay - 1;
                    if (GlobalConstants.PckLst != 0)
                    {
                        if (ChkDte.IndexOf(CalDte) >= 0)
                        {
                            Drw_Chk(CelNum);
                        }
                        else
                        {
                            Rmv_Chk(CelNum);
                            CalDay.DrawWidth = 4;
                        }
                    }
                    // LstDay is updated before the new box is drawn, so the next partial redraw
                    // knows which row to erase.
                    LstDay = ((DayNum + FrtDay - 2)).ToString();
                    X = ButDay[(int)MBDate.Parse(CalDte).DayOfWeek + 1].Left + 1;
                    if (Math.Floor(double.Parse(LstDay) / 7d) > 0)
                    {
                        TopPs = (int)Math.Floor(CalDay.Height / new decimal(6)) * (int)Math.Floor(double.Parse(LstDay) / 7d) + 3;
                    }
                    else
                    {
                        TopPs = 1;
                    }
                    LftPos = X + (ButDay[(int)MBDate.Parse(CalDte).DayOfWeek + 1].Width - 5);
                    AptDay = 0;
                    AptDay = (int)Math.Floor(double.Parse(LstDay) / 7d);
                    switch (AptDay)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            AptDay = TopPs + (int)Math.Floor(CalDay.Height / new decimal(6)) - 5;
                            break;
                        case 5:
                            AptDay = TopPs + (int)Math.Floor(CalDay.Height / new decimal(6)) - 6;
                            break;
                        case 0:
                            AptDay = (int)Math.Floor(CalDay.Height / new decimal(6)) - 2;
                            break;
                    }
                    CalDay.Line(new Point(X, TopPs), new Point(LftPos, AptDay), Color.Blue,
                        VbxRectangleFlag.B);
                    CalDay.DrawWidth = 1;
                    Drw_Lns();
                    Prt_Cap(CelNum - 1, CalDte);
                }
                // Shows the spelled-out date without the part up to the first comma, and with a
                // leading zero dropped, after a single space.
                var verboseDate = MBDate.SpellOutLongDate(MBDate.Parse(CalDte));
                verboseDate = verboseDate.Substring(verboseDate.IndexOf(",") + 1).TrimStart(null);
                if (verboseDate.StartsWith("0")) { Text1[0].Text = " " + verboseDate.Substring(1); }
                else { Text1[0].Text = " " + verboseDate; }
                // Recording the drawn month and year makes the next call inside the same month
                // take the cheaper partial path.
                LstMth = MonNum;
                LstYer = YerNum;
            }
            CalDay.Refresh();
        }

        /// <summary>
        /// Linear scan of the 1-based appointment date list; returns true on the first exact text
        /// match and false when none matches. The caller must not pass a null array.
        /// </summary>
        public bool HitDay(string[] appts, string ThsDay)
        {
            bool HitDayRet = default;
            int i = 0;
            {
                for (i = 1; i <= appts.GetUpperBound(0); i++)
                {
                    if (appts[i] == ThsDay)
                    {
                        HitDayRet = true;
                        return HitDayRet;
                    }
                }
            }
            return HitDayRet;
        }

        /// <summary>
        /// Switches the toolbar notes image on when calnte has any entry for Cdt, and off
        /// otherwise.
        /// </summary>
        public void Dsp_Btn(string Cdt)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (DBFunctions.Dbs_Get_Dte(connection, "calnte", "caldte", Cdt, "caldte").Length > 0)
                {
                    mbToolBar1.SetNotesImage(true);
                }
                else
                {
                    mbToolBar1.SetNotesImage(false);
                }
            }
        }
        /// <summary>
        /// Skips resize events raised during InitializeComponent. Any exception from laying out or
        /// redrawing is swallowed so that resizing cannot stop the form, and the window title is
        /// recomputed for the new width.
        /// </summary>
        private void Calendar_Resize(Object eventSender, EventArgs eventArgs)
        {
            if (isInitializingComponent)
            {
                return;
            }

            try
            {
                ResizeControls();
            }
            catch
            {
            }

            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Splits CalDay's width into seven header buttons, each overlapping the previous by one
        /// pixel, and gives the last button the remainder. Example at width 464: widths of 66 with
        /// lefts 0, 65, 130 … 390, and a last width of 74. Wide buttons show full day names, and
        /// narrow ones show the short form. CalDay's height is stretched down to the status bar,
        /// and a full redraw is forced because the cell sizes changed.
        /// </summary>
        private void ResizeControls()
        {
            for (int x = 1; x <= 7; x++)
            {
                ButDay[x].Width = (int)Math.Floor(CalDay.Width / new decimal(7));
                if (x > 1) { ButDay[x].Left = ButDay[x - 1].Left + ButDay[x - 1].Width - 1; }
            }
            ButDay[7].Width = CalDay.Width - ButDay[7].Left;
            if (ButDay[1].Width > 85 * GlobalConstants.dpiFactor)
            {
                ButDay[1].Text = "Sunday";
                ButDay[2].Text = "Monday";
                ButDay[3].Text = "Tuesday";
                ButDay[4].Text = "Wednesday";
                ButDay[5].Text = "Thursday";
                ButDay[6].Text = "Friday";
                ButDay[7].Text = "Saturday";
            }
            else
            {
                ButDay[1].Text = "Sun";
                ButDay[2].Text = "Mon";
                ButDay[3].Text = "Tue";
                ButDay[4].Text = "Wed";
                ButDay[5].Text = "Thu";
                ButDay[6].Text = "Fri";
                ButDay[7].Text = "Sat";
            }
            CalDay.Height = (this.ClientRectangle.Height) - CalDay.Top - StatusBar1.Height;
            LstMth = 0;
            Dsp_Mth();
        }

        /// <summary>
        /// Clearing PckLst means the next opening of the calendar starts in single-date mode unless
        /// the caller sets it again.
        /// </summary>
        private void Calendar_Closed(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
            GlobalConstants.PckLst = 0;
        }

        /// <summary>
        /// Hands the selected date's calnte query, title, edit flag and parent key to the shared
        /// grid form through globals, then redraws on return to refresh the markers.
        /// </summary>
        public void Mnu_Apt_Click(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.DlgTxt = "Select calnte.caltim,calnte.endtim,calnte.apttyp,calnte.empnum,calnte.clnnum,calnte.caltxt From calnte where calnte.caldte = #" + CalDte + "#";
            GlobalConstants.DlgTtl = "Calendar Appointments";
            GlobalConstants.DlgEdt = -1;
            GlobalConstants.DlgParentFields= "calnte.caldte\t#" + CalDte + "#";
            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            Application.DoEvents();
            Dsp_Mth();
        }

        public void Mnu_AptTyp_Click(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("apttyp");
            GlobalConstants.DlgTtl = "Appointment Types";
            GlobalConstants.DlgEdt = -1;
            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }
        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            using (HelpManager helpManager = new HelpManager(GlobalConstants.HelpSystem, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }
        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            Close();
        }
        /// <summary>
        /// Returns the result through CmpCal: the sorted pick list in pick mode, otherwise the
        /// single selected date.
        /// </summary>
        public void Mnu_Pick_Click(Object eventSender, EventArgs eventArgs)
        {
            if (GlobalConstants.PckLst != 0)
            {
                GlobalConstants.CmpCal = Sort_Dates();
            }
            else
            {
                GlobalConstants.CmpCal = CalDte;
            }
            Close();
        }
        /// <summary>
        /// Toggles whether Saturdays count as off and saves the checked state as "True" or "False"
        /// text in the MscTbl row named CalendSatOff, padded to 150 characters to match the stored
        /// key. A full redraw follows because every Saturday label may change.
        /// </summary>
        public void Mnu_Saturday_Click(Object eventSender, EventArgs eventArgs)
        {
            string Where = string.Empty;
            if (Mnu_Saturday.Checked)
            {
                Mnu_Saturday.Checked = false;
                GlobalConstants.SatWrk = 0;
            }
            else
            {
                Mnu_Saturday.Checked = true;
                GlobalConstants.SatWrk = -1;
            }
            Where = "CalendSatOff";
            Where = MBString.Str_Pad_Wrd(Where, 150, false);
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction tranaction = connection.BeginTransaction())
                    {
                        var result = MiddleMan.IsUpdatedRecord(tranaction, "MscTbl", "dtalin", Mnu_Saturday.Checked.ToString(), Where, "dtanme");
                        tranaction.Commit();
                    }
                }
                catch (SQLException sqlException)
                {
                    MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                }
            }
            LstMth = 0;
            Dsp_Mth();
        }
        /// <summary>
        /// Prints a cell caption from the zero-based cell index: the day number, plus "  Off" when
        /// the day is off. On a weekend column (0 Sunday, 6 Saturday) marked off, the day is off
        /// unless its status is 2 or more. On any other day, status 2 makes it off. The appointment
        /// flag is passed in from the month query, so unlike Prt_Cap this method does not query
        /// calnte.
        /// </summary>
        public void Prt_CapNoRead(int ItmCnt, string ThsDay, bool blnHitDay)
        {
            int wrkSts = 0;
            string cntBok = string.Empty;
            int daeVal = MBDate.Parse(ThsDay).Day;
            cntBok = daeVal.ToString();
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                wrkSts = (int)MBString.Str_Num_Val(DBFunctions.Dbs_Get_Dte(connection, "calend", "wrksts", ThsDay, "caldte"));
            }
            switch (ItmCnt % 7)
            {
                case 0:
                    /*Sunday*/
                    if (Mnu_Sunday.Checked == true)
                    {
                        if (wrkSts < 2)
                        {
                            cntBok = cntBok + "  Off";
                        }
                    }
                    else if (wrkSts == 2)
                    {
                        cntBok = cntBok + "  Off";
                    }
                    break;
                case 6:
                    /*Saturday*/
                    if (Mnu_Saturday.Checked == true)
                    {
                        if (wrkSts < 2)
                        {
                            cntBok = cntBok + "  Off";
                        }
                    }
                    else if (wrkSts == 2)
                    {
                        cntBok = cntBok + "  Off";
                    }
                    break;
                default:
                    if (wrkSts == 2)
                    {
                        cntBok = cntBok + "  Off";
                    }
                    break;
            }
            // Text starts 6 pixels inside the cell's top-left corner; cell width and height come
            // from integer division of the canvas by 7 and 6.
            CalDay.CurrentX = Convert.ToInt32(CalDay.Width / 7 * (ItmCnt % 7) + 6);
            CalDay.CurrentY = Convert.ToInt32(CalDay.Height / 6 * (int)Math.Floor((double)(ItmCnt / 7)) + 6);
            if (blnHitDay)
            {
                // Appointment days are printed red and underlined; the colour and font are reset
                // afterwards so later captions print normally.
                CalDay.ForeColor = Color.Red;
                CalDay.Font = new Font(Font, FontStyle.Underline);
                CalDay.Print(cntBok);
                CalDay.ForeColor = System.Drawing.SystemColors.WindowText;
                CalDay.Font = new Font(Font, FontStyle.Regular);
            }
            else
            {
                CalDay.Print(cntBok);
            }
        }
        /// <summary>
        /// Same caption rules as Prt_CapNoRead, but it checks calnte for this one date itself. The
        /// partial redraw uses it for the newly selected cell.
        /// </summary>
        public void Prt_Cap(int ItmCnt, string ThsDay)
        {
            int wrkSts = 0;
            string cntBok = string.Empty;
            int daeVal = MBDate.Parse(ThsDay).Day;
            cntBok = daeVal.ToString();
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                wrkSts = (int)MBString.Str_Num_Val(DBFunctions.Dbs_Get_Dte(connection, "calend", "wrksts", ThsDay, "caldte"));
                switch (ItmCnt % 7)
                {
                    case 0:
                        /*Sunday*/
                        if (Mnu_Sunday.Checked == true)
                        {
                            if (wrkSts < 2)
                            {
                                cntBok = cntBok + "  Off";
                            }
                        }
                        else if (wrkSts == 2)
                        {
                            cntBok = cntBok + "  Off";
                        }
                        break;
                    case 6:
                        /*Saturday*/
                        if (Mnu_Saturday.Checked == true)
                        {
                            if (wrkSts < 2)
                            {
                                cntBok = cntBok + "  Off";
                            }
                        }
                        else if (wrkSts == 2)
                        {
                            cntBok = cntBok + "  Off";
                        }
                        break;
                    default:
                        if (wrkSts == 2)
                        {
                            cntBok = cntBok + "  Off";
                        }
                        break;
                }
                CalDay.CurrentX = Convert.ToInt32(CalDay.Width / 7 * (ItmCnt % 7) + 6);
                CalDay.CurrentY = Convert.ToInt32(CalDay.Height / 6 * (int)Math.Floor((double)(ItmCnt / 7)) + 6);
                if (DBFunctions.Dbs_Get_Dte(connection, "calnte", "caldte", ThsDay, "caldte").Length > 0)
                {
                    CalDay.ForeColor = Color.Red;
                    // The local Font captures CalDay's current font before the underline is added,
                    // so the restore keeps its original style.
                    Font Font = CalDay.Font;
                    CalDay.Font = new System.Drawing.Font(Font, Font.Style | FontStyle.Underline);
                    CalDay.Print(cntBok);
                    CalDay.ForeColor = System.Drawing.SystemColors.WindowText;
                    CalDay.Font = new Font(Font, Font.Style | FontStyle.Regular);
                }
                else
                {
                    CalDay.Print(cntBok);
                }
            }
        }

        /// <summary>
        /// Clears the check area of 1-based cell DayNum by filling it with the background colour.
        /// The fill starts 28 pixels into the cell and stops 5 pixels short of its right and bottom
        /// edges, so the cell's left strip is left untouched. Grid lines are redrawn afterwards in
        /// case the fill reached them.
        /// </summary>
        public void Rmv_Chk(int DayNum)
        {
            int X = default;
            int Y = default;
            int LftPos = default;
            int TopPos = default;
            LftPos = (int)Math.Floor(CalDay.Width / new decimal(7)) * ((DayNum - 1) % 7) + 3;
            TopPos = (int)Math.Floor(CalDay.Height / new decimal(6)) * (int)Math.Floor((double)((DayNum - 1) / 7)) + 3;
            X = LftPos + (int)Math.Floor(CalDay.Width / new decimal(7)) - 5;
            Y = TopPos + (int)Math.Floor(CalDay.Height / new decimal(6)) - 5;
            LftPos = LftPos + 25;
            CalDay.Line(new Point(LftPos, TopPos), new Point(X, Y), CalDay.BackColor,
                VbxRectangleFlag.BF);
            Drw_Lns();
        }
        /// <summary>
        /// Sunday counterpart of Mnu_Saturday_Click, stored under the MscTbl key CalendSunOff.
        /// </summary>
        public void Mnu_Sunday_Click(Object eventSender, EventArgs eventArgs)
        {
            string Where = string.Empty;
            if (Mnu_Sunday.Checked)
            {
                Mnu_Sunday.Checked = false;
                GlobalConstants.SunWrk = 0;
            }
            else
            {
                Mnu_Sunday.Checked = true;
                GlobalConstants.SunWrk = -1;
            }
            Where = "CalendSunOff";
            Where = MBString.Str_Pad_Wrd(Where, 150, false);
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction tranaction = connection.BeginTransaction())
                    {
                        var result = MiddleMan.IsUpdatedRecord(tranaction, "MscTbl", "dtalin", Mnu_Sunday.Checked.ToString(), Where, "dtanme");
                        tranaction.Commit();
                    }
                }
                catch (SQLException sqlException)
                {
                    MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                }
            }
            LstMth = 0;
            Dsp_Mth();
        }
        /// <summary>
        /// Enter jumps to the typed date. Escape closes the form, and the key is swallowed by
        /// setting Handled and a zero KeyChar.
        /// </summary>
        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int nRetValue = Convert.ToInt32(eventArgs.KeyChar);
            if (nRetValue == (int)System.Windows.Forms.Keys.Enter)
            {
                GotoTBoxDate();
            }
            else if (nRetValue == (int)System.Windows.Forms.Keys.Escape)
            {
                nRetValue = 0;
                Mnu_Exit_Click(Mnu_Exit, eventArgs);
            }
            if (nRetValue == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(nRetValue);
        }

        /// <summary>
        /// Leaving the box also applies its text, so an invalid date shows the message here as
        /// well.
        /// </summary>
        private void Text1_Leave(object eventSender, EventArgs eventArgs)
        {
            GotoTBoxDate();
        }

        /// <summary>
        /// On invalid text, shows a message and keeps CalDte. Otherwise it saves CurDay for the
        /// erase step, normalises the date through FormatDate, and redraws.
        /// </summary>
        private void GotoTBoxDate()
        {
            if (!MBDate.MbIsDate(Text1[0].Text))
            {
                MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                return;
            }
            CurDay = CalDte;
            CalDte = MBDate.FormatDate(MBDate.Parse(Text1[0].Text));
            Dsp_Mth();
        }

        /// <summary>
        /// Runs after Load. In pick mode it shows the pick menu items, takes the preselected dates
        /// from DlgTxt and clears that global, and enlarges the minimum size; otherwise it removes
        /// the Insert Dates button. ResizeControls then performs the first layout and draw.
        /// </summary>
        private void Calendar_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, Font, ControlBox, MinimizeBox, MaximizeBox);
            if (GlobalConstants.PckLst != 0)
            {
                Mnu_Pick.Visible = true;
                Mnu_Pick_Separator.Visible = true;
                ChkDte = GlobalConstants.DlgTxt;
                GlobalConstants.DlgTxt = "";
                LstMth = 0;
                MinimumSize = new Size(530, 450);
                FormManager.Frm_Set_MinimumFormSize(this);
            }
            else
            {
                Mnu_Pick.Visible = false;
                Mnu_Pick_Separator.Visible = false;
                mbToolBar1.RemoveCommandButton("btnInsertDates", true);
            }

            ResizeControls();
        }

        /// <summary>
        /// After confirmation, deletes every calnte row on the date in the date box. The
        /// confirmation message is shown only if the commit completed without an SQLException. The
        /// month is fully redrawn either way so the appointment markers match the database.
        /// </summary>
        private void forSelectedDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sql = string.Empty;
            string ThsDay = string.Empty;
            if (MBMessageBox.mbMsgBox("Reminder: You have chosen to delete appointments for " + Text1[0].Text + ".\n\n" +
                "Do you want to continue?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes)
            {
                Cursor.Current = Cursors.WaitCursor;
                ThsDay = "#" + MBDate.FormatDate(MBDate.Parse(Text1[0].Text)) + "#";
                sql = "select _idnum from calnte where caldte = " + ThsDay;

                bool somethingWasDeleted = false;
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction tranaction = connection.BeginTransaction())
                        {
                            MiddleMan.DeleteRecords(tranaction, sql);
                            tranaction.Commit();
                            somethingWasDeleted = true;
                        }
                    }
                    catch (SQLException sqlException)
                    {
                        MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                    }
                }
                LstMth = 0;
                Dsp_Mth();
                Cursor.Current = Cursors.Default;
                if (somethingWasDeleted)
                {
                    MBMessageBox.mbMsgBox("Deleting complete.");
                }
            }

        }
        /// <summary>
        /// Same as the single-date delete, but the query matches every calnte date up to and
        /// including the date in the box.
        /// </summary>
        private void forSelectedDateAndAllPreviousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sql = string.Empty;
            string ThsDay = string.Empty;
            if (MBMessageBox.mbMsgBox("Reminder: You have chosen to delete appointments through " + Text1[0].Text + ".\n\n" +
                "Do you want to continue?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes)
            {
                Cursor.Current = Cursors.WaitCursor;
                ThsDay = "#" + MBDate.FormatDate(MBDate.Parse(Text1[0].Text)) + "#";
                sql = "select _idnum from calnte where caldte <= " + ThsDay;
                bool somethingWasDeleted = false;
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction tranaction = connection.BeginTransaction())
                        {
                            MiddleMan.DeleteRecords(tranaction, sql);
                            tranaction.Commit();
                            somethingWasDeleted = true;
                        }
                    }
                    catch (SQLException sqlException)
                    {
                        MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                    }
                }
                LstMth = 0;
                Dsp_Mth();
                Cursor.Current = Cursors.Default;
                if (somethingWasDeleted)
                {
                    MBMessageBox.mbMsgBox("Deleting complete.");
                }
            }
        }
        #endregion

        #region Class Functions and Subroutines
        /// <summary>
        /// Returns the shared instance, creating a new one when none exists or the previous one was
        /// disposed. The flag set around construction lets the constructor recognise that call.
        /// </summary>
        public static Calendar DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Calendar();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// An instance made outside DefInstance becomes the default only when Calendar's type
        /// declares the assembly's entry point. Any exception from that check is ignored. The
        /// control arrays are filled after InitializeComponent because they reference the
        /// designer-created controls.
        /// </summary>
        public Calendar()
        {

            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            InitializeButDay();
            InitializeText1();
        }
        #endregion
        #region Upgrade Support 

        #region Windows Controls

        #region Converted ButDay
        /// <summary>
        /// Eight slots with index 0 unused, so a header's index equals DayOfWeek + 1: 1 is Sunday
        /// and 7 is Saturday.
        /// </summary>
        public System.Windows.Forms.Button[] ButDay = new System.Windows.Forms.Button[8];

        private void InitializeButDay()
        {
            ButDay[7] = _ButDay_7;
            ButDay[6] = _ButDay_6;
            ButDay[5] = _ButDay_5;
            ButDay[4] = _ButDay_4;
            ButDay[3] = _ButDay_3;
            ButDay[2] = _ButDay_2;
            ButDay[1] = _ButDay_1;
        }
        #endregion
        #region Converted Text1
        public VbxTextBox[] Text1 = new VbxTextBox[1];
        private void InitializeText1()
        {
            Text1[0] = _Text1_0;
        }
        #endregion

        #endregion

        #region Menus

        public System.Windows.Forms.ToolStripMenuItem Mnu_Apt;
        public System.Windows.Forms.ToolStripMenuItem Mnu_AptTyp;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_DeleteAppn;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Saturday;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Sunday;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public VbxPictureBox Picture1;

        #endregion

        #region Designer Generated Code

        private System.Windows.Forms.Button _ButDay_7;
        private System.Windows.Forms.Button _ButDay_6;
        private System.Windows.Forms.Button _ButDay_5;
        private System.Windows.Forms.Button _ButDay_4;
        private System.Windows.Forms.Button _ButDay_3;
        private System.Windows.Forms.Button _ButDay_2;
        private System.Windows.Forms.Button _ButDay_1;
        public VbxPictureBox CalDay;
        private VbxTextBox _Text1_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;

        public MBToolBar mbToolBar1;
        private ToolStripMenuItem Mnu_File;
        private ToolStripMenuItem Mnu_Exit;
        private ToolStripSeparator Mnu_Pick_Separator;
        private ToolStripMenuItem Mnu_Pick;
        private ToolStripMenuItem forSelectedDateToolStripMenuItem;
        private ToolStripMenuItem forSelectedDateAndAllPreviousToolStripMenuItem;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Creates and lays out the menus, the toolbar, the seven header buttons, the CalDay
        /// canvas, the hidden Picture1 whose image Drw_Chk copies, the date box and the status bar.
        /// It also wires the handlers: all seven headers go to butDay_Click, and CalDay gets Click,
        /// DoubleClick and MouseDown, the latter setting MseBtn/MseDay before the other two.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var _CalDay_TextWidthStringFormat_2 = new StringFormat();
            var _Picture1_TextWidthStringFormat_2 = new StringFormat();
            ToolTip1 = new ToolTip(this.components);
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Apt = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_AptTyp = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_DeleteAppn = new System.Windows.Forms.ToolStripMenuItem();
            this.forSelectedDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forSelectedDateAndAllPreviousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Saturday = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Sunday = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Pick_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Pick = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Picture1 = new VbxPictureBox();
            this._ButDay_7 = new System.Windows.Forms.Button();
            this._ButDay_6 = new System.Windows.Forms.Button();
            this._ButDay_5 = new System.Windows.Forms.Button();
            this._ButDay_4 = new System.Windows.Forms.Button();
            this._ButDay_3 = new System.Windows.Forms.Button();
            this._ButDay_2 = new System.Windows.Forms.Button();
            this._ButDay_1 = new System.Windows.Forms.Button();
            this.CalDay = new VbxPictureBox();
            _Text1_0 = new VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new MBToolBar();
            this.MainMenu1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.Picture1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.CalDay).BeginInit();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            //
            //MainMenu1
            //
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, Mnu_Edit, Mnu_Options, Mnu_Help });
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(464, 24);
            this.MainMenu1.TabIndex = 21;
            //
            //Mnu_File
            //
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Exit });
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            //
            //Mnu_Exit
            //
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(152, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            //
            //Mnu_Edit
            //
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Apt, Mnu_AptTyp, Mnu_OptSep, Mnu_DeleteAppn });
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            //
            //Mnu_Apt
            //
            this.Mnu_Apt.Name = "Mnu_Apt";
            this.Mnu_Apt.Size = new System.Drawing.Size(186, 22);
            this.Mnu_Apt.Text = "&Appointment";
            this.Mnu_Apt.Click += new System.EventHandler(this.Mnu_Apt_Click);
            //
            //Mnu_AptTyp
            //
            this.Mnu_AptTyp.Name = "Mnu_AptTyp";
            this.Mnu_AptTyp.Size = new System.Drawing.Size(186, 22);
            this.Mnu_AptTyp.Text = "Appointment &Types";
            this.Mnu_AptTyp.Click += new System.EventHandler(this.Mnu_AptTyp_Click);
            //
            //Mnu_OptSep
            //
            this.Mnu_OptSep.Name = "Mnu_OptSep";
            this.Mnu_OptSep.Size = new System.Drawing.Size(183, 6);
            //
            //Mnu_DeleteAppn
            //
            this.Mnu_DeleteAppn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { forSelectedDateToolStripMenuItem, forSelectedDateAndAllPreviousToolStripMenuItem });
            this.Mnu_DeleteAppn.Name = "Mnu_DeleteAppn";
            this.Mnu_DeleteAppn.Size = new System.Drawing.Size(186, 22);
            this.Mnu_DeleteAppn.Text = "&Delete Appointments";
            //
            //forSelectedDateToolStripMenuItem
            //
            this.forSelectedDateToolStripMenuItem.Name = "forSelectedDateToolStripMenuItem";
            this.forSelectedDateToolStripMenuItem.Size = new System.Drawing.Size(285, 22);
            this.forSelectedDateToolStripMenuItem.Text = "For &Selected Date Only";
            this.forSelectedDateToolStripMenuItem.Click += new EventHandler(forSelectedDateToolStripMenuItem_Click);
            //
            //forSelectedDateAndAllPreviousToolStripMenuItem
            //
            this.forSelectedDateAndAllPreviousToolStripMenuItem.Name = "forSelectedDateAndAllPreviousToolStripMenuItem";
            this.forSelectedDateAndAllPreviousToolStripMenuItem.Size = new System.Drawing.Size(285, 22);
            this.forSelectedDateAndAllPreviousToolStripMenuItem.Text = "For Selected Date and All &Previous Dates";
            this.forSelectedDateAndAllPreviousToolStripMenuItem.Click += new EventHandler(forSelectedDateAndAllPreviousToolStripMenuItem_Click);
            //
            //Mnu_Options
            //
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Saturday, Mnu_Sunday, Mnu_Pick_Separator, Mnu_Pick });
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            //
            //Mnu_Saturday
            //
            this.Mnu_Saturday.Name = "Mnu_Saturday";
            this.Mnu_Saturday.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Saturday.Text = "&Saturdays Off";
            this.Mnu_Saturday.Click += new System.EventHandler(this.Mnu_Saturday_Click);
            //
            //Mnu_Sunday
            //
            this.Mnu_Sunday.Name = "Mnu_Sunday";
            this.Mnu_Sunday.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Sunday.Text = "Su&ndays Off";
            this.Mnu_Sunday.Click += new System.EventHandler(this.Mnu_Sunday_Click);
            //
            //Mnu_Pick_Separator
            //
            this.Mnu_Pick_Separator.Name = "Mnu_Pick_Separator";
            this.Mnu_Pick_Separator.Size = new System.Drawing.Size(179, 6);
            this.Mnu_Pick_Separator.Visible = false;
            //
            //Mnu_Pick
            //
            this.Mnu_Pick.Name = "Mnu_Pick";
            this.Mnu_Pick.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Pick.Text = "Insert Selected &Dates";
            this.Mnu_Pick.Visible = false;
            this.Mnu_Pick.Click += new System.EventHandler(this.Mnu_Pick_Click);
            //
            //Mnu_Help
            //
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Context });
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            //
            //Mnu_Context
            //
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            //
            //Picture1
            //
            this.Picture1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Picture1.CurrentX = 0;
            this.Picture1.CurrentY = 0;
            this.Picture1.Cursor = Cursors.Default;
            this.Picture1.DataField = "";
            this.Picture1.DragIcon = null;
            this.Picture1.DrawMode = VbxPictureBox.DrawModeConstants.vbCopyPen;
            this.Picture1.DrawStyle = VbxPictureBox.DrawStyleConstants.vbSolid;
            this.Picture1.DrawWidth = 1;
            this.Picture1.FillColor = System.Drawing.Color.Empty;
            this.Picture1.FillStyle = VbxPictureBox.FillStyleConstants.vbFSTransparent;
            this.Picture1.Font = new System.Drawing.Font("Tahoma", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.Picture1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.CalendarCheck;
            this.Picture1.Location = new System.Drawing.Point(319, 52);
            this.Picture1.MouseIcon = null;
            this.Picture1.Name = "Picture1";
            this.Picture1.Redraw = true;
            this.Picture1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Picture1.Size = new System.Drawing.Size(16, 16);
            this.Picture1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.Picture1.TabIndex = 18;
            this.Picture1.TabStop = false;
            _Picture1_TextWidthStringFormat_2.Alignment = StringAlignment.Near;
            _Picture1_TextWidthStringFormat_2.FormatFlags = StringFormatFlags.FitBlackBox | 
                StringFormatFlags.LineLimit | 
                StringFormatFlags.NoClip;
            _Picture1_TextWidthStringFormat_2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Picture1_TextWidthStringFormat_2.LineAlignment = StringAlignment.Near;
            _Picture1_TextWidthStringFormat_2.Trimming = StringTrimming.None;
            this.Picture1.TextWidthStringFormat = _Picture1_TextWidthStringFormat_2;
            this.Picture1.Visible = false;
            //
            //_ButDay_7
            //
            this._ButDay_7.BackColor = System.Drawing.SystemColors.Control;
            this._ButDay_7.Cursor = Cursors.Default;
            this._ButDay_7.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_7.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_7.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButDay_7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_7.Location = new System.Drawing.Point(232, 51);
            this._ButDay_7.Name = "_ButDay_7";
            this._ButDay_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ButDay_7.Size = new System.Drawing.Size(40, 24);
            this._ButDay_7.TabIndex = 14;
            this._ButDay_7.TabStop = false;
            this._ButDay_7.Text = "Sat";
            this._ButDay_7.UseVisualStyleBackColor = false;
            this._ButDay_7.Click += new System.EventHandler(this.butDay_Click);
            //
            //_ButDay_6
            //
            this._ButDay_6.BackColor = System.Drawing.SystemColors.Control;
            this._ButDay_6.Cursor = Cursors.Default;
            this._ButDay_6.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_6.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_6.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButDay_6.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_6.Location = new System.Drawing.Point(193, 51);
            this._ButDay_6.Name = "_ButDay_6";
            this._ButDay_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ButDay_6.Size = new System.Drawing.Size(40, 24);
            this._ButDay_6.TabIndex = 13;
            this._ButDay_6.TabStop = false;
            this._ButDay_6.Text = "Fri";
            this._ButDay_6.UseVisualStyleBackColor = false;
            this._ButDay_6.Click += new System.EventHandler(this.butDay_Click);
            //
            //_ButDay_5
            //
            this._ButDay_5.BackColor = System.Drawing.SystemColors.Control;
            this._ButDay_5.Cursor = Cursors.Default;
            this._ButDay_5.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_5.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_5.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButDay_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_5.Location = new System.Drawing.Point(154, 51);
            this._ButDay_5.Name = "_ButDay_5";
            this._ButDay_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ButDay_5.Size = new System.Drawing.Size(40, 24);
            this._ButDay_5.TabIndex = 12;
            this._ButDay_5.TabStop = false;
            this._ButDay_5.Text = "Thu";
            this._ButDay_5.UseVisualStyleBackColor = false;
            this._ButDay_5.Click += new System.EventHandler(this.butDay_Click);
            //
            //_ButDay_4
            //
            this._ButDay_4.BackColor = System.Drawing.SystemColors.Control;
            this._ButDay_4.Cursor = Cursors.Default;
            this._ButDay_4.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButDay_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_4.Location = new System.Drawing.Point(115, 51);
            this._ButDay_4.Name = "_ButDay_4";
            this._ButDay_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ButDay_4.Size = new System.Drawing.Size(40, 24);
            this._ButDay_4.TabIndex = 11;
            this._ButDay_4.TabStop = false;
            this._ButDay_4.Text = "Wed";
            this._ButDay_4.UseVisualStyleBackColor = false;
            this._ButDay_4.Click += new System.EventHandler(this.butDay_Click);
            //
            //_ButDay_3
            //
            this._ButDay_3.BackColor = System.Drawing.SystemColors.Control;
            this._ButDay_3.Cursor = Cursors.Default;
            this._ButDay_3.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButDay_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_3.Location = new System.Drawing.Point(77, 51);
            this._ButDay_3.Name = "_ButDay_3";
            this._ButDay_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ButDay_3.Size = new System.Drawing.Size(40, 24);
            this._ButDay_3.TabIndex = 10;
            this._ButDay_3.TabStop = false;
            this._ButDay_3.Text = "Tue";
            this._ButDay_3.UseVisualStyleBackColor = false;
            this._ButDay_3.Click += new System.EventHandler(this.butDay_Click);
            //
            //_ButDay_2
            //
            this._ButDay_2.BackColor = System.Drawing.SystemColors.Control;
            this._ButDay_2.Cursor = Cursors.Default;
            this._ButDay_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButDay_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_2.Location = new System.Drawing.Point(39, 51);
            this._ButDay_2.Name = "_ButDay_2";
            this._ButDay_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ButDay_2.Size = new System.Drawing.Size(40, 24);
            this._ButDay_2.TabIndex = 9;
            this._ButDay_2.TabStop = false;
            this._ButDay_2.Text = "Mon";
            this._ButDay_2.UseVisualStyleBackColor = false;
            this._ButDay_2.Click += new System.EventHandler(this.butDay_Click);
            //
            //_ButDay_1
            //
            this._ButDay_1.BackColor = System.Drawing.SystemColors.Control;
            this._ButDay_1.Cursor = Cursors.Default;
            this._ButDay_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._ButDay_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButDay_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ButDay_1.Location = new System.Drawing.Point(0, 51);
            this._ButDay_1.Name = "_ButDay_1";
            this._ButDay_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ButDay_1.Size = new System.Drawing.Size(40, 24);
            this._ButDay_1.TabIndex = 8;
            this._ButDay_1.TabStop = false;
            this._ButDay_1.Text = "Sun";
            this._ButDay_1.UseVisualStyleBackColor = false;
            this._ButDay_1.Click += new System.EventHandler(this.butDay_Click);
            //
            //CalDay
            //
            this.CalDay.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.CalDay.BackColor = System.Drawing.SystemColors.Window;
            this.CalDay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CalDay.CurrentX = 0;
            this.CalDay.CurrentY = 0;
            this.CalDay.Cursor = Cursors.Default;
            this.CalDay.DataField = "";
            this.CalDay.DragIcon = null;
            this.CalDay.DrawMode = VbxPictureBox.DrawModeConstants.vbCopyPen;
            this.CalDay.DrawStyle = VbxPictureBox.DrawStyleConstants.vbSolid;
            this.CalDay.DrawWidth = 1;
            this.CalDay.FillColor = System.Drawing.Color.Empty;
            this.CalDay.FillStyle = VbxPictureBox.FillStyleConstants.vbFSTransparent;
            this.CalDay.Font = new System.Drawing.Font("Tahoma", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.CalDay.Location = new System.Drawing.Point(0, 74);
            this.CalDay.MouseIcon = null;
            this.CalDay.Name = "CalDay";
            this.CalDay.Redraw = true;
            this.CalDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CalDay.Size = new System.Drawing.Size(464, 198);
            this.CalDay.TabIndex = 6;
            this.CalDay.TabStop = false;
            _CalDay_TextWidthStringFormat_2.Alignment = StringAlignment.Near;
            _CalDay_TextWidthStringFormat_2.FormatFlags = StringFormatFlags.FitBlackBox | 
                StringFormatFlags.LineLimit | 
                StringFormatFlags.NoClip;
            _CalDay_TextWidthStringFormat_2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _CalDay_TextWidthStringFormat_2.LineAlignment = StringAlignment.Near;
            _CalDay_TextWidthStringFormat_2.Trimming = StringTrimming.None;
            this.CalDay.TextWidthStringFormat = _CalDay_TextWidthStringFormat_2;
            this.CalDay.Click += new System.EventHandler(this.CalDay_Click);
            this.CalDay.DoubleClick += new System.EventHandler(this.CalDay_DoubleClick);
            this.CalDay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CalDay_MouseDown);
            //
            //Text1
            //
            _Text1_0.AcceptsReturn = true;
            _Text1_0.BackColor = System.Drawing.SystemColors.Window;
            _Text1_0.Cursor = Cursors.IBeam;
            _Text1_0.DataChanged = false;
            _Text1_0.DataField = "lgrtrn.recnum";
            _Text1_0.Enabled = false;
            _Text1_0.Font = new System.Drawing.Font("Tahoma", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            _Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_0.HasChangeHistory = false;
            _Text1_0.HideCaret = false;
            _Text1_0.IsGridTextBox = false;
            _Text1_0.KillF7Default = false;
            _Text1_0.Location = new System.Drawing.Point(368, 54);
            _Text1_0.MaxLength = 0;
            _Text1_0.Name = "_Text1_0";
            _Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_0.SelectTextOnEnter = true;
            _Text1_0.Size = new System.Drawing.Size(120, 20);
            _Text1_0.SuppressMessages = false;
            _Text1_0.SuppressSelectOnFocus = false;
            _Text1_0.TabIndex = 5;
            _Text1_0.UnderlineColor = System.Drawing.Color.Red;
            _Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //StatusBar1
            //
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
            this.StatusBar1.Location = new System.Drawing.Point(0, 270);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(464, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            //
            //StatuBar1
            //
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(449, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //mbToolBar1
            //
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(464, 27);
            this.mbToolBar1.TabIndex = 55;
            //
            //Calendar
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(464, 292);
            this.Controls.Add(this.Picture1);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(_Text1_0);
            this.Controls.Add(this._ButDay_7);
            this.Controls.Add(this._ButDay_6);
            this.Controls.Add(this._ButDay_5);
            this.Controls.Add(this._ButDay_4);
            this.Controls.Add(this._ButDay_3);
            this.Controls.Add(this._ButDay_2);
            this.Controls.Add(this._ButDay_1);
            this.Controls.Add(this.CalDay);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.HelpContextID = 2518;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(11, 49);
            this.MinimumSize = new System.Drawing.Size(480, 330);
            this.Name = "Calendar";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Tag = "Calendar";
            this.Text = "Calendar";
            this.Closed += new System.EventHandler(this.Calendar_Closed);
            this.Load += new System.EventHandler(Calendar_Load);
            this.Shown += new EventHandler(Calendar_Shown);
            this.Resize += new System.EventHandler(this.Calendar_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.Picture1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.CalDay).EndInit();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
