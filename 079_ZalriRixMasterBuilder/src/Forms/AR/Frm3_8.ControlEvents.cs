using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    /// <summary>
    /// Handlers that the designer of 3-8 Loan Draw Requests hooks on its check boxes, its line grid and the file,
    /// template and help menu items. They follow the same handlers of 3-7 Progress Billing.
    /// </summary>
    internal partial class Frm3_8
    {
        #region Check1
        private void Check1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // While field history is shown, only F12 opens the history of a box that has one, and
            // every key is marked handled.
            if (IsShowingFieldHistory)
            {
                VbxCheckBox box = (VbxCheckBox)eventSender;
                if (box.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    RecordHistory.ShowFieldHistory(headerHistories, box.DataField, "Loan Draw Request", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            int Index = Array.IndexOf(Check1, eventSender);
            FormManager.Frm_Chk_Dwn(Check1[Index], KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[Index]);
            }
        }

        private void Check1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        #endregion

        #region Grid1
        private void Grid1_ColResize(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_Enter(object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
        {
            int rtnMesg = 0;
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The row ID lives in the last grid column; history is matched on it and on the
                // field of the current column.
                int rowIdColumn = Grid1.Cols - 1;
                string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                var logItems = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
                if (logItems.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(logItems, logItems[0].DataField, "Row", Grid1.Row.ToString(), this);
                }
                eventArgs.Handled = true;
                return;
            }
            GridManager.Grd_Dwn(ref rtnMesg, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], FormManager.FindJobAndPhase(this, Text2));
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid1);
            }
        }

        private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

        private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            if (Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
            }
        }

        private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }
        #endregion

        #region Form events
        private void Frm3_8_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            MyOnLoad();
        }

        /// <summary>
        /// Other screens (6-12 Job Desktop) load the form before showing it.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        /// <summary>
        /// Runs once, whether BackgroundLoad or the Load event comes first: the screen reads and
        /// writes lonfrm (the table its header fields name), and loads its toolbar, custom fields
        /// and rights the way the other entry screens do.
        /// </summary>
        private void MyOnLoad()
        {
            if (OnLoadRan)
            {
                return;
            }
            OnLoadRan = true;
            ThsFle = "lonfrm";
            formBasicCaption = this.Text;
            ConfigureToolBar();
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            FormManager.SetUDFDefaults(_udfMan);
            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);
            ImportantNotes.SetFonts();
            FrmSave = GlobalConstants.PmSave;
            FrmVoid = GlobalConstants.PmVoid;
            // Menu items with a security tag get the F7 key handler.
            foreach (ToolStripMenuItem parentMenuItem in MainMenu1.Items)
            {
                AddMenuItemHandlers(parentMenuItem);
            }
        }

        private void Frm3_8_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A value of -1 suppresses exactly one activation and is then cleared.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
            // The custom field entry is shown again once per request, when the form is not
            // maximized and has custom field data.
            if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
        }

        private void Frm3_8_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            // Only user, task manager and Windows shutdown closes ask about unsaved changes.
            CloseReason reason = eventArgs.CloseReason;
            if (reason == CloseReason.WindowsShutDown || reason == CloseReason.TaskManagerClosing || reason == CloseReason.UserClosing)
            {
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case 2: // Cancel keeps the form open.
                        eventArgs.Cancel = true;
                        break;
                    case 6: // Yes saves first, and the form stays open if the save left changes.
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            eventArgs.Cancel = true;
                        }
                        break;
                }
            }
        }

        private void Frm3_8_Closed(object eventSender, EventArgs eventArgs)
        {
            // The menu key handlers added at load are removed, and the shared lookup globals are
            // cleared so the next window does not reuse this form's filter.
            foreach (ToolStripMenuItem item in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(item);
            }
            popup.Dispose();
            _dropMan.Dispose();
            FormManager.Frm_Unl_Glb(this);
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        private void Frm3_8_Resize(object eventSender, EventArgs eventArgs)
        {
            if (isInitializingComponent)
            {
                return;
            }
            Grid1.Redraw = false;
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;
            _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;
            // A docked custom field window cannot sit beside a maximized form; otherwise it
            // follows the form and is kept no taller than it.
            if (_udfMan.IsBoltedEntryScreen && customFields != null)
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    customFields.Close();
                    customFields = null;
                    _udfMan.SaveDocking(false);
                }
                else
                {
                    customFields.Left = Left + Width;
                    customFields.Top = Top;
                    if (customFields.Height > Height)
                    {
                        customFields.Height = Height;
                    }
                }
            }
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        private void Frm3_8_LocationChanged(object eventSender, EventArgs eventArgs)
        {
            // Moves during setup or before load are ignored; a docked window follows the form.
            if (isInitializingComponent || !HasLoaded)
            {
                return;
            }
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = Left + Width;
                customFields.Top = Top;
            }
        }
        #endregion

        #region File, template and help menus
        /// <summary>
        /// The grid's pop-up menu (Mnu_Pop) has one item, Display Window Lookup.
        /// </summary>
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            GlobalConstants.WndSql = "";
            if (Array.IndexOf(Mnu_Pop, eventSender) == 0)
            {
                GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
            }
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // New goes through the toolbar's New button, as on the other entry screens.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2: // Cancel: stay on the form.
                    return;
                case 6: // Yes: save, and stay if the save left changes.
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            this.Close();
        }

        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // FndQry is set just while the search form is shown.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                MBMessageBox.mbMsgBox(DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle) + " records found.");
            }
        }

        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Sve_Tmp(this, "M3M8", _udfMan);
        }

        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.TmpltFrm = "M3M8";
            FormManager.Frm_Shw_Frm(Templates.DefInstance, 1);
            if (GlobalConstants.DlgTxt.Length > 0)
            {
                FormManager.Frm_Lod_Tmp(this, "M3M8", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                DisplayImportantNote("");
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }
            }
            if (GlobalConstants.NumTmpl == 0)
            {
                Mnu_Template.Enabled = false;
            }
        }

        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpManager Help = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                Help.ShowHelp(HelpContextID);
            }
        }
        #endregion
    }
}
