/*
 * Event handlers for a scheduling form built around a main task grid (Grid1) and an array of
 * secondary grids (Grid2), where GrdShw picks the secondary grid on display. Most keyboard, mouse,
 * focus, scroll and resize events hand off to GridManager routines. Grid1 always passes Text2[0]
 * and Btn_Gtx[1], and Grid2 always passes Text2[1] and Btn_Gtx2[1], so each grid keeps its own
 * edit box and button. Edits raise the Changes and Gd2Chg flags, and schcomb is disabled once a
 * change is detected. Steps that need the database open a short-lived connection in a using block.
 * Closing the form removes menu handlers, releases helpers, saves defaults and trims the shared
 * GlobalConstants lists.
 */
using System;
using Sage.Threading;
using Sage.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.DataInterface;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.IxteDex;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DataAccess.ApplicationSecurity;
using ZalriRix.MasterBuilder.DependencyInjectionRegistration;
using System.Linq;
using Sage.BankingCloud.Client;
using Sage.BankingCloud.Common.DataModel;
using ZalriRix.MasterBuilder.Forms.Interfaces;
using Sage.BankingCloud.Common.Encryption;
using Sage.BankingCloud.Client.DataModel;
using ZalriRix.MasterBuilder.Forms.Scheduling;
using Sage.BankingCloud.Common;

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
    partial class Frm10_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        #region Auto-Generated Elements

        #region Auto-Generated Events

        private void Frm10_3_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {

            // A SkipActivate of -1 suppresses exactly one activation. It is reset to 0 here, so
            // the next activation runs normally.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            // Custom field entry is only redisplayed when the form is not maximized.
            if (this.WindowState != System.Windows.Forms.FormWindowState.Maximized)
            {
                // BT-6005: Only display custom fields if they actually exist.
                if (_udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
                {
                    // The flag is cleared before the screen is shown, so a repeated Activated
                    // event does not open it again.
                    _udfMan.RedisplayCustomFieldEntry = false;
                    ShowCustomFieldsScreen(false, true);
                }
            }
        }
        /// <summary>
        /// Runs once the form has closed. It detaches event wiring, disposes helpers, persists
        /// defaults and trims the shared list state.
        /// </summary>
        private void Frm10_3_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            int sPs = 0;
            string srchStr;
            // removes menu handlers before  destroying  form

            foreach (System.Windows.Forms.ToolStripMenuItem menu in this.MainMenu1.Items)
            {
                // Each top-level menu item has its handlers removed before the form is torn down,
                // so no menu callback can reach this instance afterwards.
                RemoveMenuItemHandlers(menu);
            }

            sPs = 0;
            srchStr = string.Empty;
            popup.Dispose();
            _dropMan.Dispose();
            // WndSql and WndSrc are the shared filter that the Grid2 handlers set for lookups.
            // They are cleared so another form does not inherit this form's filter.
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
            Save_Defaults();
            // A result of 0 from Str_Ins_TbB clears SchLst together with the dialog text, title
            // and option globals. A nonzero result is used as a 1-based position, and the list
            // keeps the characters before it. For example, sPs = 5 keeps the first 4 characters.
            if (GlobalConstants.SchLst.Length > 0)
            {
                sPs = ZalriRix.StringUtilities.MBString.Str_Ins_TbB(0, GlobalConstants.SchLst, "\t");
                if (sPs == 0)
                {
                    GlobalConstants.SchLst = "";
                    GlobalConstants.DlgTxt = "";
                    GlobalConstants.DlgTtl = "";
                    GlobalConstants.DlgOpt = 0;
                }
                else
                {
                    GlobalConstants.SchLst = GlobalConstants.SchLst.Length < sPs - 1 ? GlobalConstants.SchLst : GlobalConstants.SchLst.Substring(0, sPs - 1);  // BR3916
                }
            }
            // RcpRtn is searched for this form's ThsJob, tab, ThsPhs, "|" entry. When the entry is
            // found past the start, that entry and everything after it are cut off. When it is at
            // index 0 or absent, the whole string is cleared.
            if (GlobalConstants.RcpRtn.Length > 0)
            {
                // Example: with ThsJob "J" and ThsPhs "P", an RcpRtn of "A\t1|J\tP|" has the match
                // at index 4 and becomes "A\t1|".
                srchStr = ThsJob + "\t" + ThsPhs + "|";
                if (GlobalConstants.RcpRtn.IndexOf(srchStr) + 1 > 1)
                {
                    GlobalConstants.RcpRtn = GlobalConstants.RcpRtn.Length < GlobalConstants.RcpRtn.IndexOf(srchStr) ?
                        GlobalConstants.RcpRtn : GlobalConstants.RcpRtn.Substring(0, GlobalConstants.RcpRtn.IndexOf(srchStr)); // BR3916
                }
                else
                {
                    GlobalConstants.RcpRtn = "";
                }
            }
            LstBtn = 0;
            // The custom fields window exists only if it was created during the session, hence the
            // null check before closing and disposing it.
            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        /// <summary>
        /// Ignored until HasLoaded is set. After that, a visible bolted custom-fields window is
        /// kept docked against the right edge of this form as the form moves.
        /// </summary>
        private void Frm10_3_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (!HasLoaded)
            {
                return;
            }

            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = Left + Width;
                customFields.Top = Top;
            }
        }
        /// <summary>
        /// Clicking the task grid restores the normal cursor on Picture1 and hides the properties
        /// label.
        /// </summary>
        private void Grid1_ClickEvent(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Picture1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.lbl_props.Visible = false;
        }
        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(this.Btn_Gtx[1], this.Grid1, this.Text2[0]);
        }
        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(this.Grid1, this.Text2[0]);
        }
        /// <summary>
        /// EntDta keeps the text the cell had on entry. Grid1_LeaveCell compares against it to
        /// detect a changed task number.
        /// </summary>
        private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Holds column 1's value


            EntDta = this.Grid1.CtlText;
            // A visible lbl_grid means a secondary grid is on screen, so entering a Grid1 row
            // reloads that grid for the new row.
            if (this.lbl_grid.Visible)
            {
                // KeyPrs is 1 only while Grid2_DblClick runs its double-click handling. In that
                // case focus goes back to Grid2[3] instead of reloading it.
                if (KeyPrs == 1)
                {
                    FormManager.Frm_Set_Fcs(this.Grid2[3]);
                    KeyPrs = 0;
                }
                else
                {
                    // BR3763:  Ended a using statement prematurely before anything was done with it.
                    using (var SqlCon = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Pending secondary-grid edits are saved through sav_grid2 before the grid
                        // is refilled, which happens only while Grid1 is redrawing.
                        if (this.Grid1.Redraw)
                        {
                            sav_grid2();
                        }
                        // Redraw is turned off during the reload. This also stops
                        // Grid2_RowColChange from filling in default values while rows are being
                        // loaded.
                        this.Grid2[GrdShw].Redraw = false;
                        // LstBtn selects the loader: 3, 4, 5 or 6. Any other value leaves the grid
                        // as it was.
                        switch (LstBtn) {
                        case 3 : 
                            Dsp_Emp(SqlCon);
                            break;
                        case 4 : 
                            Dsp_Eqp(SqlCon);
                            break;
                        case 5 : 
                            Dsp_Sub(SqlCon);
                            break;
                        case 6 : 
                            Dsp_Prd(SqlCon);
                            break;
                        }
                        CleanUpGrid2CurrentCellIndicators();
                        this.Grid2[GrdShw].Redraw = true;
                    }
                    // Returning here skips hi_lite whenever a secondary grid was reloaded.
                    return;
                }
            }

            // The highlight runs only for a non-empty cell and only while Picture1 is visible.
            if (this.Grid1.get_TextMatrix(this.Grid1.Row, this.Grid1.Col).Length > 0 && this.Picture1.Visible)
            {
                hi_lite();
            }
        }
        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(this.Grid1);// - procedure from module
            if (lbl_grid.Visible)
            {
                // The label shows GrdNme followed by columns 1 and 2 of the current task row, the
                // same text that Grid1_RowColChange sets.
                lbl_grid.Text = GrdNme + Grid1.get_TextMatrix(Grid1.Row, 1) + " " + Grid1.get_TextMatrix(Grid1.Row, 2);
                CleanUpGrid2CurrentCellIndicators();
            }
        }
        /// <summary>
        /// F12 shows change history for the current cell. Delete, F8 and F4/F5 have special
        /// handling, and every other key goes to Grd_Dwn for normal grid editing and navigation.
        /// </summary>
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int rowKeyColumn;
            string columnDataField;
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12 && this.Grid1.CurrentCellHasChangeHistory)
            {
                // History entries are matched by the row's value in the schlin.tsknum column and
                // the data field of the current column. The column right after the key column
                // supplies the description shown with it.
                rowKeyColumn = GridManager.GetColumnNumberOfField(this.Grid1, "schlin.tsknum");
                columnDataField = GridManager.GetFieldOfColumnNumber(this.Grid1, this.Grid1.Col);
                List<FieldChange> histories = gridHistories.FindAll(
                    x => x.RecordKey == this.Grid1.get_TextMatrix(this.Grid1.Row, rowKeyColumn) &&
                    x.DataField == columnDataField);
                if (histories.Count > 0) RecordHistory.ShowFieldHistory(histories, histories[0].DataField, "Task", this.Grid1.get_TextMatrix(this.Grid1.Row, rowKeyColumn) + " - " +
                  this.Grid1.get_TextMatrix(this.Grid1.Row, rowKeyColumn + 1), this);
                eventArgs.Handled = true;
                return;
            }
            // Delete in column 0 or 1 removes the selected task rows. The key still falls through
            // to the handling below.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Delete && this.Grid1.Col < 2)
            {
                Del_Task(Grid1.Row, Grid1.RowSel, Grid1.Col, Grid1.ColSel);
            }
            // F8 and F4/F5 apply only to a single-cell selection. A range selection always goes to
            // Grd_Dwn.
            if (this.Grid1.Col == this.Grid1.ColSel && this.Grid1.Row == this.Grid1.RowSel)
            {
                if (eventArgs.KeyCode == System.Windows.Forms.Keys.F8)
                {
                    // BR3763:  Ended a using statement prematurely before anything was done with it.
                    using (var SqlCon = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // GridPop = 1 tells Pck_Lst the pick list was opened from Grid1.
                        GridPop = 1;
                        Pck_Lst(SqlCon);
                    }
                }
                else
                {
                    if (this.Grid1.Col == 1 && (eventArgs.KeyCode == System.Windows.Forms.Keys.F4 || eventArgs.KeyCode == System.Windows.Forms.Keys.F5))
                    { // pull task name

                        // BR3763:  Ended a using statement prematurely before anything was done with it.
                        using (var SqlCon = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // F4/F5 in the task column imports from schtsk. The column list and
                            // field list passed to Imp_Lst are positional pairs, then the edit
                            // position is moved to follow the import.
                            GlobalConstants.WndTbl = "schtsk";
                            ZalriRix.MasterBuilder.UIManagement.GridManager.Imp_Lst(SqlCon, this.Grid1, GlobalConstants.WndTbl, ref Changes, "1,2,4", "schtsk.recnum,schtsk.tsknme,schtsk.tsktyp", -1, 3, 0, this.Text2[0]);
                            ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, this.Text2[0]);
                        }
                    }
                    else
                    {
                        int parameter3 = 0;
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn(ref parameter3, 0, ref Changes, Grid1, Text2[0], eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
                        // make sure last cell index label does not stay dark while arrowing through screen
                        if (IsShowingSecurity) FormManager.UpdateSecurityIndicator(Grid1);
                    }                    
                }
            }
            else
            {
                int parameter3_1 = 0;
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn(ref parameter3_1, 0, ref Changes, Grid1, Text2[0], eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
                //make sure the last cell index label does not stay dark while arrowing through screen
                if (IsShowingSecurity) FormManager.UpdateSecurityIndicator(Grid1);
            }
            

            // Once IsRecordChanged reports a change, schcomb is disabled.
            if (IsRecordChanged() != 0)
            {
                schcomb.Enabled = false;
            }
        }
        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int tmpAscii = eventArgs.KeyChar;
            // Grd_Prs receives the key as an int by reference, together with the Changes flag,
            // which it can set.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref tmpAscii, this.Grid1, this.Text2[0], ref Changes, this.Btn_Gtx[1]);
            if (IsRecordChanged() != 0)
            {
                schcomb.Enabled = false;
            }
        }
        /// <summary>
        /// When column 1 was changed to a non-empty value, the row's task type column is filled
        /// from the database.
        /// </summary>
        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            string strBlank = string.Empty;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lvc(this.Grid1);

            if (this.Grid1.Col == 1 && EntDta != this.Grid1.get_TextMatrix(this.Grid1.Row, 1) &&
            this.Grid1.get_TextMatrix(this.Grid1.Row, 1).Length > 0)
            {
                // The cell text is reduced to its numeric value for the lookup, so "12" is looked
                // up as schtsk recnum 12.
                strBlank = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(this.Grid1.Row, 1)).ToString();
                // BR3763:  Ended a using statement prematurely before anything was done with it.
                using (var SqlCon = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The first write stores the raw tsktyp value, and the second write reads it
                    // back to fetch that type's tsknme. For example, a type of "3" becomes "3 - "
                    // followed by the name of tsktyp record 3.
                    this.Grid1.set_TextMatrix(this.Grid1.Row, TskTypCol, MiddleMan.GetField(SqlCon, "schtsk", "tsktyp", strBlank, "recnum"));
                    this.Grid1.set_TextMatrix(this.Grid1.Row, TskTypCol, this.Grid1.get_TextMatrix(this.Grid1.Row, TskTypCol) +
                    " - " + MiddleMan.GetField(SqlCon, "tsktyp", "tsknme", this.Grid1.get_TextMatrix(this.Grid1.Row, TskTypCol), "recnum"));
                }
            }
        }
        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Leaving the grid also passes otherGridControls, which
            // CleanUpGrid2CurrentCellIndicators does not.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(this.Grid1, this.Text2[0], this.Btn_Gtx[1], otherGridControls);
        }
        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // GridPop = 1 marks Grid1 as the source of the popup menu or pick list.
            GridPop = 1;
            Grid1.KillHighlight = false;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, this.Btn_Gtx[1], Grid1, Text2[0], this, "17,18", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }
        private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            // The status bar shows the sum text of the selected cells and refreshes on each
            // selection change.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Grid2[GrdShw].Visible)
            {
                Application.DoEvents(); //Have to force the paint event or the Grid may appear scrambled until a scroll is forced.
            }

            // Grd_Chg moves the edit box and button to the new cell before the sum, change state
            // and row label are refreshed.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Chg(Btn_Gtx[1], Text2[0], Grid1, true);
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

            if (IsRecordChanged() != 0)
            {
                schcomb.Enabled = false;
            }
            lbl_grid.Text = GrdNme + Grid1.get_TextMatrix(Grid1.Row, 1) + " " + Grid1.get_TextMatrix(Grid1.Row, 2);
        }
        /// <summary>
        /// When Text1[0] is empty or Fnd_Lst returns 0, only the grid scroll runs and the Gantt
        /// display is not redrawn.
        /// </summary>
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            int dTes = 0;
            if (Text1[0].Text.Length == 0 || ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1) == 0)
            {
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2[0]);
                return;
            }
            // Scroll lock is on when chk_lock is anything but unchecked, or when forceScrollLock
            // is set. While it is on, the horizontal scrollbar follows the date in column 8 of the
            // top visible row.
            if (chk_lock.CheckState != CheckState.Unchecked || forceScrollLock) //BT-1306:  R6.7-R5.7 LTS: Gantt View scroll-lock button responds differently to 'Ctrl-key' and 'Shift-key' management
            {
                if (Grid1.get_TextMatrix(Grid1.TopRow, 8).Length > 0)
                {
                    // IgnMve is set to -1 before the scrollbar value changes.
                    IgnMve = -1;
                    // Example: with a column 8 date of 1000 after Date2Num and a JobDsp of 30, the
                    // scrollbar moves to 970. A forced lock uses scrollToToday instead.
                    dTes = MBDate.Date2Num(Grid1.get_TextMatrix(Grid1.TopRow, 8));
                    if (dTes > 0 && JobDsp > 0)
                    {
                        try
                        {
                            if (forceScrollLock)
                            {
                                HScroll1.Value = scrollToToday;
                            }
                            else
                            {
                                HScroll1.Value = dTes - JobDsp;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Setting HScroll1.Value outside the scrollbar's range throws. The
                            // exception is logged and scrolling continues.
                            Log.Exception(ex, "", "");
                        }
                    }
                }
            }
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2[0]);
            // Dsp_Gnt redraws the Gantt view after the grid scroll.
            Dsp_Gnt();
        }
        private void Grid2_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            MBGrid Grd = default(MBGrid);
            // Grid2 is a control array. Array.IndexOf finds which grid raised the event, and every
            // Grid2 handler uses that index.
            Grd = Grid2[Array.IndexOf<object>(Grid2, eventSender)];
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Col_Sze(this.Btn_Gtx2[1], Grd, this.Text2[1]);
        }
        private void Grid2_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            MBGrid Grd = default(MBGrid);
            KeyPrs = 1;
            // A double-click in column 2 of Grid2[3] sets the lookup filter to the record number
            // in column 1. For example, "7" gives WndSql "recnum = 7" and WndSrc 1. Any other cell
            // clears the filter.
            if (Array.IndexOf<object>(Grid2, eventSender) == 3 && Grid2[Array.IndexOf<object>(Grid2, eventSender)].Col == 2)
            {
                Grd = Grid2[Array.IndexOf<object>(Grid2, eventSender)];
                GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grd.get_TextMatrix(Grid2[Array.IndexOf<object>(Grid2, eventSender)].Row, 1)).ToString();
                GlobalConstants.WndSrc = 1;
            }
            else
            {
                GlobalConstants.WndSql = "";
                GlobalConstants.WndSrc = 0;
            }
            // KeyPrs stays at 1 during Grd_Dbc, so Grid1_EnterCell returns focus to Grid2[3]
            // instead of reloading it. The change flags are then set, and KeyPrs goes back to 0.
            GridManager.Grd_Dbc(Grid2[Array.IndexOf<object>(Grid2, eventSender)], Text2[1]);
            Gd2Chg = -1;
            Changes = -1;
            KeyPrs = 0;
        }
        private void Grid2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid2[Array.IndexOf<object>(Grid2, eventSender)].FocusRect = true;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(this.Grid2[Array.IndexOf<object>(Grid2, eventSender)]);
            //if the other grid has a multi-select we want to clear it so if a user copy and paste it will only paste in this grid
            if (Grid1.HasMultiSelect) Grid1.ClearMultiSelect();
        }
        /// <summary>
        /// The lookup filter is set for F4/F5, and F8 opens the pick list on a single cell. Any
        /// other key, or F8 on a range, goes to Grd_Dwn.
        /// </summary>
        private void Grid2_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            decimal tmpVal = 0;
            bool listPicked = false;
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F4 || eventArgs.KeyCode == System.Windows.Forms.Keys.F5)
            {
                // F4/F5 in column 2 of Grid2[3] sets the filter from column 1's numeric value. In
                // other columns of that grid, the filter is cleared.
                if (Array.IndexOf<object>(Grid2, eventSender) == 3)
                { // pull employee name
                    if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].Col == 2)
                    {
                        tmpVal = MBString.Str_Num_Val(Grid2[Array.IndexOf<object>(Grid2, eventSender)].get_TextMatrix(Grid2[Array.IndexOf<object>(Grid2, eventSender)].Row, 1));
                        GlobalConstants.WndSql = "recnum = " + tmpVal.ToString();
                        GlobalConstants.WndSrc = 1;
                    }
                    else
                    {
                        GlobalConstants.WndSql = "";
                        GlobalConstants.WndSrc = 0;
                    }
                }
            }

            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F8)
            {
                if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].Col == Grid2[Array.IndexOf<object>(Grid2, eventSender)].ColSel)
                {
                    if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].Row == Grid2[Array.IndexOf<object>(Grid2, eventSender)].RowSel)
                    {
                        // BR3763:  Ended a using statement prematurely before anything was done with it.
                        using (var SqlCon = DatabaseConnection.singleton.Database.CreateConnection()) 
                        {
                            // GridPop = 2 marks a secondary grid as the source for Pck_Lst.
                            GridPop = 2;
                            Pck_Lst(SqlCon);
                        }
                        listPicked = true;
                    }
                }
            }
            if (!listPicked)
            {
                int parameter3 = 0; int parameter4 = 0;
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn(ref parameter3, parameter4, ref Changes, Grid2[Array.IndexOf<object>(Grid2, eventSender)], Text2[1], eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx2[1]);
                // make sure last index label does not stay dark coming from other screens
                if (IsShowingSecurity) FormManager.UpdateSecurityIndicator(Grid2[Array.IndexOf<object>(Grid2, eventSender)]);
            }
            // Whatever key was handled, Gd2Chg and Changes are set to -1 and schcomb is disabled.
            Gd2Chg = -1;
            Changes = -1;
            schcomb.Enabled = false;
        }
        private void Grid2_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int tmpAscii = 0;
            // On Grid2[3], '?' prepares the same recnum filter as F4/F5 before the key reaches
            // Grd_Prs.
            if (Array.IndexOf<object>(Grid2, eventSender) == 3 && eventArgs.KeyChar == '?')
            { // pull employee name
                if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].Col == 2)
                {
                    GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid2[Array.IndexOf<object>(Grid2, eventSender)].get_TextMatrix(Grid2[Array.IndexOf<object>(Grid2, eventSender)].Row, 1)).ToString();
                    GlobalConstants.WndSrc = 1;
                }
                else
                {
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndSrc = 0;
                }
            }
            // KeyPrs is -1 while Grd_Prs runs and is back to 0 afterwards.
            KeyPrs = -1;
            tmpAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref tmpAscii, Grid2[Array.IndexOf<object>(Grid2, eventSender)], Text2[1], ref Gd2Chg, Btn_Gtx2[1]);
            // Grd_Prs updates Gd2Chg by reference. Only a nonzero result marks the form as changed
            // and disables schcomb.
            if (Gd2Chg != 0)
            {
                Changes = -1;
                schcomb.Enabled = false;
            }
            KeyPrs = 0;
        }
        private void Grid2_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lvc(this.Grid2[Array.IndexOf<object>(Grid2, eventSender)]);
            if (Array.IndexOf<object>(Grid2, eventSender) == 3)
            {
                // Leaving column 4 of Grid2[3] while that grid is shown runs spel_relat on the
                // row.
                if (GrdShw == 3 && Grid2[3].Col == 4)
                {
                    spel_relat();
                }
            }
        }
        private void Grid2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(this.Grid2[Array.IndexOf<object>(Grid2, eventSender)], this.Text2[1], this.Btn_Gtx2[1], otherGridControls);
        }
        private void Grid2_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            GridPop = 2;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, this.Btn_Gtx2[1], Grid2[Array.IndexOf<object>(Grid2, eventSender)], this.Text2[1], this, "17,18", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }
        private void Grid2_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid2[Array.IndexOf<object>(Grid2, Sender)].GetTextForSumOfSelectedCells(true);
        }
        private void Grid2_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            String Sm = string.Empty, Tsk = string.Empty, Fnc = string.Empty;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Chg(this.Btn_Gtx2[1], this.Text2[1], this.Grid2[Array.IndexOf<object>(Grid2, eventSender)], true);

            StatusBar1.Items[1].Text = Grid2[Array.IndexOf<object>(Grid2, eventSender)].GetTextForSumOfSelectedCells(true);

            if (IsRecordChanged() != 0)
            {
                schcomb.Enabled = false;
            }
            // Default values are filled in only while the grid is redrawing, so rows loaded with
            // Redraw off are left alone. Only Grid2[3] has defaults.
            if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].Redraw)
            {
                if (Array.IndexOf<object>(Grid2, eventSender) == 3)
                {
                    switch (Grid2[Array.IndexOf<object>(Grid2, eventSender)].Col)
                    {
                        // An empty column 1 gets the trimmed Text1[0] text.
                        case 1 : 
                            if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].CtlText.Length != 0)
                                break;

                            Sm = Text1[0].Text.Trim();
                            GridManager.Grd_Dft(3, this.Text2[1], Grid2[Array.IndexOf<object>(Grid2, eventSender)], Sm);

                            break;
                        // An empty column 2 gets the schcomb text, but only when schcomb's numeric
                        // value is above 0.
                        case 2 : 

                            if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].CtlText.Length == 0 && MBString.Str_Num_Val(schcomb.Text) > 0)
                            {

                                Tsk = schcomb.Text.Trim();
                                GridManager.Grd_Dft(3, this.Text2[1], Grid2[Array.IndexOf<object>(Grid2, eventSender)], Tsk);
                            }

                            break;
                        // On the first row, column 3 gets column 1 of the Grid1 row above the
                        // current one. This applies only when Grid1 is past row 1.
                        case 3 : 

                            if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].Row == 1 && Grid1.Row > 1)
                            {

                                Fnc = Grid1.get_TextMatrix(Grid1.Row - 1, 1);
                                GridManager.Grd_Dft(3, this.Text2[1], Grid2[Array.IndexOf<object>(Grid2, eventSender)], Fnc);
                            }

                            break;
                        // When column 3 has text, column 4 gets "1 - Start/Finish".
                        case 4 : 

                            if (Grid2[Array.IndexOf<object>(Grid2, eventSender)].get_TextMatrix(Grid2[Array.IndexOf<object>(Grid2, eventSender)].Row, 3).Length > 0)
                            {
                                GridManager.Grd_Dft(3, this.Text2[1], Grid2[Array.IndexOf<object>(Grid2, eventSender)], "1 - Start/Finish");
                            } 
                                

                            break;
                    }

                }
            }
        }
        /// <summary>
        /// Takes edit indicators off the visible secondary grid. It is used after reloads and when
        /// Grid1 gains focus.
        /// </summary>
        private void CleanUpGrid2CurrentCellIndicators() {
            if (Grid2[GrdShw].Visible)
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(Grid2[GrdShw], Text2[1], Btn_Gtx2[1]);
        }

        /// <summary>
        /// LstFcs is -1 while the mouse is over a Cmd, Sht or Wnd button and returns to 0 when it
        /// leaves.
        /// </summary>
        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Grid2_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            // Scrolling a secondary grid keeps its edit box and button aligned with the visible
            // cells.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid2[Array.IndexOf<object>(Grid2, eventSender)], this.Btn_Gtx2[1], this.Text2[1]);
        }
        #endregion
        #endregion
    }
}
